/*
 * Forwards the device id request to AndroidHelper.GetDeviceId.
 */
namespace DALLALIN.RMS.Common;

public static class DeviceHelper
{
    public static string GetDeviceId() => AndroidHelper.GetDeviceId();
}
