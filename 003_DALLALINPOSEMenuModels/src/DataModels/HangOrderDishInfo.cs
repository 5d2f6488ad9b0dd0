/*
 * Attaches an opaque HangContent string and an integer HangType to an OrderId, with creation and
 * status fields.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class HangOrderDishInfo : BaseTableInfo
{
    public long HangOrderDishId { get; set; }

    public long OrderId { get; set; }

    public string HangContent { get; set; }

    public int HangType { get; set; }

    public DateTime CreatedOn { get; set; }

    public int CreatedBy { get; set; }

    public int StatusCode { get; set; }
}
