using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{   /// <summary>
    /// 商品大类打印分组类型
    /// </summary>
    public enum PrintDishGroupType
    {
        /// <summary>
        /// 否，不分组
        /// </summary>
        [EnumDescription("不分组")]
        None = 0,
        /// <summary>
        /// 按商品大类分组
        /// </summary>
        [EnumDescription("按商品大类分组")]
        Parent,
        /// <summary>
        /// 按商品小类分组
        /// </summary>
        [EnumDescription("按商品小类分组")]
        Child,
        /// <summary>
        /// 按出品部分组
        /// </summary>
        [EnumDescription("按出品部分组")]
        Department,
    }
}
