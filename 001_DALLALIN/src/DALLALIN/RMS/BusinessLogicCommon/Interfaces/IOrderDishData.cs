/*
 * Lists the fields of one order line that the pricing code uses. OrderOneDish writes its identity,
 * prices and discounts. CalculateIOrderDishDataAmount reads the prices, DishNum, CookingPrice,
 * IsFreeDish, PriceType and the discounts, and writes every amount field.
 */
namespace DALLALIN.RMS.BusinessLogicCommon.Interfaces;

/// <summary>
/// 一条点菜明细：计价读写的字段。单价、金额为元，折扣为百分数（100 不打折），标志位为 int
/// </summary>
public interface IOrderDishData
{
    long OrderDishId { get; set; }
    int DishId { get; set; }
    string DishName { get; set; }
    decimal DishNum { get; set; }
    int DishPortionsId { get; set; }
    int DishProperty { get; set; }
    int IsConfirmWeight { get; set; }
    /// <summary>
    /// Any nonzero value marks the line free: its discount base becomes 0 and its whole sale amount
    /// becomes the present amount.
    /// </summary>
    int IsFreeDish { get; set; }
    DateTime OrderDate { get; set; }
    /// <summary>
    /// Member or large-customer values route the price difference into MemberPreferentialAmount.
    /// </summary>
    int PriceType { get; set; }
    int PriceOfferId { get; set; }
    int CouponOfferId { get; set; }
    int MemberCouponOfferId { get; set; }
    decimal Discount { get; set; }
    decimal NormalDiscount { get; set; }
    decimal MemberDiscount { get; set; }
    decimal DishPriceOrg { get; set; }
    decimal SalePrice { get; set; }
    decimal MemberPrice { get; set; }
    decimal SpecialPrice { get; set; }
    /// <summary>
    /// The caller sets this, and it is added unrounded to both sale amounts.
    /// </summary>
    decimal CookingPrice { get; set; }
    decimal DishOrgSaleAmount { get; set; }
    decimal DishSaleAmount { get; set; }
    decimal SpecialAmount { get; set; }
    decimal MemberAmount { get; set; }
    decimal SpecialPreferentialAmount { get; set; }
    decimal MemberPreferentialAmount { get; set; }
    decimal PresentAmount { get; set; }
    decimal DiscountAmount { get; set; }
    decimal NormalDiscountAmount { get; set; }
    decimal MemberDiscountAmount { get; set; }
    decimal AfterDiscountAmount { get; set; }
    decimal AfterDiscountPrice { get; set; }
}
