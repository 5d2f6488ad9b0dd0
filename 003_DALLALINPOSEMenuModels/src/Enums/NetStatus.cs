namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 网络状态
    /// </summary>
    public enum NetStatus
    {
        /// <summary>
        /// 网络错误
        /// </summary>
        Error = 0,
        /// <summary>
        ///网络不稳定
        /// </summary>
        Poor = 1,
        /// <summary>
        /// 网络正常
        /// </summary>
        Good = 2,
        /// <summary>
        /// 在线（同 Good）
        /// </summary>
        Online = Good,
        /// <summary>
        /// 离线（同 Error）
        /// </summary>
        Offline = Error
    }
}
