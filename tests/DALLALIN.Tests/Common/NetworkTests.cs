using System.Diagnostics;
using System.Runtime.InteropServices;
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C15 network helpers (NetWorkUtil), the portable ones; the MAC look-ups are Windows only
public class NetworkTests
{
    [Fact]
    public void C15_LoopbackPingAndIpRanges()
    {
        Assert.True(NetWorkUtil.Ping("127.0.0.1"));
        Assert.Equal("192.168.1.255", NetWorkUtil.GetBroadcast("192.168.1.10", "255.255.255.0"));
        Assert.Equal(new[] { "192.168.1.254", "192.168.1.255", "192.168.1.0" }, NetWorkUtil.GenerateIPRange("192.168.1.10", 254, 3));
        Assert.True(NetWorkUtil.IsIPInRange("192.168.1.20", "192.168.1.10", "192.168.1.30"));
        Assert.False(NetWorkUtil.IsIPInRange("192.168.2.1", "192.168.1.10", "192.168.1.30"));
    }

    [DllImport("libc", SetLastError = true)]
    private static extern int unshare(int flags);

    [DllImport("libc", SetLastError = true)]
    private static extern int mount(string source, string target, string type, ulong flags, IntPtr data);

    [Fact]
    public void GetEffectiveIps_PutsA192168AddressFirst()
    {
        // One thread moves into a network (and mount) namespace of its own, with two linked
        // adapters: 10.1.1.1 listed before 192.168.5.1. The machine's own adapters are not touched.
        // The kernel marks a veth pair up a moment after "ip link set", so the shell waits (5 s at most).
        List<string> ips = null, effective = null;
        var thread = new Thread(() =>
        {
            if (unshare(0x40000000 | 0x00020000) != 0 || mount("none", "/", null, 16384 | 262144, 0) != 0 || mount("sysfs", "/sys", "sysfs", 0, 0) != 0) return;
            Process.Start("sh", "-c \"ip link add vx1 type veth peer name vx2 && ip addr add 10.1.1.1/24 dev vx2 && ip addr add 192.168.5.1/24 dev vx1 && ip link set vx1 up && ip link set vx2 up && for i in $(seq 100); do grep -qx up /sys/class/net/vx1/operstate && grep -qx up /sys/class/net/vx2/operstate && break; sleep 0.05; done\"")!.WaitForExit();
            ips = NetWorkUtil.GetIPs();
            effective = NetWorkUtil.GetEffectiveIps();
        });
        thread.Start();
        thread.Join();
        Assert.Equal(new[] { "10.1.1.1", "192.168.5.1" }, ips);
        Assert.Equal(new[] { "192.168.5.1", "10.1.1.1" }, effective);
    }

    [Fact]
    public void C15_GetSegmentIPWithNoAdapterIsEmpty()
    {
        // A network namespace of the thread's own holds only loopback, which GetIPs leaves out.
        string segment = null;
        var thread = new Thread(() =>
        {
            if (unshare(0x40000000 | 0x00020000) != 0 || mount("none", "/", null, 16384 | 262144, 0) != 0 || mount("sysfs", "/sys", "sysfs", 0, 0) != 0) return;
            Record.Exception(() => segment = NetWorkUtil.GetSegmentIP("192.168.5.9"));
        });
        thread.Start();
        thread.Join();
        Assert.Equal("", segment);
    }
}
