/*
 * Recalculates the prices and discounts of ordered dishes, including package main dishes and their
 * child dishes, from the price list for the dining table's type and the member card.
 * CreateInstance reads the table's price type and caches a price list taken at the current time.
 * ReFetch over a whole order groups each non-child dish with its package children. It passes each
 * group, plus the dishes already handled, to the per-group ReFetch. That method picks a unit
 * price, member discount and special-offer status, checking a per-table cap on special dishes
 * through SpecialOrderDishConfig, then recalculates the amounts.
 */
using DALLALIN.POS.EMenu.Models;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Business;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.POS.EMenu.Business
{
    public class ReFetchDishPrice
    {
        private MemberCardViewModel _card;
        private int _diningTableTypeId;

        /// <summary>
        /// Price list loaded once at creation for the current time; lookups fall back to it unless
        /// a fixed price scheme covers the dish.
        /// </summary>
        private List<DishPriceModel> priceDishes = new List<DishPriceModel>();
        private TableTypeDishPriceType _priceType = TableTypeDishPriceType.LargeCustomerPrice;
        /// <summary>
        /// When true the unit's CurrentPrice, which may be a special price, is used; when false its
        /// NormalPrice and the normal price type.
        /// </summary>
        private bool _useSpecialPrice = true;

        /// <summary>
        /// Constructors are private so every instance goes through CreateInstance, which loads the
        /// price type and price list.
        /// </summary>
        private ReFetchDishPrice(MemberCardViewModel card, int diningTableTypeId)
        {
            this._card = card;
            this._diningTableTypeId = diningTableTypeId;
        }

        private ReFetchDishPrice(MemberCardViewModel card, int diningTableTypeId, bool useSpecialPrice)
            : this(card, diningTableTypeId)
        {
            this._useSpecialPrice = useSpecialPrice;
        }

        public static ReFetchDishPrice CreateInstance(MemberCardViewModel card, int diningTableTypeId, bool useSpecialPrice = true)
        {
            ReFetchDishPrice instance = new ReFetchDishPrice(card, diningTableTypeId, useSpecialPrice);

            instance._priceType = BusinessLogicBusiness.GetTableTypeDishPriceType(diningTableTypeId);
            instance.priceDishes = BusinessLogicBusiness.FindDishPriceViewList(card, instance._priceType, RMSDateTime.Now, 0, instance._diningTableTypeId, 0);
            return instance;
        }

        public void ReFetch(List<OrderDishViewModel> listDishes)
        {
            // Grows as groups are processed, so each group is checked against the special-dish cap
            // using only dishes before it in the list.
            List<OrderDishViewModel> allDishes = new List<OrderDishViewModel>();//所有菜品，包括子菜

            foreach (OrderDishViewModel dish in listDishes)
            {
                // Child dishes are skipped here because each one is repriced together with its
                // main dish.
                if (!dish.IsPackageDishChild)
                {
                    List<OrderDishViewModel> newCalculateDishes = new List<OrderDishViewModel>();
                    // The main dish goes first because the per-group ReFetch treats element 0 as
                    // the main dish.
                    newCalculateDishes.Add(dish);
                    if (dish.IsMainPackage)
                    {
                        //子菜
                        newCalculateDishes.AddRange(OrderDishExtend.GetPackageChildDishes(listDishes, dish.OrderDishId));
                    }

                    // Runs before the group is added to allDishes, so the group is not counted
                    // twice when it fills the special-dish cap.
                    this.ReFetch(newCalculateDishes, allDishes);
                    allDishes.AddRange(newCalculateDishes);
                }
            }
        }

        /// <summary>
        /// Returns true when at least one cached fixed price scheme applies now and names this
        /// dish's type, or this dish and unit. Only the count of matches decides the result.
        /// </summary>
        public bool ExistsDish(int dishId, int unitId, int dishTypeId)
        {
            // 定价方案（是否有针对单个菜品）
            var lsFixedPriceScheme = ConfigDataCache.FixedPriceSchemes;

            if (lsFixedPriceScheme.Count > 0)
            {
                DateTime timeDate = DateTime.Now;
                // A scheme matches when today falls within its valid dates and the time of day
                // falls inside a timespan, both bounds included. UsePeriod 1 means every day. With
                // 2, PeriodFilter must contain the weekday number, where Sunday is 0. With 3 it
                // must contain the day of the month wrapped in commas, such as ",15," on the 15th.
                // DataType 1 details compare DishId with the dish type id; types 2 and 3 compare
                // dish and unit.
                var orderedScheme = lsFixedPriceScheme
                                    .Where(s => s.FixedPriceScheme.ValidBeginDate.Date <= timeDate
                                                && timeDate.Date <= s.FixedPriceScheme.ValidEndDate.Date
                                                && s.FixedPriceSchemeTimespans.Exists(z =>
                                                    timeDate.TimeOfDay >= z.BeginTime && timeDate.TimeOfDay <= z.EndTime)
                                                && (s.FixedPriceScheme.UsePeriod == 1
                                                    || (s.FixedPriceScheme.UsePeriod == 2 && s.FixedPriceScheme.PeriodFilter.Contains(TryConvertUtil.ToString((int)timeDate.DayOfWeek)))
                                                    || (s.FixedPriceScheme.UsePeriod == 3 && s.FixedPriceScheme.PeriodFilter.Contains("," + TryConvertUtil.ToString(timeDate.Day) + ","))
                                                   )
                                                && (s.FixedPriceSchemeDetails.FindAll(z => z.DataType == 1).Exists(z => z.DishId == dishTypeId)
                                                    || s.FixedPriceSchemeDetails.FindAll(z => z.DataType == 2).Exists(z => z.DishId == dishId && z.UnitId == unitId)
                                                    || s.FixedPriceSchemeDetails.FindAll(z => z.DataType == 3).Exists(z => z.DishId == dishId && z.UnitId == unitId)
                                                    )
                                        )
                                        .OrderByDescending(s => { return s.FixedPriceScheme.AuditTime; });//优先取最新保存的方案作用价格

                if (orderedScheme != null && orderedScheme.Count() > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 重新计算一个菜品及子菜的价格
        /// </summary>
        /// <param name="listDishes">需要重新计算价格的当前菜品，包括用户加的子菜</param>
        /// <param name="allDishes">所有菜品，包括子菜</param>
        public void ReFetch(List<OrderDishViewModel> listDishes, List<OrderDishViewModel> allDishes, bool resetNormalDiscount = false)
        {
            // Null or empty input leaves every dish unchanged.
            if (listDishes == null || listDishes.Count == 0) return;

            var mainDish = listDishes[0];

            //酒楼点的茶就不处理
            if (mainDish.TeaType == TeaTypeEnums.PayTea)
            {
                return;
            }

            //根据点菜时间，用户现有时间去查找价格，如果价格表发生改变，则以现行时间为准
            List<DishPriceModel> priceDishList = new();

            // Under an active fixed price scheme, the price list is re-queried for the dish's
            // order date instead of using the cached list.
            if (ExistsDish(mainDish.DishId, mainDish.DishPortionsId, mainDish.DishTypeId))
            {
                priceDishList = BusinessLogicBusiness.FindDishPriceViewList(_card, _priceType, mainDish.OrderDate, 0, _diningTableTypeId, 0)
                                                    .FindAll(o => o.Dish.DishId == mainDish.DishId);
            }
            else
            {
                priceDishList = priceDishes.FindAll(o => o.Dish.DishId == mainDish.DishId);
            }

            //检索不到菜品或者多个菜品（暂定）
            if (priceDishList == null || priceDishList.Count != 1)
            {
                // Zero or several price entries for the dish leave it unchanged.
                return;
            }

            // The unit is matched by portion id; no match also leaves the dish unchanged.
            var dishUnitModel = priceDishList[0].Units.Find(o => o.PortionsId == mainDish.DishPortionsId);

            if (dishUnitModel == null)
            {
                return;
            }

            // tmpDish is a freshly priced order line; it only supplies reference prices, offer id
            // and normal discount.
            var tmpDish = BusinessLogicBusiness.OrderOneDish(priceDishList[0], dishUnitModel, mainDish.DishNum);
            if (resetNormalDiscount)
            {
                mainDish.NormalDiscount = tmpDish.NormalDiscount;
            }

            // Temporary dishes, and dishes already at member or special price type, keep their
            // reference prices.
            if (priceDishList[0].Dish.IsTemporary != (int)IsTemporaryDishEnums.IsTemporaryDish
                && mainDish.PriceType != DishCurrentPriceTypeEnums.MemberPriceType
                && mainDish.PriceType != DishCurrentPriceTypeEnums.SpecialPriceType)
            {
                mainDish.MemberPrice = tmpDish.MemberPrice;
                mainDish.SpecialPrice = tmpDish.SpecialPrice;
                //会员价（会员价 / 特价菜时间段的时候是，原价存在特价列）才更改主菜原价
                mainDish.DishPriceOrg = tmpDish.DishPriceOrg;
                mainDish.PriceOfferId = tmpDish.PriceOfferId;
            }

            // The member discount is cleared, then reapplied. If a normal discount is already
            // below 100, it applies only when the unit allows double discounting.
            mainDish.MemberDiscount = 100M;
            mainDish.MemberCouponOfferId = 0;
            if (mainDish.NormalDiscount < 100M)
            {
                if (dishUnitModel.IsDoubleDiscount
                    && dishUnitModel.MemberDiscount < 100
                    && BusinessLogicBusiness.CanDishRateDiscount(mainDish))
                {
                    mainDish.MemberDiscount = dishUnitModel.MemberDiscount;
                    mainDish.MemberCouponOfferId = dishUnitModel.MemberDiscountSchemeId;
                }
            }
            else if (dishUnitModel.MemberDiscount < 100
                && BusinessLogicBusiness.CanDishRateDiscount(mainDish))
            {
                mainDish.MemberDiscount = dishUnitModel.MemberDiscount;
                mainDish.MemberCouponOfferId = dishUnitModel.MemberDiscountSchemeId;
            }

            // Free dishes sell at the original price with every discount reset to 100.
            if (mainDish.IsFreeDish != 0)
            {
                mainDish.SalePrice = mainDish.DishPriceOrg;
                mainDish.MemberDiscount = 100M;
                mainDish.NormalDiscount = 100M;
                mainDish.MemberCouponOfferId = 0;
            }

            // Discounts are percentages that multiply: member 90 and normal 80 give 90*80/100 =
            // 72.
            mainDish.Discount = (mainDish.MemberDiscount * mainDish.NormalDiscount) / 100;

            // Without a member card no coupon offer id is kept, though MemberDiscount is left as
            // set above.
            if (this._card == null)
            {
                mainDish.MemberCouponOfferId = 0;
            }

            SpecialOrderDishConfig specialOrderDishConfig = new SpecialOrderDishConfig();
            // Counts special-offer dishes from allDishes that are not in this group, matched by
            // OrderDishId and IsDoneOrder. Return values are ignored, so a dish over the cap is
            // simply not counted.
            allDishes.FindAll(o => !listDishes.Exists(t => t.OrderDishId == o.OrderDishId && t.IsDoneOrder == o.IsDoneOrder)).ForEach(o =>
            {
                specialOrderDishConfig.AddSpecialDish(o);
            });

            //非免费菜才做重算价格
            if (mainDish.IsFreeDish == 0)
            {
                //临时菜、特殊价格菜，不重新设置当前价格
                if (priceDishList[0].Dish.IsTemporary != (int)IsTemporaryDishEnums.IsTemporaryDish && mainDish.PriceType != DishCurrentPriceTypeEnums.MemberPriceType
                    && mainDish.PriceType != DishCurrentPriceTypeEnums.SpecialPriceType)
                {
                    mainDish.SalePrice = _useSpecialPrice ? dishUnitModel.CurrentPrice.CurrentPrice : dishUnitModel.NormalPrice.CurrentPrice;
                    mainDish.PriceType = _useSpecialPrice ? dishUnitModel.PriceType : DishCurrentPriceTypeEnums.NormalPriceType;
                    mainDish.PriceOfferId = dishUnitModel.CurrentPrice.SchemeId;

                    // If this dish would pass the special-dish cap, it drops to the normal price.
                    // The member discount, and Discount, are then reapplied only when the unit has
                    // one below 100 and the dish allows rate discounts.
                    if (!specialOrderDishConfig.AddSpecialDish(mainDish))
                    {
                        mainDish.PriceType = DishCurrentPriceTypeEnums.NormalPriceType;
                        mainDish.SalePrice = dishUnitModel.NormalPrice.CurrentPrice;
                        if (dishUnitModel.MemberDiscount < 100
                            && BusinessLogicBusiness.CanDishRateDiscount(mainDish))
                        {
                            mainDish.MemberDiscount = dishUnitModel.MemberDiscount;
                            mainDish.Discount = (mainDish.MemberDiscount * mainDish.NormalDiscount) / 100;
                        }
                    }
                }
            }

            // For a package main dish, DishPriceAdd of its own children is summed, pay-tea
            // children excluded, and added to all four price fields. The price type is checked
            // after it may have been changed above, so a dish that has just taken the special
            // price type gets no surcharge.
            if (mainDish.DishProperty == (int)DishPropertyType.PackageMain)
            {
                //加子菜价格
                decimal subPric = listDishes.Sum(o =>
                o.BelongOrderDishId != mainDish.OrderDishId
                || o.TeaType == TeaTypeEnums.PayTea ? 0 : o.DishPriceAdd);

                //非临时菜、特殊价格菜，套餐主菜才能更新原价
                if (priceDishList[0].Dish.IsTemporary != (int)IsTemporaryDishEnums.IsTemporaryDish
                    && mainDish.PriceType != DishCurrentPriceTypeEnums.MemberPriceType
                    && mainDish.PriceType != DishCurrentPriceTypeEnums.SpecialPriceType)
                {
                    mainDish.SalePrice += subPric;
                    mainDish.MemberPrice += subPric;
                    mainDish.SpecialPrice += subPric;
                    mainDish.DishPriceOrg += subPric;
                }
            }

            //计算价格
            BusinessLogicBusiness.CalculateDishInfoAmount(mainDish);//计算该菜品的价格信息

            // More than one dish means package children are present; their prices are spread from
            // the recalculated main dish.
            if (listDishes.Count > 1)
            {
                var packageDishChilds = OrderDishExtend.GetPackageChildDishes(listDishes, mainDish.OrderDishId);
                BusinessLogicBusiness.CalculatePackageSubDishPrice(mainDish, packageDishChilds);//重算套餐子菜价格金额
            }

            //重新计算菜品金额
            listDishes.ForEach(o =>
            {
                // Discount authorizations are dropped from unsubmitted dishes that no longer carry
                // a normal discount. Then every dish's amounts, the main dish's included, are
                // recalculated.
                if (o.NormalDiscount == 100 && !o.IsDoneOrder && o.OperationAuthorizers != null)
                {
                    o.OperationAuthorizers.RemoveAll(t => t.OperationType == OperationAuthorizersEnums.Discount);
                }

                BusinessLogicBusiness.CalculateDishInfoAmount(o);//计算该菜品的价格信息
            });
        }
    }

    /// <summary>
    /// 特殊菜打折
    /// </summary>
    [Serializable]
    public class SpecialOrderDishConfig
    {
        /// <summary>
        /// 是否限制
        /// </summary>
        public bool LimitOrder { get; set; }
        /// <summary>
        /// 限制数量
        /// </summary>
        public decimal LimitNums { get; set; }
        /// <summary>
        /// 现有数量
        /// </summary>
        public decimal CurrentNums { get; set; }

        /// <summary>
        /// Reads the per-table cap from sales-system config. An unparsable limit becomes 0, so any
        /// counted special dish is then refused.
        /// </summary>
        public SpecialOrderDishConfig()
        {
            if (ConfigDataCache.GetConfigIntValue("IS_MAX_SPECIAL_NUM_PER_TABLE", DictionaryDataTypeEnums.SalesSystem, 0) == 1)
            {
                LimitOrder = true;
            }
            else
            {
                LimitOrder = false;
            }

            if (LimitOrder)
            {
                LimitNums = TryConvertUtil.ToDecimal(ConfigDataCache.GetConfigStringValue("MAX_SPECIAL_NUM_PER_TABLE", DictionaryDataTypeEnums.SalesSystem), 0M);
            }
        }

        /// <summary>
        /// Adds the dish's count toward the cap and returns false, counting nothing, when the cap
        /// would be exceeded.
        /// </summary>
        public bool AddSpecialDish(OrderDishViewModel dish)
        {
            decimal nums = 0M;
            // These count as 0: non-special dishes, returns, package or multi-dish children, fully
            // returned lines, and given or paid tea.
            if (!dish.IsSpecialOfferDish
                || dish.ReturnOrderDishId > 0 || dish.IsPackageDishChild || dish.IsMultiDishChild
                || dish.DishNum <= dish.DishReturnCount
                || dish.TeaType == TeaTypeEnums.GiveTea
                || dish.TeaType == TeaTypeEnums.PayTea)
            {
                nums = 0M;
            }
            else if (dish.IsConfirmWeight == 1)
            {
                // Weighed dishes count their remaining quantity: 2.5 ordered with 0.5 returned
                // counts 2. Other dishes count 1 per line regardless of quantity.
                nums = dish.DishNum - dish.DishReturnCount;
            }
            else
            {
                nums = 1M;
            }

            // With no limit it always returns true and CurrentNums stays 0. With a limit of 3, a
            // current count of 2 and a new count of 1.5, the total 3.5 is over the limit, so it
            // returns false.
            if (LimitOrder)
            {
                if ((CurrentNums + nums) > LimitNums)
                {
                    return false;
                }

                CurrentNums += nums;
            }

            return true;
        }
    }
}
