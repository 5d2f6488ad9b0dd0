namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// Zero means the extend item has no type. Promotion is 1 and CohereDish is 2.
    /// </summary>
    public enum OrderDishExtendItemType
    {
        /// <summary>
        /// 无
        /// </summary>
        None = 0,
        /// <summary>
        /// 促销活动或折扣方案类型
        /// </summary>
        Promotion = 1,
        /// <summary>
        /// 联动菜商品类型
        /// </summary>
        CohereDish = 2,
        /// <summary>
        /// 引用（做法引用的扩展项，比较做法时不算相同）
        /// </summary>
        Reference = 3
    }
}
