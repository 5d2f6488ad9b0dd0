/*
 * Represents one ordered dish line: plain id, count, flag and discount properties sit beside 23
 * money amounts whose raw stored values pass through AmountCodec.ToDecodedAmount on every property
 * read. The properties are the path for writing those amounts and for reading converted values.
 * GetEncodeAmount is the path for reading the same backing fields raw, by snake_case key. Both
 * paths share the private fields, so the value last assigned through a property is exactly what
 * GetEncodeAmount returns for that property's key.
 */
using System;
using DALLALIN.RMS.BusinessLogicCommon.Interfaces;
using DALLALIN.RMS.Common.Utils;

namespace DALLALIN.POS.EMenu.Models.DataModels;

/// <summary>
/// One ordered dish line. The money fields below are held in private backing fields. Each getter
/// returns the stored value passed through AmountCodec.ToDecodedAmount, while each setter stores its input
/// unchanged, so a value read back may differ from the one just written.
/// </summary>
public class OrderDishInfo : BaseTableInfo, IOrderDishData
{
    public long OrderDishId { get; set; }

    public int DishId { get; set; }

    public string DishName { get; set; }

    public long DiningOrderId { get; set; }

    /// <summary>
    /// Discount, MemberDiscount and NormalDiscount are plain auto-properties, as are DishPriceAdd
    /// and OtherPreferentialAmount further down. Unlike the 23 wrapped amounts, they read back
    /// exactly as written and have no key in GetEncodeAmount.
    /// </summary>
    public decimal Discount { get; set; }

    public decimal MemberDiscount { get; set; }

    public decimal NormalDiscount { get; set; }

    /// <summary>
    /// BelongOrderDishId and ReturnOrderDishId share OrderDishId's long type, whereas
    /// OnlineOrderDishId and OnlineOrderId are int, so a long id needs an explicit cast before it
    /// can go into those two.
    /// </summary>
    public long BelongOrderDishId { get; set; }

    /// <summary>
    /// DishNum and DishReturnCount are decimal, so fractional quantities are stored as given, and
    /// nothing in this class keeps DishReturnCount within DishNum.
    /// </summary>
    public decimal DishNum { get; set; }

    public int BanquetNum { get; set; }

    public int PackageDishId { get; set; }

    public int ReplacePackageDishId { get; set; }

    /// <summary>
    /// IsFreeDish, IsConfirmWeight, IsTakeOut and IsAfterResettle are int rather than bool, so any
    /// integer can be stored, and the class itself tests none of them.
    /// </summary>
    public int IsFreeDish { get; set; }

    public long ReturnOrderDishId { get; set; }

    public int OrderDishStatus { get; set; }

    public decimal DishReturnCount { get; set; }

    public decimal DishPriceAdd { get; set; }

    public int DishPortionsId { get; set; }

    public int IsConfirmWeight { get; set; }

    public int SortIndex { get; set; }

    public int IsTakeOut { get; set; }

    /// <summary>
    /// DishReminderDate, OrderDate and CreatedOn are non-nullable DateTime values, so a line whose
    /// date was never set holds DateTime.MinValue rather than null.
    /// </summary>
    public DateTime DishReminderDate { get; set; }

    public int Waiter { get; set; }

    public int TeaType { get; set; }

    public DateTime OrderDate { get; set; }

