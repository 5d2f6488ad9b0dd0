/*
 * Plain serializable data carriers for a credit customer record and its three child lists:
 * anniversaries, cars and creditors. No logic runs in them, so every total and quota is stored
 * exactly as given.
 */
using Newtonsoft.Json;
namespace DALLALIN.POS.EMenu.Models.ViewModels;

[Serializable]
public class CreditCustomerModel
{
    public int Id { get; set; }

    public int IsMember { get; set; }

    public string Serial { get; set; }

    public string Name { get; set; }

    public int MemberNature { get; set; }

    public string Level { get; set; }

    public int LevelId { get; set; }

    public string MnemonicCode { get; set; }

    public int IsEnable { get; set; }

    public int Sex { get; set; }

    public DateTime? Birthday { get; set; }

    public string Address { get; set; }

    public string Remark { get; set; }

    public string Favor { get; set; }

    public string Phone { get; set; }

    public int SalesmanId { get; set; }

    public int CreatedOrg { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public decimal DayQuota { get; set; }

    /// <summary>
    /// Nothing here compares UsedDayQuota with DayQuota or TotalQuota.
    /// </summary>
    public decimal UsedDayQuota { get; set; }

    public decimal TotalQuota { get; set; }

    public string WarnQuotaInfo { get; set; }

    public decimal TotalCreditAmount { get; set; }

    public decimal TotalPaidAmount { get; set; }

    /// <summary>
    /// Stored, not computed. Nothing here keeps it equal to TotalCreditAmount minus
    /// TotalPaidAmount.
    /// </summary>
    public decimal TotalRemainAmount { get; set; }

    public decimal LastCreditAmount { get; set; }

    /// <summary>
    /// Not nullable, so a customer with no credit yet holds DateTime.MinValue here rather than
    /// null. LastPaidTime behaves the same way, while Birthday is nullable.
    /// </summary>
    public DateTime LastCreditTime { get; set; }

    public int LastCreditOrgId { get; set; }

    public int LastCreditStaffId { get; set; }

    public decimal LastPaidAmount { get; set; }

    public DateTime LastPaidTime { get; set; }

    public int LastPaidOrgId { get; set; }

    public int LastPaidStaffId { get; set; }

    /// <summary>
    /// The three lists start empty, so a new instance can be iterated without null checks. The
    /// setters still accept null.
    /// </summary>
    public List<CustomerAnniversaryModelDTO> CustomerAnniversaryList { get; set; } = new List<CustomerAnniversaryModelDTO>();

    public List<CustomerCarModelDTO> CustomerCarList { get; set; } = new List<CustomerCarModelDTO>();

    public List<CustomerCreditorModelDTO> CustomerCreditorList { get; set; } = new List<CustomerCreditorModelDTO>();
}

[Serializable]
public class CustomerAnniversaryModelDTO
{
    public uint CustomerAnniversaryId { get; set; }

    /// <summary>
    /// Child ids are uint while the parent Id is int, so matching CustomerId against Id needs a
    /// conversion.
    /// </summary>
    public uint CustomerId { get; set; }

    public DateTime AnniversaryDate { get; set; }

    public string Memo { get; set; }

    public uint CreatedOrg { get; set; }

    public uint CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }
}

[Serializable]
public class CustomerCarModelDTO
{
    public uint CustomerCarId { get; set; }

    public uint CustomerId { get; set; }

    public string CarNo { get; set; }

    public string CarColor { get; set; }

    public string CarBrand { get; set; }

    public uint CreatedOrg { get; set; }

    public uint CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }
}

[Serializable]
public class CustomerCreditorModelDTO
{
    public uint CustomerCreditorId { get; set; }

    public uint CustomerId { get; set; }

    public string CreditorName { get; set; }

    public uint CreatedOrg { get; set; }

    public uint CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }
}
