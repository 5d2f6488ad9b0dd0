/*
 * Gathers facts about the local network and makes simple HTTP calls: host name, IPv4 addresses,
 * broadcast addresses, a MAC address found in three separate ways, and IPv4 range arithmetic. Most
 * lookups catch failures and return an empty string or list, logging most of them, while the HTTP
 * helpers let request errors reach the caller. GetIP() resolves the name from GetHostName, and
 * GetSegmentIP and GetEffectiveIps filter or reorder the list built by GetIPs. The MAC routines
 * call native NetBIOS and IP Helper functions through the nested interop types, whose field order
 * must match the native layouts. IpConverter turns dotted IPv4 text into a uint whose high byte is
 * the first octet, so the range helpers can compare and combine addresses as numbers.
 */
using DALLALIN.RMS.Common.Exceptions;
using DALLALIN.RMS.Common.Log;
using App.Crypto;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;

namespace DALLALIN.RMS.Common
{
    public static class NetWorkUtil
    {
        /// <summary>
        /// 解析系统Dll库获取网卡物理地址
        /// </summary>
        [DllImport("NETAPI32.DLL", EntryPoint = "Netbios")]
        internal static extern char Netbios(ref NetbiosControlBlock ncb);
        /// <summary>
        /// 解析系统Dll库获取网卡物理地址
        /// </summary>
        [DllImport("Iphlpapi.dll", EntryPoint = "GetAdaptersAddresses")]
        public static extern uint GetAdaptersAddresses(uint Family, uint flags, IntPtr Reserved, IntPtr PAdaptersAddresses, ref uint pOutBufLen);

        /// <summary>
        /// Ping 指令测试网络
        /// </summary>
        public static bool Ping(string hostNameOrAddress)
        {
            // Only an IPStatus.Success reply within 1000 ms counts as reachable. Timeouts, other
            // reply statuses and any exception, such as an unresolvable host name, all yield
            // false, and exceptions are logged.
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();

                // Use the default Ttl value which is 128,
                // but change the fragmentation behavior.
                options.DontFragment = true;

                string data = "test network";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                int timeout = 1000;
                PingReply reply = pingSender.Send(hostNameOrAddress, timeout);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogUtil.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// 获取主机名
        /// </summary>
        public static string GetHostName()
        {
            // The name stays empty when Dns.GetHostName throws, so callers such as GetIP() receive
            // an empty name rather than an exception.
            string hostname = string.Empty;
            try
            {
                hostname = Dns.GetHostName();
            }
            catch (Exception ex)
            {
                LogUtil.Error("解析当前主机名称失败", ex);
            }
            return hostname;
        }

        /// <summary>
        /// 获取当前机器IP 
        /// </summary>
        public static string GetIP()
        {
            // Resolves this machine's own name through DNS, so the result follows GetIP(string)'s
            // choice of address and is empty when either step fails.
            return GetIP(GetHostName());
        }

        /// <summary>
        /// 获取广播IP
        /// </summary>
        public static string GetBroadcast(string ipAddress, string subnetMask)
        {
            byte[] ipAdressBytes = IPAddress.Parse(ipAddress).GetAddressBytes();
            byte[] subnetMaskBytes = IPAddress.Parse(subnetMask).GetAddressBytes();

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                // The ~ operator promotes the byte to int, so the cast back to byte keeps only the
                // low 8 bits of the inverted mask.
                broadcastAddress[i] = (byte)(~(subnetMaskBytes[i]) | (ipAdressBytes[i]));
            }
            return new IPAddress(broadcastAddress).ToString();
        }

