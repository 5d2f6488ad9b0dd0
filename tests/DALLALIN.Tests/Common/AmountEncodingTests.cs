using DALLALIN.RMS.Common.Utils;

namespace DALLALIN.Tests.Common;

// C7 money-amount encoding (Utils/emmmmm): a data encoding that 003's models decode
public class AmountEncodingTests
{
    [Fact]
    public void C7_AmountEncodesAndDecodesBack()
    {
        var encoded = 123.456m.tommmme();
        Assert.True(encoded >= 100000000m);
        Assert.Equal(123.45m, encoded.tommmmmde());
        Assert.Equal(88.5m, 88.5m.tommmmmde());
    }

    [Fact]
    public void Encode_RefusesTheLimitLikeAmountsAboveIt()
    {
        Assert.Equal(0m, emmmmm.mmmme(100000001m));
        Assert.Equal(0m, emmmmm.mmmme(100000000m));
    }
}
