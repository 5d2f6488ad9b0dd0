namespace DALLALIN.RMS.BusinessLogicCommon.Models;

/// <summary>
/// 计价用的会员卡
/// </summary>
public class MemberCardModel
{
    /// <summary>
    /// 卡的会员优惠方式：1 会员折扣，2 会员价，0 无；只用同方式的会员优惠方案
    /// </summary>
    public int CouponType { get; set; }
}
