using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 划线类型
    /// </summary>
    public enum LineType
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumDescription("无")]
        None = 0,
        /// <summary>
        /// 上划线
        /// </summary>
        [EnumDescription("上划线")]
        UpLine = 1,
        /// <summary>
        /// 下划线
        /// </summary>
        [EnumDescription("下划线")]
        DownLine = 2,
        /// <summary>
        /// 上下划线
        /// </summary>
        [EnumDescription("上下划线")]
        UpAndDownLine = 3
    }
}
