using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 商品属性。定价库 DishPropertyEnum 用同样的值（普通菜 1、套餐 4、套餐子菜 5）
    /// </summary>
    public enum DishPropertyType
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
        DishMultiChild,
        /// <summary>
        /// 套餐主商品
        /// </summary>
        [EnumDescription("套餐主商品")]
        IsPackageMain,
        /// <summary>
        /// 套餐子商品
        /// </summary>
        [EnumDescription("套餐子商品")]
        IsPackageChild,
        /// <summary>
        /// 以下为调用方所用的别名
        /// </summary>
        IsNormal = NormalDish,
        IsMultiMain = DishMultiMain,
        IsMulti = DishMultiChild,
        PackageMain = IsPackageMain
    }
}
