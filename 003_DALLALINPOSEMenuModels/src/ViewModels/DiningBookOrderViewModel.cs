/*
 * A flat, serializable view of a table booking. Its one derived property formats the table-type
 * fee for display according to how that fee is calculated.
 */
using Newtonsoft.Json;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
namespace DALLALIN.POS.EMenu.Models.ViewModels;

[Serializable]
public class DiningBookOrderViewModel
{
    public int DiningBookOrderId { get; set; }

    public int DiningTableId { get; set; }

    public string BookSerialNum { get; set; }

    public long DiningOrderId { get; set; }

    public string BookUsername { get; set; }

    public string BookTel { get; set; }

    public int TableNum { get; set; }

    public int PeopleNum { get; set; }

    public DateTime BookBeginDate { get; set; }

    /// <summary>
    /// Not nullable, so when unset it holds DateTime.MinValue rather than null.
    /// </summary>
    public DateTime BookCancelDate { get; set; }

    public DateTime CreatedOn { get; set; }

    public DateTime ModifiedOn { get; set; }

    public string TableName { get; set; }

    public string TableTypeName { get; set; }

    public BookStatusType BookStatus { get; set; }

    public int OrderDishCount { get; set; }

    public decimal TotalAmount { get; set; }

    public decimal TableTypeFee { get; set; }

    public TableTypeFeeCalculateType TypeFeeCalculateType { get; set; }

    public bool IsTypeFeeDiscountBefore { get; set; }

    /// <summary>
    /// Formats TableTypeFee by TypeFeeCalculateType. FixedAmount 12.50 gives "12.50元", and
    /// FixedAmountByPerson adds "/人". Percent rounds to a whole number, so 15.6 gives "16 %",
    /// preceded by 折后 when IsTypeFeeDiscountBefore is false and by 折前 when it is true. Any other
    /// value returns an empty string.
    /// </summary>
    public string TypeFeeStr
    {
        get
        {
            string result = string.Empty;
            switch (TypeFeeCalculateType)
            {
                case TableTypeFeeCalculateType.FixedAmount:
                    // Math.Round on a decimal rounds midpoints to even, so 2.345 becomes 2.34.
                    result = Math.Round(TableTypeFee, 2) + "元";
                    break;
                case TableTypeFeeCalculateType.FixedAmountByPerson:
                    result = Math.Round(TableTypeFee, 2) + "元/人";
                    break;
                case TableTypeFeeCalculateType.Percent:
                    result = Math.Round(TableTypeFee, 0) + " %";
                    result = !IsTypeFeeDiscountBefore ? "折后," + result : "折前," + result;
                    break;
            }

            return result;
        }
    }

    public bool IsOnlineOrder { get; set; }

    public string Remark { get; set; }

    public string PaymentMethod { get; set; }

    public decimal BookMoney { get; set; }

    public DateTime DateStartTime { get; set; }

    public DateTime DateEndTime { get; set; }

    public string TxtBookCancelType { get; set; }

    public int BusinessTimespanId { get; set; }

    public string BusinessTimespanName { get; set; }
}
