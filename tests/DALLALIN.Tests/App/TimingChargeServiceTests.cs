using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Services;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.ViewModels;

namespace DALLALIN.Tests.App;

// J11 time-based charging. Offers go into ConfigDataCache as the base-data load puts them there.
// Times without a date are on Monday 2025-06-02. Units are 30 min unless a test says otherwise.
public class TimingChargeServiceTests : IDisposable
{
    private readonly List<TimeChargeOfferDTO> saved = ConfigDataCache.TimeChargeOffers;

    public void Dispose() => ConfigDataCache.TimeChargeOffers = saved;

    private static TimeChargeOfferDTO Offer(int id, int type, Action<TimeChargeOfferInfoView> set = null, params TimeChargeOfferDetailsInfoView[] details)
    {
        var offer = new TimeChargeOfferInfoView { TimeChargeOfferId = id, OfferName = $"offer {id}", TimeChargeType = type, TimeMinuteUnit = 30 };
        set?.Invoke(offer);
        return new TimeChargeOfferDTO { Offer = offer, Details = [.. details] };
    }

    // Ladder: 60 min for 10, 240 min for 30.
    private static TimeChargeOfferDTO Ladder(int id, Action<TimeChargeOfferInfoView> set = null) => Offer(id, 2, set, Tier(1, 60, 10), Tier(2, 240, 30));

    private static TimeChargeOfferDetailsInfoView Tier(int id, int minutes, decimal amount) =>
        new() { TimeChargeOfferDetailsId = id, TimeMinutes = minutes, Amount = amount, Discount = 100 };

    private static TimeChargeOfferDetailsInfoView Hours(int id, string begin, string end, decimal amount, int discount) =>
        new() { TimeChargeOfferDetailsId = id, BeginTime = DateTime.Parse(begin), EndTime = DateTime.Parse(end), Amount = amount, Discount = discount };

    private static DiningOrderTimerInfo Timer(string offerId, string begin, string end, int manualDiscount = 0) => new()
    {
        DiningOrderTimerId = 1, DiningOrderId = 1, TimeChargeOfferId = offerId, ManualDiscount = manualDiscount,
        BeginTime = DateTime.Parse(begin.Length > 5 ? begin : "2025-06-02 " + begin),
        EndTime = DateTime.Parse(end.Length > 5 ? end : "2025-06-02 " + end),
    };

    private static TimingChargeService Charge(List<TimeChargeOfferDTO> offers, string tableOfferId, params DiningOrderTimerInfo[] timers)
    {
        ConfigDataCache.TimeChargeOffers = offers;
        var table = new DiningTableTypeInfoView { DiningTableTypeId = 1, TimeChargeType = 2, TimeChargeOfferId = tableOfferId };
        return new TimingChargeService(0, table, timers?.ToList());
    }

    [Fact]
    public void J11_FirstTimeCharge_BillsFirstHourOnceThenMeters()
    {
        // first hour 10:00-11:00 for 20, then 5 per unit: 11:00-11:30 = 5; 25
        var offer = Offer(21, 1, o => { o.EnableFirstTime = 1; o.FirstTimeMinute = 60; o.FirstTimeAmount = 20; }, Hours(1, "00:00", "23:59", 5, 100));
        Assert.Equal(25m, Charge([offer], "", Timer("21", "10:00", "11:30")).RealAmount);
    }

    [Fact]
    public void J11_ServiceFee_ChargesUnitsInsideFeeHours()
    {
        // fee hours 12:00-14:00, 10 per unit, 10 min free, 80% charged; stay 11:00-15:00:
        // 120 - 10 = 110 min = 4 units = 40, 80% = 32
        var offer = Offer(22, 0, o => { o.EnableServiceCharge = 1; o.ServiceChargeSetting = """{"StartTime":"12:00","EndTime":"14:00","Discount":80,"Univalent":10,"FreeTime":10}"""; });
        Assert.Equal(32m, Charge([offer], "", Timer("22", "11:00", "15:00")).RealAmount);
    }

    [Fact]
    public void J11_Metered_ChargesEachUnitAtItsHoursRate()
    {
        // 5 per unit until 17:59, 8 at 80% from 18:00: 17:30-18:00 = 5, 18:00-18:30 = 6.40,
        // 18:30-18:40 (part unit, full price) = 6.40; 17.80
        var offer = Offer(23, 1, null, Hours(1, "10:00", "17:59", 5, 100), Hours(2, "18:00", "23:59", 8, 80));
        Assert.Equal(17.80m, Charge([offer], "", Timer("23", "17:30", "18:40")).RealAmount);
        // a unit of 0 is taken as 30 min, as the service fee takes it: the same 17.80
        offer = Offer(23, 1, o => o.TimeMinuteUnit = 0, Hours(1, "10:00", "17:59", 5, 100), Hours(2, "18:00", "23:59", 8, 80));
        Assert.Equal(17.80m, Charge([offer], "", Timer("23", "17:30", "18:40")).RealAmount);
    }

