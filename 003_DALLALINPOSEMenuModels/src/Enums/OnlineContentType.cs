namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 线上订单内容类型
    /// </summary>
    public enum OnlineContentType
    {
        /// <summary>
        /// 商品
        /// </summary>
        Dish = 1,
        /// <summary>
        /// 预订
        /// </summary>
        Book = 2,
        /// <summary>
        /// 外卖（混合类型）
        /// </summary>
        Takeout = 3
    }
}
