/*
 * Holds one dish-type row, with a ParentId pointing to another type id, a serial, a mnemonic code,
 * a display name, flags, audit fields and a decimal SortOrder. Clone gives a detached editable
 * copy. CopyToDishTypeModel projects the row onto the DishTypeModel used by the business-logic
 * layer.
 */
using System;
using DALLALIN.RMS.BusinessLogicCommon.Models;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class DishTypeInfo : BaseTableInfo
{
    public int DishTypeId { get; set; }

    public int ParentId { get; set; }

    public int EnabledPrintTag { get; set; }

    public string DishTypeSerial { get; set; }

    public string MnemonicCode { get; set; }

    public string DishTypeName { get; set; }

    public int IsTicketPay { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    public decimal SortOrder { get; set; }

    /// <summary>
    /// This is a shallow copy. The string properties share their references with the original, but
    /// because strings are immutable, assigning a new string on the copy does not change the
    /// original.
    /// </summary>
    public DishTypeInfo Clone()
    {
        return (DishTypeInfo)MemberwiseClone();
    }

    /// <summary>
    /// Sets only DishTypeId, DishTypeName, DishTypeSerial, EnabledPrintTag, MnemonicCode and
    /// ParentId on a new DishTypeModel. IsTicketPay, SortOrder, StatusCode and the audit fields are
    /// not carried across by this method.
    /// </summary>
    public DishTypeModel CopyToDishTypeModel()
    {
        return new DishTypeModel
        {
            DishTypeId = DishTypeId,
            DishTypeName = DishTypeName,
            DishTypeSerial = DishTypeSerial,
            EnabledPrintTag = EnabledPrintTag,
            MnemonicCode = MnemonicCode,
            ParentId = ParentId
        };
    }
}
