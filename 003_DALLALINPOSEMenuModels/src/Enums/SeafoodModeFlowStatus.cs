using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 海鲜模式流程状态
    /// </summary>
    public enum SeafoodModeFlowStatus
    {
        /// <summary>
        /// 未起称
        /// </summary>
        NoHandler = 1,
        /// <summary>
        /// 起称等待
        /// </summary>
        WaitWeight = 2
    }
}
