namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public enum DiningOrderStatus
    {
        /// <summary>
        /// 在餐
        /// </summary>
        Take = 1,
        /// <summary>
        /// 预结
        /// </summary>
        Bill,
        /// <summary>
        /// 完成
        /// </summary>
        Over = 99,
    }
}
