/*
 * Draws 5000 ids for worker 5, checks they are strictly rising with no duplicates, then checks
 * that a later string id parses to a larger number.
 */
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C8 snowflake ids
public class SnowFlakeTests
{
    [Fact]
    public void C8_IdsAreUniqueAndRising()
    {
        SnowFlakeUtil.InitIdWorker(5);
        var ids = Enumerable.Range(0, 5000).Select(_ => SnowFlakeUtil.GetId()).ToList();
        Assert.Equal(ids.OrderBy(i => i).Distinct(), ids);
        Assert.True(long.Parse(SnowFlakeUtil.GetIdStr()) > ids[^1]);
    }
}
