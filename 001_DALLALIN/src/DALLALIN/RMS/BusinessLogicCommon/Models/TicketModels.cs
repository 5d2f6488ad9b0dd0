/*
 * Data shapes for redeemed coupons and the dishes they can be exchanged for, with the codes used
 * for a coupon's pattern and for a coupon dish's property.
 */
namespace DALLALIN.RMS.BusinessLogicCommon.Models;

/// <summary>
/// 已核销的券
/// </summary>
public class TickPaymentModel
{
    public int TicketId { get; set; }
    public int TicketTypeId { get; set; }
    public string TicketTypeName { get; set; }
    public string TicketConsumeNo { get; set; }
    /// <summary>
    /// 券类型：TicketTypesEnums
    /// </summary>
    public int Pattern { get; set; }
    /// <summary>
    /// 面额、售价
    /// </summary>
    public decimal Amt { get; set; }
    public decimal SoldAmt { get; set; }
    public int MemberId { get; set; }
    public DateTime VerifyDate { get; set; }
    /// <summary>
    /// 可兑换（抵扣）的菜品
    /// </summary>
    public List<TicketExchangeDishModel> ExchangeDishes { get; set; }
}

public class TicketExchangeDishModel
{
    public int DishId { get; set; }
    /// <summary>
    /// This is uint, while unit ids elsewhere are int, so comparing them needs a conversion.
    /// </summary>
    public uint UnitId { get; set; }
    public decimal DishNum { get; set; }
}

/// <summary>
/// 券类型（TickPaymentModel.Pattern）
/// </summary>
public enum TicketTypesEnums
{
    /// <summary>
    /// Stored in TickPaymentModel.Pattern.
    /// </summary>
    ComplimentaryMoney = 1,
    ComplimentaryDish = 2,
    ExchangeDishMoney = 3
}

/// <summary>
/// 点菜明细 DishProperty 中的券菜（普通菜等见 DishPropertyEnum）
/// </summary>
public enum DishPropertyEnums
{
    /// <summary>
    /// Appears in an order line's DishProperty, alongside the DishPropertyEnum values.
    /// </summary>
    Ticket = 6
}
