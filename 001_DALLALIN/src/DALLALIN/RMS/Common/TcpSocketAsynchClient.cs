/*
 * Keeps one TCP connection to a fixed host and port and sends byte payloads over it, reconnecting
 * on demand. Send and SendWaitReply both check the shared client first and call Connect when it is
 * missing or disconnected. Connect starts an asynchronous connect and polls until it succeeds or
 * the timeout passes. SendWaitReply then reads the reply synchronously and closes the connection
 * on any error, so the next call opens a fresh one. The string overload of Send only encodes the
 * text and hands it to the byte overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DALLALIN.RMS.Common
{
    public class TcpSocketAsynchClient
    {
        /// <summary>
        /// Host and port are fixed at construction, and every reconnect reuses them.
        /// </summary>
        private int _port;
        private string _host;
        /// <summary>
        /// Shared by all methods; it is null until the first Connect and again after Close.
        /// </summary>
        private TcpClient _client;
        public TcpSocketAsynchClient(string ip, int port)
        {
            _host = ip;
            _port = port;
           
        }
        public bool Connected
        {
            get
            {
                if (_client == null) { return false; }
                return _client.Connected;
            }
        }
        /// <summary>
        /// Returns at once when already connected. Otherwise it starts a fresh connect and checks
        /// Connected every 20 ms; with timeOut 5000 that is about 250 checks. After that it gives
        /// up, cancels the attempt and closes the client.
        /// </summary>
        public bool Connect(int timeOut)
        {
            if (_client != null && _client.Connected) { return true; }
            CancellationTokenSource cts = new CancellationTokenSource();
            // A client whose connection dropped is closed before it is replaced.
            _client?.Dispose();
            _client = new TcpClient();

            // The task is not awaited; the loop below sees the outcome only through Connected.
            _client.ConnectAsync(_host, _port,cts.Token);
            DateTime start = DateTime.Now;
            do
            {

                Thread.Sleep(20);
                if (_client.Connected)
                {
                   return true;
                }

            } while ((DateTime.Now - start).TotalMilliseconds<timeOut);
            cts.Cancel();
            _client.Close();
            _client.Dispose();
            return false;
        }
        /// <summary>
        /// Shuts down both directions before closing, then clears _client so the next send goes
        /// through Connect again.
        /// </summary>
        public void Close()
        {
            if(_client!=null)
            {
                _client.Client?.Shutdown(SocketShutdown.Both);
               _client.Close();
                _client?.Dispose();
               
            }    
            _client = null;
        }
        /// <summary>
        /// A failed connect throws inside the try, is logged and comes back as false. The result is
        /// true only when a single Send call hands over the whole buffer.
        /// </summary>
        public bool Send(byte[] data,int timeOut=5000)
        {
           
            try
            {
                
                if (_client==null|| _client.Connected==false)
                {

                    if (this.Connect(timeOut) == false) { throw new Exception($"未能连接地址:{_host},端口:{_port}"); }

                }
                // Checked after connecting, so an empty payload still opens the connection.
                if (data.IsNullOrEmpty()) { return false; }
                
                _client.Client.SendTimeout = timeOut;
                int nRet = _client.Client.Send(data);
                if (nRet == data.Length) { return true; }
                return false;

            }
            catch (Exception ex)
            {
                LogUtil.Error("发送数据错误", ex);
                
            }
            return false;

        }
        /// <summary>
        /// Returns the reply bytes, or null on connect failure, empty data, a short send, a receive
        /// timeout or an exception.
        /// </summary>
        public byte[] SendWaitReply(byte[] data, int timeOut = 5000,int receiveTimeout=5000)
        {

            try
            {

                var asciiText = System.Text.Encoding.ASCII.GetString(data);

                if (_client == null || _client.Connected == false)
                {
                   
                    if (this.Connect(timeOut) == false) { throw new Exception($"未能连接地址:{_host},端口:{_port}"); }

                }
                if (data.IsNullOrEmpty()) { return null; }          

                _client.Client.SendTimeout = timeOut;
                int nRet = _client.Client.Send(data);

              

                // Replies are read in 1024-byte chunks; a completely full chunk with more bytes
                // waiting after it means more data follows, so the loop keeps reading.
                if (nRet == data.Length) {
                   
                    List<byte> backData = null;
                    int len = 1024;
                    while (_client.Connected)
                    {

                        
                        var backBytes = new byte[len];
                        _client.Client.ReceiveTimeout = receiveTimeout;
                         // Blocks up to receiveTimeout; a timeout throws, the connection is
                         // closed and the whole call returns null.
                         nRet = _client.Client.Receive(backBytes, SocketFlags.None);
                        if (nRet > 0)
                        {

                            if (backData == null) { backData = new List<byte>(); }
                            for (int i = 0; i < nRet; i++)
                            {
                                backData.Add(backBytes[i]);

                            }
                            // Trace: if the reads return 1024, 1024 and 452 bytes, the first two
                            // fill the chunk. Data is still Available after the 10 ms pause, so
                            // the loop continues. The 452-byte read is not full and falls through
                            // to the break, returning 2500 bytes.
                            if (nRet >= len)
                            {
                                
                                Thread.Sleep(10);
                                if (_client.Client.Available > 0) { continue; }

                            }


                        }

                        // backData is still null only when the first Receive returned 0, which
                        // means the peer closed the connection. Otherwise it holds bytes, so the
                        // loop exits after any read that was not followed by a continue.
                        if (backData == null || backData.Count != 0) { break; }
                        Thread.Sleep(10);





                    }





                    return backData?.ToArray();
                
                }

                return null;

            }
            catch (Exception ex)
            {
                LogUtil.Error("发送数据错误", ex);
                // A reply that comes after the timeout must not be read as the next request's reply.
                this.Close();

            }
            return null;
      
        }
        /// <summary>
        /// Encodes the text with the caller's encoding and passes the bytes and timeout to the byte
        /// overload.
        /// </summary>
        public bool Send(string data, Encoding encoding, int timeOut = 5000)
        {
           var buff=encoding.GetBytes(data);
          return  this.Send(buff,timeOut);

        }




    }
}
