namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 有效类型
    /// </summary>
    public enum MemCouponValidTimeType
    {
        /// <summary>
        /// 时间段
        /// </summary>
        TimeSpan = 1,
        /// <summary>
        /// 营业时间段
        /// </summary>
        BusinessTimespan,
    }
}
