namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 桌台状态
    /// </summary>
    public enum TableStatus
    {
        /// <summary>
        /// 启用
        /// </summary>
        Enabled = 1,
        /// <summary>
        /// 停用
        /// </summary>
        Stop = 2
    }
}
