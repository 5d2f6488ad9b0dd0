using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 商品属性
    /// </summary>
    public enum DishProperty
    {
        /// <summary>
        /// 正常菜
        /// </summary>
        [EnumDescription("正常菜")]
        NormalDish = 1,
        /// <summary>
        /// 一品多吃主商品
        /// </summary>
        [EnumDescription("一品多吃主商品")]
        DishMultiMain,
        /// <summary>
        /// 一品多吃子商品
        /// </summary>
        [EnumDescription("一品多吃子商品")]
        DishMultiChild
    }
}
