/*
 * Wraps a System.IO.Ports serial port in one of two modes chosen by CreateSerialPort. Without
 * autoReceive, the port is opened at once and the caller reads and writes itself. With
 * autoReceive, CreateReceive runs a loop that keeps reopening the port and reads up to 64 bytes at
 * a time. It hands each chunk, together with the SendData callback, to the SelfReadStream handler,
 * and each call the handler makes to SendData raises OnReceived. Open failures go to
 * OnConnectError and are kept in openError, which Write(string) uses in its exception. Close
 * cancels the token source to end the loop, then disposes the port.
 */
#nullable disable
using DALLALIN.RMS.Common.Exceptions;
using DALLALIN.RMS.Common.Log;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DALLALIN.RMS.Common.Extends
{
    /// <summary>
    /// 串口通信
    /// </summary>
    public class SerialPort : IDisposable
    {
        /// <summary>
        /// windows下的串口
        /// </summary>
        private System.IO.Ports.SerialPort _serialPort;

        /// <summary>
        /// The token source belongs to the caller. The receive loop runs only while it is non-null
        /// and not cancelled. Close cancels it, which also cancels every other holder of the same
        /// source.
        /// </summary>
        private CancellationTokenSource _cancellationToken;

        /// <summary>
        /// 打开串口端口号错误消息
        /// </summary>
        private string openError;

        /// <summary>
        /// 自主读取流
        /// </summary>
        private Action<byte[], Action<byte[]>> SelfReadStream;

        /// <summary>
        /// 默认、构造函数需要块读取
        ///自主读取
        ///OnReceived
        /// </summary>
        public event EventHandler<SerialPortEventArgs> OnReceived;

        /// <summary>
        /// Raised by Connect with a short message when Open fails with an access or I/O error.
        /// Other exceptions from Open are not caught there.
        /// </summary>
        public event EventHandler<string> OnConnectError;

        private string _device;

        private int _baudrate;

        /// <summary>
        /// 当前串口状态
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return _serialPort != null && _serialPort.IsOpen;
            }
        }

        /// <summary>
        /// 数据接收
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnReceived_Event(SerialPortEventArgs e)
        {
            this.OnReceived?.Invoke(this, e);
        }

        private SerialPort()
        {
        }

        /// <summary>
        /// 创建串口
        /// </summary>
        /// <param name="device"> /// Windows - COM 3.
        /// Linux - ls /sys/class/tty/tty*/device/driver/*
        /// OSX - ls /dev/cu.*</param>
        /// <param name="baudrate">波特率</param>
        /// <param name="selfReadStream">自主读取数据(自动读取与该属性只是回发机制不同)</param>
        /// <param name="cancellationToken">取消token</param>
        public static SerialPort CreateSerialPort(string device, int baudrate, bool autoReceive = false, Action<byte[], Action<byte[]>> selfReadStream = null, CancellationTokenSource cancellationToken = null)
        {
            SerialPort serialPort = new SerialPort();
            serialPort._device = device;
            serialPort._baudrate = baudrate;
            serialPort.SelfReadStream = selfReadStream;
            serialPort._cancellationToken = cancellationToken;
            // CreateReceive is started without being awaited, so it runs synchronously up to its
            // first await. The first open attempt, and after a successful open the first blocking
            // Read (up to the 2000 ms ReadTimeout), happen before CreateSerialPort returns. With
            // no token source the loop body never runs and no port is created.
            if (autoReceive)
            {
                serialPort.CreateReceive();
            }
            else
            {
                // Opens at once; if that fails, the object is still returned with IsOpen false.
                serialPort.CreateStreamReceive();
            }
            return serialPort;
        }

        /// <summary>
        /// 创建系统串口
        /// </summary>
        private void CreateStreamReceive()
        {
            this.openError = string.Empty;
            this.ReleaseResources();
            // With these timeouts, a Read that gets no data throws TimeoutException after 2 s
            // instead of blocking forever. This lets the receive loop come back to its
            // cancellation check.
            this._serialPort = new System.IO.Ports.SerialPort(this._device, this._baudrate)
            {
                ReadTimeout = 2000,
                WriteTimeout = 2000,
            };
            this.Connect();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        private void ReleaseResources()
        {
            // Errors while closing are ignored, and the field still refers to the old object until
            // the caller replaces it.
            try
            {
                if (this._serialPort != null)
                {
                    if (this._serialPort.IsOpen)
                    {
                        this._serialPort.Close();
                    }
                    this._serialPort.Dispose();
                }
            }
            catch
            {
                return;
            }
        }

        public void Connect()
        {
            try
            {
                openError = string.Empty;
                // On an access or I/O error the port stays closed and the method returns normally,
                // so callers check IsOpen. An InvalidOperationException, for example when the port
                // is already open, or an ArgumentException still reaches the caller.
                _serialPort.Open();
            }
            catch (UnauthorizedAccessException)
            {
                openError = "端口已被占用";
                OnConnectError?.Invoke(this, "端口已被占用");
                return;
            }
            catch (System.IO.IOException)
            {
                openError = "无法连接";
                OnConnectError?.Invoke(this, "无法连接");
                return;
            }
        }

        /// <summary>
        /// 创建 系统串口
        /// </summary>
        private async Task CreateReceive()
        {
            // Each pass reopens the port if needed. After a failed open it waits 5 s, so a missing
            // device is retried every 5 s until the token source is cancelled.
            while (_cancellationToken != null && !_cancellationToken.IsCancellationRequested)
            {
                try
                {
                    if (_serialPort == null || !_serialPort.IsOpen)
                    {
                        CreateStreamReceive();
                        if (!_serialPort.IsOpen)
                        {
                            await Task.Delay(5000);
                            continue;
                        }
                    }

                    // The 64-byte buffer is reused for every read; only the first length bytes are
                    // copied out before they go to SelfReadStream. Once the port has closed, the
                    // outer loop opens it again.
                    byte[] bytes = new byte[64];
                    while (!_cancellationToken.IsCancellationRequested && IsOpen)
                    {
                        try
                        {
                            // Read returns -1 once the port is closed, which only skips the
                            // handler; the inner loop condition then sees IsOpen false.
                            var length = Read(bytes, 64);
                            if (length > 0)
                            {
                                SelfReadStream.Invoke(bytes.Take(length).ToArray(), SendData);
                            }
                            // The 1 ms await yields between reads so a steady data stream does not
                            // keep the loop running without pause.
                            await Task.Delay(1);
                        }
                        catch (OperationCanceledException)
                        {
                            // Rebuilds the port from scratch and pauses 1 s before the inner loop
                            // checks IsOpen again.
                            CreateStreamReceive();
                            await Task.Delay(1000);
                        }
                        catch (Exception readError)
                        {
                            // A TimeoutException from a Read with no data also lands here. A
                            // silent device therefore logs an error and raises OnReceived with an
                            // empty array about every 2.1 s (2000 ms timeout plus 100 ms delay).
                            LogUtil.Error("读取串口数据错误", readError);
                            OnReceived?.Invoke(this, new SerialPortEventArgs { ReceivedBytes = Array.Empty<byte>() });
                            await Task.Delay(100);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside the read loop, such as one thrown while reopening, are logged
                    // and retried after 5 s.
                    LogUtil.Error("读取串口错误", ex);
                    await Task.Delay(5000);
                }
            }
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public int Read(byte[] buffer, int offset, int size)
        {
            // Maps only a missing port object to -1; a closed port is left to the underlying Read.
            return _serialPort?.Read(buffer, offset, size) ?? -1;
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public int Read(byte[] buffer, int size)
        {
            // Unlike the three-argument overload, a closed port also gives -1, which CreateReceive
            // treats as nothing read.
            if (_serialPort == null || !_serialPort.IsOpen)
            {
                return -1;
            }
            return _serialPort?.Read(buffer, 0, size) ?? -1;
        }

        /// <summary>
        /// 阻塞调用,会等待数据全部写入
        /// </summary>
        /// <param name="data"></param>
        /// <param name="size"></param>
        public void Write(byte[] data, int size)
        {
            // A closed or missing port drops the data without any error.
            if (_serialPort == null || !_serialPort.IsOpen)
            {
                return;
            }
            _serialPort?.Write(data, 0, size);
        }

        /// <summary>
        /// 阻塞调用,会等待数据全部写入
        /// </summary>
        /// <param name="text"></param>
        public void Write(string text)
        {
            // Unlike the byte overload, this throws when closed, carrying the last open error or a
            // default message.
            if (!IsOpen)
            {
                throw new MessageException(string.IsNullOrWhiteSpace(openError) ? "无法连接设备" : openError);
            }

            // The open check comes first, so a closed port throws even for empty text.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            var data = Encoding.UTF8.GetBytes(text);
            _serialPort?.Write(data, 0, data.Length);
        }

        /// <summary>
        /// 换行
        /// </summary>
        /// <param name="text"></param>
        public void WriteLine(string text)
        {
            // Because Write skips whitespace-only text, WriteLine("") sends nothing: "" + "\n"
            // counts as whitespace.
            Write(text + "\n");
        }

        /// <summary>
        /// 刷新资源
        /// </summary>
        public void Flush()
        {
            // There is no null check here, so this needs a port object, which Close removes.
            _serialPort.BaseStream.Flush();
        }

        /// <summary>
        /// 刷新输入资源
        /// </summary>
        public void FlushInput()
        {
            // Drops bytes the driver has received that nobody has read yet.
            _serialPort?.DiscardInBuffer();
        }

        /// <summary>
        /// 刷新输出资源
        /// </summary>
        public void FlushOutput()
        {
            _serialPort?.BaseStream?.Flush();
        }

        /// <summary>
        /// 关闭资源
        /// </summary>
        public void Close()
        {
            try
            {
                // Cancelling first makes both CreateReceive loops exit at their next check.
                // Clearing SelfReadStream stops further chunks from being handed on. Exceptions
                // are swallowed, and once the field is null a second call does nothing.
                _cancellationToken?.Cancel();
                SelfReadStream = null;
                _serialPort?.Close();
                _serialPort?.Dispose();
                _serialPort = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 关闭资源
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// 数据发送回调
        ///当处理完成后
        /// </summary>
        /// <param name="bytes"></param>
        private void SendData(byte[] bytes)
        {
            // Passed to SelfReadStream with every chunk. Each call raises one OnReceived event
            // synchronously, carrying the bytes the handler passes.
            OnReceived?.Invoke(this, new SerialPortEventArgs { ReceivedBytes = bytes });
        }
    }
}
