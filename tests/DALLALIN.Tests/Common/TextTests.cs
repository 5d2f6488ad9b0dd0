/*
 * Checks CommonUtil's pinyin initials, phone and middle masking, base-62 and base-58 conversion,
 * byte-counted truncation and IP test. It also checks that some Consts patterns accept and reject
 * sample inputs.
 */
using System.Text.RegularExpressions;
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C9 pinyin initials and text helpers (CommonUtil), and the input patterns in Consts
public class TextTests
{
    [Fact]
    public void C9_PinyinMasksAndBases()
    {
        Assert.Equal("GBJD", CommonUtil.ToFirstChineseSpell("宫保鸡丁"));
        // 鲈 is in GB2312's level 2, which is ordered by radical, not by pinyin.
        Assert.Equal("QZLY", CommonUtil.ToFirstChineseSpell("清蒸鲈鱼"));
        Assert.Equal("138****5678", CommonUtil.MaskPhoneNumber("13812345678"));
        // For ten characters, the middle six are hidden and two stay at each end.
        Assert.Equal("ab******ij", CommonUtil.HideMiddleByPercentage("abcdefghij"));
        // 62 in base 62 is written "10". 58 in base 58 is "21", so that alphabet starts at "1".
        Assert.Equal("10", CommonUtil.ConvertTo62(62));
        Assert.Equal(1234567890123L, CommonUtil.From62ToLong(CommonUtil.ConvertTo62(1234567890123L)));
        Assert.Equal("21", CommonUtil.ConvertTo58(58));
    }

    [Fact]
    public void CutByteString_CountsTwoBytesAChineseCharacter()
    {
        // At two bytes a character, "中中" is 4 bytes and fits in 5. In "ab中文c", "ab中" is 4 bytes,
        // and adding 文 would make 6.
        Assert.Equal("中中", CommonUtil.CutByteString("中中", 5));
        Assert.Equal("ab中", CommonUtil.CutByteString("ab中文c", 5));
    }

    [Fact]
    public void IsIp_WantsTheWholeText()
    {
        Assert.True(CommonUtil.IsIp("192.168.1.10"));
        // Five groups must fail, so matching a leading part is not enough.
        Assert.False(CommonUtil.IsIp("1.2.3.4.5"));
    }

    [Fact]
    public void Consts_PatternsRefuseWhatTheyShould()
    {
        Assert.Matches(Consts.AMOUNT_PATTERN_8, "0");
        Assert.DoesNotMatch(Consts.MULTI_PHONE_200, "abc,");
        Assert.Matches(Consts.MULTI_PHONE_200, "13812345678,13900001111");
        // 29 Latin letters exceed the 28 allowed.
        Assert.DoesNotMatch(Consts.INPUT_PATTERN_14CN_28EN, new string('a', 29));
        Assert.Matches(Consts.INPUT_PATTERN_14CN_28EN, "宫保鸡丁");
    }
}
