using System;

namespace DALLALIN.RMS.Common.Extends
{
    /// <summary>
    ///事件回调
    /// </summary>
    public class SerialPortEventArgs : EventArgs
    {
        /// <summary>
        /// 串口是否打开
        /// </summary>
        public bool IsOpend;
        /// <summary>
        /// 返回字节
        /// </summary>
        public byte[] ReceivedBytes;
    }
}
