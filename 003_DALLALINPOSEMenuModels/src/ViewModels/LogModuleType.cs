using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 日志类型.
    /// </summary>
    public enum LogModuleType
    {
        /// <summary>
        /// 前台系统
        /// </summary>
        [EnumDescription("前台系统")]
        POS = 10
    }
}
