using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 套餐类别属性
    /// </summary>
    public enum PackageCategoryType
    {
        /// <summary>
        /// Zero means no category and carries no description attribute. The described values start
        /// at 1, and Temporary is 3.
        /// </summary>
        None = 0,
        /// <summary>
        /// 普通
        /// </summary>
        [EnumDescription("普通")]
        Normal = 1,
        /// <summary>
        /// 分组
        /// </summary>
        [EnumDescription("分组")]
        Group,
        /// <summary>
        /// 临时
        /// </summary>
        [EnumDescription("临时")]
        Temporary,
    }
}
