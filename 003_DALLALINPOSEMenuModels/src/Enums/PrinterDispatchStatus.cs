using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印机分发状态
    /// </summary>
    public enum PrinterDispatchStatus
    {
        /// <summary>
        /// 未分发
        /// </summary>
        [EnumDescription("未分发")]
        UnDispatch = 0,
        /// <summary>
        /// 已分发
        /// </summary>
        [EnumDescription("已分发")]
        Dispatched = 1,
        /// <summary>
        /// 已完成
        /// </summary>
        [EnumDescription("已完成")]
        Finished = 2
    }
}
