using System.Net;
using System.Net.Sockets;
using System.Text;
using DALLALIN.RMS.Common;
using NetworkClient = DALLALIN.RMS.Common.Network.TcpSocketAsynchClient;

namespace DALLALIN.Tests.Common;

// C10 TCP client, both copies, against a loopback echo listener
public class TcpClientTests
{
    [Fact]
    public void C10_BothClientsSendAndGetTheEcho()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                var peer = await listener.AcceptTcpClientAsync();
                _ = peer.GetStream().CopyToAsync(peer.GetStream());
            }
        });
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var data = Encoding.UTF8.GetBytes("打印 #1");

        var root = new TcpSocketAsynchClient("127.0.0.1", port);
        Assert.True(root.Connect(2000));
        Assert.Equal(data, root.SendWaitReply(data));
        Assert.True(root.Send("ok", Encoding.UTF8));
        root.Close();

        var copy = new NetworkClient("127.0.0.1", port);
        Assert.Equal(data, copy.SendWaitReply(data));
        Assert.True(copy.Connected);
        copy.Close();
        listener.Stop();
    }
}
