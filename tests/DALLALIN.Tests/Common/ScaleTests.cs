/*
 * Checks the scale readers of SteelyardReadUtil, each a callback that takes raw bytes in pieces
 * and hands finished frames to a sink. Feed replays frames through a reader in 5-byte pieces and
 * collects what it hands on; the framing test compares that with the frames sent, and a second
 * test calls every reader with null. The last test links two pseudo-terminals with socat, opens
 * one end through SerialPortExtension with the DH reader and writes a frame into the other.
 */
using System.Diagnostics;
using System.Text;
using DALLALIN.RMS.Common.Extends;

namespace DALLALIN.Tests.Common;

// C11 serial-port scales: SteelyardReadUtil framing and Extends/SerialPort on a pseudo-terminal
public class ScaleTests
{
    // A DH frame: 22 bytes ending in \r. The reader passes a frame on when the next one starts.
    private static readonly byte[] DhFrame = Encoding.ASCII.GetBytes("ST,GS,+  1.234kg".PadRight(21) + "\r");

    // The readers share one buffer: a lone end mark first clears what an earlier stream left.
    private static List<byte[]> Feed(Action<byte[], Action<byte[]>> reader, byte end, params byte[][] frames)
    {
        var got = new List<byte[]>();
        // The trailing 'S' starts a next DH frame so the last real one is passed on; two 22-byte
        // DH frames give 1 + 44 + 1 = 46 bytes, fed as nine 5-byte chunks and one of 1 byte.
        var stream = frames.Prepend(new[] { end }).SelectMany(f => f).Append((byte)'S').ToArray();
        foreach (var chunk in stream.Chunk(5))
        {
            reader(chunk, got.Add);
        }
        return got;
    }

    [Fact]
    public void C11_ReadersFrameTwoScaleProtocols()
    {
        Assert.Equal(new[] { DhFrame, DhFrame }, Feed(SteelyardReadUtil.DHReader, (byte)'\r', DhFrame, DhFrame));
        // A DH frame missing its first byte yields no frame at all.
        Assert.Empty(Feed(SteelyardReadUtil.DHReader, (byte)'\r', DhFrame[1..]));

        var ps1x = new byte[] { 1 }.Concat(Encoding.ASCII.GetBytes("ST+001.234kg")).Concat(new byte[] { 3, 4 }).ToArray();
        Assert.Equal(new[] { ps1x }, Feed(SteelyardReadUtil.PS1XReader, 4, ps1x));

        // DH ACS frames, 11 bytes ending "KG", three in a row; the cut tail of one before them clears the buffer.
        var acs = Encoding.ASCII.GetBytes("ST,+1.234KG");
        Assert.Equal(new[] { acs, acs, acs }, Feed(SteelyardReadUtil.DHACSReader, (byte)'G', acs[4..], acs, acs, acs));
    }

    [Fact]
    public void Readers_NullInputReportsEmptyOnce()
    {
        var readers = new Action<byte[], Action<byte[]>>[] { SteelyardReadUtil.DHReader, SteelyardReadUtil.DBASCGReader, SteelyardReadUtil.DHACSReader, SteelyardReadUtil.DHDBReader, SteelyardReadUtil.PS1XReader, SteelyardReadUtil.PBXReader, SteelyardReadUtil.CasPRPLUS404Reader, SteelyardReadUtil.CasPRPLUS216Reader, SteelyardReadUtil.YTReader, SteelyardReadUtil.ADSPReader };
        foreach (var reader in readers)
        {
            var got = new List<byte[]>();
            reader(null, got.Add);
            // Each reader answers null with exactly one call carrying an empty array.
            Assert.Empty(Assert.Single(got));
        }
    }

    [Fact]
    public async Task C11_SerialPortReadsAScaleOnAPseudoTerminal()
    {
        var dir = Directory.CreateDirectory(Path.Combine(TestPlatform.Init(), "c11")).FullName;
        string scale = Path.Combine(dir, "scale"), host = Path.Combine(dir, "host");
        using var socat = Process.Start("socat", $"pty,raw,echo=0,link={scale} pty,raw,echo=0,link={host}");
        try
        {
            while (!File.Exists(scale) || !File.Exists(host)) await Task.Delay(50);
            var frame = new TaskCompletionSource<byte[]>();
            var port = new SerialPortExtension();
            // Empty arrays are skipped, since readers can report empty ones; TrySetResult lets
            // later frames arrive without throwing.
            port.ReceiveDataEvent += (_, e) => { if (e.ReceivedBytes.Length > 0) frame.TrySetResult(e.ReceivedBytes); };
            using var cts = new CancellationTokenSource();
            Assert.True(port.Open(scale, "9600", SteelyardReadUtil.DHReader, cts));

            using (var line = new FileStream(host, FileMode.Open, FileAccess.Write))
            {
                // Same shape as in Feed: a lone '\r' first clears the shared buffer, and the
                // trailing 'S' makes the reader pass the frame on.
                line.Write(new byte[] { (byte)'\r' }.Concat(DhFrame).Append((byte)'S').ToArray());
            }
            Assert.Equal(DhFrame, await frame.Task.WaitAsync(TimeSpan.FromSeconds(20)));
            cts.Cancel();
            port.Close();
        }
        finally
        {
            // Ends socat even when an assertion above fails.
            socat.Kill();
        }
    }
}
