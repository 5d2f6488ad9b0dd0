/*
 * Runs two TCP client classes, one from the common namespace and one aliased from its Network
 * namespace, against an echo listener on a loopback port. The first test covers connecting, a
 * request that waits for its echoed reply, and a string send. The second test covers a 1024-byte
 * reply, a reply that arrives after the receive timeout and yields null, and a next request that
 * still gets its own reply.
 */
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
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint after
        // Start.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                var peer = await listener.AcceptTcpClientAsync();
                // Copying the stream into itself echoes every byte until the peer closes. The task
                // is not awaited, so the loop can accept the next client.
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

        // This client never calls Connect; the test expects SendWaitReply to connect on first use,
        // as the Connected check afterwards shows.
        var copy = new NetworkClient("127.0.0.1", port);
        Assert.Equal(data, copy.SendWaitReply(data));
        Assert.True(copy.Connected);
        copy.Close();
        listener.Stop();
    }

    [Fact]
    public void C10_BothClientsTakeAKilobyteReplyAndDropALateOne()
    {
        // Each request is echoed; "late" only after 600 ms, past the client's receive timeout.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (true)
            {
                var peer = await listener.AcceptTcpClientAsync();
                _ = Task.Run(async () =>
                {
                    var buffer = new byte[4096];
                    for (int n; (n = await peer.GetStream().ReadAsync(buffer)) > 0;)
                    {
                        // Only a read that is exactly "late" is held 600 ms, longer than the 200
                        // ms receive timeout used for it.
                        if (Encoding.UTF8.GetString(buffer, 0, n) == "late") await Task.Delay(600);
                        await peer.GetStream().WriteAsync(buffer.AsMemory(0, n));
                    }
                });
            }
        });
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var kilobyte = Enumerable.Repeat((byte)'A', 1024).ToArray();
        var next = Encoding.UTF8.GetBytes("next");

        var root = new TcpSocketAsynchClient("127.0.0.1", port);
        var copy = new NetworkClient("127.0.0.1", port);
        // The same three steps run once per client, with the timeout passed as receiveTimeout.
        foreach (var sendWaitReply in new Func<byte[], int, byte[]>[] { (d, t) => root.SendWaitReply(d, receiveTimeout: t), (d, t) => copy.SendWaitReply(d, receiveTimeout: t) })
        {
            Assert.Equal(kilobyte, sendWaitReply(kilobyte, 3000));
            Assert.Null(sendWaitReply(Encoding.UTF8.GetBytes("late"), 200));
            // The sleep lets the stale "late" echo reach the client, so getting "next" back shows
            // that the stale reply is not returned in its place.
            Thread.Sleep(1000);
            Assert.Equal(next, sendWaitReply(next, 3000));
        }
        root.Close();
        copy.Close();
        listener.Stop();
    }
}
