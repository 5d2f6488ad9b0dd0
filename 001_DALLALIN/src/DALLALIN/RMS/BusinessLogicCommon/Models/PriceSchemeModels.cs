namespace DALLALIN.RMS.BusinessLogicCommon.Models;

/// <summary>
/// 价格方案视图模型
/// </summary>
public class BiPriceSchemeInfoView
{
    /// <summary>
    /// 折扣优惠方案_ID
    /// </summary>
    public int PriceSchemeId { get; set; }
    /// <summary>
    /// 方案名称
    /// </summary>
    public string? SchemeName { get; set; }
    /// <summary>
    /// 起始日期
    /// </summary>
    public DateTime ValidBeginDate { get; set; }
    /// <summary>
    /// 截止日期
    /// </summary>
    public DateTime ValidEndDate { get; set; }
    /// <summary>
    /// 起始时间
    /// </summary>
    public string? ValidBeginTime { get; set; }
    /// <summary>
    /// 截止时间
    /// </summary>
    public string? ValidEndTime { get; set; }
    /// <summary>
    /// 优惠方式
    /// </summary>
    public int DiscountType { get; set; }
    /// <summary>
    /// 审核时间
    /// </summary>
    public DateTime AuditTime { get; set; }
    /// <summary>
    /// 节假日生效
    /// </summary>
    public int IsHolidayEnable { get; set; }
    /// <summary>
    /// 折扣优惠
    /// </summary>
    public int IsDiscount { get; set; }
    /// <summary>
    /// 自动改柜
    /// </summary>
    public int IsDishAutoUse { get; set; }
    /// <summary>
    /// 节假日优先
    /// </summary>
    public int HolidayPriority { get; set; }
    /// <summary>
    /// 方案类型（BusinessType：1 计价方案，4 手动折扣方案）
    /// </summary>
    public int PriceSchemeType { get; set; }
    /// <summary>
    /// 会员优惠策略_ID
    /// </summary>
    public int CouponStrategyId { get; set; }
    /// <summary>
    /// 会员优惠方式：1 会员折扣，2 会员价
    /// </summary>
    public int CouponType { get; set; }
    /// <summary>
    /// 已有折扣时可再打会员折扣
    /// </summary>
    public bool IsDoubleDiscount { get; set; }
}

/// <summary>
/// 价格方案优惠星期
/// </summary>
public class BiPriceSchemeWeekInfoView
{
    /// <summary>
    /// 价格方案_ID
    /// </summary>
    public int PriceSchemeId { get; set; }
    /// <summary>
    /// 星期
    /// </summary>
    public int WeekDay { get; set; }
}

/// <summary>
/// 价格方案明细：按菜品与规格（UnitId 为 0 时为该菜品所有规格），或按菜品类型（DishId 为 0）
/// </summary>
public class PriceSchemeDetailModel
{
    public int DishTypeId { get; set; }
    public int DishId { get; set; }
    public int UnitId { get; set; }
    /// <summary>
    /// 价格：计价方案为售价，时价方案为促销价，会员方案为会员价
    /// </summary>
    public decimal Price { get; set; }
    /// <summary>
    /// 大客户价（计价方案）
    /// </summary>
    public decimal LargeCustomerPrice { get; set; }
    /// <summary>
    /// 会员折扣（会员折扣方案，百分数）
    /// </summary>
    public decimal DiscountRate { get; set; }
}

/// <summary>
/// 价格方案：方案、优惠星期（为空则每天）与明细
/// </summary>
public class PriceSchemeViewModel
{
    public BiPriceSchemeInfoView PriceScheme { get; set; }
    public List<BiPriceSchemeWeekInfoView> PriceSchemeWeeks { get; set; }
    public List<PriceSchemeDetailModel> PriceSchemeDetails { get; set; }
}

/// <summary>
/// 计价方案（原价、大客户价）
/// </summary>
public class SalePriceSchemeModel : PriceSchemeViewModel
{
}

/// <summary>
/// 时价方案（促销价）
/// </summary>
public class SpecialPriceSchemeModel : PriceSchemeViewModel
{
}

/// <summary>
/// 会员优惠方案（会员价或会员折扣）
/// </summary>
public class MemberPriceSchemeModel : PriceSchemeViewModel
{
}

/// <summary>
/// 特价方案
/// </summary>
public class FixedPriceSchemeModel
{
    public FixedPriceSchemeInfo FixedPriceScheme { get; set; }
    public List<FixedPriceSchemeTimespanInfo> FixedPriceSchemeTimespans { get; set; }
    public List<FixedPriceSchemeDetailInfo> FixedPriceSchemeDetails { get; set; }
}

/// <summary>
/// UsePeriod：1 每天，2 PeriodFilter 中的星期（0 为星期天），3 PeriodFilter 中的",日,"
/// </summary>
public class FixedPriceSchemeInfo
{
    public DateTime ValidBeginDate { get; set; }
    public DateTime ValidEndDate { get; set; }
    public DateTime AuditTime { get; set; }
    public int UsePeriod { get; set; }
    public string PeriodFilter { get; set; }
}

public class FixedPriceSchemeTimespanInfo
{
    public TimeSpan BeginTime { get; set; }
    public TimeSpan EndTime { get; set; }
}

/// <summary>
/// DataType：1 菜品类型（DishId 存类型_ID），2、3 菜品与规格
/// </summary>
public class FixedPriceSchemeDetailInfo
{
    public int DataType { get; set; }
    public int DishId { get; set; }
    public int UnitId { get; set; }
}
