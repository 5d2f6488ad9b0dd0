/*
 * Holds menu data for dishes and their units, plus the quote objects that the pricing code fills.
 * DishViewModel.ToDishPriceModel turns a menu entry into a blank DishPriceModel, and
 * FindDishPriceViewList prices it unit by unit. A chosen DishUnitModel is then passed to
 * OrderOneDish. The quote shares the view's DishModel instance by reference.
 */
using DALLALIN.RMS.BusinessLogicCommon.Enums;

namespace DALLALIN.RMS.BusinessLogicCommon.Models;

/// <summary>
/// 菜品资料（标志位为 int：1 是，0 否）
/// </summary>
public class DishModel
{
    /// <summary>
    /// Compared with a scheme detail's DishId. When the lookup is at dish level, this decides which
    /// detail applies.
    /// </summary>
    public int DishId { get; set; }
    /// <summary>
    /// Used for a type-level detail (detail DishId 0) when no dish-level detail matches.
    /// </summary>
    public int DishTypeId { get; set; }
    public string DishName { get; set; }
    public string DishName2 { get; set; }
    public int PackageCategory { get; set; }
    public int IsSpecial { get; set; }
    public string DishSerial { get; set; }
    public string DishSpell { get; set; }
    /// <summary>
    /// 菜品属性：DishPropertyEnum
    /// </summary>
    public int DishProperty { get; set; }
    public int IsRandomPrice { get; set; }
    public int IsConfirmWeight { get; set; }
    public int ImageId { get; set; }
    public int IsTemporary { get; set; }
    public int IsRateDiscount { get; set; }
    public decimal SortIndex { get; set; }
    public int IsModifyNum { get; set; }
    public string DishSummary { get; set; }
    public string Introduction { get; set; }
    public int EnabledMinCharge { get; set; }
    public int DishLabelPungencyDegree { get; set; }
    public int DishLabelRecommendLevel { get; set; }
    public int IsEnable { get; set; }
    public int IsServiceFee { get; set; }
}

/// <summary>
/// 菜品类型
/// </summary>
public class DishTypeModel
{
    public int DishTypeId { get; set; }
    public int ParentId { get; set; }
    public string DishTypeSerial { get; set; }
    public string MnemonicCode { get; set; }
    public string DishTypeName { get; set; }
    public int EnabledPrintTag { get; set; }
}

/// <summary>
/// 菜单中的一个菜品：资料、类型与规格
/// </summary>
public class DishViewModel
{
    public DishModel Dish { get; set; }
    public DishTypeModel DishType { get; set; }
    public List<DishPortionsMappingViewModel> Portions { get; set; }

    /// <summary>
    /// 未定价的报价：每个规格原价、当前价为 0，无会员折扣
    /// </summary>
    public DishPriceModel ToDishPriceModel()
    {
        // A null Portions list gives an empty Units list, so the dish is still quoted but has no
        // units. Each unit gets its own fresh price objects from the property initializers.
        return new DishPriceModel
        {
            Dish = Dish,
            Units = (Portions ?? new()).Select(p => new DishUnitModel { PortionsId = p.PortionsId, PortionsName = p.PortionsName }).ToList()
        };
    }
}

/// <summary>
/// 菜品报价
/// </summary>
public class DishPriceModel
{
    public DishModel Dish { get; set; }
    public List<DishUnitModel> Units { get; set; }
}

/// <summary>
/// 一个规格的报价。PriceType 为当前价的类型（DishCurrentPriceTypeEnums）
/// </summary>
public class DishUnitModel
{
    /// <summary>
    /// Passed to FindDetail as unitId and copied into the order line's DishPortionsId.
    /// </summary>
    public int PortionsId { get; set; }
    public string PortionsName { get; set; }
    /// <summary>
    /// 原价（计价方案售价）
    /// </summary>
    public DishUnitPriceModel NormalPrice { get; set; } = new();
    /// <summary>
    /// 当前适用的价格
    /// </summary>
    public DishUnitPriceModel CurrentPrice { get; set; } = new();
    /// <summary>
    /// OfferPrice may also store DishPriceTypeEnum value 1 for a promotion, a value not defined in
    /// DishCurrentPriceTypeEnums.
    /// </summary>
    public int PriceType { get; set; } = DishCurrentPriceTypeEnums.NormalPriceType;
    /// <summary>
    /// 会员价、促销价（无则为 0）
    /// </summary>
    public decimal MemberPrice { get; set; }
    public decimal SpecialPrice { get; set; }
    /// <summary>
    /// 会员折扣（百分数，100 为不打折）及其会员优惠策略_ID
    /// </summary>
    public decimal MemberDiscount { get; set; } = 100M;
    public int MemberDiscountSchemeId { get; set; }
    /// <summary>
    /// Copied from the member discount scheme that supplied the rate.
    /// </summary>
    public bool IsDoubleDiscount { get; set; }
}

/// <summary>
/// 价格及其来源方案（原价、时价方案为 PriceSchemeId，会员价为 CouponStrategyId）
/// </summary>
public class DishUnitPriceModel
{
    public decimal CurrentPrice { get; set; }
    /// <summary>
    /// A value of 0 means there is no source scheme.
    /// </summary>
    public int SchemeId { get; set; }
}
