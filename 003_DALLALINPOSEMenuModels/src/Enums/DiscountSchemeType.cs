namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 折扣方案的类型
    /// </summary>
    public enum DiscountSchemeType
    {
        /// <summary>
        /// 按照商品识别
        /// </summary>
        Dish = 1,
        /// <summary>
        /// 按照大类识别
        /// </summary>
        DishType = 2,
    }
}
