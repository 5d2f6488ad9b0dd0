/*
 * Reports facts about the local device: the machine name, a stable id and an IPv4 address. The
 * screen scale methods always return 1.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DALLALIN.RMS.Common;

/// <summary>
/// 设备信息（本机）：设备名、稳定的设备标识、第一个非回环 IPv4 地址；无屏幕时缩放比例为 1
/// </summary>
public static class AndroidHelper
{
    public static double GetWidthRate() => 1;

    public static double GetHeightRate() => 1;

    public static double GetCommonRate() => 1;

    public static string GetDeviceName() => Environment.MachineName;

    /// <summary>
    /// 本机稳定标识：机器 id 文件存在时取它，否则取机器名的 MD5
    /// </summary>
    public static string GetDeviceId()
    {
        const string machineIdFile = "/etc/machine-id";
        // On systems without this file the id comes from the machine name, so it changes if the
        // machine is renamed.
        var id = File.Exists(machineIdFile) ? File.ReadAllText(machineIdFile).Trim() : string.Empty;
        return id.IsNullOrWhiteSpace() ? Md5Utils.MD5Encrypt32(Environment.MachineName) : id;
    }

    /// <summary>
    /// The serial number is the same value as the device id.
    /// </summary>
    public static string GetDeviceSn() => GetDeviceId();

    public static string GetIPAddress()
    {
        // Takes the first IPv4 unicast address of the first up, non-loopback interface, in
        // enumeration order. It returns an empty string when there is none.
        return NetworkInterface.GetAllNetworkInterfaces()
            .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(n => n.GetIPProperties().UnicastAddresses)
            .Select(a => a.Address)
            .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? string.Empty;
    }
}
