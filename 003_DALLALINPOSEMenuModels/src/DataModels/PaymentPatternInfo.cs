/*
 * Holds one payment-method definition: type, serial, name, symbol and unit, a shortcut key, a sort
 * position, many integer flags, a maximum amount, audit fields, and real, denomination and
 * fixed-ticket values.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class PaymentPatternInfo : BaseTableInfo
{
    public int PaymentPatternId { get; set; }

    public int PaymentPatternType { get; set; }

    public int ThirdPaymentType { get; set; }

    public string PaymentPatternSerial { get; set; }

    public string PaymentPatternName { get; set; }

    public string Symbol { get; set; }

    public string Unit { get; set; }

    public int PaymentProperty { get; set; }

    public string ShortcutKey { get; set; }

    public decimal SortIndex { get; set; }

    public int IsBaseCurrency { get; set; }

    public int IsChange { get; set; }

    /// <summary>
    /// MaxAmount and IsAllowNegative are only stored here; nothing in this class checks a payment
    /// amount against them.
    /// </summary>
    public decimal MaxAmount { get; set; }

    public int IsAllowNegative { get; set; }

    public int IsInvoice { get; set; }

    public int IsOnlineTicket { get; set; }

    public int IsEnable { get; set; }

    public int IsSystem { get; set; }

    public int IsAllowScore { get; set; }

    public int IsAllowCashbox { get; set; }

    public int IsAllOrganization { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    public decimal RealAmount { get; set; }

    public decimal DenominationAmount { get; set; }

    /// <summary>
    /// FixedTicketNumber is uint, so it cannot hold a negative count. IsFixedTicket is an sbyte
    /// flag, unlike the int flags above, so an int value needs an explicit cast to be assigned to
    /// it.
    /// </summary>
    public uint FixedTicketNumber { get; set; }

    public sbyte IsFixedTicket { get; set; }
}
