/*
 * A plain record that ties a payment row, by PaymentId, to one ticket with its type, verify time,
 * sort position, status and SoldAmt. It has no logic and no codec-backed fields.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class ConsumptionPaymentTicketMappingInfo : BaseTableInfo
{
    public long MappingId { get; set; }

    public long PaymentId { get; set; }

    public int TicketId { get; set; }

    public string TicketConsumeNo { get; set; }

    public string TicketTypeName { get; set; }

    public int TicketTypeId { get; set; }

    public DateTime VerifyDate { get; set; }

    public int SortIndex { get; set; }

    public int StatusCode { get; set; }

    public decimal SoldAmt { get; set; }

    public int MemberId { get; set; }
}
