/*
 * Lists member offer kinds, each carrying a display label through EnumDescription.
 */
using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 会员优惠类型
    /// </summary>
    public enum MemberCouponType
    {
        /// <summary>
        /// Zero makes None the default value.
        /// </summary>
        [EnumDescription("无")]
        None = 0,
        ///折扣会员优惠
        [EnumDescription("会员折扣")]
        Discount = 1,
        ///会员特价
        [EnumDescription("会员价")]
        VipPrice = 2
    }
}
