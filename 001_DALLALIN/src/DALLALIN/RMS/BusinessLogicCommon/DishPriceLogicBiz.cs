/*
 * Builds per-unit price quotes for dishes from three kinds of active schemes, and fills and prices
 * one order line from a chosen quote. FindDishPriceViewList starts each unit at the sale price and
 * lets OfferPrice lower it step by step, so the order of the offers settles ties. OrderOneDish
 * copies a quote into an IOrderDishData and ends by calling CalculateIOrderDishDataAmount. That
 * method can also be called alone to recompute every amount after a line's prices, quantity or
 * discounts change. Scheme ranking and detail lookup come from PriceSchemeBiz, and rounding comes
 * from DishAmountRound.
 */
using DALLALIN.RMS.BusinessLogicCommon.Business;
using DALLALIN.RMS.BusinessLogicCommon.Common;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Interfaces;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;

namespace DALLALIN.RMS.BusinessLogicCommon;

/// <summary>
/// 菜品报价与点菜明细金额
/// </summary>
public static class DishPriceLogicBiz
{
    /// <summary>
    /// 会员优惠方式：会员折扣（其余为会员价）
    /// </summary>
    private const int MemberDiscountCouponType = 1;

    /// <summary>
    /// 菜品报价列表（dishId 为 0 时为全部菜品），只用在 time 生效的方案，优先的方案先用（PriceSchemeBiz）。每个规格：
    /// 原价为计价方案（PriceSchemeType 为 SalePriceSchemes）的售价，没有则为 0；当前价为以下最低者（相同取前者）：
    /// 原价、时价方案的促销价、台类型要的价（大客户价台：计价方案的大客户价；其余台持会员卡：会员价方案的会员价）。
    /// 持会员卡时会员折扣方案给出会员折扣。只用与卡的会员优惠方式相同的会员优惠方案；为 0 的价格、折扣不算。
    /// diningTableTypeId 不参与计算：台类型的作用已由 tableTypePrice 带入。
    /// </summary>
    public static List<DishPriceModel> FindDishPriceViewList(MemberCardModel memberCard, TableTypeDishPriceType tableTypePrice, DateTime time, int dishId,
        List<DishViewModel> dishViews, List<SalePriceSchemeModel> saleSchemes, List<SpecialPriceSchemeModel> specialSchemes,
        List<MemberPriceSchemeModel> memberSchemes, List<string> holidays, int diningTableTypeId)
    {
        bool isLargeCustomer = tableTypePrice == TableTypeDishPriceType.LargeCustomerPrice;
        // Sale schemes whose PriceSchemeType is not 1, or whose PriceScheme is null, are dropped
        // before ranking.
        var sales = PriceSchemeBiz.FindValidSchemes(saleSchemes.Where(s => s.PriceScheme?.PriceSchemeType == (int)BusinessType.SalePriceSchemes), time, holidays);
        var specials = PriceSchemeBiz.FindValidSchemes(specialSchemes, time, holidays);
        // With no card the predicate rejects every scheme, so members is empty and the member step
        // below is skipped for every unit.
        var members = PriceSchemeBiz.FindValidSchemes(memberSchemes.Where(s => memberCard != null && s.PriceScheme?.CouponType == memberCard.CouponType), time, holidays);
        var list = new List<DishPriceModel>();
        // When dishId is 0 the Dish property is not read here, because of short-circuiting.
        foreach (var dishView in dishViews.Where(d => dishId == 0 || d.Dish.DishId == dishId))
        {
            var model = dishView.ToDishPriceModel();
            foreach (var unit in model.Units)
            {
                var (sale, saleDetail) = PriceSchemeBiz.FindDetail(sales, model.Dish, unit.PortionsId);
                // NormalPrice and CurrentPrice point to one object here. OfferPrice replaces
                // CurrentPrice with a new instance instead of changing it, which keeps NormalPrice
                // at the sale price. Setting CurrentPrice.CurrentPrice in place would change the
                // original price too.
                unit.NormalPrice = unit.CurrentPrice = new DishUnitPriceModel { CurrentPrice = saleDetail?.Price ?? 0M, SchemeId = sale?.PriceScheme.PriceSchemeId ?? 0 };

                var (special, specialDetail) = PriceSchemeBiz.FindDetail(specials, model.Dish, unit.PortionsId);
                unit.SpecialPrice = specialDetail?.Price ?? 0M;
                // The promotion is offered first, then the large-customer price, then the member
                // price, and a tie keeps the earlier one. With a sale price of 30, a promotion of
                // 25 and a member price of 25, the current price is 25 with the promotion scheme
                // as its source. With no sale detail the price stays 0, and nothing can replace
                // it.
                OfferPrice(unit, unit.SpecialPrice, special?.PriceScheme.PriceSchemeId ?? 0, (int)DishPriceTypeEnum.价格方案);
                if (isLargeCustomer)
                {
                    // The large-customer price records the sale scheme's id as its source, because
                    // it comes from the same sale detail.
                    OfferPrice(unit, saleDetail?.LargeCustomerPrice ?? 0M, unit.NormalPrice.SchemeId, DishCurrentPriceTypeEnums.LargeCustomerPriceType);
                }

                var (member, memberDetail) = PriceSchemeBiz.FindDetail(members, model.Dish, unit.PortionsId);
                // FindDetail returns both parts or neither, so memberDetail is not null past this
                // check.
                if (member == null)
                {
                    continue;
                }
                if (member.PriceScheme.CouponType == MemberDiscountCouponType)
                {
                    // A rate of 0 is ignored, and MemberDiscount stays 100.
                    if (memberDetail.DiscountRate > 0M)
                    {
                        unit.MemberDiscount = memberDetail.DiscountRate;
                        unit.MemberDiscountSchemeId = member.PriceScheme.CouponStrategyId;
                        unit.IsDoubleDiscount = member.PriceScheme.IsDoubleDiscount;
                    }
                }
                else
                {
                    // The member price is recorded even on large-customer tables, but it competes
                    // for the current price only on other tables.
                    unit.MemberPrice = memberDetail.Price;
                    if (!isLargeCustomer)
                    {
                        OfferPrice(unit, unit.MemberPrice, member.PriceScheme.CouponStrategyId, DishCurrentPriceTypeEnums.MemberPriceType);
                    }
                }
            }
            list.Add(model);
        }
        return list;
    }

