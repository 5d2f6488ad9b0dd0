using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印作业状态
    /// </summary>
    public enum QueueStatus
    {
        /// <summary>
        /// 队列中
        /// </summary>
        [EnumDescription("队列中")]
        Wait = 0,
        /// <summary>
        /// 打印中
        /// </summary>
        [EnumDescription("打印中")]
        Print = 1,
        /// <summary>
        /// 打印成功
        /// </summary>
        [EnumDescription("打印成功")]
        Success = 2,
        /// <summary>
        /// 打印失败
        /// </summary>
        [EnumDescription("打印失败")]
        Fail = 3
    }
}
