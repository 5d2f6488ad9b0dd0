/*
 * Gives concrete order-line types a plain property store that satisfies IOrderDishData. It holds
 * no logic, so every value comes from the caller or from the pricing methods, and the type is
 * marked for runtime serialization.
 */
using DALLALIN.RMS.BusinessLogicCommon.Interfaces;

namespace DALLALIN.RMS.BusinessLogicCommon.Models;

/// <summary>
/// 点菜明细数据的基类（按属性名从点菜明细复制而来）
/// </summary>
[Serializable]
public abstract class AbstractOrderDishData : IOrderDishData
{
    /// <summary>
    /// This is 0 until OrderOneDish assigns a generated id.
    /// </summary>
    public long OrderDishId { get; set; }
    public int DishId { get; set; }
    public string DishName { get; set; }
    public decimal DishNum { get; set; }
    public int DishPortionsId { get; set; }
    public int DishProperty { get; set; }
    public int IsConfirmWeight { get; set; }
    public int IsFreeDish { get; set; }
    /// <summary>
    /// This holds DateTime's default value until it is set.
    /// </summary>
    public DateTime OrderDate { get; set; }
    public int PriceType { get; set; }
    public int PriceOfferId { get; set; }
    public int CouponOfferId { get; set; }
    public int MemberCouponOfferId { get; set; }
    /// <summary>
    /// Discount and NormalDiscount default to 0, not 100. A line priced without setting them
    /// therefore gets a DiscountAmount and a NormalDiscountAmount equal to the whole base, and a
    /// member share of 0.
    /// </summary>
    public decimal Discount { get; set; }
    public decimal NormalDiscount { get; set; }
    public decimal MemberDiscount { get; set; }
    public decimal DishPriceOrg { get; set; }
    public decimal SalePrice { get; set; }
    public decimal MemberPrice { get; set; }
    public decimal SpecialPrice { get; set; }
    public decimal CookingPrice { get; set; }
    public decimal DishOrgSaleAmount { get; set; }
    public decimal DishSaleAmount { get; set; }
    public decimal SpecialAmount { get; set; }
    public decimal MemberAmount { get; set; }
    public decimal SpecialPreferentialAmount { get; set; }
    public decimal MemberPreferentialAmount { get; set; }
    public decimal PresentAmount { get; set; }
    public decimal DiscountAmount { get; set; }
    public decimal NormalDiscountAmount { get; set; }
    public decimal MemberDiscountAmount { get; set; }
    public decimal AfterDiscountAmount { get; set; }
    public decimal AfterDiscountPrice { get; set; }
}
