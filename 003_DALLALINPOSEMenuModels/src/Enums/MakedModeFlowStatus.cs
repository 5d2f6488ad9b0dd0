namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 做法模式流程状态
    /// </summary>
    public enum MakedModeFlowStatus
    {
        /// <summary>
        /// 未开始
        /// </summary>
        UnAssigned = 1,
        /// <summary>
        /// 已开始
        /// </summary>
        Assigned = 2,
        /// <summary>
        /// 已结束
        /// </summary>
        MakedEnd = 3
    }
}
