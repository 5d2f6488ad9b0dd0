/*
 * Holds one dining order as mutable properties. Nine money amounts are kept in private fields:
 * each getter returns AmountCodec.ToDecodedAmount of its field, each setter stores the value as
 * assigned, and GetEncodeAmount returns the field itself by snake_case column name. These nine
 * names match nine of ConsumptionInfo's thirteen. Everything else, including ServiceFee,
 * MinimumCharge and SmallAmount, is a plain auto-property with no checks.
 */
using System;
using DALLALIN.RMS.Common.Utils;

namespace DALLALIN.POS.EMenu.Models.DataModels;

/// <summary>
/// 订单信息
/// </summary>
public class DiningOrderInfo : BaseTableInfo
{
    /// <summary>
    /// Each raw field is read back unchanged only through GetEncodeAmount.
    /// </summary>
    private decimal _needPayAmount;
    private decimal _consumptionAmount;
    private decimal _preferentialAmount;
    private decimal _presentAmount;
    private decimal _specialPreferentialAmount;
    private decimal _memberPreferentialAmount;
    private decimal _dishSaleAmount;
    private decimal _discountAmount;
    private decimal _dishOrgSaleAmount;

    /// <summary>
    /// 获取加密字段信息
    /// </summary>
    /// <param name="fname"></param>
    /// <returns></returns>
    public decimal GetEncodeAmount(string fname)
    {
        // Matching is ordinal and case-sensitive. A null or unknown name returns -1, and that
        // includes "sale_income", which this class does not hold.
        switch (fname)
        {
            case "need_pay_amount":
                return _needPayAmount;
            case "consumption_amount":
                return _consumptionAmount;
            case "preferential_amount":
                return _preferentialAmount;
            case "present_amount":
                return _presentAmount;
            case "special_preferential_amount":
                return _specialPreferentialAmount;
            case "member_preferential_amount":
                return _memberPreferentialAmount;
            case "dish_sale_amount":
                return _dishSaleAmount;
            case "discount_amount":
                return _discountAmount;
            case "dish_org_sale_amount":
                return _dishOrgSaleAmount;
        }
        // A -1 result also covers plain decimals like service_fee, and it cannot be told apart
        // from a stored -1.
        return decimal.MinusOne;
    }


    /// <summary>
    /// 主键
    /// </summary>
    public long OrderId { get; set; }

    /// <summary>
    /// DiningTableOperateLockInfo and LockTableRequest also carry a long WholeBillId.
    /// </summary>
    public long WholeBillId { get; set; }

    /// <summary>
    /// 账单流水号，规则：门店编码+收银机编号+日期(yyyyMMdd)+员工编号+流水号
    /// </summary>
    public string SerialNumber { get; set; }

    /// <summary>
    /// 是否主台子订单：区分挂单及多并台
    /// </summary>
    public int IsMain { get; set; }

    public int DiningTableId { get; set; }

    /// <summary>
    /// 桌卡号
    /// </summary>
    public string TableCardNo { get; set; }

    /// <summary>
    /// 账单ID
    /// </summary>
    public long ConsumptionId { get; set; }

    public string DiningRemark { get; set; }

    public int PeopleNum { get; set; }

    public DateTime BillDate { get; set; }

    /// <summary>
    /// 账单打印次数
    /// </summary>
    public int GroupSerial { get; set; }

    public int OrderStatus { get; set; }

    /// <summary>
    /// 原始服务费
    /// </summary>
    public decimal SourceServiceFee { get; set; }

    /// <summary>
    /// 服务费
    /// </summary>
    public decimal ServiceFee { get; set; }

    public decimal SourceFillMinimumCharge { get; set; }

    /// <summary>
    /// 补的最低消费
    /// </summary>
    public decimal FillMinimumCharge { get; set; }

    /// <summary>
    /// 翻台次数
    /// </summary>
    public int RepaymentCount { get; set; }

    public int MemberId { get; set; }

    public int MemberCardId { get; set; }

    /// <summary>
    /// 是否使用了会员卡折扣优惠
    /// </summary>
    public int UsedMemberDiscount { get; set; }

    /// <summary>
    /// SmallAmount, ManualCutMoney and the fee fields are plain decimals outside the codec path.
    /// </summary>
    public decimal SmallAmount { get; set; }

    public int Waiter { get; set; }

