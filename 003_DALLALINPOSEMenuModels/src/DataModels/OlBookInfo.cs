/*
 * Holds the state of one online-order booking keyed by OlOrderId: its status, expected arrival and
 * hold times, deposit and refund amounts, and the cancellation details.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class OlBookInfo : BaseTableInfo
{
    public int BookId { get; set; }

    public int OlOrderId { get; set; }

    public int OrderStatus { get; set; }

    public DateTime ExpectedArrivalTime { get; set; }

    public DateTime HoldTime { get; set; }

    public int BusinessTimespanId { get; set; }

    public decimal Deposit { get; set; }

    public decimal RefundAmount { get; set; }

    public int ConfirmedComing { get; set; }

    public int SalesmanId { get; set; }

    /// <summary>
    /// CancelTime is a non-nullable DateTime, so a booking that was never cancelled still carries a
    /// value, DateTime.MinValue when unset, rather than null.
    /// </summary>
    public DateTime CancelTime { get; set; }

    public int CancelReasonId { get; set; }

    public int CancelType { get; set; }

    public string CancelRemark { get; set; }

    public int CreatedOrg { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    public int SyncStatus { get; set; }
}
