using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印方式
    /// </summary>
    public enum PrintWay
    {
        /// <summary>
        /// 热敏
        /// </summary>
        [EnumDescription("热敏")]
        ReMin = 0,
        /// <summary>
        /// 针打
        /// </summary>
        [EnumDescription("针打")]
        ZhenDa = 1
    }
}
