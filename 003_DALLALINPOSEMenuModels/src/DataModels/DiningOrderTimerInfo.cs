/*
 * A plain record of one timed-charge period for an order, keyed by DiningOrderId, with begin and
 * end times, a stop flag and a string TimeChargeOfferId. It has no logic, and unset times stay
 * DateTime.MinValue.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

/// <summary>
/// 计时计费数据
/// </summary>
public class DiningOrderTimerInfo : BaseTableInfo
{
    public long DiningOrderTimerId { get; set; }
    public long DiningOrderId { get; set; }
    public DateTime BeginTime { get; set; }
    public DateTime EndTime { get; set; }
    public int ManualDiscount { get; set; }
    public int IsStop { get; set; }
    public int StatusCode { get; set; }
    public DateTime CreatedOn { get; set; }
    public int CreatedBy { get; set; }
    public string TimeChargeOfferId { get; set; }
}