    /// <summary>
    /// 用所选规格及其报价填一条点菜明细：新的明细号、菜品、属性、规格、数量、点菜时间（RMSDateTime），
    /// 原价、售价（当前价）、会员价、促销价、价格类型与来源方案（会员价时 CouponOfferId 亦为会员优惠策略），
    /// 折扣重置为 100，规格有会员折扣且 canRateDiscount 允许时用会员折扣；最后计算金额。
    /// </summary>
    public static void OrderOneDish(IOrderDishData orderDish, DishPriceModel model, DishUnitModel unit, decimal dishNum,
        WeightDishRoundRule roundRule, Func<IOrderDishData, bool> canRateDiscount, bool cookingNotUseCanRateDiscount)
    {
        // Every call assigns a new id, so refilling an existing line also changes its id.
        orderDish.OrderDishId = SnowFlakeUtil.GetId();
        orderDish.DishId = model.Dish.DishId;
        orderDish.DishName = model.Dish.DishName;
        orderDish.DishProperty = model.Dish.DishProperty;
        orderDish.DishPortionsId = unit.PortionsId;
        orderDish.DishNum = dishNum;
        orderDish.OrderDate = RMSDateTime.Now;
        orderDish.DishPriceOrg = unit.NormalPrice.CurrentPrice;
        orderDish.SalePrice = unit.CurrentPrice.CurrentPrice;
        orderDish.MemberPrice = unit.MemberPrice;
        orderDish.SpecialPrice = unit.SpecialPrice;
        orderDish.PriceType = unit.PriceType;
        orderDish.PriceOfferId = unit.CurrentPrice.SchemeId;
        // When the member price won, SchemeId holds the member coupon strategy id, so it is stored
        // as both PriceOfferId and CouponOfferId.
        orderDish.CouponOfferId = unit.PriceType == DishCurrentPriceTypeEnums.MemberPriceType ? unit.CurrentPrice.SchemeId : 0;
        // Any discount the line already had is discarded before the member discount is decided.
        orderDish.NormalDiscount = orderDish.MemberDiscount = 100M;
        orderDish.MemberCouponOfferId = 0;
        // The predicate sees the line with its dish and prices already filled in. It is called
        // only when the unit carries a discount below 100.
        if (unit.MemberDiscount < 100M && canRateDiscount(orderDish))
        {
            orderDish.MemberDiscount = unit.MemberDiscount;
            orderDish.MemberCouponOfferId = unit.MemberDiscountSchemeId;
        }
        // Discount is the product of the two percentages: member 90 with normal 80 gives 72. After
        // the reset above it equals MemberDiscount.
        orderDish.Discount = orderDish.MemberDiscount * orderDish.NormalDiscount / 100M;
        CalculateIOrderDishDataAmount(orderDish, roundRule, cookingNotUseCanRateDiscount);
    }

