/*
 * A plain portion-unit record with names, codes, a default flag and audit fields, and no logic.
 * SortIndex is a decimal, so a value such as 1.5 can sort between 1 and 2.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

/// <summary>
/// 份量单位
/// </summary>
public class DishPortionsInfo: BaseTableInfo
{
    public int DishPortionsId { get; set; }

    public string DishPortionsName { get; set; }

    public string MnemonicCode { get; set; }

    public string SerialNumber { get; set; }

    public int IsDefaultPortions { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public decimal SortIndex { get; set; }

    public int StatusCode { get; set; }
}
