namespace DALLALIN.POS.EMenu.Models.PadApiResponses
{
    /// <summary>
    /// Result of polling an online payment.
    /// </summary>
    public class CheckOnlinePayResultResponse
    {
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 支付状态
        /// </summary>
        public PayStatus PayStatus { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }
    }
}
