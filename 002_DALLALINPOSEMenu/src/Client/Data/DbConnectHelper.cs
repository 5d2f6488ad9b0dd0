/*
 * Finds and stores the MySQL connection string for the app. CheckDBConnection first tests the
 * string kept in a settings file under the app data directory. If that string is missing or will
 * not open, DiscoverConnectionStrings sends UDP broadcast probes through StartBroadcast and
 * collects replies until none arrive in time. A single reply is used directly, and several go to
 * an optional chooser callback. A string that opens is written back to the settings file for later
 * calls.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;
using DALLALIN.RMS.Common;
using NetworkInformation = System.Net.NetworkInformation;
using DCommon = DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Client.Data;

/// <summary>
/// 连接数据库方法
/// </summary>
public static class DbConnectHelper
{
    /// <summary>
    /// 检查数据库配置文件
    /// </summary>
    /// <param name="selectConnectingAction">用户选择具体哪一个数据库连接</param>
    public static async Task<bool> CheckDBConnection(Func<List<string>, Task<string>> selectConnectingAction = null)
    {
        // Fast path: a saved string that opens returns true without any network probe.
        string connectionString = await GetSettingConnectionString();
        // 测试已保存的数据库
        // 尝试使用已保存的连接信息
        if (string.IsNullOrWhiteSpace(connectionString) || !(await CheckDbIsOK(connectionString)).Item1)
        {
            // 进行广播寻找数据库
            var connectionStrings = await DiscoverConnectionStrings(3000);
            var notExistsResult = string.Empty;
            if (!string.IsNullOrWhiteSpace(notExistsResult))
            {
                connectionStrings.Insert(0, $"|{notExistsResult}");
            }
            if (connectionStrings.Count == 0)
            {
                return false;
            }
            // 一个数据库则选择，多个选择则让用户选择
            if (connectionStrings.Count == 1)
            {
                // Replies are pipe-delimited and the second segment is the connection string, e.g.
                // "A|B|C" yields "B".
                connectionString = connectionStrings[0].Split('|', StringSplitOptions.None)[1];
            }
            else
            {
                if (selectConnectingAction != null)
                {
                    // The callback gets the raw reply lines, not split, and its return value is
                    // used as the connection string as it stands; a blank result ends in false.
                    connectionString = await selectConnectingAction(connectionStrings);
                }
                else
                {
                    connectionString = connectionStrings[0].Split('|', StringSplitOptions.None)[1];
                }
            }
            // 尝试连接数据库
            if (!string.IsNullOrWhiteSpace(connectionString))
            {
                if ((await CheckDbIsOK(connectionString)).Item1)
                {
                    // Saved only after a successful open, so a candidate that fails never replaces
                    // the stored string.
                    await SaveSettingConnectionString(connectionString);
                    return true;
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 无线扫描数据库
    /// </summary>
    /// <param name="timeout">超时时间</param>
    private static async Task<List<string>> DiscoverConnectionStrings(int timeout)
    {
        List<string> conStrings = new List<string>();
        var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        using (UdpClient listener = new UdpClient(0))
        {
            var serverIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            // Port 0 lets the OS pick a free local port; the probe payload carries this port
            // number, and this listener waits on it.
            var sourcePort = ((IPEndPoint)listener.Client.LocalEndPoint).Port;
            List<string> ipAddresses = new List<string>();
            var address = AndroidHelper.GetIPAddress();
            if (!string.IsNullOrWhiteSpace(address))
                ipAddresses.Add(address);
            foreach (var ipAddress in ipAddresses)
            {
                try
                {
                    string ipStr = ipAddress.Split('.', StringSplitOptions.None)[0] + "." + ipAddress.Split('.', StringSplitOptions.None)[1] + "." + ipAddress.Split('.', StringSplitOptions.None)[2] + ".255";

                    // The send is started without awaiting, so the listen loop below begins at
                    // once and can take replies while probes are still going out.
                    Task.Factory.StartNew(async state =>
                    {
                        await StartBroadcast(state.ToStr());
                    }, ipStr + "," + sourcePort.ToString());
                }
                catch
                {
                }
            }
            // 监听广播
            try
            {
                listener.Client.ReceiveTimeout = timeout;
                while (true)
                {
                    try
                    {
                        // Each receive has its own timeout, so the window restarts after every
                        // reply. When nothing arrives in time, WaitAsync throws TimeoutException.
                        // The inner handler does not catch it, so the outer handler logs it and
                        // the loop ends. This is the normal way out.
                        var data = await listener.ReceiveAsync().WaitAsync(TimeSpan.FromMilliseconds(timeout));
                        var bytes = data.Buffer;
                        var fromAddress = data.RemoteEndPoint;
                        var reply = Encoding.ASCII.GetString(bytes, 0, bytes.Length);
                        var databaseNames = new List<string>() { "DALLALIN11", "DALLALIN12", "DALLALIN13", "DALLALIN14", "DALLALIN15", "DALLALIN16", "DALLALIN17", "DALLALIN18", "DALLALIN19", "DALLALIN20" };
                        // Only replies starting with one of the listed name prefixes are kept;
                        // others are dropped and listening goes on.
                        if (databaseNames.Exists(t => reply.StartsWith(t)))
                        {
                            conStrings.Add(reply);
                        }
                        else
                        {
                            reply = string.Empty;
                            continue;
                        }
                    }
                    catch (SocketException ex)
                    {
                        // A socket failure ends discovery, returning the replies collected so far.
                        DCommon.LogUtil.Error("广播数据出错", ex);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                DCommon.LogUtil.Error("广播出错", ex);
            }
            listener.Close();
        }
        return conStrings;
    }

    /// <summary>
    /// 判断数据库是否完好
    /// </summary>
    public static async Task<(bool, string)> CheckDbIsOK(string connectionString)
    {
        try
        {
            // 尝试连接
            var connection = new MySqlConnection(connectionString);
            await connection.OpenAsync();
            await connection.CloseAsync();
            await connection.DisposeAsync();
            return (true, string.Empty);
        }
        catch (Exception ex)
        {
            // Any failure, including a malformed connection string, comes back as false with the
            // exception message instead of throwing.
            return (false, ex.Message);
        }
    }

    /// <summary>
    /// Inclusive range, so probes go to ten destination ports, 5670 through 5679.
    /// </summary>
    private static int startPort = 5670;
    private static int endPort = 5679;

    private static async Task StartBroadcast(object state)
    {
        try
        {
            var split = Convert.ToString(state).Split(',', StringSplitOptions.None);
            var port = split[1];
            var ipStr = split[0];
            var ipStart = ipStr.Substring(0, ipStr.LastIndexOf("."));
            string currentIp = null;
            IPAddress currentIPMask = null;
            foreach (var netInterface in NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (netInterface.NetworkInterfaceType == NetworkInformation.NetworkInterfaceType.Wireless80211 ||
                    netInterface.NetworkInterfaceType == NetworkInformation.NetworkInterfaceType.Ethernet)
                {
                    foreach (var addrInfo in netInterface.GetIPProperties().UnicastAddresses)
                    {
                        // An interface matches when its IPv4 address text contains the prefix. The
                        // break leaves only the address loop, so a later matching interface
                        // overwrites the choice.
                        if (addrInfo.Address.AddressFamily == AddressFamily.InterNetwork && addrInfo.Address.ToString().IndexOf(ipStart) >= 0)
                        {
                            currentIp = addrInfo.Address.ToString();
                            currentIPMask = addrInfo.IPv4Mask;
                            break;
                        }
                    }
                }
            }
            // With no matching local address and mask, no probe is sent.
            if (currentIp == null || currentIPMask == null)
            {
                return;
            }
            for (var i = startPort; i <= endPort; i++)
            {
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { EnableBroadcast = true };
                var type = "0";
                // The payload is ASCII "localIp|listenPort|0". The target address comes from the
                // interface's real mask, not from the /24 guess.
                var bytes = Encoding.ASCII.GetBytes($"{currentIp}|{port}|{type}");
                var ipEndPoint = new IPEndPoint(IPAddress.Parse(GetBroadcast(currentIp, currentIPMask.ToString())), i);
                // 发送出正确信息则
                await socket.SendToAsync(new ArraySegment<byte>(bytes), ipEndPoint);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// 获取已设置的连接字符串
    /// </summary>
    public static async Task<string> GetSettingConnectionString()
    {
        // Returns the whole file text unchanged, or an empty string when the file does not exist,
        // which CheckDBConnection treats as not configured.
        string filePath = Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "settings", "database.config");
        if (File.Exists(filePath))
        {
            return await File.ReadAllTextAsync(filePath);
        }
        return string.Empty;
    }

    /// <summary>
    /// 删除连接字符串
    /// </summary>
    public static void DeleteSettingConnectionString()
    {
        string filePath = Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "settings", "database.config");
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }
    /// <summary>
    /// 保存连接字符串
    /// </summary>
    public static async Task SaveSettingConnectionString(string connectionString)
    {
        var filePath = Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "settings", "database.config");
        var folder = Path.GetDirectoryName(filePath);
        if (!Directory.Exists(folder))
        {
            // The settings folder may not exist on the first save, and WriteAllTextAsync does not
            // create directories.
            Directory.CreateDirectory(folder);
        }
        await File.WriteAllTextAsync(filePath, connectionString, Encoding.UTF8);
    }

    /// <summary>
    /// 获取广播地址
    /// </summary>
    private static string GetBroadcast(string ipAddress, string subnetMask)
    {
        byte[] ipAdressBytes = IPAddress.Parse(ipAddress).GetAddressBytes();
        byte[] subnetMaskBytes = IPAddress.Parse(subnetMask).GetAddressBytes();
        //得到广播地址的字节数组格式.是子网掩码求反之后再与IP地址做或运算
        for (int i = 0; i < ipAdressBytes.Length; i++)
        {
            ipAdressBytes[i] = (byte)(~subnetMaskBytes[i] | ipAdressBytes[i]);
        }
        // 将实际的IP地址字节数组格式转换成实际IP地址,并最终返回
        return (new IPAddress(ipAdressBytes)).ToString();
    }
}
