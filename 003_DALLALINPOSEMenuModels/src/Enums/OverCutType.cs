using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 超出截断类型
    /// </summary>
    public enum OverCutType
    {
        /// <summary>
        /// 截断左端
        /// </summary>
        [EnumDescription("截断左端")]
        CutLeft = 1,
        /// <summary>
        /// 截断右端
        /// </summary>
        [EnumDescription("截断右端")]
        CutRight = 2,
        /// <summary>
        /// 换行
        /// </summary>
        [EnumDescription("换行")]
        ChangeLine = 3,
        /// <summary>
        /// 省略号
        /// </summary>
        [EnumDescription("省略号")]
        ShowOmit = 4
    }
}
