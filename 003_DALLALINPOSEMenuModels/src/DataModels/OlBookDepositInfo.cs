/*
 * Records one payment amount against an OlOrderId: the payment pattern, a refund flag, the
 * business date, the settlement log and the terminal. ActualIncome is stored separately from
 * PaymentMoney.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class OlBookDepositInfo : BaseTableInfo
{
    public int BookDepositId { get; set; }

    public int OlOrderId { get; set; }

    public int PaymentPatternId { get; set; }

    public decimal PaymentMoney { get; set; }

    public int IsRefund { get; set; }

    public DateTime BusinessDate { get; set; }

    public long SettlementLogId { get; set; }

    public int TerminalId { get; set; }

    public int CreatedOrg { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    /// <summary>
    /// SyncStatus is int here but sbyte on the dish sale-out records. An int value needs an
    /// explicit cast before it can go into those.
    /// </summary>
    public int SyncStatus { get; set; }

    public decimal ActualIncome { get; set; }
}
