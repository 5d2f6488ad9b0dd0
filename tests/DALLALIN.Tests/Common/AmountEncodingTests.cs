/*
 * Checks AmountCodec's money encoding: an encoded amount comes out at or above 100000000 and
 * decodes back cut to two decimals (123.456 gives 123.45, not 123.46), while a plain amount such
 * as 88.5 decodes unchanged.
 */
using DALLALIN.RMS.Common.Utils;

namespace DALLALIN.Tests.Common;

// C7 money-amount encoding (Utils/AmountCodec): a data encoding that 003's models decode
public class AmountEncodingTests
{
    [Fact]
    public void C7_AmountEncodesAndDecodesBack()
    {
        var encoded = 123.456m.ToEncodedAmount();
        Assert.True(encoded >= 100000000m);
        Assert.Equal(123.45m, encoded.ToDecodedAmount());
        Assert.Equal(88.5m, 88.5m.ToDecodedAmount());
    }

    [Fact]
    public void Encode_RefusesTheLimitLikeAmountsAboveIt()
    {
        // Inputs at the bound and above it both encode to 0.
        Assert.Equal(0m, AmountCodec.Encode(100000001m));
        Assert.Equal(0m, AmountCodec.Encode(100000000m));
    }
}
