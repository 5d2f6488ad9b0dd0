/*
 * Enum helpers: a description lookup through EnumDescriptionAttribute, a list of all values of an
 * enum type, and booking query periods. QueryBookList supplies the periods offered, and
 * ConvertDateTime maps each one to a begin and end date around RMSDateTime.Now.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.RMS.Common;

public static class EnumExtend
{
    /// <summary>
    /// 获取枚举的 [EnumDescription("备注")] 特性
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetRemark<T>(this T type) where T : struct
    {
        // Structs that are not enums return an empty string.
        if (type is Enum)
        {
            return EnumDescriptionAttribute.GetDescription(type as Enum);
        }

        return string.Empty;
    }

    /// <summary>
    /// 获取枚举的 [EnumDescription] 描述
    /// </summary>
    public static string GetDescription(this Enum self) => EnumDescriptionAttribute.GetDescription(self);

    public static List<T> List<T>(this T type) where T : struct
    {
        if (type is Enum)
        {
            // Only the argument's type matters; the values come back in Enum.GetValues order,
            // which is by underlying value. Structs that are not enums get an empty list.
            return Enum.GetValues(type.GetType()).Cast<T>().ToList();
        }

        return new List<T>();
    }

    /// <summary>
    /// Six of the nine periods; ThisWeek, NextWeek and TwoWeeks are left out.
    /// </summary>
    public static List<QueryTimeType> QueryBookList()
        => new()
        {
            QueryTimeType.Today,
            QueryTimeType.Tomorrow,
            QueryTimeType.Next7Days,
            QueryTimeType.In1Month,
            QueryTimeType.In3Month,
            QueryTimeType.All
        };

    public static void ConvertDateTime(this QueryTimeType timeType, out DateTime beginDate, out DateTime endDate)
    {
        // Both dates start as the current moment, and every AddDays keeps its time of day. Today,
        // and any period without a case, leave begin and end at that moment.
        beginDate = endDate = RMSDateTime.Now;
        var week = (int)beginDate.DayOfWeek;
        // DayOfWeek gives Sunday as 0; mapping it to 7 numbers the week from Monday 1 to Sunday 7,
        // so weeks start on Monday.
        week = week == 0 ? 7 : week;
        switch (timeType)
        {
            case QueryTimeType.Tomorrow://明天
                beginDate = endDate = beginDate.AddDays(1);
                break;
            case QueryTimeType.ThisWeek://本周
                // On a Wednesday week is 3, so begin moves back 2 days to Monday and end is the
                // following Sunday.
                beginDate = beginDate.AddDays(1 - week);
                endDate = beginDate.AddDays(6);
                break;
            case QueryTimeType.Next7Days://7天内（含当天）
                endDate = beginDate.AddDays(6);
                break;
            case QueryTimeType.NextWeek://下周
                // On a Wednesday 8 - 3 = 5 days ahead is next Monday; on a Sunday 8 - 7 = 1 is the
                // next day.
                beginDate = beginDate.AddDays(8 - week);
                endDate = beginDate.AddDays(6);
                break;
            case QueryTimeType.TwoWeeks://两周内
                beginDate = beginDate.AddDays(1 - week);
                endDate = beginDate.AddDays(13);
                break;
            case QueryTimeType.In1Month://1个月内
                // On the 15th, AddDays(-14) lands on the 1st, and end becomes the last day of this
                // month, whether it has 28, 30 or 31 days.
                beginDate = beginDate.AddDays(1 - beginDate.Day);
                endDate = beginDate.AddMonths(1).AddDays(-1);//获取月开始，加一个月后，再减一天获取当月最后一天；
                break;
            case QueryTimeType.In3Month://3个月内
                beginDate = beginDate.AddDays(1 - beginDate.Day);
                // Runs from the 1st of the current month to the last day of the second month after
                // it; a range begun in January ends on the last day of March.
                endDate = beginDate.AddMonths(3).AddDays(-1);//获取月开始，加三个月后，再减一天获取第三个月最后一天；
                break;
            case QueryTimeType.All://全部
                // The widest range DateTime allows.
                beginDate = DateTime.MinValue;
                endDate = DateTime.MaxValue;
                break;
        }
    }

    /// <summary>
    /// 预约的查询类型
    /// </summary>
    public enum QueryTimeType
    {
        /// <summary>
        /// 今天
        /// </summary>
        [EnumDescription("今天")] Today = 1,

        /// <summary>
        /// 明天
        /// </summary>
        [EnumDescription("明天")] Tomorrow = 2,

        /// <summary>
        /// 本周
        /// </summary>
        [EnumDescription("本周")] ThisWeek = 3,

        /// <summary>
        /// 下周
        /// </summary>
        [EnumDescription("下周")] NextWeek = 4,

        /// <summary>
        /// 两周内
        /// </summary>
        [EnumDescription("两周内")] TwoWeeks = 5,

        /// <summary>
        /// 最近7天
        /// </summary>
        [EnumDescription("最近7天")] Next7Days = 6,

        /// <summary>
        /// 一个月内
        /// </summary>
        [EnumDescription("一个月内")] In1Month = 7,

        /// <summary>
        /// 三个月内
        /// </summary>
        [EnumDescription("三个月内")] In3Month = 8,

        /// <summary>
        /// 全部
        /// </summary>
        [EnumDescription("全部")] All = 9,
    }
}