        /// <summary>
        /// 获取IP
        /// </summary>
        public static string GetIP(string hostName)
        {
            string ip = string.Empty;
            try
            {
                IPHostEntry iPHostEntry = System.Net.Dns.GetHostEntry(hostName);
                if (iPHostEntry != null && iPHostEntry.AddressList != null && iPHostEntry.AddressList.Length > 0)
                {
                    IPAddress address = null;
                    if (iPHostEntry.AddressList.Length > 1)
                    {
                        address = iPHostEntry.AddressList.Where(p => p.AddressFamily == AddressFamily.InterNetwork).OrderBy(p => p.ToString()).FirstOrDefault();
                    }
                    else
                    {
                        address = iPHostEntry.AddressList[0];
                    }
                    if (address != null)
                    {
                        ip = address.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("获取当前IP失败", ex);
            }
            return ip;
        }

        public static string GetSegmentIP(string ip)
        {
            // The fallback is the first local IP, or empty when no adapter qualifies.
            List<string> ips = GetIPs();
            try
            {
                var tag = IPAddress.Parse(ip);
                // An address without a dot makes LastIndexOf return -1, so the segment is empty
                // and the first local address matches.
                var segment = ip.Substring(0, ip.LastIndexOf(".") + 1);
                foreach (var item in ips)
                {
                    if (item.StartsWith(segment))
                    {
                        return item;
                    }
                }
            }
            catch
            {

            }
            return ips.FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// Collects the IPv4 unicast addresses of Ethernet and Wi-Fi interfaces that are up and
        /// whose description does not contain "Virtual" (a case-sensitive match), in the order the
        /// interfaces are enumerated. An adapter with several IPv4 addresses contributes all of
        /// them. An exception part way through returns the addresses gathered so far.
        /// </summary>
        public static List<string> GetIPs()
        {
            List<string> ips = new List<string>();
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet || ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    {
                        if (ni.OperationalStatus == OperationalStatus.Up && ni.Description.Contains("Virtual") == false)
                        {
                            foreach (UnicastIPAddressInformation address in ni.GetIPProperties().UnicastAddresses)
                            {
                                if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    ips.Add(address.Address.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("获取当前IP失败", ex);
            }
            return ips;
        }

        public static List<string> GetEffectiveIps()
        {
            var ips = GetIPs();
            List<string> localIps = new List<string>();
            foreach (var ip in ips)
            {
                if (ip == "127.0.0.1")
                    continue;

                if (ip.StartsWith("192.168."))
                {
                    if (!localIps.Exists(p => p.StartsWith("192.168.")))
                    {
                        localIps.Insert(0, ip);
                    }
                    else
                    {
                        localIps.Add(ip);
                    }
                }
                else
                {
                    localIps.Add(ip);
                }
            }
            return localIps;
        }

        /// <summary>
        /// Connecting a UDP socket sends no packet. It only makes the OS choose a route to the
        /// given public address, so LocalEndPoint shows the address of the interface that route
        /// would use. With no route, Connect throws, the error is logged and the result is empty.
        /// </summary>
        public static string GetLocalIp()
        {
            try
            {
                string localIP = string.Empty;
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, 0))
                {
                    socket.Connect("8.8.8.8", 65530);
                    localIP = (socket.LocalEndPoint as IPEndPoint).Address.ToString();
                }
                return localIP;
            }
            catch (Exception ex)
            {
                LogUtil.Error("获取本机Ip错误", ex);
            }
            return string.Empty;
        }


        #region 获取Mac的实现方式
        /// <summary>
        /// 通过NetBios获得Mac地址
        /// </summary>
        public static string GetMacAddressByNetBios()
        {
            // Works in three NetBIOS steps. NCBENUM lists the LAN adapter numbers, then for each
            // one NCBRESET prepares it and NCBASTAT fills a status buffer whose first six bytes
            // are the MAC. The MACs of all adapters that answer are joined into one
            // colon-separated string, so two adapters give twelve hex pairs. A failed enumeration
            // or any failed reset returns an empty string, and exceptions are swallowed.
            string mac = "";
            try
            {
                string result = "";

                NetbiosControlBlock ncb = new NetbiosControlBlock();
                ncb.ncb_command = (byte)NetbiosConstants.NCBENUM;

                int bufferSize = Marshal.SizeOf(typeof(LanaEnumeration));
                ncb.ncb_buffer = Marshal.AllocHGlobal(bufferSize);
                ncb.ncb_length = (ushort)bufferSize;

                char retcode = Netbios(ref ncb);
                // The structure is copied out of unmanaged memory before the buffer is freed, so
                // lana_Enum stays readable afterwards. The return code is checked after the free,
                // so the buffer is released on failure too.
                LanaEnumeration lana_Enum = (LanaEnumeration)Marshal.PtrToStructure(ncb.ncb_buffer, typeof(LanaEnumeration));
                Marshal.FreeHGlobal(ncb.ncb_buffer);
                if (retcode != 0)
                {
                    return "";
                }

                for (int i = 0; i < lana_Enum.length; i++)
                {
                    ncb.ncb_command = (byte)NetbiosConstants.NCBRESET;
                    ncb.ncb_lana_num = lana_Enum.lana[i];

                    if (Netbios(ref ncb) != 0)
                    {
                        return "";
                    }

                    ncb.ncb_command = (byte)NetbiosConstants.NCBASTAT;
                    ncb.ncb_lana_num = lana_Enum.lana[i];
                    ncb.ncb_callname[0] = 42;

                    var statusSize = Marshal.SizeOf(typeof(AdapterStatus));
                    // Room is made for the status record plus 30 name entries, matching
                    // AdapterStatusInfo, although only the status part is read back.
                    var nameBuffersSize = Marshal.SizeOf(typeof(NameBufferEntry)) * (int)NetbiosConstants.NUM_NAMEBUF;

                    bufferSize = statusSize + nameBuffersSize;

                    ncb.ncb_buffer = Marshal.AllocHGlobal(bufferSize);
                    ncb.ncb_length = (ushort)bufferSize;

                    char retcode2 = Netbios(ref ncb);
                    AdapterStatusInfo adapterStatus = default;
                    adapterStatus.adapt = (AdapterStatus)Marshal.PtrToStructure(ncb.ncb_buffer, typeof(AdapterStatus));
                    Marshal.FreeHGlobal(ncb.ncb_buffer);
                    if (retcode2 == 0)
                    {
                        if (i > 0)
                        {
                            result += ":";
                        }
                        // {0,2:X} pads with spaces, which the Replace below turns into leading
                        // zeros, e.g. "A:3" becomes "0A:03".
                        result += string.Format("{0,2:X}:{1,2:X}:{2,2:X}:{3,2:X}:{4,2:X}:{5,2:X}", adapterStatus.adapt.adapter_address[0], adapterStatus.adapt.adapter_address[1], adapterStatus.adapt.adapter_address[2], adapterStatus.adapt.adapter_address[3], adapterStatus.adapt.adapter_address[4], adapterStatus.adapt.adapter_address[5]);
                    }
                }
                // The earlier format pads with spaces, and this Replace turns those spaces into
                // the leading zeros of each hex pair.
                mac = result.Replace(' ', '0');
            }
            catch { }

            return mac;
        }

        /// <summary>
        /// 通过适配器获得Mac
        /// </summary>
        public static string GetMacAddressByAdapter()
        {
            // Walks the native adapter list through each record's Next pointer and formats the
            // first six bytes of each hardware address as XX:XX:XX:XX:XX:XX. The first adapter
            // whose AdapterName is a subkey of the Tcpip Interfaces registry key is chosen. If no
            // adapter qualifies, or any exception occurs, the result is empty.
            string mac = "";
            try
            {
                IntPtr ptr = 0;
                uint pOutBufLen = 100;
                ptr = Marshal.AllocHGlobal(100);
                // The call starts with a 100-byte guess. 111 is the buffer-overflow result, after
                // which pOutBufLen holds the size needed and the call is repeated once. The
                // unmanaged buffer is freed after the adapter list has been walked.
                if (GetAdaptersAddresses(0, 0, 0, ptr, ref pOutBufLen) == 111)
                {
                    Marshal.FreeHGlobal(ptr);
                    ptr = Marshal.AllocHGlobal((int)pOutBufLen);
                    GetAdaptersAddresses(0, 0, 0, ptr, ref pOutBufLen);
                }
                IP_Adapter_Addresses ipAdapterAddr = new IP_Adapter_Addresses();
                IntPtr pIpAdapterAddress = ptr;
                while (pIpAdapterAddress != IntPtr.Zero)
                {
                    // This overload fills the existing IP_Adapter_Addresses instance in place,
                    // which needs a reference type; that is why IP_Adapter_Addresses is a class.
                    Marshal.PtrToStructure<IP_Adapter_Addresses>(pIpAdapterAddress, ipAdapterAddr);
                    string finalAdapterName = Marshal.PtrToStringAnsi(ipAdapterAddr.AdapterName);
                    string strDescription = Marshal.PtrToStringAuto(ipAdapterAddr.FriendlyName);
                    string strMac = string.Empty;
                    for (int i = 0; i < 6; i++)
                    {
                        // X2 always gives two uppercase hex digits, so byte 10 becomes "0A". The
                        // last two bytes of the 8-byte field are not used.
                        strMac += string.Format("{0:X2}", ipAdapterAddr.PhysicalAddress[i]);
                        if (i < 5)
                            strMac += ":";
                    }

                    using RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters\Interfaces");
                    // The registry key is opened again for every adapter and disposed at the end
                    // of each pass. If the key path is missing, key is null, the call throws, and
                    // the catch returns an empty result.
                    if (key.OpenSubKey(finalAdapterName) != null)
                    {
                        mac = strMac;
                        break;
                    }
                    pIpAdapterAddress = ipAdapterAddr.Next;
                }
                Marshal.FreeHGlobal(ptr);
            }
            catch { }
            return mac;
        }

        /// <summary>
        /// 通过DNS获得Mac
        /// </summary>
        public static string GetMacAddressByDns()
        {
            // Queries WMI's Win32_NetworkAdapterConfiguration and returns the MacAddress of the
            // first instance with IPEnabled true, in WMI's enumeration order. No match, or any
            // exception, gives an empty string. The text is returned exactly as WMI reports it,
            // unlike the other two routes, which format the bytes themselves.
            string mac = "";
            try
            {
                string localHost = Dns.GetHostName();
                var mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                var moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if (mo["IPEnabled"].ToString() == "True")
                    {
                        mac = mo["MacAddress"].ToString();
                        break;
                    }
                }
            }
            catch (Exception) { }
            return mac;
        }
        #endregion


        public static string ResponseByGet(string url, string param)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new MessageException("url不能为空值");
            }
            url = url.Trim();
            if (!string.IsNullOrEmpty(param))
            {
                if (!url.EndsWith("?"))
                {
                    url += "?";
                }
                url += param;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                var response = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                var result = reader.ReadToEnd();
                //关闭对象
                reader.Close();
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends param as a form-encoded body. ContentLength is the UTF-8 byte count, not the
        /// character count; the two differ for non-ASCII text. With an empty param no body is
        /// written. Validation, error propagation and UTF-8 reading work as in ResponseByGet.
        /// </summary>
        public static string ResponseByPost(string url, string param)
        {
            if (string.IsNullOrEmpty(url))
            {
                throw new MessageException("url不能为空值");
            }
            url = url.Trim();
            try
            {
                // 以Post方式连接通讯接口
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                if (!string.IsNullOrEmpty(param))
                {
                    byte[] byteArray = Encoding.UTF8.GetBytes(param); //转化
                    request.ContentLength = byteArray.Length;

                    Stream dataStream = request.GetRequestStream();
                    dataStream.Write(byteArray, 0, byteArray.Length);//写入参数
                    dataStream.Close();
                }

                var response = (HttpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                var result = reader.ReadToEnd();
                //关闭对象
                reader.Close();
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static string SendPostRequest(string url, Dictionary<string, string> parameters)
        {
            return SendRequest(url, "POST", parameters);
        }

        public static string SendGetRequest(string url, Dictionary<string, string> parameters)
        {
            return SendRequest(url, "GET", parameters);
        }

        /// <summary>
        /// Only the exact, case-sensitive strings "GET" and "POST" get parameter handling. GET puts
        /// the encoded pairs in the query string when there are any, and POST writes them as the
        /// body even when there are none. parameters must not be null. Exceptions propagate after
        /// the finally block closes whatever was opened.
        /// </summary>
        private static string SendRequest(string url, string method, Dictionary<string, string> parameters)
        {
            StreamWriter requestWriter = null;
            StreamReader responseReader = null;
            string responseData = null;

            if (method.Equals("GET") && parameters.Count > 0)
            {
                url = url + "?" + ToParamString(parameters);
            }

            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = method;
            request.ContentType = "application/x-www-form-urlencoded";
            // Turning off Expect: 100-continue sends the POST body at once instead of waiting
            // first for the server's interim reply.
            request.ServicePoint.Expect100Continue = false;

            // POST请求类型时需要将访问参数写入到请求的内容中
            System.IO.Stream stream = null;
            try
            {
                if (method.Equals("POST"))
                {
                    requestWriter = new StreamWriter(request.GetRequestStream());
                    requestWriter.Write(ToParamString(parameters));
                    requestWriter.Close();

                    // Clearing the reference after Close keeps the finally block from closing the
                    // writer a second time.
                    requestWriter = null;
                }

                // 接收HTTP响应
                stream = request.GetResponse().GetResponseStream();
                responseReader = new StreamReader(stream);
                responseData = responseReader.ReadToEnd();
            }
            finally
            {
                if (requestWriter != null)
                {
                    requestWriter.Close();
                    requestWriter = null;
                }

                if (stream != null)
                {
                    stream.Close();
                    stream = null;
                }

                if (responseReader != null)
                {
                    responseReader.Close();
                    responseReader = null;
                }

                request = null;
            }

            return responseData;
        }

        /// <summary>
        /// 向url发起POST请求，请求的内容为data
        /// </summary>
        /// <param name="data">post数据</param>
        /// <param name="url">请求的url</param>
        /// <returns>url对data的响应</returns>
        public static string SendPOST(byte[] data, string url)
        {
            string result = string.Empty;

            Stream newStream;
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            // WebRequest.Create returns a non-HTTP request for schemes such as file:, so the as
            // cast yields null and the method throws ApplicationException.
            if (request == null)
            {
                throw new ApplicationException(string.Format("Invalid url string: {0}", url));
            }

            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST";
            request.ContentLength = data.Length;

            // The body is written before the try block, so failures while sending propagate just
            // like failures while reading the response. A null data array throws earlier, when
            // ContentLength is set.
            Stream requestStream = request.GetRequestStream();
            requestStream.Write(data, 0, data.Length);
            requestStream.Close();

            try
            {
                newStream = request.GetResponse().GetResponseStream();
            }
            catch (Exception)
            {
                throw;
            }

            using (StreamReader sr = new StreamReader(newStream, System.Text.Encoding.GetEncoding("UTF-8")))
            {
                result = sr.ReadToEnd();
            }
            newStream.Close();

            return result;
        }

        /// <summary>
        /// Only the values are URL-encoded (a space becomes +); keys are used verbatim. For
        /// example, {"a":"x y","b":"1&amp;2"} gives "a=x+y&amp;b=1%262". Pairs follow the
        /// dictionary's enumeration order, and an empty dictionary gives an empty string.
        /// </summary>
        public static string ToParamString(Dictionary<string, string> self)
        {
            List<string> paramList = new List<string>();
            foreach (var item in self)
            {
                paramList.Add(string.Format("{0}={1}", item.Key, HttpUtility.UrlEncode(item.Value)));
            }
            return string.Join("&", paramList);
        }



        /// <summary>
        /// ip生成器
        /// </summary>
        public static IEnumerable<string> GenerateIPRange(string baseIP, int start, int count)
        {
            uint baseInt = IpConverter.IpToUInt(baseIP);
            uint prefixMask = baseInt & 0xFFFFFF00;
            // 生成指定数量的IP地址
            for (int i = 0; i < count; i++)
            {
                // 计算当前IP的最后一段
                byte lastOctet = (byte)((start + i) % 256);
                // 组合成完整的uint
                uint currentIPInt = prefixMask | lastOctet;

                yield return IpConverter.UIntToIp(currentIPInt);
            }
        }

        /// <summary>
        /// 判断ip是否在指定区间
        /// 如：
        ///    startIP = "192.168.1.5";
        ///    endIP = "192.168.1.10";
        ///    ip = "192.168.1.8";
        /// </summary>
        public static bool IsIPInRange(string ip, string startIP, string endIP)
        {
            uint searching = IpConverter.IpToUInt(ip);
            uint start = IpConverter.IpToUInt(startIP);
            uint end = IpConverter.IpToUInt(endIP);

            return (searching >= start && searching <= end);
        }
        /// <summary>
        /// Mirrors the NetBIOS adapter status buffer: the status record followed by 30 name
        /// entries. Only adapt is filled by GetMacAddressByNetBios, and NameBuff stays null.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        internal struct AdapterStatusInfo
        {
            public AdapterStatus adapt;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)NetbiosConstants.NUM_NAMEBUF)]
            public NameBufferEntry[] NameBuff;
        }

        /// <summary>
        /// Field order and sizes must match the native adapter record, because PtrToStructure
        /// copies by position. Next links to the following adapter and is IntPtr.Zero at the end of
        /// the list. Only AdapterName, FriendlyName, PhysicalAddress and Next are read here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class IP_Adapter_Addresses
        {
            public uint Length; // Length of this structure.  
            public uint IfIndex;
            public IntPtr Next;
            public IntPtr AdapterName;
            public IntPtr FirstUnicastAddress;
            public IntPtr FirstAnycastAddress;
            public IntPtr FirstMulticastAddress;
            public IntPtr FirstDnsServerAddress;
            public IntPtr DnsSuffix;
            public IntPtr Description;
            public IntPtr FriendlyName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] PhysicalAddress;
            public uint PhysicalAddressLength;
            public uint flags;
            public uint Mtu;
            public uint IfType;
            public uint OperStatus;
            public uint Ipv6IfIndex;
            public uint ZoneIndices;
            public IntPtr FirstPrefix;
        }

        internal struct NameBufferEntry
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)NetbiosConstants.NCBNAMSZ)]
            public byte[] name;
            public byte name_num;
            public byte name_flags;
        }

        /// <summary>
        /// Holds the command codes for the ncb_command byte and the array sizes used by the
        /// marshalling attributes. MAX_LANA caps LanaEnumeration.lana at 254 entries.
        /// </summary>
        internal enum NetbiosConstants : int { NCBNAMSZ = 16, MAX_LANA = 254, NCBENUM = 0x37, NRC_GOODRET = 0x00, NCBRESET = 0x32, NCBASTAT = 0x33, NUM_NAMEBUF = 30 }
        /// <summary>
        /// Filled by NCBENUM: length tells how many leading entries of lana are valid adapter
        /// numbers, and the loop reads only those.
        /// </summary>
        internal struct LanaEnumeration
        {
            public byte length;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)NetWorkUtil.NetbiosConstants.MAX_LANA)]
            public byte[] lana;
        }

        /// <summary>
        /// Passed by ref to Netbios, which reads the command, lana number and buffer fields and
        /// writes back its results. ncb_buffer must point to ncb_length bytes of unmanaged memory
        /// for the whole call.
        /// </summary>
        internal struct NetbiosControlBlock
        {
            public byte ncb_command;
            public byte ncb_retcode;
            public byte ncb_lsn;
            public byte ncb_num;
            public IntPtr ncb_buffer;
            public ushort ncb_length;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)NetWorkUtil.NetbiosConstants.NCBNAMSZ)]
            public byte[] ncb_callname;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)NetWorkUtil.NetbiosConstants.NCBNAMSZ)]
            public byte[] ncb_name;
            public byte ncb_rto;
            public byte ncb_sto;
            public IntPtr ncb_post;
            public byte ncb_lana_num;
            public byte ncb_cmd_cplt;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ncb_reserve;
            public IntPtr ncb_event;
        }

        /// <summary>
        /// Only adapter_address, the six-byte hardware address at the start, is read. The remaining
        /// fields keep the record's size and order so that the copy lines up.
        /// </summary>
        internal struct AdapterStatus
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] adapter_address;

            public byte rev_major;
            public byte reserved0;
            public byte adapter_type;
            public byte rev_minor;
            public ushort duration;
            public ushort frmr_recv;
            public ushort frmr_xmit;
            public ushort iframe_recv_err;
            public ushort xmit_aborts;
            public uint xmit_success;
            public uint recv_success;
            public ushort iframe_xmit_err;
            public ushort recv_buff_unavail;
            public ushort t1_timeouts;
            public ushort ti_timeouts;
            public uint reserved1;
            public ushort free_ncbs;
            public ushort max_cfg_ncbs;
            public ushort max_ncbs;
            public ushort xmit_buf_unavail;
            public ushort max_dgram_size;
            public ushort pending_sess;
            public ushort max_cfg_sess;
            public ushort max_sess;
            public ushort max_sess_pkt_size;
            public ushort name_count;
        }
    }
}
namespace App.Crypto
{
    /// <summary>
    /// Converts between dotted IPv4 text and a uint whose high byte is the first octet, so numeric
    /// order equals address order.
    /// </summary>
    static class IpConverter
    {
        public static uint IpToUInt(string ipAddress)
        {
            // 解析IP地址为字节数组
            byte[] bytes = System.Net.IPAddress.Parse(ipAddress).GetAddressBytes();
            // 确保字节数组是小端序格式
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            return BitConverter.ToUInt32(bytes, 0);
        }

        public static string UIntToIp(uint thisIP)
        {
            byte[] bytes = BitConverter.GetBytes(thisIP);
            if (BitConverter.IsLittleEndian)
            {
                // Reverses the bytes the same way as IpToUInt, so UIntToIp(IpToUInt(s)) gives back
                // s in canonical dotted form.
                Array.Reverse(bytes);
            }
            return new System.Net.IPAddress(bytes).ToString();
        }

        public static uint IncrementLowestOctet(uint baseIP, int offset = 1)
        {
            byte lastOctet = (byte)(baseIP & 0xFF);
            lastOctet = (byte)((lastOctet + offset) % 256);
            return (baseIP & 0xFFFFFF00) | lastOctet;
        }
    }
}
