using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印机状态
    /// 1:工作正常；2:脱机；3:故障；4:缺纸
    /// </summary>
    public enum PrinterStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        [EnumDescription("正常")]
        OK = 1,
        /// <summary>
        /// 脱机
        /// </summary>
        [EnumDescription("脱机")]
        OffLine = 2,
        /// <summary>
        /// 故障
        /// </summary>
        [EnumDescription("故障")]
        Fault = 3,
        /// <summary>
        /// 缺纸
        /// </summary>
        [EnumDescription("缺纸")]
        PaperOut = 4
    }
}
