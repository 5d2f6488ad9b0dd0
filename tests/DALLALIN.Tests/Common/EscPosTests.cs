/*
 * Checks that GetCommandByPrinterBrand returns ESC/POS byte sequences as comma-separated decimal
 * strings that differ by brand, and that an unknown brand gets the Normal set.
 */
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C12 ESC/POS command sets by printer brand
public class EscPosTests
{
    [Fact]
    public void C12_CommandSetsByBrand()
    {
        var rd = EscPosCommandHelper.GetCommandByPrinterBrand("rd");
        Assert.Equal(("27,112,0,100,100", "27,33,0,28,33,2"), (rd.CashboxCommand, rd.NormalCommand));
        var jb = EscPosCommandHelper.GetCommandByPrinterBrand("JB");
        Assert.Equal(("27,112,48,100,100", "27,33,2,28,33,2", "27,66,3,1"), (jb.CashboxCommand, jb.NormalCommand, jb.BeepCommand));
        Assert.Equal("29,40,107,3,0,49,81,48", jb.QrcodePrint);
        // Assert.Same requires the very same Normal object for an unknown brand, not an equal
        // copy.
        Assert.Same(EscPosCommandHelper.GetCommandByPrinterBrand("Normal"), EscPosCommandHelper.GetCommandByPrinterBrand("unknown"));
    }
}
