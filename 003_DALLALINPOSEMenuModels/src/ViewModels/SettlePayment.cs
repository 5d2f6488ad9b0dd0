/*
 * Pairs one chosen payment pattern with the payment items recorded under it, and derives display
 * text and totals from those items. ExistsPaid gates every total, so FaceAmount, RealPaymentAmount
 * and ReceivedAmount are zero when there are no items. PatternType throws MessageException unless
 * PaymentPattern is set and, when items exist, at least one item belongs to that pattern.
 * FaceAmount, ReceivedAmount, IsTicketPay and ToString read it, so they can throw as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.Interfaces;
using DALLALIN.RMS.Common;
using RemarkAttribute = DALLALIN.RMS.Common.RemarkAttribute;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 结算付款明细[客户端发来的数据]
    /// </summary>
    [Serializable]
    public class SettlePayment
    {
        /// <summary>
        /// 来源信息
        /// </summary>
        public PaymentPatternInfo PaymentPattern { get; set; }

        /// <summary>
        /// 抵用券面值 （抵用券面值总和 即优惠券金额）
        /// </summary>
        public decimal FaceAmount
        {
            get
            {
                if (ExistsPaid)
                {
                    if (PatternType == PaymentPatternType.Voucher)
                        return Payments.Sum(o => o.FaceAmount).ToFixed(2);
                    return Payments.Sum(o => o.FaceAmount).ToFixed(2);
                }
                return decimal.Zero;
            }
        }

        /// <summary>
        /// 实际支付金额
        /// </summary>
        public decimal RealPaymentAmount
        {
            get
            {
                if (ExistsPaid)
                {
                    return Payments.Sum(o => o.Amount).ToFixed(2);
                }
                return 0.00M;
            }
        }

        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal ReceivedAmount
        {
            get
            {
                if (ExistsPaid)
                {
                    // Voucher payments, and third-party payments of type MTPay or DYQPay, count
                    // their paid Amount; every other pattern counts FaceAmount. Example: one
                    // voucher item with FaceAmount 50 and Amount 40 yields 40.
                    if (PatternType == PaymentPatternType.Voucher ||
                        (PatternType == PaymentPatternType.ThirdPlatFormPay && (PaymentPattern.ThirdPaymentType == (int)ThirdPaymentType.MTPay || PaymentPattern.ThirdPaymentType == (int)ThirdPaymentType.DYQPay)))
                        return Payments.Sum(o => o.Amount).ToFixed(2);
                    return Payments.Sum(o => o.FaceAmount).ToFixed(2);
                }
                return 0.00M;
            }
        }

        #region 特殊处理
        /// <summary>
        /// 设置二维码条码
        /// </summary>
        public string BarCodeKey { get; set; } = string.Empty;
        #endregion


        public List<IPaymentItem> Payments { get; set; }

        /// <summary>
        /// 是否是平台券
        /// </summary>
        public bool IsTicketPay
        {
            get
            {
                // Uses the same type test as ReceivedAmount and also requires
                // PaymentPattern.IsSystem to equal Yes. PatternType is read first, so a missing
                // PaymentPattern throws here even when there are no payments.
                return (PatternType == PaymentPatternType.Voucher ||
                        (PatternType == PaymentPatternType.ThirdPlatFormPay && (PaymentPattern.ThirdPaymentType == (int)ThirdPaymentType.MTPay || PaymentPattern.ThirdPaymentType == (int)ThirdPaymentType.DYQPay)))
                       && PaymentPattern.IsSystem == (int)YesOrNoEnum.Yes;
            }
        }
        /// <summary>
        /// 是否已选择
        /// </summary>
        public bool IsSelected { get; set; }

        public string ToString(bool showShortcutKey = false)
        {
            var txt = PaymentPattern.PaymentPatternName;
            // The shortcut key is shown only when requested, non-blank and at most two characters
            // long. A paid amount is placed on a new line after it.
            if (showShortcutKey && !string.IsNullOrWhiteSpace(PaymentPattern.ShortcutKey) && PaymentPattern.ShortcutKey.Length <= 2)
            {
                txt += $"({PaymentPattern.ShortcutKey})";
            }
            if (ExistsPaid)
            {
                txt += Environment.NewLine;
                txt += $"({PaymentPattern.Symbol}{FaceAmount.ToFixedStr(2)})";
            }
            return txt;
        }

        /// <summary>
        /// Casts the stored integer type to PaymentPatternType and asks RemarkAttribute for its
        /// remark text. Unlike PatternType, it does no consistency check.
        /// </summary>
        public string RemarkName { get { return RemarkAttribute.GetRemark((PaymentPatternType)PaymentPattern.PaymentPatternType); } }

        /// <summary>
        /// 是否存在付款
        /// </summary>
        public bool ExistsPaid
        {
            // A null payment list and an empty one both count as unpaid.
            get { return Payments != null && Payments.Count > 0; }
        }

        public PaymentPatternType PatternType
        {
            get
            {
                if (PaymentPattern == null)
                {
                    throw new MessageException("付款类型错误");
                }
                if (Payments != null && Payments.Count > 0)
                {
                    // Only one item needs a PatternInfo id matching the pattern; the other items
                    // may belong to different patterns.
                    if (!Payments.Exists(o => o.PatternInfo.PaymentPatternId == PaymentPattern.PaymentPatternId))
                    {
                        throw new MessageException("付款类型错误");
                    }
                }
                return (PaymentPatternType)PaymentPattern.PaymentPatternType;
            }
        }
    }
}
