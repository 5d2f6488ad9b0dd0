namespace DALLALIN.POS.EMenu.Models.PadApiRequests;

/// <summary>
/// One payment line for an order. Member, card, ticket and credit fields default to 0 or false when
/// unused.
/// </summary>
public class SettlePaymentRequest
{
    /// <summary>
    /// 支付方式id
    /// </summary>
    public int PaymentPatternId { get; set; }
    /// <summary>
    /// 订单id
    /// </summary>
    public long OrderId { get; set; }
    /// <summary>
    /// 金额
    /// </summary>
    public decimal Amount { get; set; }
    /// <summary>
    /// 会员ID
    /// </summary>
    public int MemberId { get; set; }
    /// <summary>
    /// 会员卡
    /// </summary>
    public int MemberCardId { get; set; }
    /// <summary>
    /// 券ID
    /// </summary>
    public int TicketId { get; set; }
    /// <summary>
    /// Raw ticket payload as a string, sent alongside the numeric TicketId.
    /// </summary>
    public string TicketData { get; set; }
    /// <summary>
    /// 备注
    /// </summary>
    public string Remark { get; set; }
    /// <summary>
    /// 挂账权限人
    /// </summary>
    public int CreditUserId { get; set; }
    /// <summary>
    /// 会员挂账
    /// </summary>
    public bool IsMemberCredit { get; set; }
    /// <summary>
    /// 结算时消费账单的营业收入
    /// </summary>
    public decimal SaleIncomeAmount { get; set; }
    
    /// <summary>
    /// 定额券新增张数
    /// </summary>
    public uint FixedTicketCount { get; set; }
}
