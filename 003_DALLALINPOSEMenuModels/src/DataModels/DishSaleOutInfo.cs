/*
 * Holds one dish record keyed by DishId and UnitId, with portion and weight flags, a decimal
 * quantity in Num, and audit and sync fields. Clone produces a detached copy for editing.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class DishSaleOutInfo : BaseTableInfo
{
    public long DishSaleOutId { get; set; }

    public int DishId { get; set; }

    public int UnitId { get; set; }

    public int IsPortions { get; set; }

    public int PortionsMode { get; set; }

    public int IsWeight { get; set; }

    public int SaleOutType { get; set; }

    public decimal Num { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    public sbyte SyncStatus { get; set; }

    /// <summary>
    /// MemberwiseClone makes a shallow copy. Every property declared here is a value type, so
    /// changing them on the copy leaves the original's values as they were.
    /// </summary>
    public DishSaleOutInfo Clone()
    {
        return (DishSaleOutInfo)MemberwiseClone();
    }
}
