/*
 * Gathers identity data about the Windows host and holds two process-wide hooks, an alert delegate
 * and a service provider, that startup code must set before other code relies on them. Hardware
 * pieces are read through WMI: each public ID method asks GetManagementFirstValue for one property
 * at a time and joins the results with no separator, so a missing property adds an empty string.
 * The local IPv4 address is resolved once and cached in a static field. The machine name, serial
 * and adapter MAC come from the environment, GetDeviceId and the network interface list.
 */
using System;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using DeviceId.Windows;
using Microsoft.Win32;
using DALLALIN.RMS.Common.Extends;

namespace DALLALIN.RMS.Common.Platforms
{
    public static partial class WindowsHelper
    {
        /// <summary>
        /// Stays null until SetAlertAction is called, and until then Alert does nothing.
        /// </summary>
        private static Action<(string msg, string title, string okText)> _alertAction = null;

        /// <summary>
        /// An empty value means "not resolved yet". Once filled it is never reset, so later network
        /// changes are not picked up.
        /// </summary>
        private static string _ip = string.Empty;

        private static string deviceId = string.Empty;

        /// <summary>
        /// 设置弹框委托 顶层应用入口shell需调用
        /// </summary>
        /// <param name="alertAction"></param>
        public static void SetAlertAction(Action<(string msg, string title, string okText)> alertAction)
        {
            // Each call replaces the previous delegate; the last one set wins.
            _alertAction = alertAction;
        }
        
        /// <summary>
        /// alert弹框触发
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="title">标题</param>
        /// <param name="okText">确认按钮文本</param>
        public static void Alert(string msg, string title = "系统提醒", string okText = "确定")
        {
            if (_alertAction == null) return;
            _alertAction((msg, title, okText));
        }
        
        /// <summary>
        /// The null! initializer means a read before SetIServiceProvider gets null, even though the
        /// type is non-nullable.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; private set; } = null!;

        /// <summary>
        /// 设置IOC容器
        /// </summary>
        /// <param name="sp"></param>
        public static void SetIServiceProvider(IServiceProvider sp)
        {
            ServiceProvider = sp;
        }

        /// <summary>
        /// 获取设备名称
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceName()
        {
            var msg = Environment.MachineName;
            Console.WriteLine($"DeviceName：" + msg);
            return msg;
        }

        /// <summary>
        /// Any exception from GetDeviceId is swallowed, and the method then returns an empty
        /// string.
        /// </summary>
        public static string GetDeviceSn()
        {
            var strId = string.Empty;
            try
            {
                strId = GetDeviceId();
            }
            catch (Exception e)
            {
            }

            Console.WriteLine("Serial：" + strId);
            return strId;
        }

        public static string GetMacAddress()
        {
            // Takes the first adapter in enumeration order that is up and not loopback; this may
            // be a virtual adapter. If none matches, the method returns null, and otherwise twelve
            // hex digits with no separators.
            var adapter = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(a =>
                a.OperationalStatus == OperationalStatus.Up && a.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            return adapter?.GetPhysicalAddress().ToString();
        }

        /// <summary>
        /// IP地址获取并缓存
        /// </summary>
        /// <returns></returns>
        public static string GetIPAddress()
        {
            try
            {
                // A failed lookup leaves _ip empty, so the next call tries again; only a success
                // is cached.
                if (_ip.IsNullOrWhiteSpace())
                {
                    string strIP = string.Empty;
                    using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram,
                               ProtocolType.IP)) //通过udp协议进行socket通信
                    {
                        // Connecting a UDP socket sends no packet. It only makes the OS choose a
                        // route and local interface, whose address LocalEndPoint then reports.
                        socket.Connect("8.8.8.8", 65530); //主要是向连接一个不相干的IP，这样才能访问到本机ip       
                        IPEndPoint ipEndpoint = socket.LocalEndPoint as IPEndPoint;
                        strIP = ipEndpoint.Address.ToString();
                    }
                    _ip = strIP;
                }
                return _ip;
            }
            catch (Exception ex)
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// 生成机器的指纹ID
        /// </summary>
        /// <returns></returns>
        public static string UUID()
        {
            // If several instances are returned, the value of the last one enumerated is kept. If
            // there are none, the result is null.
            string strResult = null;
            using var searcher = new ManagementObjectSearcher(new SelectQuery("select * from Win32_ComputerSystemProduct"));
            foreach (var mo in searcher.Get())
            {
                using (mo)
                {
                    strResult = mo["UUID"].ToString();
                }
            }
            return strResult;
        }
        /// <summary>
        /// A fallback chain. UniqueId is used if it is non-empty. Otherwise ProcessorId is tried.
        /// If that is also empty, Name is used (or Manufacturer when Name is empty), with
        /// MaxClockSpeed appended to it.
        /// </summary>
        public static string CpuId()
        {
            //Win32_Processor CPU处理器
            string strResult = GetManagementFirstValue("Win32_Processor", "UniqueId");
            if (strResult == "") //如果是AMD的恐怕无法获取
            {
                strResult = GetManagementFirstValue("Win32_Processor", "ProcessorId");
                if (strResult == "")
                {
                    strResult = GetManagementFirstValue("Win32_Processor", "Name");
                    if (strResult == "")
                    {
                        strResult = GetManagementFirstValue("Win32_Processor", "Manufacturer");
                    }

                    strResult += GetManagementFirstValue("Win32_Processor", "MaxClockSpeed");
                }
            }
            return strResult;
        }

