using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C4 dates: epoch conversions, week names, the lunar calendar
public class DateTimeTests
{
    [Fact]
    public void C4_EpochWeekNamesLunarDateAndSolarTerm()
    {
        var at = new DateTime(1970, 1, 1, 0, 1, 30);
        Assert.Equal(90, DateTimeUtil.GetTimeStamp(at));
        Assert.Equal(90000, DateTimeUtil.GetTimeStampMilliSecond(at));
        Assert.Equal(at, DateTimeUtil.GetDateTimeForLocal(90));

        Assert.Equal("星期天,星期一,星期六", DateTimeUtil.GetWeekenDayNamesJoined("0,1,6", ','));
        Assert.Equal("周六", DateTimeUtil.GetCurrentWeekName(new DateTime(2024, 2, 10), 2));

        Assert.Equal("[龙]甲辰2024 正月初一 春节", DateTimeUtil.GetChinaDate(new DateTime(2024, 2, 10)));
        Assert.Equal("立春", DateTimeUtil.GetSolarTerm(new DateTime(2024, 2, 4)));
    }
}