    /// <summary>
    /// 重算一条明细的金额（数量为 DishNum，退菜行为负数；单价×数量按 roundRule 取整，其余到分）：
    /// 原金额 = 原价×数量 + 做法金额，商品金额 = 售价×数量 + 做法金额；两者之差为会员价优惠（会员价、大客户价）或特价优惠。
    /// 赠菜（IsFreeDish 非 0）的商品金额全为赠送金额，不打折；否则折扣金额 = 可折金额 ×（100 - Discount）%，
    /// 可折金额为售价×数量加做法金额（cookingNotUseCanRateDiscount 时不加）；其中按 NormalDiscount 的部分为普通折扣金额，
    /// 其余为会员折扣金额。折后金额 = 商品金额 - 折扣金额 - 赠送金额。
    /// </summary>
    /// <returns>0：原价 1：售价 2：折后单价 3：促销价 4：规格_ID 5：会员价</returns>
    public static List<string> CalculateIOrderDishDataAmount(IOrderDishData info, WeightDishRoundRule roundRule, bool cookingNotUseCanRateDiscount)
    {
        // Only price times quantity is rounded, and CookingPrice is added as it stands. For
        // example, with ROUND_TO_JIAO, an original price of 30, a sale price of 25 and a quantity
        // of 1.23, the amounts are 36.9 and 30.75, which rounds to 30.8. The difference of 6.1
        // goes to one preferential amount below.
        decimal orgAmount = DishAmountRound.Round(info.DishPriceOrg * info.DishNum, roundRule);
        decimal saleAmount = DishAmountRound.Round(info.SalePrice * info.DishNum, roundRule);
        info.DishOrgSaleAmount = orgAmount + info.CookingPrice;
        info.DishSaleAmount = saleAmount + info.CookingPrice;
        info.SpecialAmount = DishAmountRound.Round(info.SpecialPrice * info.DishNum, roundRule);
        info.MemberAmount = DishAmountRound.Round(info.MemberPrice * info.DishNum, roundRule);
        // Member and large-customer prices both count as member preferential. Any other price type
        // puts the whole difference into SpecialPreferentialAmount.
        bool isMemberPrice = info.PriceType == DishCurrentPriceTypeEnums.MemberPriceType || info.PriceType == DishCurrentPriceTypeEnums.LargeCustomerPriceType;
        info.MemberPreferentialAmount = isMemberPrice ? orgAmount - saleAmount : 0M;
        info.SpecialPreferentialAmount = isMemberPrice ? 0M : orgAmount - saleAmount;

        bool isFree = info.IsFreeDish != 0;
        // Continuing the example with a cooking price of 5, Discount 72 and NormalDiscount 80: the
        // base is 35.8, DiscountAmount is 10.024 rounded to 10.02, and NormalDiscountAmount is
        // 7.16.
        decimal discountBase = isFree ? 0M : saleAmount + (cookingNotUseCanRateDiscount ? 0M : info.CookingPrice);
        info.PresentAmount = isFree ? info.DishSaleAmount : 0M;
        info.DiscountAmount = DishAmountRound.Cents(discountBase * (100M - info.Discount) / 100M);
        info.NormalDiscountAmount = DishAmountRound.Cents(discountBase * (100M - info.NormalDiscount) / 100M);
        // The member share is taken as the remainder, so the two shares always add up to
        // DiscountAmount even after separate rounding. In the example it is 2.86.
        info.MemberDiscountAmount = info.DiscountAmount - info.NormalDiscountAmount;
        // In the example this is 35.8 - 10.02 = 25.78. A free dish ends at 0, because its whole
        // sale amount is the present amount.
        info.AfterDiscountAmount = info.DishSaleAmount - info.DiscountAmount - info.PresentAmount;
        // This uses the unit sale price, not the rounded amount, so it can differ from
        // AfterDiscountAmount divided by DishNum.
        info.AfterDiscountPrice = isFree ? 0M : DishAmountRound.Cents(info.SalePrice * info.Discount / 100M);

        // The "0.00" formatting follows the current culture's decimal separator.
        return new List<string>
        {
            info.DishPriceOrg.ToString("0.00"), info.SalePrice.ToString("0.00"), info.AfterDiscountPrice.ToString("0.00"),
            info.SpecialPrice.ToString("0.00"), info.DishPortionsId.ToString(), info.MemberPrice.ToString("0.00")
        };
    }

    /// <summary>
    /// 价格（大于 0）低于当前价时成为当前价
    /// </summary>
    private static void OfferPrice(DishUnitModel unit, decimal price, int schemeId, int priceType)
    {
        // Because the price must be positive and strictly lower, a missing detail (0) never wins,
        // and a current price of 0 can never be replaced.
        if (price > 0M && price < unit.CurrentPrice.CurrentPrice)
        {
            unit.CurrentPrice = new DishUnitPriceModel { CurrentPrice = price, SchemeId = schemeId };
            unit.PriceType = priceType;
        }
    }
}
