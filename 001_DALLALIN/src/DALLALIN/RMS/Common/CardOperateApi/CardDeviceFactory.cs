/*
 * Chooses the card reader API for a device model name, converting the port name through
 * MHCardOperateApi.TransPort2MH; any model not listed throws NotSupportedException.
 */
using System;

namespace DALLALIN.RMS.Common.CardOperateApi
{
    public class CardDeviceFactory
    {
        public static AbstractCardDeviceApi GetCardDeviceApi(string cardType, string portName, int baud = 9600)
        {
            switch (cardType)
            {
                case "RF-EYE-U010":
                case "URF-R330":
                case "MRF-35":
                    return MHCardOperateApi.Instance(MHCardOperateApi.TransPort2MH(portName), baud);
                case "URD-R310":
                    // This model uses a different API class but the same port-number conversion.
                    return MwicOperateApi.Instance(MHCardOperateApi.TransPort2MH(portName), baud);
                default:
                    throw new NotSupportedException("未支持的读卡器设备");

            }
        }
    }
}
