/*
 * Prices dishes for the menu and builds order lines from cached configuration read through
 * ConfigDataCache; the class keeps no fields of its own. The pricing path picks the table type's
 * price plan and keeps price schemes that have not yet ended. It narrows sale-price and
 * manual-discount schemes to those mapped to the floor, then hands everything to
 * DishPriceLogicBiz. OrderDefaultDish turns one priced dish into an order line, plus one line per
 * required sub-dish when it is a package. CalculatePackageSubDishPrice later spreads the package's
 * sale, original, member and special totals over those sub-lines and recalculates each one through
 * CalculateDishInfoAmount.
 */
using MySqlConnector;
using Newtonsoft.Json.Linq;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Interfaces;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.POS.EMenu.Business
{
    public static class BusinessLogicBusiness
    {
        #region 计算商品价格
        /// <summary>
        /// 获取台类型的菜价方案内容
        /// </summary>
        /// <returns></returns>
        public static TableTypeDishPriceType GetTableTypeDishPriceType(int tableTypeId)
        {
            var defaultValue = TableTypeDishPriceType.会员价;// 没有配置则默认会员方案
            // A table type id of zero or below skips the cache lookup and falls back to the
            // default plan.
            if (tableTypeId > 0)
            {
                DiningTableTypeInfoView tableType = ConfigDataCache.TableTypes.Find(t => t.DiningTableTypeId == tableTypeId);
                if (tableType != null)
                {
                    // The stored integer is cast to the enum as it is.
                    return (TableTypeDishPriceType)tableType.DishPriceType;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Passes no member card and table type 0, so the price plan resolves to the default; floor
        /// 0 turns off area filtering.
        /// </summary>
        public static List<DishPriceModel> FindDishPriceViewList(DateTime orderBeginTime)
        {
            return FindDishPriceViewList(orderBeginTime, null, 0, 0);
        }

        /// <summary>
        /// 获取商品报价列表
        /// </summary>
        /// <returns></returns>
        public static List<DishPriceModel> FindDishPriceViewList(DateTime orderBeginTime, MemberCardViewModel memberCard, int diningTableTypeId, int floorId)
        {
            TableTypeDishPriceType tableTypePrice = GetTableTypeDishPriceType(diningTableTypeId);
            // Passes dishId 0 to the core overload.
            return FindDishPriceViewList(memberCard, tableTypePrice, orderBeginTime, 0, diningTableTypeId, floorId);

        }

        /// <summary>
        /// Builds the scheme lists for DishPriceLogicBiz, which computes the prices. Scheme expiry
        /// is judged against RMSDateTime.Now, not fethchTime. floorId only filters schemes here and
        /// is not passed on.
        /// </summary>
        public static List<DishPriceModel> FindDishPriceViewList(MemberCardViewModel memberCard, TableTypeDishPriceType tableTypePrice, DateTime fethchTime, int dishId, int diningTableTypeId = 0, int floorId = 0)
        {
            List<string> holidayList = new List<string>();

            List<int> areaSalePriceSchemeIds = new List<int>();
            List<int> areaDiscountSchemeIds = new List<int>();
            // Area filtering needs a positive floor id and a non-empty floor map. Otherwise both
            // id lists stay empty and no scheme is removed.
            if (floorId > 0)
            {
                var mapData = ConfigDataCache.FloorStrategyMaps;
                if (mapData != null && mapData.Count > 0)
                {
                    areaSalePriceSchemeIds = mapData.Where(t => t.StrategyType == (int)BusinessType.SalePriceSchemes && t.FloorSettingId == floorId).Select(t => t.StrategyId).ToList();
                    areaDiscountSchemeIds = mapData.Where(t => t.StrategyType == (int)BusinessType.ManualDiscountSchemes && t.FloorSettingId == floorId).Select(t => t.StrategyId).ToList();
                }
            }

            List<DishViewModel> dishViews = ConfigDataCache.DishViewList;
            // Keeps schemes whose end date is today or later. Begin dates, weekdays and times are
            // not checked here.
            List<SalePriceSchemeModel> salePriceSchemeViews = ConfigDataCache.SalePriceSchemes.FindAll(o => RMSDateTime.Now.Date <= o.PriceScheme.ValidEndDate);
            List<SpecialPriceSchemeModel> specialPriceSchemeViews = ConfigDataCache.SpecialPriceSchemes.FindAll(o => RMSDateTime.Now.Date <= o.PriceScheme.ValidEndDate);
            List<MemberPriceSchemeModel> memberCouponSchemeViews = new List<MemberPriceSchemeModel>();
            // Member coupon schemes are loaded only when a card is supplied; without one an empty
            // list is passed on.
            if (memberCard != null)
            {
                memberCouponSchemeViews = ConfigDataCache.MemberCouponSchemes.FindAll(o => RMSDateTime.Now.Date <= o.PriceScheme.ValidEndDate);
            }

            // Holidays become yyyy-MM-dd strings so they can be matched by string equality, as
            // FindManualDiscountSchemes does with the order time.
            holidayList = ConfigDataCache.Holidays.Select(o => o.HolidayDate.Date.ToString("yyyy-MM-dd")).ToList();

            // Each scheme type is filtered on its own, and only if the floor maps at least one
            // scheme of that type. For example, a floor mapped only to sale scheme 5 removes sale
            // scheme 7 but keeps every manual-discount scheme. Both filters act on the sale-price
            // list; special and member coupon schemes are not filtered by floor.
            List<int> removeSchemeIds = new List<int>();
            if (areaSalePriceSchemeIds.Count > 0)
            {
                removeSchemeIds.AddRange(salePriceSchemeViews.FindAll(t => t.PriceScheme.PriceSchemeType == (int)BusinessType.SalePriceSchemes && !areaSalePriceSchemeIds.Contains(t.PriceScheme.PriceSchemeId)).Select(x => x.PriceScheme.PriceSchemeId));
            }
            if (areaDiscountSchemeIds.Count > 0)
            {
                removeSchemeIds.AddRange(salePriceSchemeViews.FindAll(t => t.PriceScheme.PriceSchemeType == (int)BusinessType.ManualDiscountSchemes && !areaDiscountSchemeIds.Contains(t.PriceScheme.PriceSchemeId)).Select(x => x.PriceScheme.PriceSchemeId));
            }
            if (removeSchemeIds.Count > 0)
            {
                salePriceSchemeViews = salePriceSchemeViews.FindAll(x => !removeSchemeIds.Contains(x.PriceScheme.PriceSchemeId));
            }
            // The view-model card is converted to MemberCardModel by CopyFrom before it is handed
            // over with the filtered lists.
            return DishPriceLogicBiz.FindDishPriceViewList(memberCard.CopyFrom<MemberCardViewModel, MemberCardModel>(), tableTypePrice, fethchTime, dishId, dishViews, salePriceSchemeViews, specialPriceSchemeViews, memberCouponSchemeViews, holidayList, diningTableTypeId);

        }

        /// <summary>
        /// 获取有效的手动会员折扣方案
        /// </summary>
        /// <param name="discountSchemes"></param>
        /// <param name="time"></param>
        /// <param name="holidayList"></param>
        /// <returns></returns>
        public static List<DiscountPriceSchemeViewModel> FindManualDiscountSchemes(List<DiscountPriceSchemeViewModel> discountSchemes,
                                                                                   DateTime time,
                                                                                   List<string> holidayList)
        {
            // A scheme qualifies when its week rows include time.DayOfWeek (Sunday is 0) and the
            // date lies within its valid dates, both ends included. The time must also fall
            // strictly between its begin and end times. Those times are parsed onto time's own
            // date, so a scheme from 11:00 to 14:00 rejects exactly 11:00. Results are sorted
            // newest AuditTime first.
            return discountSchemes.Where(s =>
            {
                var dateTimeDate = time.Date;
                if (s.PriceSchemeWeeks.Any(t => t.WeekDay == (int)time.DayOfWeek))
                {
                    if (s.PriceScheme.ValidBeginDate.Date <= dateTimeDate
                        && dateTimeDate <= s.PriceScheme.ValidEndDate.Date
                        && DateTime.Parse(time.ToString("yyyy-MM-dd " + s.PriceScheme.ValidBeginTime)) < time
                        && time < DateTime.Parse(time.ToString("yyyy-MM-dd " + s.PriceScheme.ValidEndTime)))
                    {
                        // IsHolidayEnable 1 allows any date, and 0 allows only dates not in
                        // holidayList. Any other value rejects the scheme.
                        return s.PriceScheme.IsHolidayEnable == 1
                            || (s.PriceScheme.IsHolidayEnable == 0
                            && !holidayList.Contains(time.ToString("yyyy-MM-dd")));
                    }
                }
                return false;
            }).OrderByDescending(s => s.PriceScheme.AuditTime).ToList();
        }

        /// <summary>
        /// 加菜点菜，没有选规格的菜，默认规格是大份，打折则用大份报价打
        /// </summary>
        /// <param name="dishModel"></param>
        /// <param name="unitId"></param>
        /// <param name="dishNum"></param>
        /// <param name="createdBy"></param>
        /// <returns></returns>
        public static List<OrderDishViewModel> OrderDefaultDish(DishPriceModel dishModel, int unitId,
                                                   decimal dishNum, int createdBy)
        {
            // An unknown portion id yields an empty list rather than a null or an exception.
            var dishUnit = dishModel.Units.Find(o => o.PortionsId == unitId);
            if (dishUnit == null)
            {
                return new List<OrderDishViewModel>();
            }
            List<OrderDishViewModel> listDish = new List<OrderDishViewModel>();
            // The main line is always first in the list, and any package sub-lines follow it.
            var dish = OrderOneDish(dishModel, dishUnit, dishNum, createdBy);
            listDish.Add(dish);
            ///套餐处理
            if (dish.DishProperty == (int)DishPropertyEnum.套餐)
            {
                PackageView packMainDish = ConfigDataCache.AllPackageList.Find(t => t.Dish.DishId == dish.DishId);
                // A package with no cached definition or no required sub-dishes is logged and
                // downgraded to 普通菜, so the list then holds only the main line.
                if (packMainDish == null || packMainDish.MustPackageDishList == null || packMainDish.MustPackageDishList.Count == 0)
                {
                    LogUtil.Warn($"套餐{dish.DishName}未找到子商品，系统自动转换成普通菜！");
                    dish.DishProperty = (int)DishPropertyEnum.普通菜;
                }
                else
                {
                    foreach (var packSubDish in packMainDish.MustPackageDishList)
                    {
                        // Each required sub-dish uses its configured portion. Its quantity is the
                        // per-package quantity times the main line's quantity; for example, 2 per
                        // package with 3 packages ordered gives 6.
                        int subUnitId = packSubDish.CurrentDishPortion.DishPortionsId;
                        var packageDishModel = FindPackageSubDishViewList(packSubDish.Dish.DishId);
                        var dishSubUnit = packageDishModel.Units.Find(t => t.PortionsId == subUnitId);
                        // Sub-lines are created with creator 0.
                        var subDish = OrderOneDish(packageDishModel, dishSubUnit, packSubDish.PackageDish.DishNum * dish.DishNum, 0);

                        // The sub-line carries no surcharge or requests and is tied to its package
                        // through BelongOrderDishId. It copies the main line's price type,
                        // discounts and free flag so it follows the package's pricing.
                        subDish.DishPriceAdd = 0;
                        subDish.BelongOrderDishId = dish.OrderDishId;
                        subDish.DishRequestList = new();
                        subDish.DishProperty = (int)DishPropertyEnum.套餐子菜;
                        subDish.PackageDishId = packSubDish.PackageDish.PackageDishId;
                        subDish.ReplacePackageDishId = 0;
                        subDish.Discount = dish.Discount;
                        subDish.NormalDiscount = dish.NormalDiscount;
                        subDish.MemberDiscount = dish.MemberDiscount;
                        subDish.IsFreeDish = dish.IsFreeDish;
                        subDish.PriceType = dish.PriceType;
                        subDish.DiscountType = dish.DiscountType;
                        listDish.Add(subDish);
                    }
                }
            }

            return listDish;
        }

        public static DishPriceModel? FindPackageSubDishViewList(int dishId)
        {
            // Returns null when the dish id is not in the cached dish list; otherwise it converts
            // the cached view to a DishPriceModel.
            return ConfigDataCache.DishViewList.Find(t => t.Dish.DishId == dishId)?.ToDishPriceModel();
        }

        /// <summary>
        /// 点一个商品
        /// </summary>
        public static OrderDishViewModel OrderOneDish(DishPriceModel model,
            DishUnitModel dishUnit, decimal dishNum, int createdBy)
        {
            // Only non-price fields are set here; DishPriceLogicBiz.OrderOneDish fills prices and
            // amounts into this same object. A dish IsConfirmWeight of 1 becomes 2 on the line,
            // and any other value becomes 1.
            var orderDish = new OrderDishViewModel
            {
                CreatedOn = DateTime.MinValue,
                DishRequestList = new(),
                DishPortions = dishUnit.PortionsName,
                DishReminderDate = DateTime.MinValue,
                OrderDishStatus = (int)DishCookingStatusEnums.UnCooking,
                DishSerial = model.Dish.DishSerial,
                DishName2 = model.Dish.DishName2,
                CreatedBy = createdBy,
                IsDoneOrder = false,
                OperationAuthorizers = new(),
                IsTakeOut = 0,
                StatusCode = (int)OrderDishCommitStatus.Pending,
                DishTypeId = model.Dish.DishTypeId,
                IsTemporary = model.Dish.IsTemporary == 1,
                IsConfirmWeight = model.Dish.IsConfirmWeight == 1 ? 2 : 1
            };
            // The rounding rule is computed from the partly built line. IsAllowRateDiscount goes
            // in as a delegate, and the config integer counts as on only when it equals 1.
            DishPriceLogicBiz.OrderOneDish(orderDish, model, dishUnit, dishNum,
                GetOrderDishWeightRoundRule(orderDish), IsAllowRateDiscount, ConfigDataCache.GetConfigIntValue("CookingNotUseCanRateDiscount", DictionaryDataTypeEnums.点菜设置) == 1);

            return orderDish;
        }

        /// <summary>
        /// 点一个商品
        /// </summary>
        public static OrderDishViewModel OrderOneDish(DishPriceModel model,
            DishUnitModel dishUnit, decimal dishNum)
        {
            // Defaults the creator to the current staff id from BusinessConsts.
            return OrderOneDish(model, dishUnit, dishNum, BusinessConsts.CurrentStaffId);
        }

        /// <summary>
        /// 获得当前营业时间段
        /// </summary>
        /// <returns></returns>
        public static BusinessTimespanInfoView GetCurrentBusinessTimespan(DateTime time)
        {
            // Returns the first cached time slot, in list order, that contains time, or null if
            // none does. Both bounds are placed on time's date.
            BusinessTimespanInfoView satisfyBusinessTimespan = null;
            var times = ConfigDataCache.BusinessTimespans;
            DateTime dateTimespan = time;

            foreach (var timespan in times)
            {
                DateTime start = DateTime.Parse(dateTimespan.ToString("yyyy-MM-dd") + " " + timespan.BeginTime);
                DateTime end = DateTime.Parse(dateTimespan.ToString("yyyy-MM-dd") + " " + timespan.EndTime);

                // For an overnight slot such as 22:00 to 02:00, only times strictly between the
                // end and the start are skipped. So 23:00 and 01:00 match, 12:00 does not, and
                // exactly 02:00 or 22:00 still match.
                if (end < start)//如果开始时间大于结束时间，表示明天的时间段
                {
                    //判断是否在时间段内
                    if (dateTimespan > end && dateTimespan < start)
                        continue;
                    else
                    {
                        satisfyBusinessTimespan = timespan;
                        break;
                    }
                }
                else
                {
                    //判断是否在时间段内
                    if (dateTimespan >= start && dateTimespan <= end)
                    {
                        satisfyBusinessTimespan = timespan;
                        break;
                    }
                    else
                        continue;
                }
            }
            return satisfyBusinessTimespan;
        }

        /// <summary>
        /// 计算菜品金额
        /// </summary>
        /// <param name="info"></param>
        /// <returns>0:菜品原价 1：菜品报价 2：菜品优惠价 3：促销价 4：菜品单位 5：会员价</returns>
        public static List<string> CalculateDishInfoAmount(OrderDishInfo info)
        {
            // Here the same config key is read as a bool, while OrderOneDish compares its integer
            // to 1.
            return DishPriceLogicBiz.CalculateIOrderDishDataAmount(info, GetOrderDishWeightRoundRule(info), ConfigDataCache.GetConfigBoolValue("CookingNotUseCanRateDiscount", DictionaryDataTypeEnums.点菜设置));
        }


        /// <summary>
        /// 获取商品重量处理规则
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static WeightDishRoundRule GetOrderDishWeightRoundRule(IOrderDishData data)
        {
            //"称重菜","称重套餐子菜"
            if (data.IsConfirmWeight == 1 || data.DishProperty == (int)DishPropertyEnum.套餐子菜)
            {
                return WeightDishRoundRule.KEEP_ORIGINAL_PRISION;
            }

            if (ConfigDataCache.GetConfigBoolValue("ENABLED_DISH_SMALL_AMOUNT", DictionaryDataTypeEnums.小数金额模式))
                return (WeightDishRoundRule)ConfigDataCache.GetConfigIntValue("DISH_SMALL_AMOUNT_TYPE", DictionaryDataTypeEnums.小数金额模式);
            else
                return WeightDishRoundRule.KEEP_ORIGINAL_PRISION;
        }


        /// <summary>
        /// 套餐子菜计算,单明细分摊
        /// </summary>
        /// <param name="mainDish"></param>
        /// <param name="listSubDishes"></param>
        /// <returns></returns>
        public static List<OrderDishViewModel> CalculatePackageSubDishPrice(OrderDishViewModel mainDish, List<OrderDishViewModel> listSubDishes)
        {
            // The same objects are placed in the new list, so the prices the core overload writes
            // land on the caller's view models, and the input list is returned.
            List<OrderDishInfo> listDetails = new List<OrderDishInfo>();
            listSubDishes.ForEach(l => listDetails.Add(l));
            CalculatePackageSubDishPrice(mainDish, listDetails);
            return listSubDishes;
        }

        /// <summary>
        /// 套餐子菜计算,单明细分摊
        /// </summary>
        /// <param name="mainDish"></param>
        /// <param name="listSubDishes"></param>
        /// <returns></returns>
        public static List<OrderDishInfo> CalculatePackageSubDishPrice(OrderDishInfo mainDish, List<OrderDishInfo> listSubDishes)
        {
            // A null list becomes empty, and the method then returns it unchanged.
            listSubDishes ??= [];
            if (listSubDishes != null)
            {
                decimal sumMoney = 0.0m;
                //如果子菜原价都为0，则自动设为1份,不然分摊金额就为0了
                if (listSubDishes.Sum(o => o.DishPriceOrg) == 0 && listSubDishes.Count > 0)
                {
                    // Setting every original price to 1 makes each sub-line's weight equal to its
                    // quantity.
                    listSubDishes.ForEach(x => x.DishPriceOrg = 1.0m);
                }
                // sumMoney is the sum of original price times quantity and serves as the weight
                // base for every split below. It is fixed before any original price is
                // overwritten.
                listSubDishes.ForEach(o => sumMoney += (o.DishPriceOrg * o.DishNum));
                int counter = 0;

                var money = 0.0m;
                var orgPriceMoney = 0m;
                var memberPriceMoney = 0m;
                var specialPriceMoney = 0m;
                // Package totals are the main line's quantity times each of its unit prices.
                var dishSaleAmount = mainDish.DishNum * mainDish.SalePrice;
                var dishOrgSaleAmount = mainDish.DishNum * mainDish.DishPriceOrg;
                var dishMemberAmount = mainDish.DishNum * mainDish.MemberPrice;
                var dishSpecialAmount = mainDish.DishNum * mainDish.SpecialPrice;
                // Sorts by largest quantity first, with ties broken by smaller DishOrgSaleAmount.
                // counter tracks position, so the last sub-line in this order absorbs every
                // rounding remainder.
                listSubDishes.OrderByDescending(o => o.DishNum).ThenBy(o => o.DishOrgSaleAmount).ToList().ForEach(o =>
                {
                    counter++;
                    decimal salePrice = 0.0m;
                    // orgPrice keeps the sub-line's own original price as its weight before
                    // DishPriceOrg is overwritten below.
                    decimal orgPrice = o.DishPriceOrg;
                    if (sumMoney == 0)
                    {
                        // With a zero weight base, the sale amount is split evenly per unit across
                        // all sub-line quantities.
                        salePrice = dishSaleAmount / listSubDishes.Sum(l => l.DishNum);
                    }
                    else if (counter == listSubDishes.Count)
                    {
                        // The last sub-line takes the package sale amount minus what earlier lines
                        // received, and this price is not passed through ToFixed.
                        salePrice = dishSaleAmount - money;
                        salePrice = salePrice / o.DishNum;
                    }
                    else
                    {
                        // Weight share times package amount, per unit. Example: a package sale
                        // amount of 30 with sub B (price 5, quantity 2) and sub A (price 10,
                        // quantity 1) gives a sumMoney of 20. B is first and gets (10/20)*30/2 =
                        // 7.5, so money becomes 15. A is last and gets (30-15)/1 = 15.
                        salePrice = ((orgPrice * o.DishNum / sumMoney) * dishSaleAmount / o.DishNum).ToFixed(2);
                        money = money + salePrice * o.DishNum;
                    }

                    // Sub-lines take the package's price type and discount settings.
                    o.SalePrice = salePrice;
                    o.PriceType = mainDish.PriceType;
                    o.Discount = mainDish.Discount;
                    o.DiscountType = mainDish.DiscountType;
                    o.MemberDiscount = mainDish.MemberDiscount;
                    o.DiscountSchemeId = mainDish.DiscountSchemeId;
                    //记录原价
                    if (sumMoney == 0 || mainDish.DishPriceOrg == 0)
                    {
                        o.DishPriceOrg = 0.0m;
                    }
                    else if (counter == listSubDishes.Count)
                    {
                        o.DishPriceOrg = (dishOrgSaleAmount - orgPriceMoney);
                        o.DishPriceOrg = (o.DishPriceOrg / o.DishNum).ToFixed(2);
                        //分摊价格不能为负数，如果为负数则置为0
                        o.DishPriceOrg = o.DishPriceOrg < 0 ? 0 : o.DishPriceOrg;
                    }
                    else
                    {
                        o.DishPriceOrg = (orgPrice * o.DishNum / sumMoney * dishOrgSaleAmount).ToFixed(2);
                        o.DishPriceOrg = (o.DishPriceOrg / o.DishNum).ToFixed(2);

                        orgPriceMoney += (o.DishPriceOrg * o.DishNum).ToFixed(2);
                    }
                    // Member price uses the same weighted split with a remainder on the last line,
                    // and is zero when the package has no member price.
                    if (sumMoney == 0 || mainDish.MemberPrice == 0)
                    {
                        o.MemberPrice = 0;
                    }
                    else if (counter == listSubDishes.Count)
                    {
                        o.MemberPrice = (dishMemberAmount - memberPriceMoney);
                        o.MemberPrice = (o.MemberPrice / o.DishNum).ToFixed(2);
                    }
                    else
                    {
                        o.MemberPrice = (orgPrice * o.DishNum / sumMoney * dishMemberAmount).ToFixed(2);
                        o.MemberPrice = (o.MemberPrice / o.DishNum).ToFixed(2);
                        memberPriceMoney += (o.MemberPrice * o.DishNum).ToFixed(2);
                    }
                    // Special price follows the same pattern, driven by the package's special
                    // price.
                    if (sumMoney == 0 || mainDish.SpecialPrice == 0)
                    {
                        o.SpecialPrice = 0;
                    }
                    else if (counter == listSubDishes.Count)
                    {
                        o.SpecialPrice = (dishSpecialAmount - specialPriceMoney);
                        o.SpecialPrice = (o.SpecialPrice / o.DishNum).ToFixed(2);
                    }
                    else
                    {
                        o.SpecialPrice = (orgPrice * o.DishNum / sumMoney * dishSpecialAmount).ToFixed(2);
                        o.SpecialPrice = (o.SpecialPrice / o.DishNum).ToFixed(2);
                        specialPriceMoney += (o.SpecialPrice * o.DishNum).ToFixed(2);
                    }
                    // Recomputes each sub-line's amounts once all four prices are assigned.
                    CalculateDishInfoAmount(o);
                });
            }

            return listSubDishes;
        }

        /// <summary>
        /// 是否允许在二次折扣
        /// </summary>
        public static bool CanDoubleDiscount(OrderDishInfo info)
        {
            // Only lines with a member coupon offer qualify. The scheme is matched on
            // CouponStrategyId, and it must be a discount-type coupon with IsDoubleDiscount set.
            if (info.MemberCouponOfferId > 0)
            {
                // If the cached member coupon list is null, the lookup yields null and the result
                // is false.
                var scheme = ConfigDataCache.MemberCouponSchemes?.Find(o => o.PriceScheme.CouponStrategyId == info.MemberCouponOfferId);
                if (scheme == null || scheme.PriceScheme == null) return false;
                return scheme.PriceScheme.CouponType == (int)MemberCouponType.Discount && scheme.PriceScheme.IsDoubleDiscount;
            }

            return false;
        }

        /// <summary>
        /// 是否允许参与整单改价
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool IsAllowRateDiscount(IOrderDishData info)
        {
            if (info == null)
            {
                return false;
            }
            bool isRateDiscount = false;

            // The dish must exist in the cached dish table and have IsRateDiscount 1; otherwise
            // the answer is false.
            var dishView = ConfigDataCache.Dishes.Find(t => t.DishId == info.DishId);
            if (dishView == null)
            {
                return false;
            }

            isRateDiscount = dishView.IsRateDiscount == 1;

            if (!isRateDiscount)
            {
                return false;
            }
            //如果整单折扣之外之外，还用到了价格方案/会员优惠方案，就不能再参与整单折扣
            //促销价是这么要求的
            if (info.PriceType == (int)DishPriceTypeEnum.价格方案)
            {
                var scheme = ConfigDataCache.SpecialPriceSchemes.Find(t => t.PriceScheme.PriceSchemeId == info.PriceOfferId);
                return scheme != null && scheme.PriceScheme.IsDiscount == 1 && isRateDiscount;

            }
            // Any other line that uses a coupon offer cannot join the whole-order discount.
            if (info.CouponOfferId > 0)
            {
                return false;
            }
            return isRateDiscount;
        }

        /// <summary>
        /// 菜品是否可参与整单改价
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static bool CanDishRateDiscount(OrderDishInfo info)
        {
            // Gives the same answer as IsAllowRateDiscount for an OrderDishInfo.
            return IsAllowRateDiscount(info);
        }

        #endregion
    }
}