    [Fact]
    public void J11_Ladder_TakesLongestTierFirst()
    {
        // 330 min: 240 = 30, then 90: 60 = 10, then 30 (under every tier, shortest once) = 10; 50
        Assert.Equal(50m, Charge([Ladder(24)], "", Timer("24", "10:00", "15:30")).RealAmount);
    }

    [Fact]
    public void J11_Package_ChargesBaseThenOvertimeUnits()
    {
        // base 2 h (10:00-12:00) = 50; overtime 70 min - 10 free = 60 = 2 units of 8 = 16; 66
        var offer = Offer(25, 3, o => o.PackageSetting = """{"BasicBurningTime":2,"BasicCharge":50,"Univalent":8,"FreeTime":10,"IsEnableAutoShopBasic":0}""");
        Assert.Equal(66m, Charge([offer], "", Timer("25", "10:00", "13:10")).RealAmount);
    }

    [Fact]
    public void J11_ManualDiscount_AppliesToTimersItems()
    {
        // 120 min: 2 × 60 = 20, timer's discount 85% = 17
        Assert.Equal(17m, Charge([Ladder(26)], "", Timer("26", "10:00", "12:00", 85)).RealAmount);
    }

    [Fact]
    public void J11_LimitMaxAmount_CapsItemsInTurn()
    {
        // items 30, 10, 10 (as in the ladder test) under a cap of 35: 30, then 5 (partly capped), then 0 (fully capped)
        var service = Charge([Ladder(27, o => o.LimitMaxAmount = 35)], "", Timer("27", "10:00", "15:30"));
        Assert.Equal(35m, service.RealAmount);
        Assert.Equal(new[] { 1, 2, 3 }, service.ChargeAmountItems.Select(i => i.LimitAmtType));
    }

    [Fact]
    public void J11_WeeklyOffers_SplitAtMidnightByDay()
    {
        // Monday and Tuesday ladder 11, the other days 12 (60 min = 20).
        List<TimeChargeOfferDTO> offers = [Ladder(11), Offer(12, 2, null, Tier(1, 60, 20))];
        const string week = "11,11,12,12,12,12,12";
        // Mon 22:00 - Tue 02:00, the same offer both days: one stay of 240 min = 30
        Assert.Equal(30m, Charge(offers, "", Timer(week, "2025-06-02 22:00", "2025-06-03 02:00")).RealAmount);
        // Sun 23:00 - Mon 01:00: Sunday 23:00-23:59 (59 min, one tier of 12) = 20, Monday 60 min of 11 = 10; 30
        Assert.Equal(30m, Charge(offers, "", Timer(week, "2025-06-01 23:00", "2025-06-02 01:00")).RealAmount);
    }

    [Fact]
    public void J11_WeeklyOffers_TablesListAndMergedItems()
    {
        // Monday to Thursday 9 per unit, Friday 6 per unit, weekend ladder 60 min = 18.
        List<TimeChargeOfferDTO> offers = [Offer(31, 1, null, Hours(1, "00:00", "23:59", 9, 100)), Offer(32, 1, null, Hours(2, "00:00", "23:59", 6, 100)), Offer(33, 2, null, Tier(3, 60, 18))];
        const string week = "31,31,31,31,32,33,33";
        // a timer without an offer at the table's list, Fri 22:30 - Sat 01:40: Friday 22:30-23:59
        // (89 min) = 3 units of 6 = 18, Saturday 100 min: 60 = 18, then 40 (under the tier, once) = 18; 54
        // (not Monday's offer all through, 7 units of 9 = 63)
        Assert.Equal(54m, Charge(offers, week, Timer(null, "2025-06-06 22:30", "2025-06-07 01:40")).RealAmount);
        // Sun 23:00 - Mon 01:10: Sunday 59 min (under the tier, once) = 18, Monday 70 min = 3 units of 9 = 27;
        // merged 18 | 27, and reading the merged items leaves the 45
        var service = Charge(offers, "", Timer(week, "2025-06-01 23:00", "2025-06-02 01:10"));
        Assert.Equal(new[] { 18m, 27m }, service.MergeChargeAmountItems.Select(i => i.RealAmount));
        Assert.Equal(45m, service.RealAmount);
    }

    [Fact]
    public void J11_TimerWithoutOffer_UsesTablesOffer()
    {
        // the table's offer 11: 120 min = 2 × 10 = 20
        Assert.Equal(20m, Charge([Ladder(11)], "11", Timer(null, "10:00", "12:00")).RealAmount);
    }

    [Fact]
    public void J11_NoTimersOrZeroMinutes_ChargeNothing()
    {
        Assert.Equal(0m, Charge([Ladder(11)], "11", null).RealAmount);
        Assert.Equal(0m, Charge([Ladder(11)], "11", Timer("11", "10:00", "10:00")).RealAmount);
    }
}
