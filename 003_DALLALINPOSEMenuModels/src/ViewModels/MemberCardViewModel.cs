/*
 * Holds a member card as loaded for ordering: identity, balances, points, level, status and dates,
 * plus a few computed read-only values. TotalMoney adds stored and bonus money, and ActualMoney
 * also subtracts LimitUseMoney. AutoUseTicket is masked by OnlyStorePayForCoupon, and RealMobile
 * decrypts EncryptMobile with a salt built from EncryptSalt and MemberCardId. ConvertNullToEmpty
 * uses reflection to replace null string properties with empty strings.
 */
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.RMS.Common;
using System;
using System.Reflection;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class MemberCardViewModel
    {
        /// <summary>
        /// Empty by default rather than null, so IsCrossMember treats a card with no value set as
        /// not cross-shop.
        /// </summary>
        public string MC { get; set; } = string.Empty;
        public MemberCardViewModel()
        {
        }

        public int CardLevelId
        {
            get;
            set;
        }

        public int MemberCardId
        {
            get;
            set;
        }

        public string CardNumber
        {
            get;
            set;
        }

        public int MemberId
        {
            get;
            set;
        }

        public string MemberNumber
        {
            get;
            set;
        }

        public string LevelName
        {
            get;
            set;
        }

        public DateTime? Register
        {
            get;
            set;
        }

        public string MemberCardNo
        {
            get;
            set;
        }

        public string CardPassword
        {
            get;
            set;
        }

        public string Mobile
        {
            get;
            set;
        }

        public string MemberName
        {
            get;
            set;
        }

        public int MemberTypeId
        {
            get;
            set;
        }

        public string MemberTypeName
        {
            get;
            set;
        }

        public MemberCouponType CouponType
        {
            get;
            set;
        }

        public string CouponName
        {
            get;
            set;
        }

        public decimal Money
        {
            get;
            set;
        }

        public decimal PresentMoney
        {
            get;
            set;
        }

        /// <summary>
        /// Spendable balance: stored plus bonus money minus LimitUseMoney, floored at zero.
        /// Example: 100 plus 20 with a limit of 50 gives 70; with a limit of 150 the total of 120
        /// is below it and the result is 0.
        /// </summary>
        public decimal ActualMoney
        {
            get
            {
                decimal totalMoney = Money + PresentMoney;

                if (totalMoney >= LimitUseMoney)
                {
                    return totalMoney - LimitUseMoney;

                }
                else
                {
                    return decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Plain sum of Money and PresentMoney, without the LimitUseMoney deduction that
        /// ActualMoney applies.
        /// </summary>
        public decimal TotalMoney
        {
            get
            {
                return Money + PresentMoney;
            }
        }

        public decimal Score
        {
            get;
            set;
        }

        public decimal TotalScore
        {
            get;
            set;
        }

        public DateTime? Birthday
        {
            get;
            set;
        }

        public int Sex
        {
            get;
            set;
        }

        public bool AllowScore
        {
            get;
            set;
        }

        public bool AllowConversion
        {
            get;
            set;
        }

        public int LevelDiscount
        {
            get;
            set;
        }

        public SaleStatusType SaleStatus
        {
            get;
            set;
        }

        public CardStatusType CardStatus
        {
            get;
            set;
        }

        public DateTime? LastConsumptionTime
        {
            get;
            set;
        }

        public decimal InvoiceQuata
        {
            get;
            set;
        }

        public int FansId
        {
            get;
            set;
        }

        public DateTime? IssueDate
        {
            get;
            set;
        }

        public DateTime? ExpiredDate
        {
            get;
            set;
        }

        /// <summary>
        /// A null date and one equal to the parsed literal date both give the permanent-validity
        /// text; the comparison is exact, so that date with a time of day other than midnight falls
        /// through and is formatted as year-month-day.
        /// </summary>
        public string ExpireDateDes
        {
            get
            {
                if (ExpiredDate == null)
                {
                    return "永久有效";
                }
                else
                {
                    if (ExpiredDate == DateTime.Parse("9998-12-31"))
                    {
                        return "永久有效";
                    }
                    else
                    {
                        return ExpiredDate.Value.ToString("yyyy-MM-dd");
                    }
                }
            }
        }

        public DateTime? MemberPaidExpireDate
        {
            get;
            set;
        }

        /// <summary>
        /// Same rule as ExpireDateDes, applied to MemberPaidExpireDate.
        /// </summary>
        public string MemberPaidExpireDateDes
        {
            get
            {
                if (MemberPaidExpireDate == null)
                {
                    return "永久有效";
                }
                else
                {
                    if (MemberPaidExpireDate == DateTime.Parse("9998-12-31"))
                    {
                        return "永久有效";
                    }
                    else
                    {
                        return MemberPaidExpireDate.Value.ToString("yyyy-MM-dd");
                    }
                }
            }
        }

        public int CardMedia
        {
            get;
            set;
        }

        public string MnemonicCode
        {
            get;
            set;
        }


        public string DiscountSchemeName
        {
            get;
            set;
        }

        public int IsStored { get; set; }//0未充值 1已充值
        /// <summary>
        /// Backing value for AutoUseTicket; the setter always stores it, even while the getter is
        /// masking it.
        /// </summary>
        private bool _autoUseTicket;
        // 自动使用优惠券
        public bool AutoUseTicket
        {
            // When OnlyStorePayForCoupon is 1 the getter reports false whatever was set; any other
            // value, including the default 0, returns the stored flag, which reappears if
            // OnlyStorePayForCoupon changes back.
            get
            {
                if (this.OnlyStorePayForCoupon == 1)
                {
                    return false;
                }
                else
                {
                    return _autoUseTicket;
                }
            }
            set
            {
                _autoUseTicket = value;
            }
        }
        //该字段0表示本商家1表示跨商家(优惠券不可用)
        public int OnlyStorePayForCoupon { get; set; }
        /// <summary>
        /// 会员消费是否需要短信验证消费验证码,0不需要,1需要。
        /// </summary>
        public int ConsumeSmsValid { get; set; }
        /// <summary>
        /// 机构id
        /// </summary>
        public int OrgId { get; set; }
        /// <summary>
        /// 面值
        /// </summary>
        public decimal NominalFee { get; set; }

        /// <summary>
        /// 加密手机号
        /// </summary>
        public string EncryptMobile { get; set; }

        /// <summary>
        /// 加密手机号扰乱码
        /// </summary>
        public string EncryptSalt { get; set; }

        /// <summary>
        /// 会员类别
        /// </summary>
        public int MemberType { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string MN { get; set; }

        /// <summary>
        /// 限制使用金额
        /// </summary>
        public decimal LimitUseMoney { get; set; }

        /// <summary>
        /// 退卡余额：0本商户退卡 1允许未授权退卡 2授权退卡
        /// </summary>
        public int BackCardBalanceAllowUnauthorized { get; set; }

        /// <summary>
        /// 获取E卡真实手机号
        /// </summary>
        public string RealMobile { get
            {
                // With no encrypted number, whitespace-only included, the plain Mobile value is
                // returned as it is, even if null.
                if (string.IsNullOrWhiteSpace(EncryptMobile))
                {
                    return Mobile;
                }
                else
                {
                    // The salt is EncryptSalt followed by the card id left-padded with zeros to
                    // eight characters; for salt ab and card id 123 it is ab00000123, and ids
                    // longer than eight digits go in unpadded.
                    string salt = this.EncryptSalt + this.MemberCardId.ToString().PadLeft(8, '0');
                    return SecurityUtil.SqlDesDecrypt(salt, EncryptMobile);
                }
            } }


        /// <summary>
        /// 是否跨商家会员卡
        /// </summary>
        /// <param name="shopCode"></param>
        /// <returns></returns>
        public bool IsCrossMember(string shopCode)
        {
            // Cross-shop only when MC is set and is not a substring of shopCode; a blank MC
            // returns false without reading shopCode, while a non-blank MC needs a non-null
            // shopCode. Example: MC 12 with shopCode 3120 is not cross-shop, with 3456 it is.
            if (!string.IsNullOrWhiteSpace(MC) && !shopCode.Contains(MC))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 将NULL值转化问空
        /// </summary>
        public void ConvertNullToEmpty()
        {
            // Walks the public properties by reflection; only readable ones whose type is exactly
            // string and whose current value is null are set to empty, so nullable dates and
            // numbers are left alone. Reading each property runs its getter, computed ones such as
            // RealMobile included.
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if (property.CanRead)
                {
                    if (property.PropertyType.FullName == "System.String" && property.GetValue(this, null) == null)
                    {
                        property.SetValue(this, string.Empty, null);
                    }
                }
            }
        }

        public string CardMediaDesc
        {
            get
            {
                // CardMedia 1 and 2 give the magnetic and IC card texts; every other value,
                // including the default 0, gives the electronic card text.
                switch (CardMedia)
                {
                    case 1:
                        return "磁卡";
                    case 2:
                        return "IC卡";
                    default:
                        return "电子卡";
                }
            }
        }
    }
}
