/*
 * Selects the price schemes in force at a moment and ranks them, then walks a ranked list to find
 * the first scheme that holds a detail for a dish unit. FindDetail does no ranking of its own, so
 * the order FindValidSchemes returns decides whose price wins.
 */
using DALLALIN.RMS.BusinessLogicCommon.Models;

namespace DALLALIN.RMS.BusinessLogicCommon.Business;

/// <summary>
/// 价格方案的生效判断与明细查找
/// </summary>
public static class PriceSchemeBiz
{
    /// <summary>
    /// 在 time 生效的方案，优先的在前：节假日“节假日优先”的方案在前，其余按审核时间从新到旧。
    /// 生效：日期在起止日期内（含），时刻在起止时间内（含；结束早于开始为跨零点；未设为全天），
    /// 星期在优惠星期中（未设为每天）；节假日（holidays 中的 yyyy-MM-dd）只用“节假日生效”为 1 的方案。
    /// </summary>
    public static List<T> FindValidSchemes<T>(IEnumerable<T> schemes, DateTime time, List<string> holidays) where T : PriceSchemeViewModel
    {
        // The date text is compared exactly with the holiday strings, and a null holidays list
        // throws here.
        bool isHoliday = holidays.Contains(time.ToString("yyyy-MM-dd"));
        return schemes.Where(s => s.PriceScheme != null
                && s.PriceScheme.ValidBeginDate.Date <= time.Date && time.Date <= s.PriceScheme.ValidEndDate.Date
                && IsInTime(time.TimeOfDay, s.PriceScheme.ValidBeginTime, s.PriceScheme.ValidEndTime)
                && (s.PriceSchemeWeeks == null || s.PriceSchemeWeeks.Count == 0 || s.PriceSchemeWeeks.Exists(w => w.WeekDay == (int)time.DayOfWeek))
                && (!isHoliday || s.PriceScheme.IsHolidayEnable == 1))
            .OrderByDescending(s => isHoliday && s.PriceScheme.HolidayPriority == 1)
            .ThenByDescending(s => s.PriceScheme.AuditTime)
            .ToList();
    }

    /// <summary>
    /// 按顺序第一个有该菜品规格明细的方案及其明细（菜品的明细先于菜品类型的明细）；都没有时为 (null, null)
    /// </summary>
    public static (T Scheme, PriceSchemeDetailModel Detail) FindDetail<T>(List<T> schemes, DishModel dish, int unitId) where T : PriceSchemeViewModel
    {
        foreach (var scheme in schemes)
        {
            var details = scheme.PriceSchemeDetails ?? new();
            // A dish detail for a different nonzero unit does not match, so the same scheme's
            // type-level detail is tried before moving to the next scheme.
            var detail = details.Find(d => d.DishId == dish.DishId && (d.UnitId == 0 || d.UnitId == unitId))
                ?? details.Find(d => d.DishId == 0 && d.DishTypeId == dish.DishTypeId);
            if (detail != null)
            {
                return (scheme, detail);
            }
        }
        // The default tuple is (null, null), and callers test the scheme for null.
        return default;
    }

    private static bool IsInTime(TimeSpan time, string begin, string end)
    {
        if (!TimeSpan.TryParse(begin, out var b) || !TimeSpan.TryParse(end, out var e))
        {
            return true;
        }
        // One minute is added to the end so that its whole minute counts: an end of 14:30 admits
        // 14:30:59. With begin 22:00 and end 02:00 the range crosses midnight, so 23:30 and 01:45
        // pass and 12:00 fails. Unparsable or null text makes the scheme valid all day.
        return b <= e ? b <= time && time < e.Add(TimeSpan.FromMinutes(1)) : b <= time || time < e.Add(TimeSpan.FromMinutes(1));
    }
}
