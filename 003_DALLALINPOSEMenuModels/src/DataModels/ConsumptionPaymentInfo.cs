/*
 * Holds one payment line of a bill, and the class is marked [Serializable]. Four amounts have a
 * raw-versus-read split with a -1 fallback for unknown names, the same as in ConsumptionInfo. With
 * field-based runtime serialization, the private raw fields are what get written, not the property
 * results.
 */
using System;
using DALLALIN.RMS.Common.Utils;

namespace DALLALIN.POS.EMenu.Models.DataModels;

/// <summary>
/// 账单付款信息类
/// </summary>
[Serializable]
public class ConsumptionPaymentInfo : BaseTableInfo
{
    /// <summary>
    /// Only these four amounts go through AmountCodec.ToDecodedAmount. ChangeMoney is a plain property.
    /// </summary>
    private decimal _paymentMoney;
    private decimal _actuallyPayMoney;
    private decimal _saleIncome;

    private decimal _principalAmount;
    
    /// <summary>
    /// 获取加密字段信息
    /// </summary>
    /// <param name="fname"></param>
    /// <returns></returns>
    public decimal GetEncodeAmount(string fname)
    {
        // Matching is ordinal and case-sensitive on four names. A null fname or any other name,
        // such as "change_money", returns -1.
        switch (fname)
        {
            case "payment_money":
                return _paymentMoney;
            case "actually_pay_money":
                return _actuallyPayMoney;
            case "sale_income":
                return _saleIncome;
            case "principal_amount":
                return _principalAmount;
        }
        // A -1 here cannot be told apart from a stored amount of -1.
        return decimal.MinusOne;
    }


    public long PaymentId { get; set; }

    public decimal PaymentMoney
    {
        // The stored value is returned unchanged by GetEncodeAmount("payment_money"), and passed
        // through AmountCodec.ToDecodedAmount here.
        get { return AmountCodec.ToDecodedAmount(_paymentMoney); }
        set { _paymentMoney = value; }
    }

    /// <summary>
    /// The raw field is reachable as actually_pay_money. Copying the property between instances
    /// stores the codec output, not the raw field.
    /// </summary>
    public decimal ActuallyPayMoney
    {
        get { return AmountCodec.ToDecodedAmount(_actuallyPayMoney); }
        set { _actuallyPayMoney = value; }
    }

    public decimal ChangeMoney { get; set; }

    public string Remark { get; set; }

    public long ConsumptionId { get; set; }

    public int MemberCardId { get; set; }

    public int MemberId { get; set; }

    public int CreditorId { get; set; }

    /// <summary>
    /// This is unsigned, so it cannot hold a negative count. A checked conversion from a negative
    /// int throws.
    /// </summary>
    public uint FixedTicketNumber { get; set; }

    public int IsMemberCredit { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int PaymentTypeId { get; set; }

    public int IsInvoice { get; set; }

    public int StatusCode { get; set; }

    /// <summary>
    /// The raw field is reachable as sale_income.
    /// </summary>
    public decimal SaleIncome
    {
        get { return AmountCodec.ToDecodedAmount(_saleIncome); }
        set { _saleIncome = value; }
    }

    /// <summary>
    /// The raw field is reachable as principal_amount. This is the last of the four fields handled
    /// by GetEncodeAmount.
    /// </summary>
    public decimal PrincipalAmount
    {
        get { return AmountCodec.ToDecodedAmount(_principalAmount); }
        set { _principalAmount = value; }
    }

    public int Authorizer { get; set; }

    public int TicketId { get; set; }

    public int IsFromOnline { get; set; }

    public int TicketPattern { get; set; }

    /// <summary>
    /// 三方单号
    /// </summary>
    public int OnlinePayOrderId { get; set; }

    /// <summary>
    /// 挂账权限人名称
    /// </summary>
    public string CreditUserName { get; set; }

    /// <summary>
    /// 挂账单位名称,如是会员挂账,记录会员姓名
    /// </summary>
    public string CreditCustomerName { get; set; }

    /// <summary>
    /// 挂账的明细Id,不是会员挂账为0
    /// </summary>
    public int CreditDetailId { get; set; }
    
    /// <summary>
    /// 是否押金
    /// </summary>
    public int IsDeposit { get; set; }
}
