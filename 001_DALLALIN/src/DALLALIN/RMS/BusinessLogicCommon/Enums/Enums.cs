namespace DALLALIN.RMS.BusinessLogicCommon.Enums;

/// <summary>
/// 台类型的菜价方式（DiningTableTypeInfoView.DishPriceType）
/// </summary>
public enum TableTypeDishPriceType
{
    /// <summary>
    /// 会员价：持会员卡时用会员优惠方案的会员价
    /// </summary>
    会员价 = 0,
    /// <summary>
    /// 大客户价：此类台位都用计价方案的大客户价
    /// </summary>
    LargeCustomerPrice = 1
}

/// <summary>
/// 台位费计算方式（1 固定值，2 按菜品金额）
/// </summary>
public enum TableTypeFeeCalculateType
{
    FixedAmount = 1,
    Percent = 2,
    FixedAmountByPerson = 3
}

/// <summary>
/// 菜品金额的小额处理（DISH_SMALL_AMOUNT_TYPE）：称重菜（明细 IsConfirmWeight 为 2）按此取整；其余明细（IsConfirmWeight 为 1）与套餐子菜保持原精度（到分）
/// </summary>
public enum WeightDishRoundRule
{
    KEEP_ORIGINAL_PRISION = 0,
    /// <summary>
    /// 抹分
    /// </summary>
    ROUND_DOWN_TO_JIAO = 1,
    /// <summary>
    /// 四舍五入到角
    /// </summary>
    ROUND_TO_JIAO = 2,
    /// <summary>
    /// 抹角
    /// </summary>
    ROUND_DOWN_TO_YUAN = 3,
    /// <summary>
    /// 四舍五入到元
    /// </summary>
    ROUND_TO_YUAN = 4
}

/// <summary>
/// 报价与点菜明细的价格类型（DishUnitModel.PriceType、OrderDishInfo.PriceType）
/// </summary>
public static class DishCurrentPriceTypeEnums
{
    /// <summary>
    /// 原价
    /// </summary>
    public const int NormalPriceType = 0;
    /// <summary>
    /// 会员价
    /// </summary>
    public const int MemberPriceType = 2;
    /// <summary>
    /// 特殊价格（人工定价，本库不产生）
    /// </summary>
    public const int SpecialPriceType = 3;
    /// <summary>
    /// 大客户价
    /// </summary>
    public const int LargeCustomerPriceType = 4;
}

/// <summary>
/// 点菜明细价格类型中的方案价
/// </summary>
public enum DishPriceTypeEnum
{
    /// <summary>
    /// 时价方案的促销价（PriceOfferId 为方案_ID）
    /// </summary>
    价格方案 = 1
}

/// <summary>
/// 茶位（点菜明细 TeaType）
/// </summary>
public static class TeaTypeEnums
{
    public const int PayTea = 1;
    public const int GiveTea = 2;
}

/// <summary>
/// 授权操作类型（同 OperationAuthoredType）
/// </summary>
public static class OperationAuthorizersEnums
{
    public const int Discount = 3;
}

public enum IsTemporaryDishEnums
{
    IsTemporaryDish = 1
}

/// <summary>
/// 菜品属性（同 DishPropertyType）
/// </summary>
public enum DishPropertyEnum
{
    普通菜 = 1,
    套餐 = 4,
    套餐子菜 = 5
}

/// <summary>
/// 方案业务类型（PriceSchemeType、楼层策略 StrategyType）
/// </summary>
public enum BusinessType
{
    SalePriceSchemes = 1,
    ManualDiscountSchemes = 4
}

/// <summary>
/// 点菜明细 StatusCode：1 有效
/// </summary>
public enum OrderDishCommitStatus
{
    Pending = 1
}

/// <summary>
/// 点菜明细 OrderDishStatus
/// </summary>
public enum DishCookingStatusEnums
{
    UnCooking = 0
}

/// <summary>
/// 券的互斥方式（结算数据中的类型名）
/// </summary>
public enum TicketUsingMutexType
{
}
