using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 单品沽清份数模式
    /// </summary>
    public enum DishSaleOutPortionsMode
    {
        /// <summary>
        /// 单位沽清比
        /// </summary>
        [EnumDescription("单位沽清比")]
        PortionsRate = 1,
        /// <summary>
        /// 单位数量沽清
        /// </summary>
        [EnumDescription("单位数量沽清")]
        PortionsNum
    }
}
