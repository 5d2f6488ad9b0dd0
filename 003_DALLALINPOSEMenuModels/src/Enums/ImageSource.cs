namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 图片来源类型
    /// </summary>
    public enum ImageSource
    {
        /// <summary>
        /// 本地
        /// </summary>
        Local = 1,
    }
}
