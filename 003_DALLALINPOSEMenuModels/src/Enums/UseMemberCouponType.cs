namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 会员优惠使用类型
    /// </summary>
    public enum UseMemberCouponType
    {
        /// <summary>
        /// 自动（系统自动生成）
        /// </summary>
        Auto = 0,
        /// <summary>
        /// 使用会员特价
        /// </summary>
        UseCoupon = 1,
        /// <summary>
        /// 取消会员特价
        /// </summary>
        CancelCoupon
    }
}
