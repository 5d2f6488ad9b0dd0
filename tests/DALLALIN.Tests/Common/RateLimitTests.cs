/*
 * Checks that a debounce with a 300 ms window runs only the last of three quick calls, while a
 * throttle runs the first at once and the last once its window ends. Each action adds its value to
 * a list under a lock, and the lists are read after a two-second wait.
 */
using DALLALIN.RMS.Common.DebounceThrottle;

namespace DALLALIN.Tests.Common;

// C13 debounce and throttle (wide time margins: the machines are busy)
public class RateLimitTests
{
    [Fact]
    public async Task C13_DebounceRunsTheLastThrottleTheFirstAndTheLast()
    {
        var debounced = new List<int>();
        var debounce = DebounceThrottleFactory.CreateDebounce(300);
        foreach (var i in new[] { 1, 2, 3 }) debounce.Execute(() => { lock (debounced) debounced.Add(i); });

        var throttled = new List<int>();
        var throttle = DebounceThrottleFactory.CreateThrottle(300);
        foreach (var i in new[] { 1, 2, 3 }) throttle.Execute(() => { lock (throttled) throttled.Add(i); });
        // The first throttled call has already run on the calling thread, before any wait.
        Assert.Equal(new[] { 1 }, throttled);

        await Task.Delay(2000);
        Assert.Equal(new[] { 3 }, debounced);
        Assert.Equal(new[] { 1, 3 }, throttled);
    }
}
