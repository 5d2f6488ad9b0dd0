using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C2 conversions and extensions
public class ConversionTests
{
    private enum Sample
    {
        [EnumDescription("现金")]
        Cash = 1,
    }

    [Fact]
    public void C2_ConvertsAndDescribes()
    {
        Assert.Equal("12", 12.ToStr());
        Assert.Equal(int.MinValue, "abc".ToInt());
        Assert.Equal(7, StringExtend.ToInt("abc", 7));
        Assert.Equal(1.23m, 1.239m.ToFixed());
        Assert.Equal("现金", Sample.Cash.GetDescription());
    }
}
