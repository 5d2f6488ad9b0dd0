namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 当地
    /// </summary>
    public enum ImagePosition
    {
        /// <summary>
        /// 本地
        /// </summary>
        Local = 1,
    }
}
