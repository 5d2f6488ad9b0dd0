/*
 * Wraps SerialPort behind open, send and close calls with events. Open always builds the port in
 * autoReceive mode. It re-raises received data through ReceiveDataEvent under a lock, connection
 * errors through ConnectErrMsg, and the outcome of the first open attempt through OpenPortEvent.
 * The port in sp is replaced on every Open, with the old one's receive handler removed and the old
 * port closed first. Close hands the closing to a new thread, which reports through
 * ClosePortEvent.
 */
using System;
using System.Threading;

namespace DALLALIN.RMS.Common.Extends
{
    /// <summary>
    /// 自定义串口类【针对萨科微SC调试助手开发的类】
    /// </summary>
    public class SerialPortExtension
    {
        /// <summary>
        /// 保存已经打开的串口对象
        /// </summary>
        private SerialPort sp;

        /// <summary>
        /// 线程锁，推荐大家都能养成好习惯
        /// </summary>
        private object thisLock = new object();

        /// <summary>
        /// 这是一个委托，声明串口的打开和关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void SerialPortEventHandler(object sender, SerialPortEventArgs e);

        /// <summary>
        /// 委托一个只带一个string参数的，用来接收串口提示异常使用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="errMsg"></param>
        public delegate void SerialPortConnectErrorEventHandler(object sender, string errMsg);

        /// <summary>
        /// 当串口接收到字符串时触发的事件
        /// </summary>
        public event SerialPortEventHandler ReceiveDataEvent;

        /// <summary>
        /// 发送事件[打开串口]
        /// </summary>
        public event SerialPortEventHandler OpenPortEvent;

        /// <summary>
        /// 发送事件[关闭串口]
        /// </summary>
        public event SerialPortEventHandler ClosePortEvent;

        /// <summary>
        /// 打开过程中的报错
        /// </summary>
        public event SerialPortConnectErrorEventHandler ConnectErrMsg;

        /// <summary>
        /// Port_DataReceived是下位机有数据传来时会自动触发的事件
        /// 但是每次传输的长度不一样，如果你的程序要求发送111111，而下位机是每2个发送一次的话
        /// 就会触发3次，每次2个字符，此时接收到的字符串只有2个字符
        /// 所以这一点需要注意，接收字符串需要用循环接收
        /// </summary>
        private void Port_DataHandle(object sender, SerialPortEventArgs e)
        {
            if (sp == null)
            {
                return;
            }

            // The lock makes ReceiveDataEvent handlers run one at a time even if events come from
            // several threads.
            lock (thisLock)
            {
                ReceiveDataEvent?.Invoke(this, e);
            }
        }

        /// <summary>
        /// 向串口发送数据
        /// </summary>
        /// <param name="bytes"></param>
        public bool Send(byte[] bytes)
        {
            if (!IsOpen)
            {
                return false;
            }
            try
            {
                // bytes.Length is evaluated inside the try, so a null array also ends as false
                // rather than an exception.
                sp.Write(bytes, bytes.Length);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="portName">端口名</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="dataBits">数据位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="parity">奇偶校验位</param>
        /// <param name="handshake">数据流控制</param>
        public bool Open(string portName, string baudRate, string dataBits, string stopBits, string parity, string handshake, Action<byte[], Action<byte[]>> selfReadStream = null, CancellationTokenSource cancellationToken = null)
        {
            // Only the port name and baud rate are passed on. Data bits, stop bits, parity and
            // handshake are accepted, but the port keeps the System.IO.Ports defaults for them.
            return Open(portName, baudRate, selfReadStream, cancellationToken);
        }

        public bool Open(string portName, string baudRate, Action<byte[], Action<byte[]>> selfReadStream = null, CancellationTokenSource cancellationToken = null)
        {
            var eventArgs = new SerialPortEventArgs();

            try
            {
                // The old port's Close cancels its token source. A source reused from the previous
                // Open therefore stops the new receive loop before it opens anything, so each Open
                // needs a fresh one.
                if (sp != null)
                {
                    sp.OnReceived -= Port_DataHandle;
                    sp.Close();
                }
                // CreateSerialPort makes the first open attempt before returning. The
                // ConnectErrMsg handler attached below misses that attempt's error and sees only
                // errors from later retries.
                sp = SerialPort.CreateSerialPort(portName, baudRate.ToInt(0), true, selfReadStream, cancellationToken);
                sp.OnReceived += Port_DataHandle;
                sp.OnConnectError += Port_ConnectErrHandle;
                // Reflects only the first attempt. A device that appears later is opened by the
                // retry loop without another OpenPortEvent.
                eventArgs.IsOpend = sp.IsOpen;
            }
            catch (Exception)
            {
                eventArgs.IsOpend = false;
            }

            if (OpenPortEvent != null)
            {
                OpenPortEvent(this, eventArgs);
            }

            return eventArgs.IsOpend;
        }

        private void Port_ConnectErrHandle(object sender, string errMsg)
        {
            if (ConnectErrMsg != null)
            {
                ConnectErrMsg(this, errMsg);
            }
        }

        /// <summary>
        /// 从串口的缓冲区中清除数据
        /// </summary>
        public void DiscardOutBuffer()
        {
            if (IsOpen)
            {
                // Calls the wrapper's Flush, which flushes the port's base stream.
                sp.Flush();
            }
        }

        /// <summary>
        /// 打开关闭状态
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return sp != null && sp.IsOpen;
            }
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void Close()
        {
            // Closing runs on a separate thread so the caller is not blocked; ClosePortEvent is
            // raised from that thread. The thread closes the port open now, not one a later Open
            // makes.
            var port = sp;
            Thread closeThread = new Thread(() => close(port));
            closeThread.Start();
        }

        /// <summary>
        /// The parameter shadows the field, so this acts on the captured port even if Open has
        /// replaced the field in the meantime.
        /// </summary>
        private void close(SerialPort sp)
        {
            if (sp == null)
            {
                return;
            }

            var eventArgs = new SerialPortEventArgs();
            eventArgs.IsOpend = false;
            try
            {
                sp?.Close();
                // Only the receive handler is detached; SerialPort.Close already swallows its own
                // exceptions.
                sp.OnReceived -= Port_DataHandle;
            }
            catch (Exception)
            {
                eventArgs.IsOpend = true;
            }

            if (ClosePortEvent != null)
            {
                // Raised on the closing thread, normally with IsOpend false.
                ClosePortEvent(this, eventArgs);
            }
        }
    }
}