    public int KitchenRemark { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int StatusCode { get; set; }

    public int PriceType { get; set; }

    public int PriceOfferId { get; set; }

    public int MemberCouponOfferId { get; set; }

    public int DiscountType { get; set; }

    public int WeightCopies { get; set; }

    public int CouponOfferId { get; set; }

    public int DishProperty { get; set; }

    public long DiningOrderLogId { get; set; }

    public int IsAfterResettle { get; set; }

    public int DiscountSchemeId { get; set; }

    /// <summary>
    /// Despite its resemblance to the wrapped preferential amounts below, this is a plain decimal,
    /// and GetEncodeAmount returns -1 for "other_preferential_amount".
    /// </summary>
    public decimal OtherPreferentialAmount { get; set; }

    public int OnlineOrderDishId { get; set; }

    public int OnlineOrderId { get; set; }

    public long ExtendItemId { get; set; }

    public int ExtendItemType { get; set; }

    public int DishTypeId { get; set; }

    /// <summary>
    /// Raw storage for the 23 wrapped amounts. Each field is written only by its property's setter
    /// and read only by that property's getter and by GetEncodeAmount, so it holds the last
    /// assigned value with no conversion.
    /// </summary>
    private decimal _specialPrice;

    private decimal _specialAmount;

    private decimal _presentAmount;

    private decimal _specialPreferentialAmount;

    private decimal _normalDiscountAmount;

    private decimal _memberPrice;

    private decimal _memberPreferentialAmount;

    private decimal _memberDiscountAmount;

    private decimal _memberAmount;

    private decimal _dishSaleAmount;

    private decimal _dishPriceOrg;

    private decimal _dishPrice;

    private decimal _actualCookingPrice;

    private decimal _bargainedPreferentialAmount;

    private decimal _afterDiscountAmount;

    private decimal _afterDiscountPrice;

    private decimal _cookingPrice;

    private decimal _discountAmount;

    private decimal _dishOrgSaleAmount;

    private decimal _salePrice;

    private decimal _actualIncome;

    private decimal _falseIncome;

    private decimal _serviceFee;

    /// <summary>
    /// Matches the key exactly, with ordinal case-sensitive comparison, so "dish_price" finds
    /// _dishPrice while "DishPrice" or "Dish_Price" does not. Any unmatched key, including null,
    /// falls to the discard arm and yields -1, which reads the same as a field that actually holds
    /// -1. Example: after DishPrice = 10m, GetEncodeAmount("dish_price") returns 10, while the
    /// DishPrice getter returns AmountCodec.ToDecodedAmount(10).
    /// </summary>
    public decimal GetEncodeAmount(string fname)
    {
        // Each of the 23 backing fields has exactly one arm here. An amount added to the class
        // needs its own arm, or this method returns -1 for it.
        return fname switch
        {
            "special_price" => _specialPrice,
            "special_amount" => _specialAmount,
            "present_amount" => _presentAmount,
            "special_preferential_amount" => _specialPreferentialAmount,
            "normal_discount_amount" => _normalDiscountAmount,
            "member_price" => _memberPrice,
            "member_preferential_amount" => _memberPreferentialAmount,
            "member_discount_amount" => _memberDiscountAmount,
            "member_amount" => _memberAmount,
            "dish_sale_amount" => _dishSaleAmount,
            "dish_price_org" => _dishPriceOrg,
            "dish_price" => _dishPrice,
            "actual_cooking_price" => _actualCookingPrice,
            "bargained_preferential_amount" => _bargainedPreferentialAmount,
            "after_discount_amount" => _afterDiscountAmount,
            "after_discount_price" => _afterDiscountPrice,
            "cooking_price" => _cookingPrice,
            "discount_amount" => _discountAmount,
            "dish_org_sale_amount" => _dishOrgSaleAmount,
            "sale_price" => _salePrice,
            "actual_income" => _actualIncome,
            "false_income" => _falseIncome,
            "service_fee" => _serviceFee,
            _ => decimal.MinusOne,
        };
    }

    /// <summary>
    /// Every amount property below follows this same pattern: the getter converts through
    /// AmountCodec.ToDecodedAmount and the setter stores raw. A value copied from one line's getter into
    /// another line's setter therefore goes through the conversion once more on each copy.
    /// </summary>
    public decimal SpecialPrice
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_specialPrice);
        }
        // The write path does no validation or rounding: negative values and any decimal scale are
        // stored as given.
        set
        {
            _specialPrice = value;
        }
    }

    public decimal SpecialAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_specialAmount);
        }
        set
        {
            _specialAmount = value;
        }
    }

    public decimal PresentAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_presentAmount);
        }
        set
        {
            _presentAmount = value;
        }
    }

    public decimal SpecialPreferentialAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_specialPreferentialAmount);
        }
        set
        {
            _specialPreferentialAmount = value;
        }
    }

    public decimal NormalDiscountAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_normalDiscountAmount);
        }
        set
        {
            _normalDiscountAmount = value;
        }
    }

    public decimal MemberPrice
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_memberPrice);
        }
        set
        {
            _memberPrice = value;
        }
    }

    public decimal MemberPreferentialAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_memberPreferentialAmount);
        }
        set
        {
            _memberPreferentialAmount = value;
        }
    }

    public decimal MemberDiscountAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_memberDiscountAmount);
        }
        set
        {
            _memberDiscountAmount = value;
        }
    }

    public decimal MemberAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_memberAmount);
        }
        set
        {
            _memberAmount = value;
        }
    }

    public decimal DishSaleAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_dishSaleAmount);
        }
        set
        {
            _dishSaleAmount = value;
        }
    }

    public decimal DishPriceOrg
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_dishPriceOrg);
        }
        set
        {
            _dishPriceOrg = value;
        }
    }

    public decimal DishPrice
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_dishPrice);
        }
        set
        {
            _dishPrice = value;
        }
    }

    public decimal ActualCookingPrice
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_actualCookingPrice);
        }
        set
        {
            _actualCookingPrice = value;
        }
    }

    public decimal BargainedPreferentialAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_bargainedPreferentialAmount);
        }
        set
        {
            _bargainedPreferentialAmount = value;
        }
    }

    public decimal AfterDiscountAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_afterDiscountAmount);
        }
        set
        {
            _afterDiscountAmount = value;
        }
    }

    public decimal AfterDiscountPrice
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_afterDiscountPrice);
        }
        set
        {
            _afterDiscountPrice = value;
        }
    }

    public decimal CookingPrice
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_cookingPrice);
        }
        set
        {
            _cookingPrice = value;
        }
    }

    public decimal DiscountAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_discountAmount);
        }
        set
        {
            _discountAmount = value;
        }
    }

    public decimal DishOrgSaleAmount
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_dishOrgSaleAmount);
        }
        set
        {
            _dishOrgSaleAmount = value;
        }
    }

    public decimal SalePrice
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_salePrice);
        }
        set
        {
            _salePrice = value;
        }
    }

    public decimal ActualIncome
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_actualIncome);
        }
        set
        {
            _actualIncome = value;
        }
    }

    public decimal FalseIncome
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_falseIncome);
        }
        set
        {
            _falseIncome = value;
        }
    }

    public decimal ServiceFee
    {
        get
        {
            return AmountCodec.ToDecodedAmount(_serviceFee);
        }
        set
        {
            _serviceFee = value;
        }
    }
}
