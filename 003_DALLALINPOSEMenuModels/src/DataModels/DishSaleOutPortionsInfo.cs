/*
 * Holds a decimal Num and AvailableNum for one DishId and DishPortionsId pair, with audit and sync
 * fields. Nothing here keeps AvailableNum within Num, and the class has no Clone.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class DishSaleOutPortionsInfo : BaseTableInfo
{
    public long DishSaleOutPortionsId { get; set; }

    public int DishId { get; set; }

    public int DishPortionsId { get; set; }

    public decimal Num { get; set; }

    public decimal AvailableNum { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int StatusCode { get; set; }

    public sbyte SyncStatus { get; set; }
}
