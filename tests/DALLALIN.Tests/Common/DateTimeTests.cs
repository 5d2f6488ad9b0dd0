/*
 * Checks DateTimeUtil's conversions between DateTime and Unix seconds or milliseconds, its Chinese
 * weekday names, and its lunar calendar with solar terms.
 */
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C4 dates: epoch conversions, week names, the lunar calendar
public class DateTimeTests
{
    [Fact]
    public void C4_EpochWeekNamesLunarDateAndSolarTerm()
    {
        var at = new DateTime(1970, 1, 1, 0, 1, 30);
        // 00:01:30 after the epoch is 90 seconds or 90000 milliseconds, and 90 seconds converts
        // back to the same value.
        Assert.Equal(90, DateTimeUtil.GetTimeStamp(at));
        Assert.Equal(90000, DateTimeUtil.GetTimeStampMilliSecond(at));
        Assert.Equal(at, DateTimeUtil.GetDateTimeForLocal(90));

        // Day numbers count from 0 for Sunday through 6 for Saturday.
        Assert.Equal("星期天,星期一,星期六", DateTimeUtil.GetWeekenDayNamesJoined("0,1,6", ','));
        // With 2 as the second argument the short weekday form comes back.
        Assert.Equal("周六", DateTimeUtil.GetCurrentWeekName(new DateTime(2024, 2, 10), 2));

        Assert.Equal("[龙]甲辰2024 正月初一 春节", DateTimeUtil.GetChinaDate(new DateTime(2024, 2, 10)));
        Assert.Equal("立春", DateTimeUtil.GetSolarTerm(new DateTime(2024, 2, 4)));
    }

    [Fact]
    public void ToGregorianCalendar_CountsTheLeapMonth()
    {
        // Lunar 2020 has a leap fourth month: 4-5 comes before it, 5-5 (端午) after it.
        Assert.Equal(new DateTime(2020, 4, 27), DateTimeUtil.ToGregorianCalendar(new DateTime(2020, 4, 5)));
        // The DateTime's month and day are read as a lunar date, so lunar 5-5 lands two months
        // later because of the leap month.
        Assert.Equal(new DateTime(2020, 6, 25), DateTimeUtil.ToGregorianCalendar(new DateTime(2020, 5, 5)));
    }
}
