/*
 * Holds one request definition: its serial, name, mnemonic code, price, sort position, request
 * type, quantity flags and audit fields.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class RequestInfo : BaseTableInfo
{
    public int RequestId { get; set; }

    public string RequestSerial { get; set; }

    public string RequestName { get; set; }

    public string MnemonicCode { get; set; }

    /// <summary>
    /// OrderDishRequestMappingInfo carries fields with the same names, but nothing in this class
    /// copies values into it.
    /// </summary>
    public decimal RequestPrice { get; set; }

    public decimal SortIndex { get; set; }

    public int RequestTypeId { get; set; }

    public int IsRequestNum { get; set; }

    public int IsRequestNumWithDish { get; set; }

    public int IsSystem { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }
}
