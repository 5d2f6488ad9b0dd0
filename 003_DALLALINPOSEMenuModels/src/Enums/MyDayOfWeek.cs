/*
 * Numbers match System.DayOfWeek, Sunday 0 to Saturday 6, so casting between the two keeps the
 * day; each value carries a Chinese label.
 */
using DALLALIN.RMS.Common;

using System;


namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// Marks the type for runtime serialization.
    /// </summary>
    [Serializable]
    public enum MyDayOfWeek
    {
        [EnumDescription("星期日")]
        Sunday = 0,
        [EnumDescription("星期一")]
        Monday = 1,
        [EnumDescription("星期二")]
        Tuesday = 2,
        [EnumDescription("星期三")]
        Wednesday = 3,
        [EnumDescription("星期四")]
        Thursday = 4,
        [EnumDescription("星期五")]
        Friday = 5,
        [EnumDescription("星期六")]
        Saturday = 6

    }
}
