// Stand-in for the POS server's answer to the app's search for the shop database
// (DbConnectHelper): the app sends "{its IP}|{reply port}|0" to the broadcast address on ports
// 5670-5679; the answer "DALLALIN11|{connection string}" goes to the reply port. It answers only
// senders on this machine.
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace PosServer;

public sealed class DiscoveryResponder : IDisposable
{
    private readonly UdpClient udp;

    private DiscoveryResponder(UdpClient udp, string database)
    {
        this.udp = udp;
        var answer = Encoding.ASCII.GetBytes($"DALLALIN11|{database}");
        Task.Run(async () =>
        {
            while (true)
            {
                UdpReceiveResult received;
                try
                {
                    received = await udp.ReceiveAsync();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    continue;
                }
                var parts = Encoding.ASCII.GetString(received.Buffer).Split('|');
                Console.WriteLine($"[PosServer] discovery from {received.RemoteEndPoint}: {string.Join('|', parts)}");
                if (parts.Length > 1 && int.TryParse(parts[1], out var replyPort) && IsThisMachine(received.RemoteEndPoint.Address))
                {
                    await udp.SendAsync(answer, new IPEndPoint(received.RemoteEndPoint.Address, replyPort));
                }
            }
        });
    }

    /// <summary>Listens on the first free port of 5670-5679; null when all are taken.</summary>
    public static DiscoveryResponder Start(string database)
    {
        for (var port = 5670; port <= 5679; port++)
        {
            try
            {
                return new DiscoveryResponder(new UdpClient(new IPEndPoint(IPAddress.Any, port)), database);
            }
            catch (SocketException)
            {
            }
        }
        Console.WriteLine("[PosServer] UDP ports 5670-5679 are all taken: no answer to the database search");
        return null;
    }

    private static bool IsThisMachine(IPAddress address) =>
        IPAddress.IsLoopback(address) || NetworkInterface.GetAllNetworkInterfaces()
            .SelectMany(n => n.GetIPProperties().UnicastAddresses).Any(a => a.Address.Equals(address));

    public void Dispose() => udp.Dispose();
}
