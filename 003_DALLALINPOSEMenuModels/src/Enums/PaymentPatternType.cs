using DALLALIN.RMS.Common;

using System;


namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 付款方式
    /// </summary>
    [Flags]
    public enum PaymentPatternType
    {
        /// <summary>
        /// 现金
        /// </summary>
        [EnumDescription("现金")]
        [Remark("")]
        Cash = 1,
        /// <summary>
        /// 会员卡
        /// </summary>
        [EnumDescription("会员卡")]
        [Remark("")]
        MemberCard = 2,
        /// <summary>
        /// 银行卡
        /// </summary>
        [EnumDescription("银行卡")]
        [Remark("凭证号")]
        BankCard = 4,
        /// <summary>
        /// 挂账
        /// </summary>
        [EnumDescription("挂账")]
        [Remark("挂账客户")]
        Credit = 8,
        /// <summary>
        /// 免单
        /// </summary>
        [EnumDescription("免单")]
        [Remark("备注")]
        Free = 16,
        /// <summary>
        /// 票券
        /// </summary>
        [EnumDescription("票券")]
        [Remark("")]
        Voucher = 32,
        /// <summary>
        /// 押金
        /// </summary>
        [EnumDescription("订金")]
        [Remark("备注")]
        Subscription = 64,
        /// <summary>
        /// 第三方支付
        /// </summary>
        [EnumDescription("第三方支付")]
        [Remark("备注")]
        ThirdPlatFormPay = 128,
        /// <summary>
        /// 第三方对接（同 ThirdPlatFormPay）
        /// </summary>
        [EnumDescription("第三方支付")]
        [Remark("备注")]
        ThirdParyDocking = ThirdPlatFormPay
    }
}
