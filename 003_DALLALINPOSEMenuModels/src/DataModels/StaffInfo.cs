/*
 * Holds one staff row with identification, department, contact, enable and organization flags, and
 * audit fields. StaffDisplayName builds a label from the serial and the name.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class StaffInfo : BaseTableInfo
{
    public int StaffId { get; set; }

    public string StaffSerial { get; set; }

    public string MnemonicCode { get; set; }

    public string StaffName { get; set; }

    public int DepartmentId { get; set; }

    public int AuxiliaryPropertyId { get; set; }

    public string Mobile { get; set; }

    public int Sex { get; set; }

    public DateTime Birthday { get; set; }

    public int IsEnable { get; set; }

    public string Address { get; set; }

    public string Remark { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    public string StaffCard { get; set; }

    public int IsAllowPushMoney { get; set; }

    public int OrganizationId { get; set; }

    public int IsMoreOrganization { get; set; }

    public int IsSystem { get; set; }

    public int IsTakeOut { get; set; }

    public int IsOther { get; set; }

    public int CreatedOrg { get; set; }

    /// <summary>
    /// Recomputed on each read. For StaffSerial "S01" and StaffName "Chef" it gives "S01[Chef]". A
    /// null part is rendered as empty, so a null serial gives "[Chef]".
    /// </summary>
    public string StaffDisplayName => $"{StaffSerial}[{StaffName}]";
}
