using System;

namespace DALLALIN.RMS.Common.CardOperateApi
{
    /// <summary>
    /// This is the contract for card reader/writer devices. Each method returns a success flag and
    /// a string whose meaning is left to the implementation. ReadCardNo and IsEmptyCard also report
    /// device health through isDeviceOk.
    /// </summary>
    public abstract class AbstractCardDeviceApi
    {
        /// <summary>
        /// 测试连接设备
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        /// <returns></returns>
        public abstract Tuple<bool, string> TestConnect(short port, int baud);

        /// <summary>
        /// 读card
        /// </summary>
        /// <param name="isDeviceOk"></param>
        /// <returns></returns>
        public abstract Tuple<bool, string> ReadCardNo(out bool isDeviceOk);

        /// <summary>
        /// 连续读卡，直到停止读卡
        /// </summary>
        /// <returns></returns>
        public abstract Tuple<bool, string> ReadCardNoContinue();

        /// <summary>
        /// 重置为空白卡
        /// </summary>
        /// <param name="merchantCode"></param>
        /// <returns></returns>
        public abstract Tuple<bool, string> ResetToEmptyCard(string merchantCode);


        /// <summary>
        /// 写入卡号
        /// </summary>
        /// <param name="cardNo"></param>
        /// <param name="merchantCode"></param>
        /// <returns></returns>
        public abstract Tuple<bool, string> WriteCard(string cardNo, string merchantCode);

        /// <summary>
        /// 是否是空白卡
        /// </summary>
        public abstract Tuple<bool, string> IsEmptyCard(out bool isDeviceOk);
    }
}