    /// <summary>
    /// 就餐开始时间
    /// </summary>
    public DateTime BeginTime { get; set; }

    public DateTime EndTime { get; set; }

    /// <summary>
    /// 快餐类型
    /// </summary>
    public int SnackType { get; set; }

    /// <summary>
    /// 订单来源
    /// </summary>
    public int OrderSource { get; set; }

    public int ReadypayPrintCount { get; set; }

    public int OrderDishCount { get; set; }

    /// <summary>
    /// 最低消费
    /// </summary>
    public decimal MinimumCharge { get; set; }

    public decimal ManualCutMoney { get; set; }

    /// <summary>
    /// 2023-10-13 1开单 -1挂账 3结算 4取消 5已删除
    /// </summary>
    public int StatusCode { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int OrderProperty { get; set; }

    public int BusinessTimespanId { get; set; }

    public int TerminalId { get; set; }

    public DateTime BusinessDate { get; set; }

    /// <summary>
    /// 没有才左键已确认下过单
    /// </summary>
    public int IsEmptyConsumption { get; set; }

    /// <summary>
    /// 虚拟餐台的编号
    /// </summary>
    public int VirtualTableSerial { get; set; }

    /// <summary>
    /// Discount is a plain decimal rate, separate from the codec-backed DiscountAmount.
    /// </summary>
    public decimal Discount { get; set; }

    public int SyncStatus { get; set; }

    public decimal OtherPreferentialAmount { get; set; }

    public decimal ReturnDishAmount { get; set; }

    public int OnlineFansId { get; set; }

    public int DiscountSchemeId { get; set; }

    public int BookOrderId { get; set; }

    public decimal FullCutAmount { get; set; }

    public int FullCutActivityId { get; set; }

    /// <summary>
    /// Nothing here checks that ManPeopleNum plus LadyPeopleNum equals PeopleNum.
    /// </summary>
    public int ManPeopleNum { get; set; }

    /// <summary>
    /// 女性客数
    /// </summary>
    public int LadyPeopleNum { get; set; }

    /// <summary>
    /// 美团点评反馈的订单API
    /// </summary>
    public string ThirdOrderId { get; set; }

    /// <summary>
    /// 快餐取领标识
    /// </summary>
    public string SnackTakeNumber { get; set; }

    /// <summary>
    /// Assigning this from another instance's NeedPayAmount stores that instance's ToDecodedAmount
    /// result, not its raw field. Use GetEncodeAmount("need_pay_amount") to move the raw value
    /// unchanged.
    /// </summary>
    public decimal NeedPayAmount
    {
        get { return AmountCodec.ToDecodedAmount(_needPayAmount); }
        set { _needPayAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as consumption_amount. Zero and negative values are stored
    /// without checks.
    /// </summary>
    public decimal ConsumptionAmount
    {
        get { return AmountCodec.ToDecodedAmount(_consumptionAmount); }
        set { _consumptionAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as preferential_amount.
    /// </summary>
    public decimal PreferentialAmount
    {
        get { return AmountCodec.ToDecodedAmount(_preferentialAmount); }
        set { _preferentialAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as present_amount.
    /// </summary>
    public decimal PresentAmount
    {
        get { return AmountCodec.ToDecodedAmount(_presentAmount); }
        set { _presentAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as special_preferential_amount.
    /// </summary>
    public decimal SpecialPreferentialAmount
    {
        get { return AmountCodec.ToDecodedAmount(_specialPreferentialAmount); }
        set { _specialPreferentialAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as member_preferential_amount.
    /// </summary>
    public decimal MemberPreferentialAmount
    {
        get { return AmountCodec.ToDecodedAmount(_memberPreferentialAmount); }
        set { _memberPreferentialAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as dish_sale_amount.
    /// </summary>
    public decimal DishSaleAmount
    {
        get { return AmountCodec.ToDecodedAmount(_dishSaleAmount); }
        set { _dishSaleAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as discount_amount.
    /// </summary>
    public decimal DiscountAmount
    {
        get { return AmountCodec.ToDecodedAmount(_discountAmount); }
        set { _discountAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as dish_org_sale_amount. This is the last of the nine names that
    /// GetEncodeAmount recognises.
    /// </summary>
    public decimal DishOrgSaleAmount
    {
        get { return AmountCodec.ToDecodedAmount(_dishOrgSaleAmount); }
        set { _dishOrgSaleAmount = value; }
    }
}
