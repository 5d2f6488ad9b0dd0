namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 登录方式
    /// </summary>
    public enum LoginWayType
    {
        /// <summary>
        /// 无
        /// </summary>
        None = -1,
        /// <summary>
        /// 账号
        /// </summary>
        Account = 0,
        /// <summary>
        /// 刷卡
        /// </summary>
        Card = 1,
        /// <summary>
        /// 账号和刷卡
        /// </summary>
        AccountAndCard = 2
    }
}
