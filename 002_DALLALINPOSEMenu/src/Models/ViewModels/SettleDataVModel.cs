/*
 * Holds the state of one settlement across one or more linked orders: payment flag, amounts,
 * member card, payment items and the orders with their dishes. MainOrder, Dishes and the dish
 * filters are computed on each read from Orders, so they match the orders at the time of the read.
 * CalculateTickExchageDishMoneyPayment spreads an allowed amount over exchange-dish tickets
 * against ordered dishes, writing each ticket's Amount and FaceAmount. AutoOrderTicketDishes
 * builds priced dish lines for complimentary tickets using the main order's table.
 */
using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Services;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.Interfaces;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Models.ViewModels;

public class SettleDataVModel
{
    /// <summary>
    /// C:现金-Cash；P1:刷POS机-photo；C2:扫二维码-Code
    /// </summary>
    public string FlagId { get; set; }

    /// <summary>
    /// 发票金额显示
    /// </summary>
    public List<SettleDataAmountInfoVModel> AmountDesc { get; set; }

    public decimal TotalPayableAmount { get; set; }
    public decimal ReceivedAmount { get; set; }
    public decimal TotalObligationAmount { get; set; }
    public List<SettleDataOrderVModel> Orders { get; set; }

    public long EnterOrderId { get; set; }

    /// <summary>
    /// 会员卡信息
    /// </summary>
    public MemberCardViewModel MemberCard { get; set; }

    public List<SettlePayment> PaymentItems { get; set; }

    /// <summary>
    /// 消费信息
    /// </summary>
    public ConsumptionInfo Consumption { get; set; }
    public bool IsFreeTea { get; set; }

    public bool HasTea { get; set; }

    /// <summary>
    /// 主订单订单Id
    /// </summary>
    public long OrderId => MainOrder?.Order?.OrderId ?? 0;

    public decimal AllowManualCutAmount { get; set; }
    public decimal TotalPayableAmountNotForManualCutAmount { get; set; }
    public decimal VoucherAmount { get; set; }
    public decimal CanInvoiceMoney { get; set; }
    public decimal MaxMoney { get; set; }

    /// <summary>
    /// 主订单
    /// </summary>
    public SettleDataOrderVModel MainOrder {
        get {
            // With zero or one order, the first one (or null) is the main one. Otherwise it is the
            // order flagged IsMain == 1, or null when none is flagged. Orders must not be null
            // here.
            if (this.Orders.Count <= 1) {
                return this.Orders.FirstOrDefault();
            }
            return this.Orders.Where(t => t.Order.IsMain == 1).FirstOrDefault();
        }
    }

    /// <summary>
    /// 是否需要确认称重
    /// </summary>
    public bool HasNeedConfirmWeighted { get; set; }

    /// <summary>
    /// 还有未称重菜
    /// </summary>
    public bool HasNotWeightedDish => this.Dishes.Exists(o => NeedConfigWeight(o));

    public List<IPaymentItem> UsedPaymentItems {
        get {
            // Flattens the individual payments of every item that reports ExistsPaid.
            return PaymentItems.FindAll(o => o.ExistsPaid)
                .SelectMany(o => o.Payments)
                .ToList();
        }
    }

    /// <summary>
    /// 支付金額
    /// </summary>
    public decimal ChangeAmount { get; set; }

    /// <summary>
    /// 是否有优惠
    /// </summary>
    public bool IsUsePreferential {
        get {
            // Sums discount, special and member preferential amounts over all orders; e.g. two
            // orders with discounts 5 and 0 give 5 > 0, so true.
            return Orders.Sum(o =>
                o.Order.DiscountAmount +
                o.Order.SpecialPreferentialAmount +
                o.Order.MemberPreferentialAmount) > 0;
        }
    }

    /// <summary>
    /// 餐桌存在未下单菜?
    /// </summary>
    public bool ExistsUndoneDish { get; set; }
    /// <summary>
    /// 非赠送券菜品总额
    /// </summary>
    public decimal NotUseTicketDishAmount => Dishes.FindAll(o => o.DishProperty != (int)DishPropertyEnums.Ticket)
        .Sum(o => {
            // A non-ticket dish counts its sale amount unless its cached definition has
            // IsTicketPay other than 0; dishes missing from the cache still count.
            var dish = ConfigDataCache.Dishes.Find(t => t.DishId == o.DishId);
            if (dish == null)
                return o.DishSaleAmount;
            if (dish != null && dish.IsTicketPay == 0)
                return o.DishSaleAmount;
            return 0;
        });

    /// <summary>
    /// 不存在套餐子菜
    /// </summary>
    public List<OrderDishViewModel> NotExistsPackageSubDishes {
        get { return this.Dishes.FindAll(o => o.IsPackageDishChild == false); }
    }

    /// <summary>
    /// 所有订单的菜
    /// </summary>
    public List<OrderDishViewModel> Dishes {
        get {
            // A new list is built on every read, so items added to it are stored in no order; a
            // null Orders gives an empty list.
            List<OrderDishViewModel> dishes = new List<OrderDishViewModel>();
            this.Orders?.ForEach(o =>
            {
                dishes.AddRange(o.Dishes);
            });
            return dishes;
        }
    }

