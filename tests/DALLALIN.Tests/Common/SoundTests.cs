using System.Diagnostics;
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C17 sound: SoundPlayUtil.PlaySound through the NetCoreAudio stand-in (no sound device here)
public class SoundTests
{
    [Fact]
    public async Task C17_PlaySoundWaitsUntilTheFileHasPlayed()
    {
        // The stand-in plays 16000 bytes a second.
        var file = Path.Combine(TestPlatform.Init(), "call.mp3");
        File.WriteAllBytes(file, new byte[16000]);
        var watch = Stopwatch.StartNew();
        await SoundPlayUtil.PlaySound(file);
        Assert.InRange(watch.ElapsedMilliseconds, 800, 20000);
    }
}
