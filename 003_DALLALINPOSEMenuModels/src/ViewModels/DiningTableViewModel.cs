/*
 * Serializable state of one dining table together with its current order, booking and payment
 * figures. Three properties are derived from stored values, and the rest are plain data.
 */
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
namespace DALLALIN.POS.EMenu.Models.ViewModels;

[Serializable]
public class DiningTableViewModel
{
    public DiningTableViewModel()
    {
        BookOrder = null;
        IsMainTable = false;
    }

    public int DiningTableId { get; set; }

    public int DiningTableTypeId { get; set; }

    public int HasOnlinePay { get; set; }

    /// <summary>
    /// HasPay and HasDeposit are bools, while HasOnlinePay is an int flag, so they are tested
    /// differently.
    /// </summary>
    public bool HasPay { get; set; }

    public bool HasDeposit { get; set; }

    public string DiningTableTypeName { get; set; }

    public decimal DiningFee { get; set; }

    public TableTypeFeeCalculateType TypeFeeCalculateType { get; set; }

    public bool IsTypeFeeDiscountBefore { get; set; }

    /// <summary>
    /// Uses the same formatting as the booking view, but on DiningFee. FixedAmount 8.00 gives
    /// "8.00元", and per person adds "/人". Percent 10 with IsTypeFeeDiscountBefore true gives "折前,10
    /// %". Any other value gives an empty string.
    /// </summary>
    public string TypeFeeStr
    {
        get
        {
            string result = string.Empty;
            switch (TypeFeeCalculateType)
            {
                case TableTypeFeeCalculateType.FixedAmount:
                    result = Math.Round(DiningFee, 2) + "元";
                    break;
                case TableTypeFeeCalculateType.FixedAmountByPerson:
                    result = Math.Round(DiningFee, 2) + "元/人";
                    break;
                case TableTypeFeeCalculateType.Percent:
                    result = Math.Round(DiningFee, 0) + " %";
                    result = !IsTypeFeeDiscountBefore ? "折后," + result : "折前," + result;
                    break;
            }

            return result;
        }
    }

    /// <summary>
    /// Set separately and not derived from TypeFeeStr, so the two can differ.
    /// </summary>
    public string DiningFeeStr { get; set; }

    public string TableSerial { get; set; }

    public string TableName { get; set; }

    public int TablePeopleNum { get; set; }

    public decimal TimerAmount { get; set; }

    public long OrderId { get; set; }

    public long ConsumptionId { get; set; }

    public int HasRemark { get; set; }

    public int RepaymentCount { get; set; }

    public string DiningRemark { get; set; }

    public int PeopleNum { get; set; }

    public DateTime BillDate { get; set; }

    public int VirtualTableSerial { get; set; }

    public string MemoryCode { get; set; }

    /// <summary>
    /// Only a positive serial makes IsVirtualTable true. A value of 0 or a negative value gives
    /// false.
    /// </summary>
    public bool IsVirtualTable => VirtualTableSerial > 0;

    public decimal OrderAmount { get; set; }

    public decimal HasPayAmount { get; set; }

    public decimal ObligationAmount { get; set; }

    public DiningTableStatusType DiningTableStatus { get; set; }

    public int IsAllowBook { get; set; }

    /// <summary>
    /// Null after construction until a booking is assigned.
    /// </summary>
    public ReservationOrderVModel BookOrder { get; set; }

    public int GroupSerial { get; set; }

    public bool IsMainTable { get; set; }

    public DateTime CreateOrderDate { get; set; }

    public int FloorSettingId { get; set; }

    public int Waiter { get; set; }

    public string WaiterName { get; set; }

    public int OrderPropery { get; set; }

    public int OrderSource { get; set; }

    public decimal BookMoney { get; set; }

    public long WholeBillId { get; set; }

    public string OrderSerialNumer { get; set; }

    public int OnlineFansId { get; set; }

    public int HasTimerCharge { get; set; }

    public int HasNotConfirmWeight { get; set; }

    public string TableCard { get; set; }

    public string Remark { get; set; }

    /// <summary>
    /// Joins the table id and the order id with an underscore. For example, table 12 with order
    /// 3456 gives "12_3456", and the same table with OrderId 0 gives "12_0".
    /// </summary>
    public string TableSignFlag => DiningTableId + "_" + OrderId;

    public int OrderDishCount { get; set; }

    public int MemberId { get; set; }

    public int IsTakeupDish { get; set; }

    public int TakeupBanquetNum { get; set; }

    public decimal NeedPayAmount { get; set; }

    /// <summary>
    /// 是否有等待叫号菜品
    /// </summary>
    public bool HasWaitCall { get; set; }

    public string PreSettleUser { get; set; }
}
