using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Models;


namespace DALLALIN.POS.EMenu.Models.Interfaces
{
    /// <summary>
    /// One payment line on a consumption. Amount is the figure that decides whether the bill is
    /// settled.
    /// </summary>
    public interface IPaymentItem
    {
        string Name { get; set; }
        long ConsumptionId { get; set; }
        DataModels.PaymentPatternInfo PatternInfo { get; set; }
        /// <summary>
        /// The face value as entered, which may differ from Amount, the sum actually deducted.
        /// </summary>
        decimal FaceAmount { get; set; }
        /// <summary>
        /// 实际扣减额度
        /// 根据此判定付款是否完成
        /// 根据此计算优惠金额
        /// </summary>
        decimal Amount { get; set; }
        /// <summary>
        /// Read-only and derived by the implementer.
        /// </summary>
        decimal ChangeAmount { get; }
        string Remark { get; set; }
        int AuthorUserId { get; set; }
        /// <summary>
        /// Read-only. The implementer fixes which payment pattern it represents.
        /// </summary>
        PaymentPatternType PatternType { get; }
        long PaymentId { get; set; }
        System.DateTime CreatedOn { get; set; }
        int CreatedBy { get; set; }
        /// <summary>
        /// Unsigned, so it can never be negative.
        /// </summary>
        uint FixedTicketNumber { get; set; }
        /// <summary>
        /// 重载TicketData.ID用
        /// 传统点菜宝使用的时候此属性值为-1
        /// 其他情况时此值=TicketData.ID
        /// </summary>
        int TicketId { get; set; }

        /// <summary>
        /// 0非线上支付 1线上支付自动到主台 2线上支付人工到账
        /// </summary>
        int IsFromOnline { get; set; }
        /// <summary>
        /// 线上支付流水Id
        /// </summary>
        int OnlinePayOrderId { get; set; }
        /// <summary>
        /// 销售收入
        /// 消费用额为立即生效，此时即为销售收入
        /// 充值卡充值 充入的金额为预收款，此时+的计入PrincipalAmount，所以此处为0
        /// 充值卡兑换实充，此时计入销售收入
        /// </summary>
        decimal SaleIncome { get; set; }
        /// <summary>
        /// 本金信息
        /// 充值卡充值充入的金额为预收款
        /// 此处计入-号
        /// 挂账等操作确认本金已归还
        /// 此处计入+号
        /// </summary>
        decimal PrincipalAmount { get; set; }
        /// <summary>
        /// 数据自检
        /// 仅对付款方式本身有效，不含支付数据的完整性
        /// </summary>
        void Validate();
        /// <summary>
        /// Builds the stored payment record from this item.
        /// </summary>
        DataModels.ConsumptionPaymentInfo CreatePaymentInfo();

        /// <summary>
        /// 刷新数据到后台
        /// </summary>
        void Refresh();

        /// <summary>
        /// Returns an IPaymentItem, so callers can work on a copy without changing this line.
        /// </summary>
        IPaymentItem Clone();

        /// <summary>
        /// True when the line is paid with a ticket. TicketData, TicketPatternType and
        /// TicketUseTimes apply to that case.
        /// </summary>
        bool IsTicketPay { get; }
        TickPaymentModel TicketData { get; }
        int TicketPatternType { get; }
        /// <summary>
        /// 券使用次数 额度为0时需要此属性 如果为0就不消耗
        /// </summary>
        int TicketUseTimes { get; set; }
    }

}
