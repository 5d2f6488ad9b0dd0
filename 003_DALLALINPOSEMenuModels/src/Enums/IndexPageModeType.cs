namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 首页开台模式
    /// </summary>
    public enum IndexPageModeType
    {
        /// <summary>
        /// 按桌台开台
        /// </summary>
        Table = 0,
        /// <summary>
        /// 按客开台
        /// </summary>
        Customer,

    }
}
