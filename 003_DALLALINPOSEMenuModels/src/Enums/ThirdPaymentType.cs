/*
 * Codes for third-party payment channels, each with a Chinese label through EnumDescription; the
 * numbers are fixed and have gaps.
 */
using DALLALIN.RMS.Common;

using System;




namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 第三方支付类型
    /// </summary>
    public enum ThirdPaymentType
    {
        /// <summary>
        /// Members are listed out of numeric order, WXPay 2 before AliPay 1, so go by the numbers,
        /// not position.
        /// </summary>
        [EnumDescription("微信支付")]
        WXPay = 2,
        [EnumDescription("支付宝支付")]
        AliPay = 1,
        [EnumDescription("美团核销")]
        MTPay = 3,
        [EnumDescription("美团代收")]
        MTTakeoutPay = 8,
        [EnumDescription("饿了么代收")]
        ElmTakeoutPay = 9,
        [EnumDescription("聚微量代收")]
        WeMallTakeoutPay = 11,
        [EnumDescription("云闪付")]
        UnionPay = 12,
        [EnumDescription("跨店会员支付")]
        CrossMemberPay = 13,
        [EnumDescription("抖音券核销")]
        DYQPay = 15,
        [EnumDescription("抖音代收")]
        DyTakeoutPay = 16,
        /// <summary>
        /// CustomPay stands apart at 100.
        /// </summary>
        [EnumDescription("自定义第三方支付")]
        CustomPay = 100
    }
}
