using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 打印端口
    /// </summary>
    public enum PrintPortType
    {
        /// <summary>
        /// 不打印
        /// </summary>
        [EnumDescription("不打印")]
        None = 0,
        /// <summary>
        /// 打印机驱动
        /// </summary>
        [EnumDescription("驱动")]
        Driver = 1,
        /// <summary>
        /// 串口
        /// </summary>
        [EnumDescription("串口")]
        Port = 2,
        /// <summary>
        /// 网口
        /// </summary>
        [EnumDescription("网口")]
        NetPort = 3,
        /// <summary>
        /// USB
        /// </summary>
        [EnumDescription("USB")]
        Usb = 4,
        /// <summary>
        /// 蓝牙
        /// </summary>
        [EnumDescription("蓝牙")]
        Bluetooth = 5
    }
}
