/*
 * Checks small conversion extensions: number and string conversions with their fallbacks, decimal
 * truncation, block splitting and reading an EnumDescription attribute.
 */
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
        // An unparsable string gives int.MinValue by default, or the fallback passed as the second
        // argument.
        Assert.Equal(int.MinValue, "abc".ToInt());
        Assert.Equal(7, StringExtend.ToInt("abc", 7));
        // ToFixed truncates to two decimals: 1.239 becomes 1.23, not 1.24.
        Assert.Equal(1.23m, 1.239m.ToFixed());
        Assert.Equal("现金", Sample.Cash.GetDescription());
    }

    [Fact]
    public void GetBlockList_SizeOneGivesOneItemABlock()
    {
        var blocks = new List<int> { 1, 2, 3, 4, 5 }.GetBlockList(1);
        Assert.Equal("1|2|3|4|5", string.Join("|", blocks.Select(b => b.JoinString(","))));
    }

    [Fact]
    public void ToStrFixedAndToStrDecimal_KeepTheDigitsAsked()
    {
        // The string forms also cut rather than round: 1.23456 to 4 digits is 1.2345, and with no
        // argument 1.23.
        Assert.Equal("1.2345", "1.23456".ToStrFixed(4));
        Assert.Equal(1.2345m, "1.23456".ToStrDecimal(4));
        Assert.Equal("1.23", "1.23456".ToStrFixed());
    }
}