    /// <summary>
    /// 需要称重
    /// </summary>
    protected bool NeedConfigWeight(OrderDishViewModel dish)
    {
        // True only when IsConfirmWeight is 2, the real quantity is positive and ReturnOrderDishId
        // is 0.
        return dish.IsConfirmWeight == 2 && dish.RealDishNum > 0 && dish.ReturnOrderDishId == 0;
    }

    /// <summary>
    /// 计算抵扣金额支付金额
    /// </summary>
    public async Task<decimal> CalculateTickExchageDishMoneyPayment(List<IPaymentItem> ticketPayments, decimal exchangeDishMoneyCanPayAmount)
    {
        /// 返回结果-抵扣金额
        decimal exchangeAmount = 0.00M;

        /// 所有的抵扣金额Ticket
        var exchangeDishMoneyTickets = ticketPayments.FindAll(o => o.TicketPatternType == (int)TicketTypesEnums.ExchangeDishMoney);
        // With no exchange-dish tickets, returns 0 and leaves every ticket amount untouched.
        if (exchangeDishMoneyTickets == null || exchangeDishMoneyTickets.Count == 0)
        {
            return exchangeAmount;
        }

        /// 处理 ITicket.TicketData is null 的情况-重新查询
        List<uint> needQueryTicketIds = new List<uint>();
        // Collects the ids of tickets lacking ticket data so they can be fetched in one call.
        exchangeDishMoneyTickets.ForEach(o =>
        {
            var ticketData = o.TicketData;
            if (ticketData == null)
            {
                needQueryTicketIds.Add((uint)o.TicketId);
            }
        });

        /// 处理TicketData=NULL的场景——重新查询一次
        if (needQueryTicketIds.Count > 0)
        {
            var ticketApi = new DALLALIN.POS.EMenu.Business.Apis.TicketOnlineApi();
            // One batch lookup for all missing ids; ConfigureAwait(false) lets the rest of the
            // method continue off the caller's context.
            var tickets = await ticketApi.GetTickPaymentModels(needQueryTicketIds).ConfigureAwait(false);
            exchangeDishMoneyTickets.ForEach(o =>
            {
                if (o.TicketData == null)
                {
                    var queryResult = tickets.Find(t => t.TicketId == o.TicketId);
                    if (queryResult != null)
                    {
                        // Only VoucherPaymentItem and GrouponPaymentItem receive the fetched
                        // ticket. Any ticket whose TicketData stays null is skipped with a warning
                        // in the allocation loop.
                        if (o is VoucherPaymentItem)
                        {
                            ((VoucherPaymentItem)o).Ticket = queryResult;
                        }
                        else if (o is GrouponPaymentItem)
                        {
                            ((GrouponPaymentItem)o).Ticket = queryResult;
                        }
                    }
                }
            });
        }

        /// 有序的抵扣金额Ticket
        exchangeDishMoneyTickets = exchangeDishMoneyTickets.OrderByDescending(o => o.Amount).ToList();

        /// 所有需要抵扣的菜（总抵扣金额）
        var dishes = NotExistsPackageSubDishes.FindAll(o => o.IsFreeDish == 0).GroupBy(k => new { k.DishId, UnitId = k.DishPortionsId }, v => v.DishSaleAmount)
            .ToDictionary(k => k, v => v.Sum());
        // Rebuilt so enumeration visits dish groups by total sale amount, largest first. Groups
        // are keyed on DishId plus portion and leave out package children and lines whose
        // IsFreeDish is not 0.
        dishes = dishes.OrderByDescending(k => k.Value).ToDictionary(k => k.Key, v => v.Value);

        // 清空现有值
        exchangeDishMoneyTickets.ForEach(o =>
        {
            // Amount and FaceAmount restart at zero, so Amount becomes the running total given to
            // each ticket in this pass. The descending sort above used the values from before this
            // reset.
            o.FaceAmount = o.Amount = 0.00M;
        });
        // Greedy allocation. Take cap 50, a dish total of 30, and tickets T1 worth 20 and T2 worth
        // 25, both covering the dish, with T1 visited first. T1 takes 20, leaving cap 30 and 10
        // owed on the dish. T2 then takes 10, leaving cap 20 and the dish settled, and the loop
        // moves on.
        foreach (var dish in dishes.Keys)
        {
            var dishPayAmount = dishes[dish];
            foreach (var ticket in exchangeDishMoneyTickets)
            {
                // 无抵扣金额可用
                if (exchangeDishMoneyCanPayAmount <= 0.00M)
                {
                    break;
                }
                var ticketData = ticket.TicketData;
                if (ticketData == null)
                {
                    LogUtil.Warn("未能找到对应的抵扣券信息！");
                    continue;
                }
                // A ticket applies only when its exchange list names this dish and portion.
                if (ticketData.ExchangeDishes.Exists(t => t.DishId == dish.Key.DishId && t.UnitId == dish.Key.UnitId))
                {
                    // What the ticket can still give is its Amt minus what this pass has already
                    // assigned to it.
                    decimal ticketAmt = ticketData.Amt - ticket.Amount;
                    // 票据金额不可抵扣
                    if (ticketAmt <= 0.00M || exchangeDishMoneyCanPayAmount <= 0.00M)
                    {
                        continue;
                    }
                    // The ticket covers the rest of the dish: it takes the smaller of the dish
                    // remainder and the cap, and the dish counts as settled.
                    if (ticketAmt >= dishPayAmount)
                    {
                        if (exchangeDishMoneyCanPayAmount >= dishPayAmount)
                        {
                            ticket.Amount = ticket.Amount + dishPayAmount;
                            exchangeAmount += dishPayAmount;
                            exchangeDishMoneyCanPayAmount = exchangeDishMoneyCanPayAmount - dishPayAmount;
                        }
                        else
                        {
                            ticket.Amount = ticket.Amount + exchangeDishMoneyCanPayAmount;
                            exchangeAmount += exchangeDishMoneyCanPayAmount;
                            exchangeDishMoneyCanPayAmount = 0.00M;
                        }
                        dishPayAmount = 0.00M;
                    }
                    else
                    {
                        // The ticket is smaller than the dish remainder: it gives all it has,
                        // limited by the remaining cap.
                        if (exchangeDishMoneyCanPayAmount >= ticketAmt)
                        {
                            ticket.Amount = ticket.Amount + ticketAmt;
                            exchangeAmount += ticketAmt;
                            exchangeDishMoneyCanPayAmount = exchangeDishMoneyCanPayAmount - ticketAmt;
                            dishPayAmount -= ticketAmt;
                        }
                        else
                        {
                            ticket.Amount = ticket.Amount + exchangeDishMoneyCanPayAmount;
                            exchangeAmount += exchangeDishMoneyCanPayAmount;
                            exchangeDishMoneyCanPayAmount = 0.00M;
                            dishPayAmount -= exchangeDishMoneyCanPayAmount;
                        }
                    }
                    ticket.FaceAmount = ticket.Amount;
                }
                // 菜全部已付款
                if (dishPayAmount <= 0.00M)
                {
                    break;
                }
            }
        }
        // The total never exceeds the cap passed in, and is 0 when that cap is zero or negative.
        return exchangeAmount;
    }

