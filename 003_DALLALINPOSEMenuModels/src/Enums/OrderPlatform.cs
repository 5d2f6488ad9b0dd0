namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 点单平台
    /// </summary>
    public enum OrderPlatform
    {
        /// <summary>
        /// 微信
        /// </summary>
        WX = 1,
        /// <summary>
        /// C端
        /// </summary>
        KB,
        /// <summary>
        /// POS
        /// </summary>
        POS,
    }
}
