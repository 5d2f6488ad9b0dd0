/*
 * Holds one bill record as a flat set of properties, with no validation or arithmetic of its own.
 * Thirteen money amounts have two read paths: the properties return AmountCodec.ToDecodedAmount of
 * the private field, and GetEncodeAmount returns the field itself when given its snake_case column
 * name. Every other member is an auto-property that returns exactly what was assigned. This
 * includes several decimals, such as ServiceFee, MinimumCharge and SmallAmount, which never pass
 * through the codec.
 */
using System;
using DALLALIN.RMS.Common.Utils;

namespace DALLALIN.POS.EMenu.Models.DataModels;

/// <summary>
/// 账单
/// </summary>
public class ConsumptionInfo : BaseTableInfo
{
    /// <summary>
    /// Amount fields are kept in private backing fields. Each public getter passes the stored value
    /// through AmountCodec.ToDecodedAmount, while GetEncodeAmount returns the stored value unchanged.
    /// </summary>
    private decimal _saleIncome;
    private decimal _needPayAmount;
    private decimal _consumptionAmount;
    private decimal _preferentialAmount;
    private decimal _presentAmount;
    private decimal _specialPreferentialAmount;
    private decimal _memberPreferentialAmount;
    private decimal _dishSaleAmount;
    private decimal _discountAmount;
    private decimal _dishOrgSaleAmount;
    private decimal _originalPayMoney;
    private decimal _money;
    private decimal _invoiceMoney;


    /// <summary>
    /// 获取加密字段信息
    /// </summary>
    /// <param name="fname"></param>
    /// <returns></returns>
    public decimal GetEncodeAmount(string fname)
    {
        // The switch does an ordinal, case-sensitive match against thirteen names, one for each
        // backing field. For example, "money" returns _money, but "Money" matches nothing. A null
        // fname also falls through to the -1 return without throwing.
        switch (fname)
        {
            case "need_pay_amount":
                return _needPayAmount;
            case "consumption_amount":
                return _consumptionAmount;
            case "preferential_amount":
                return _preferentialAmount;
            case "special_preferential_amount":
                return _specialPreferentialAmount;
            case "present_amount":
                return _presentAmount;
            case "member_preferential_amount":
                return _memberPreferentialAmount;
            
            case "dish_sale_amount":
                return _dishSaleAmount;
            case "discount_amount":
                return _discountAmount;
            case "dish_org_sale_amount":
                return _dishOrgSaleAmount;
            case "sale_income":
                return _saleIncome;
            case "original_pay_money":
                return _originalPayMoney;
            case "money":
                return _money;
            case "invoice_money":
                return _invoiceMoney;
        }
        // Any name with no case ends up here, including columns of plain properties such as
        // service_fee. The result is -1 rather than an exception, so a stored amount of -1 and an
        // unknown name give the same result.
        return decimal.MinusOne;
    }

    public long ConsumptionId { get; set; }

    /// <summary>
    /// 账单流水号，规则：门店编码+收银机编号+日期(yyyyMMdd)+员工编号+流水号
    /// </summary>
    public string SerialNumber { get; set; }

    public long SettlementLogId { get; set; }

    /// <summary>
    /// 会员卡ID
    /// </summary>
    public int MemberCardId { get; set; }

    /// <summary>
    /// 会员ID
    /// </summary>
    public int MemberId { get; set; }

    /// <summary>
    /// 使用会员卡折扣比例
    /// </summary>
    public decimal Discount { get; set; }

    /// <summary>
    /// 是否使用了会员卡折扣优惠
    /// </summary>
    public int IsUseMemberDiscount { get; set; }

    /// <summary>
    /// 本账单消费本次积分
    /// </summary>
    public int Score { get; set; }

    /// <summary>
    /// SmallAmount has no backing field and no case in GetEncodeAmount. So
    /// GetEncodeAmount("small_amount") returns -1, while the property returns exactly what was set.
    /// </summary>
    public decimal SmallAmount { get; set; }

    /// <summary>
    /// 参考 PaymentTypeInfo.IsChange 机制，计算照常，此处金额估计为零钱，即不需要向客户找零
    /// </summary>
    public decimal ChangeMoney { get; set; }

    /// <summary>
    /// 最低消费    
    /// </summary>
    public decimal MinimumCharge { get; set; }

    /// <summary>
    /// This is set separately from FillMinimumCharge and MinimumCharge. This class derives none of
    /// the three from another.
    /// </summary>
    public decimal SourceFillMinimumCharge { get; set; }

    /// <summary>
    /// 补的最低消费
    /// </summary>
    public decimal FillMinimumCharge { get; set; }

    public int PrintCount { get; set; }

    /// <summary>
    /// 原始服务费
    /// </summary>
    public decimal SourceServiceFee { get; set; }

    /// <summary>
    /// 服务费
    /// </summary>
    public decimal ServiceFee { get; set; }

    /// <summary>
    /// This is a plain decimal like SmallAmount: it is stored and read as assigned, outside the
    /// codec path.
    /// </summary>
    public decimal ManualCutMoney { get; set; }

    /// <summary>
    /// 免除服务费状态
    /// </summary>
    public int IsFreeServiceFee { get; set; }

