/*
 * Payment and refund states, each tagged through Mark with a display label.
 */
using DALLALIN.RMS.Common.Attributes;
using System;

namespace VelviNix
{
    ///   <summary>
    ///   支付状态
    ///   </summary>
    public enum OrderStaus
    {
        /// <summary>
        /// Exception has value zero, so a default-initialised status reads as this member.
        /// </summary>
        [Mark("支付异常")]
        Exception,
        [Mark("支付中")]
        Pay,
        [Mark("支付取消")]
        Cancelled,
        [Mark("支付成功")]
        PaySuccess,
        [Mark("支付失败")]
        PayFail,
        [Mark("退款中")]
        Refund,
        [Mark("退款成功")]
        RefundSuccess,
        [Mark("退款失败")]
        RefundFail,
    }
}