    /// <summary>
    /// 自动点单
    /// </summary>
    public List<OrderDishViewModel> AutoOrderTicketDishes(TickPaymentModel ticketData)
    {
        // Returns null, not an empty list, in four cases: the ticket is missing, it is not a
        // complimentary money or dish ticket, it lists no dishes, or the GroupTicketAutoOrderDish
        // setting is off.
        if (ticketData == null)
            return null;
        if (ticketData.Pattern != (int)TicketTypesEnums.ComplimentaryMoney && ticketData.Pattern != (int)TicketTypesEnums.ComplimentaryDish)
            return null;
        if (ticketData.ExchangeDishes == null || ticketData.ExchangeDishes.Count == 0)
            return null;
        // 是否自动点单
        if (!ConfigDataCache.GetConfigBoolValue("GroupTicketAutoOrderDish", DictionaryDataTypeEnums.Sys))
            return null;
        List<OrderDishViewModel> availableExchangeDish = new List<OrderDishViewModel>();
        // Prices depend on the current time, the member card and the main order's table type and
        // floor, so MainOrder and its Table must be set.
        var dishPriceViews = BusinessLogicBusiness.FindDishPriceViewList(RMSDateTime.Now, this.MemberCard, this.MainOrder.Table.DiningTableTypeId, this.MainOrder.Table.FloorSettingId);
        /// 遍历券中的菜信息
        foreach (var dish in ticketData.ExchangeDishes)
        {
            // 查询历史菜
            if (this.NotExistsPackageSubDishes.Exists(o => o.DishId == dish.DishId && o.DishPortionsId == dish.UnitId && o.IsFreeDish != 3))
            {
                // A dish and portion already in the order are not added again, unless the existing
                // line has IsFreeDish 3.
                continue;
            }
            // 菜品是否可点的
            var availableDish = dishPriceViews.Find(o => o.Dish.DishId == dish.DishId);
            // Matched by DishId only; dishes absent from the price list are skipped.
            if (availableDish != null)
            {
                if (dish.DishNum <= 0)
                    continue;
                var addedDishs = BusinessLogicBusiness.OrderDefaultDish(availableDish, (int)dish.UnitId, dish.DishNum, BusinessConsts.CurrentStaffId);
                // More than one line means a package: the first line is the main dish and the rest
                // are its sub dishes. After the sub dishes are priced, the main dish is appended
                // to the returned list, so it ends up last.
                if (addedDishs.Count > 1)
                {
                    var mainDish = addedDishs[0];
                    addedDishs = BusinessLogicBusiness.CalculatePackageSubDishPrice(addedDishs[0], addedDishs.Skip(1).ToList());
                    addedDishs.Add(mainDish);
                }
                addedDishs.ForEach(o => { BusinessLogicBusiness.CalculateDishInfoAmount(o); });
                availableExchangeDish.AddRange(addedDishs);
            }
        }
        return availableExchangeDish;
    }
}