    /// <summary>
    /// 免除最低消费状态
    /// </summary>
    public int IsFreeMinCharge { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    public int CreatedBy { get; set; }

    /// <summary>
    /// An instance that never sets this keeps DateTime's default, DateTime.MinValue. The same holds
    /// for BusinessDate and BillDate.
    /// </summary>
    public DateTime CreatedOn { get; set; }

    /// <summary>
    /// 0：过单 1：开单 -1：挂账 2：锁定 3：结算 4：取消 5：已銷賬
    /// </summary>
    public int StatusCode { get; set; }

    /// <summary>
    /// BusinessDate, BillDate and CreatedOn are three independent values, and nothing in this class
    /// fills one from another.
    /// </summary>
    public DateTime BusinessDate { get; set; }

    public int OrderProperty { get; set; }

    public int TerminalId { get; set; }

    public int CutAuthorizer { get; set; }

    /// <summary>
    /// 没有才左键已确认下过单
    /// </summary>
    public int IsEmptyConsumption { get; set; }

    public int IsHasFreeDish { get; set; }

    public int IsHasReturnDish { get; set; }

    public int ReSettleCount { get; set; }

    public int SyncStatus { get; set; }

    public int PeopleNum { get; set; }

    public int OrderNum { get; set; }

    /// <summary>
    /// OtherPreferentialAmount and ReturnDishAmount are plain decimals, unlike PreferentialAmount
    /// and the other codec-backed discount amounts.
    /// </summary>
    public decimal OtherPreferentialAmount { get; set; }

    public decimal ReturnDishAmount { get; set; }

    public decimal SaleIncome
    {
        // The setter stores the value as given; only the getter applies AmountCodec.ToDecodedAmount.
        get { return AmountCodec.ToDecodedAmount(_saleIncome); }
        set { _saleIncome = value; }
    }

    public int BusinessTimespanId { get; set; }

    /// <summary>
    /// 2023-10-13 买单次数
    /// </summary>
    public int ConsumptionStatus { get; set; }

    public DateTime BillDate { get; set; }

    /// <summary>
    /// Assigning this property from another instance's NeedPayAmount stores that instance's
    /// ToDecodedAmount result, not its raw field. To carry the raw value across unchanged, read it
    /// with GetEncodeAmount("need_pay_amount").
    /// </summary>
    public decimal NeedPayAmount
    {
        get { return AmountCodec.ToDecodedAmount(_needPayAmount); }
        set { _needPayAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as consumption_amount. The setter has no range or sign check, so
    /// zero and negative amounts are stored as given.
    /// </summary>
    public decimal ConsumptionAmount
    {
        get { return AmountCodec.ToDecodedAmount(_consumptionAmount); }
        set { _consumptionAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as preferential_amount. The same copy rule as NeedPayAmount
    /// applies when moving it between instances.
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
    /// The raw field is reachable as discount_amount. It is separate from the plain Discount rate
    /// and FullCutAmount, which skip the codec.
    /// </summary>
    public decimal DiscountAmount
    {
        get { return AmountCodec.ToDecodedAmount(_discountAmount); }
        set { _discountAmount = value; }
    }

    /// <summary>
    /// The raw field is reachable as dish_org_sale_amount.
    /// </summary>
    public decimal DishOrgSaleAmount
    {
        get { return AmountCodec.ToDecodedAmount(_dishOrgSaleAmount); }
        set { _dishOrgSaleAmount = value; }
    }

    /// <summary>
    /// 折扣方案ID
    /// </summary>
    public int DiscountSchemeId { get; set; }

    /// <summary>
    /// 2023-10-13 折扣描述：去除折扣计算来源、计算 和 展示逻辑差异导致展示问题；
    /// </summary>
    public string DiscountDesc { get; set; }

    /// <summary>
    /// 整单折扣金额
    /// </summary>
    public decimal FullCutAmount { get; set; }

    /// <summary>
    /// 整单折扣最后应用的活动ID
    /// </summary>
    public int FullCutActivityId { get; set; }

    /// <summary>
    /// 2023-10-13 不能使用折扣 0能  1不能；
    /// </summary>
    public int NoScore { get; set; }

    /// <summary>
    /// OriginalPayMoney, Money and InvoiceMoney are the last three codec-backed amounts. They are
    /// reachable as original_pay_money, money and invoice_money.
    /// </summary>
    public decimal OriginalPayMoney
    {
        get { return AmountCodec.ToDecodedAmount(_originalPayMoney); }
        set { _originalPayMoney = value; }
    }

    public decimal Money
    {
        get { return AmountCodec.ToDecodedAmount(_money); }
        set { _money = value; }
    }

    /// <summary>
    /// The raw field is reachable as invoice_money. InvoiceRemark below is a plain string with no
    /// such mapping.
    /// </summary>
    public decimal InvoiceMoney
    {
        get { return AmountCodec.ToDecodedAmount(_invoiceMoney); }
        set { _invoiceMoney = value; }
    }

    /// <summary>
    /// 开发票的具体备注
    /// </summary>
    public string InvoiceRemark { get; set; }
}
