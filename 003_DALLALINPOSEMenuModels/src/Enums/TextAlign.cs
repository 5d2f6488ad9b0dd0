using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 水平对齐方式
    /// 控制文字排版的左右居中
    /// </summary>
    public enum TextAlign
    {
        /// <summary>
        /// 左对齐
        /// </summary>
        [EnumDescription("左对齐")]
        Left = 0,
        /// <summary>
        /// 居中对齐
        /// </summary>
        [EnumDescription("居中对齐")]
        Center = 1,
        /// <summary>
        /// 右对齐
        /// </summary>
        [EnumDescription("右对齐")]
        Right = 2
    }
}
