/*
 * Holds the header of one imported online order: the customer contact fields, the submit and
 * import times, and a set of decimal totals such as NeedPayAmount, the discount, preferential,
 * service-fee and minimum-charge figures, with PeopleNum and the member or card ids. Every amount
 * here is a plain auto-property, so, unlike the wrapped amounts on OrderDishInfo, it reads back
 * exactly as written.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class OlOnlineOrderInfo : BaseTableInfo
{
    public int OlOrderId { get; set; }

    public int ContentType { get; set; }

    public string OrderNum { get; set; }

    public int FansId { get; set; }

    public string RealName { get; set; }

    public int Sex { get; set; }

    public string Mobile { get; set; }

    /// <summary>
    /// Nothing in this class computes NeedPayAmount from ConsumptionAmount, the discounts or the
    /// service fee. Each total holds only what the caller sets.
    /// </summary>
    public decimal NeedPayAmount { get; set; }

    public int OrderPlatform { get; set; }

    public int OrderSource { get; set; }

    public int CreatedOrg { get; set; }

    public DateTime SubmitTime { get; set; }

    public DateTime ImportTime { get; set; }

    public string UserRemark { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    public int SyncStatus { get; set; }

    /// <summary>
    /// ServiceFee and SourceServiceFee, and FillMinimumCharge and SourceFillMinimumCharge, are
    /// independent pairs; setting one member of a pair does not update the other.
    /// </summary>
    public decimal ConsumptionAmount { get; set; }

    public decimal Discount { get; set; }

    public decimal DiscountAmount { get; set; }

    public decimal DishOrgSaleAmount { get; set; }

    public decimal DishSaleAmount { get; set; }

    public decimal FillMinimumCharge { get; set; }

    public decimal ManualCutMoney { get; set; }

    public decimal MemberPreferentialAmount { get; set; }

    public decimal MinimumCharge { get; set; }

    public decimal OtherPreferentialAmount { get; set; }

    public int PeopleNum { get; set; }

    public decimal PreferentialAmount { get; set; }

    public decimal PresentAmount { get; set; }

    public decimal ReturnDishAmount { get; set; }

    public decimal ServiceFee { get; set; }

    public decimal SmallAmount { get; set; }

    public decimal SourceFillMinimumCharge { get; set; }

    public decimal SourceServiceFee { get; set; }

    public decimal SpecialPreferentialAmount { get; set; }

    public int UsedMemberDiscount { get; set; }

    public int UserType { get; set; }

    public int UserId { get; set; }

    public int CardId { get; set; }

    public decimal FullCutAmount { get; set; }
}
