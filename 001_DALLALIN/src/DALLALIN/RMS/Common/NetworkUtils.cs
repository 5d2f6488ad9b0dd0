/*
 * Finds the device's local IPv4 address on Android by asking ConnectivityManager which network is
 * active. For Ethernet it scans the Java network interfaces for the first non-loopback IPv4
 * address; for Wi-Fi it reads WifiManager's packed integer address and turns it into dotted text
 * with IntIP2StringIP. No connection, another network type or a failed scan gives null.
 */
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Java.Net;
using Java.Util;

namespace DALLALIN.RMS.Common
{
    public static class NetworkUtils
    {
        /// <summary>
        /// 获取内网 IP 地址
        /// </summary>
        /// <param name="context">上下文</param>
        /// <returns>内网IP地址</returns>
        public static string GetIntranetIPAddress(Context context)
        {
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            var activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            if (activeNetworkInfo != null && activeNetworkInfo.IsConnected)
            {
                if (activeNetworkInfo.Type == ConnectivityType.Ethernet)
                {
                    return getLocalIpAddress(); //有线网络
                }
                else if (activeNetworkInfo.Type == ConnectivityType.Wifi)
                {
                    var wifiManager = (WifiManager)context.GetSystemService(Context.WifiService);
                    var wifiInfo = wifiManager.ConnectionInfo;
                    // WifiManager packs the address into an int with the first octet in the lowest
                    // byte.
                    var ipAddress = wifiInfo.IpAddress;
                    return IntIP2StringIP(ipAddress); //WIFI
                }
            }

            return null;
        }

        public static string IntIP2StringIP(int ip)
        {
            return (ip & 0xFF) + "." +
                   ((ip >> 8) & 0xFF) + "." +
                   ((ip >> 16) & 0xFF) + "." +
                   ((ip >> 24) & 0xFF);
        }

        /// <summary>
        /// 获取有线ip
        /// </summary>
        public static string getLocalIpAddress()
        {
            try
            {
                var allNetInterfaces = Collections.List(NetworkInterface.NetworkInterfaces);
                for (int i = 0; i < allNetInterfaces.Count; i++)
                {
                    var address = Collections.List(((NetworkInterface)allNetInterfaces[i]).InetAddresses);
                    for (int j = 0; j < address.Count; j++)
                    {
                        try
                        {
                            // The as-cast turns IPv6 addresses into null, so only IPv4 addresses
                            // are considered.
                            var inetAddress = address[j] as Inet4Address;
                            if (inetAddress != null)
                            {
                                string ip = inetAddress.HostAddress;
                                // The first non-loopback IPv4 address in enumeration order wins,
                                // so with several adapters the result depends on that order.
                                if (!inetAddress.IsLoopbackAddress)
                                {
                                    return ip;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached when no interface has a qualifying address or the enumeration threw; both
            // cases give null.
            return null;
        }
    }
}