        public static string BiosId()
        {
            return GetManagementFirstValue("Win32_BIOS", "Manufacturer")
                + GetManagementFirstValue("Win32_BIOS", "SMBIOSBIOSVersion")
                + GetManagementFirstValue("Win32_BIOS", "IdentificationCode")
                + GetManagementFirstValue("Win32_BIOS", "SerialNumber")
                + GetManagementFirstValue("Win32_BIOS", "ReleaseDate")
                + GetManagementFirstValue("Win32_BIOS", "Version");
        }

        /// <summary>
        /// Each property is looked up on its own, so when the first disk lacks one property, that
        /// part can come from a different disk than the others.
        /// </summary>
        public static string DiskId()
        {

            return GetManagementFirstValue("Win32_DiskDrive", "Model") 
                + GetManagementFirstValue("Win32_DiskDrive", "Manufacturer") 
                + GetManagementFirstValue("Win32_DiskDrive", "Signature") 
                + GetManagementFirstValue("Win32_DiskDrive", "TotalHeads");
        }

        public static string BaseId()
        {
            //Win32_BaseBoard 主板
            return GetManagementFirstValue("Win32_BaseBoard", "Model")
                + GetManagementFirstValue("Win32_BaseBoard", "Manufacturer")
                + GetManagementFirstValue("Win32_BaseBoard", "Name")
                + GetManagementFirstValue("Win32_BaseBoard", "SerialNumber");
        }

        public static string VideoId()
        {
            //Win32_VideoController 显卡
            return GetManagementFirstValue("Win32_VideoController", "DriverVersion") 
                + GetManagementFirstValue("Win32_VideoController", "Name");
        }

        public static string MacId()
        {
            // Only adapters whose IPEnabled property reads "True" are considered.
            return GetManagementFirstValue("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled");
        }

        /// <summary>
        /// Matches instances by comparing the condition property's string form with "True". The
        /// first match whose field can be read supplies the value; a read that throws is skipped
        /// and the next instance is tried.
        /// </summary>
        private static string GetManagementFirstValue(string root, string field, string condition)
        {
            string value = "";
            using ManagementClass mc = new ManagementClass(root);
            using ManagementObjectCollection moc = mc.GetInstances();

            // The using disposes each instance, including the one left by break.
            foreach (ManagementObject mo in moc)
            using (mo)
            {
                if (mo[condition].ToString() == "True")
                {
                    //Only get the first one
                    if (value == "")
                    {
                        try
                        {
                            value = mo[field].ToString();
                            break;
                        }
                        catch
                        { }
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Returns the field of the first instance where it is non-null, or "" if there is none.
        /// Errors while reading the property are swallowed, but errors from creating the class or
        /// listing its instances are not caught.
        /// </summary>
        private static string GetManagementFirstValue(string root, string field)
        {
            string value = "";
            using ManagementClass mc = new ManagementClass(root);
            using ManagementObjectCollection moc = mc.GetInstances();

            foreach (ManagementObject mo in moc)
            using (mo)
            {
                if (value == "")
                {
                    try
                    {
                        var val = mo.GetPropertyValue(field);
                        if (val != null)
                        {
                            value = val.ToString();
                            break;
                        }
                    }
                    catch
                    { }
                }
            }

            return value;
        }
    }
}
