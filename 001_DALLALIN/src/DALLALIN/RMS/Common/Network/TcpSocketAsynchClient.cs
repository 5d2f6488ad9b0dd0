using System.Net.Sockets;
using System.Text;
using DALLALIN.RMS.Common.Extends;
using DALLALIN.RMS.Common.Log;

namespace DALLALIN.RMS.Common.Network;

public class TcpSocketAsynchClient
{
    private int _port;
    private string _host;

    private TcpClient _client;

    /// <summary>
    /// Set up a new connection with specified IP Address and Port
    /// </summary>
    /// <param name="ip">IP address to connect to</param>
    /// <param name="port">Port to communicate on</param>
    public TcpSocketAsynchClient(string ip, int port)
    {
        _host = ip;
        _port = port;
    }
    
    /// <summary>
    /// TCP SOCKET CONNECTD
    /// </summary>
    public bool Connected => _client != null && _client.Connected;

    /// <summary>
    /// Polls every 20 ms until connected or timeOut milliseconds have passed; the calling thread
    /// blocks for that time.
    /// </summary>
    public bool Connect(int timeOut)
    {
        if (_client != null && _client.Connected)
        {
            return true;
        }

        var cts = new CancellationTokenSource();
        // A client whose connection dropped is closed before it is replaced.
        _client?.Dispose();
        _client = new TcpClient();
        // Not awaited on purpose: progress is observed through Connected in the loop below.
        _client.ConnectAsync(_host, _port, cts.Token);
        var dtNow = DateTime.Now;
        do
        {
            Thread.Sleep(20);
            if (_client.Connected)
            {
                return true;
            }

            var ts = DateTime.Now - dtNow;
            if ( ts.TotalMilliseconds >= timeOut)
            {
                // On timeout the pending connect is cancelled and the client disposed, but _client
                // still points at the disposed object, so Connected reports false afterwards.
                cts.Cancel();
                _client.Close();
                _client.Dispose();
                return false;
            }
        } while (true);
    }

    public void Close()
    {
        if (_client != null)
        {
            // Shutdown before Close so both directions end cleanly; Client may already be null
            // after an earlier disposal.
            _client.Client?.Shutdown(SocketShutdown.Both);
            _client.Close();
            _client.Dispose();
        }

        // Resetting to null makes the next Send or Connect build a fresh TcpClient.
        _client = null;
    }

    public bool Send(byte[] data, int timeOut = 5000)
    {
        try
        {
            if (_client == null || !_client.Connected)
            {
                // Connects lazily; the connect wait uses the same timeOut as the send.
                if (!Connect(timeOut))
                {
                    //连接失败
                    throw new Exception($"未能连接地址:{_host},端口:{_port}");
                }
            }
            if (data.IsNullOrEmpty())
            {
                return false;
            }

            _client.Client.SendTimeout = timeOut;

            // A partial send returns false; the remaining bytes are not retried.
            var index = _client.Client.Send(data);
            if (index == data.Length)
            {
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            LogUtil.Error($"发送数据错误",ex);
            return false;
        }
    }


    /// <summary>
    /// 发送命令，等待返回
    /// </summary>
    /// <param name="data"></param>
    /// <param name="timeOut">发送超时，默认5秒</param>
    /// <returns></returns>
    public byte[] SendWaitReply(byte[] data, int timeOut = 5000, int receiveTimeout = 5000)
    {
        try
        {
            // Throws when data is null, before the null check below; the exception is caught and
            // logged, and null is returned.
            string asciiText = Encoding.ASCII.GetString(data);
            
            if (_client == null || !_client.Connected)
            {
                if (!Connect(timeOut))
                {
                    //连接失败
                    throw new Exception($"未能连接地址:{_host},端口:{_port}");
                }
            }
            if (data.IsNullOrEmpty())
            {
                return null;
            }
            _client.Client.SendTimeout = timeOut;
            var index = _client.Client.Send(data);
            if (index == data.Length)
            {
                List<byte> bufferList = null;
                var chunkSize = 1024;
                // Reads until a chunk arrives that does not fill the buffer, or a full chunk with
                // nothing more waiting after it.
                while (_client.Connected)//替代停止
                {
                    byte[] buffer = new byte[chunkSize];
                    _client.Client.ReceiveTimeout = receiveTimeout; //接收反馈的超时 ，接收超时，则可能程序卡死 return 终止或Continue循环执行
                    // Blocks for at most receiveTimeout ms; on timeout a SocketException is
                    // thrown, caught below, the connection is closed and null is returned.
                    int n = _client.Client.Receive(buffer, SocketFlags.None);
                    if (n > 0)
                    {
                        if (bufferList == null)
                        {
                            bufferList = new List<byte>();
                        }
                        for (int i = 0; i < n; i++)
                        {
                            bufferList.Add(buffer[i]);
                        }
                        //缓冲区被接满了那么说明正在连续收数据
                        if (n >= chunkSize)
                        {
                            Thread.Sleep(10);
                            if (_client.Client.Available > 0)
                                continue;
                        }
                    }

                    // When the peer closes first, Receive returns 0 and bufferList is still null:
                    // null is returned.
                    if (bufferList == null || bufferList.Count != 0)
                        break;
                    Thread.Sleep(10);
                }

                return bufferList?.ToArray();
            }

            return null;
        }
        catch (Exception ex)
        {
            LogUtil.Error($"发送数据错误",ex);
            // A reply that comes after the timeout must not be read as the next request's reply.
            Close();
            return null;
        }
    }

    /// <summary>
    /// Send a message on the current connection
    /// </summary>
    /// <param name="data">String data to send</param>
    /// <param name="timeOut">Timeout for sending and receiving in milliseconds</param>
    /// <returns>true when message sent, else false</returns>
    public bool Send(string data, 
        Encoding encoding, 
        int timeOut = 5000)
    {
        // The encoding argument must not be null; the byte overload applies the timeOut to both
        // connecting and sending.
        byte[] byteData = encoding.GetBytes(data);
        return Send(byteData, timeOut);
    }
}
