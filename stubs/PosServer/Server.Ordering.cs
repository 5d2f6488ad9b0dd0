// Stand-in for the POS server's waiter actions (see Program.cs): tables and orders, ordered dishes,
// kitchen and dish lines, order discounts and member cards. It keeps in State what these calls
// open, lock, order and set, and gives it back on later reads; it prices nothing. Its one
// reservation is in seed/Reservations.json. Every action it answers is kept in State.Requests
// with its body.
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.PadApiResponse;
using DALLALIN.POS.EMenu.Models.PadApiResponses;
using DALLALIN.POS.EMenu.Models.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer;

public sealed partial class Server
{
    /// <summary>The shop's tables, as in its base data.</summary>
    private static readonly Lazy<List<DiningTableInfoView>> Tables = new(() => Seed<DiningTableInfoView>("Tables"));

    /// <summary>The shop's reservations, as the app reads them.</summary>
    private static readonly Lazy<List<BaseReservationVModel>> Reservations = new(() => Seed<BaseReservationVModel>("Reservations"));

    /// <summary>A refusal: answers status 0 with its message.</summary>
    private sealed class Refusal(string message) : Exception(message);

    /// <summary>The reply to a waiter action, or null for any other action.</summary>
    private object AnswerOrdering(string action, IHeaderDictionary headers, string body)
    {
        var q = JToken.Parse(body) as JObject ?? new JObject();
        try
        {
            var reply = Ordering(action, q, headers["SessionID"].ToString(), int.Parse(headers["operator"].ToString()));
            if (reply != null)
            {
                State.Requests.Add((action, q));
            }
            return reply;
        }
        catch (Refusal refusal)
        {
            return Reply(0, refusal.Message);
        }
    }

    private object Ordering(string action, JObject q, string session, int staffId)
    {
        DiningOrderInfo order;
        OrderDishViewModel line;
        switch (action)
        {
            // J7 tables and orders
            case "PadFindDiningTableList":
                return Reply(1, ShopState.Pack(Tables.Value.SelectMany(TableRows).ToList()));
            case "PadGetTableDetailInfo":
                order = Order(q);
                return Reply(1, new GetTableDetailInfoResponse { Order = order, Dishes = State.Dishes[order.OrderId], TotalAmount = order.DishSaleAmount, SummaryAmount = order.DishSaleAmount, OrderTimers = TimersOf(order) });
            case "PadOpenTable":
                var open = q.ToObject<OpenTableRequest>();
                var opened = Open(open.diningTableIds, open.peopleNum, open.businessTimespanId, 0);
                opened.ForEach(o => (o.Waiter, o.DiningRemark, o.TableCardNo, o.CreatedBy) = (open.waiter, open.diningRemark, open.tableCardNo, open.createBy));
                if (open.timerChargeId > 0)
                {
                    opened.ForEach(o => State.Timers.Add(new DiningOrderTimerInfo { DiningOrderTimerId = State.NewId(), DiningOrderId = o.OrderId, BeginTime = DateTime.Now, TimeChargeOfferId = open.timerChargeId.ToString() }));
                }
                return Reply(1, opened[0].OrderId);
            case "PadAddTable":
                order = Order(q, "mainOrderId");
                return Reply(1, Open(ListOf<int>(q, "tableIds"), q.Value<int>("peopleNum"), q.Value<int>("businessTimespanId"), order.WholeBillId).Select(o => o.OrderId));
            case "PadCuttingTable":
                return Reply(1, Open(new() { q.Value<int>("tableId") }, q.Value<int>("peopleNum"), q.Value<int>("businessTimespanId"), 0, true)[0].OrderId);
            case "PadBookToOrder":
                var reservation = Reservation(q.Value<int>("bookOrderId"));
                var booked = Open(ListOf<int>(q, "tableIds"), reservation.Order.PeopleNum, reservation.BookInfo.BusinessTimespanId, 0);
                booked.ForEach(o => o.BookOrderId = reservation.Order.OlOrderId);
                return Reply(1, booked);
            case "PadGetReservationVModel":
                return Reply(1, Reservation(q.Value<int>("onlineOrderId")));
            case "PadLockTable":
                var request = q.ToObject<LockTableRequest>();
                if (!State.Orders.Values.Any(o => o.WholeBillId == request.WholeBillId))
                {
                    return Reply(1, new DiningTableOperateLockInfo { LockId = "-1", WholeBillId = request.WholeBillId });
                }
                if (State.TableLocks.TryGetValue(request.WholeBillId, out var held) && held.LockSessionId != session)
                {
                    return Reply(1, held);
                }
                return Reply(1, State.TableLocks[request.WholeBillId] = new DiningTableOperateLockInfo
                {
                    LockId = State.NewId().ToString(), WholeBillId = request.WholeBillId, LockOrderStatus = (int)request.StatusType, LockSessionId = session, LockUser = staffId, LockTime = DateTime.Now,
                });
            case "PadUnLockTable":
                order = Order(q);
                if (State.TableLocks.GetValueOrDefault(order.WholeBillId)?.LockSessionId == session)
                {
                    State.TableLocks.Remove(order.WholeBillId);
                }
                return Reply(1);
            case "PadForceUnLockTable":
                State.TableLocks.Remove(Order(q).WholeBillId);
                return Reply(1);
            case "PadClearUpTable":
            case "PadCancelTable":
                order = Order(q);
                State.Orders.Remove(order.OrderId);
                State.Dishes.Remove(order.OrderId);
                State.TableLocks.Remove(order.OrderId);
                return Reply(1);
            case "PadChangeOrderTable":
                order = Order(q);
                order.DiningTableId = Free(q.Value<int>("tableId"));
                return Reply(1);
            case "PadModifyDiningTableHeader":
                var header = q.ToObject<ModifyTableDTO>();
                order = Order(q);
                (order.PeopleNum, order.Waiter, order.BusinessTimespanId, order.TableCardNo, order.DiningRemark) = (header.peopleNum, header.userId, header.businessTimeId, header.tableCardNo, header.diningRemark);
                return Reply(1);
            case "PadMergeTableOrCancelMergeTable":
                order = Order(q, "mainOrderId");
                ListOf<long>(q, "addedOrderIds").ForEach(id => Bill(OrderOf(id), order.WholeBillId));
                ListOf<long>(q, "removedOrderIds").ForEach(id => Bill(OrderOf(id), id));
                return Reply(1);
            case "PadBatchChangeDishDiningTable":
                var (from, to) = (Order(q, "originalOrderId"), Order(q, "aimOrderId"));
                var moved = State.Dishes[from.OrderId].FindAll(d => ListOf<long>(q, "aimOrderDishIds").Contains(d.OrderDishId));
                State.Dishes[from.OrderId].RemoveAll(moved.Contains);
                moved.ForEach(d => d.DiningOrderId = to.OrderId);
                State.Dishes[to.OrderId].AddRange(moved);
                Sum(from);
                Sum(to);
                return Reply(1);
            case "PadGetDiningOrderInfo":
                return Reply(1, Order(q));
            case "PadGetDiningOrdersInfo":
                return Reply(1, ListOf<long>(q, "orderIds").Select(OrderOf).ToList());
            case "PadGetOrderTimers":
                return Reply(1, TimersOf(Order(q)));

            // J8 ordered dishes
            case "PadGetOrderDishPageInitData":
                order = Order(q);
                return Reply(1, ShopState.Pack(new OrderDishPageInitResponse
                {
                    Order = order, OrderDishes = State.Dishes[order.OrderId], CanUseMemberPreferential = true, MemberCard = State.MemberCards.GetValueOrDefault(order.ConsumptionId),
                    OrderTimers = TimersOf(order), HangOrders = State.HangDishes.FindAll(h => h.OrderId == order.OrderId),
                }));
            case "PadGetOrderDishViewModels":
                return Reply(1, State.Dishes[Order(q).OrderId]);
            case "PadGetOrderDishViewModelsByOrderIds":
                return Reply(1, ListOf<long>(q, "orderIds").SelectMany(id => State.Dishes[OrderOf(id).OrderId]).ToList());
            case "PadSaveOrderDishes":
                order = OrderOf(ListOf<long>(q, "orderIds").FirstOrDefault());
                var saved = ShopState.DecodeDishes(q.Value<string>("dishesStr"));
                saved.ForEach(d => (d.DiningOrderId, d.IsDoneOrder) = (order.OrderId, true));
                State.Dishes[order.OrderId].AddRange(saved);
                Sum(order);
                return Reply(1);
            case "PadCreateRestaurantHangDish":
                State.HangDishes.Add(new HangOrderDishInfo { HangOrderDishId = State.NewId(), OrderId = Order(q).OrderId, HangContent = q.Value<string>("dishesStr"), CreatedBy = staffId, CreatedOn = DateTime.Now });
                return Reply(1);
            case "PadDeleteRestaurantHangDish":
                State.HangDishes.RemoveAll(h => h.HangOrderDishId == q.Value<long>("hangDishId"));
                return Reply(1);

            // J9 kitchen and dish lines
            case "PadReturnDish":
                order = Order(q);
                line = LineOf(q.Value<long>("orderDishId"));
                var dishNum = q.Value<decimal>("dishNum");
                if (dishNum <= 0 || dishNum > line.RealDishNum)
                {
                    throw new Refusal("退菜数量不正确");
                }
                line.DishReturnCount += dishNum;
                Sum(order);
                return Reply(1);
            case "PadFindNeedWeightDishes":
                return Reply(1, State.Dishes[Order(q).OrderId].FindAll(d => d.IsConfirmWeight == 2));
            case "PadUpdateConfirmWeight":
                foreach (var (id, weight) in q["data"].ToObject<Dictionary<long, decimal>>())
                {
                    line = LineOf(id);
                    (line.DishNum, line.IsConfirmWeight) = (weight, 1);
                }
                return Reply(1);
            case "PadSetDishDiscount":
                return Reply(1);
            case "PadSetOrCanelFreeDish":
            case "PadReminderDish":
            case "PadTakeOrderDishes":
            case "PadSetTeaStatus":
            case "PadSetServiceFreeStatus":
            case "PadSetMinimumChargeStatus":
                Order(q);
                return Reply(1);

            // J10 order discounts and member cards
            case "PadDoApplyDiscountScheme":
                Order(q).DiscountSchemeId = q.Value<int>("schemeId");
                return Reply(1, new CheckUserRightResultDTO { flag = true, Results = new() });
            case "PadDoApplyBillDiscount":
                Order(q).Discount = q.Value<decimal>("discount");
                return Reply(1, new CheckUserRightResultDTO { flag = true, Results = new() });
            case "PadCancelAllDiscount":
                order = Order(q);
                (order.Discount, order.DiscountSchemeId) = (100, 0);
                return Reply(1);
            case "PadClearAllPreferential":
                order = Order(q);
                (order.Discount, order.DiscountSchemeId, order.ManualCutMoney) = (100, 0, 0);
                return Reply(1);
            case "PadSetManualCutMoney":
                Order(q).ManualCutMoney = q.Value<decimal>("amount");
                return Reply(1);
            case "PadUseMemberCard":
                order = Order(q, "consumptionId");
                order.MemberCardId = q.Value<int>("memberCardId");
                State.MemberCards.Remove(order.ConsumptionId);
                if (order.MemberCardId > 0)
                {
                    State.MemberCards[order.ConsumptionId] = JsonConvert.DeserializeObject<MemberCardViewModel>(q.Value<string>("cardInfoJson")) ?? new() { MemberCardId = order.MemberCardId };
                }
                return Reply(1);
            case "PadCancelMemberPreferential":
                order = Order(q);
                order.MemberCardId = 0;
                State.MemberCards.Remove(order.ConsumptionId);
                return Reply(1);
            case "PadGetMemberCardByOrderId":
                return Reply(1, State.MemberCards.GetValueOrDefault(Order(q).ConsumptionId));
            case "PadApplyTempMemberCard":
                order = Order(q);
                return Reply(1, new ApplyTempMemberCardResponse { SettleData = SettleData(order, State.Payments.GetValueOrDefault(order.OrderId) ?? new(), JsonConvert.DeserializeObject<MemberCardViewModel>(q.Value<string>("preferentialMemberCardStr"))), CanUseMemberPreferential = true });
            case "PadCancelTempMemberPreferential":
                order = Order(q);
                return Reply(1, SettleData(order, State.Payments.GetValueOrDefault(order.OrderId) ?? new(), State.MemberCards.GetValueOrDefault(order.ConsumptionId)));
            case "PadSetConsumptionNoScore":
                Order(q, "consumptionId");
                return Reply(1);
            case "PadGetConsumptionById":
                order = Order(q, "consumptionId");
                return Reply(1, new ConsumptionInfo
                {
                    ConsumptionId = order.ConsumptionId, MemberCardId = order.MemberCardId, PeopleNum = order.PeopleNum, Discount = order.Discount, DiscountSchemeId = order.DiscountSchemeId, ManualCutMoney = order.ManualCutMoney,
                });
            default:
                return null;
        }
    }

    /// <summary>The order that the body's field names (an order id or a consumption id, the main order's), or a refusal.</summary>
    private DiningOrderInfo Order(JObject q, string field = "orderId") => OrderOf(q.Value<long>(field));

    private DiningOrderInfo OrderOf(long orderId) => State.Orders.GetValueOrDefault(orderId) ?? throw new Refusal("订单不存在");

    /// <summary>An ordered dish line of any order, or a refusal.</summary>
    private OrderDishViewModel LineOf(long orderDishId) =>
        State.Dishes.Values.SelectMany(d => d).FirstOrDefault(d => d.OrderDishId == orderDishId) ?? throw new Refusal("菜品不存在");

    /// <summary>The reservation of this online order, or a refusal.</summary>
    private static BaseReservationVModel Reservation(int olOrderId) => Reservations.Value.Find(r => r.Order.OlOrderId == olOrderId) ?? throw new Refusal("预订单不存在");

    private static List<T> ListOf<T>(JObject q, string field) => q[field]?.ToObject<List<T>>() ?? new();

    /// <summary>The table id, or a refusal when the shop has no such table or (unless shared) an order is open on it.</summary>
    private int Free(int tableId, bool shared = false)
    {
        if (!Tables.Value.Exists(t => t.DiningTableId == tableId))
        {
            throw new Refusal("餐台不存在");
        }
        if (!shared && State.Orders.Values.Any(o => o.DiningTableId == tableId))
        {
            throw new Refusal("餐台已被占用");
        }
        return tableId;
    }

    /// <summary>Opens an order on each table, all on one bill: the given one, else the first new order's.</summary>
    private List<DiningOrderInfo> Open(List<int> tableIds, int peopleNum, int businessTimespanId, long wholeBillId, bool shared = false)
    {
        tableIds.ForEach(id => Free(id, shared));
        var orders = tableIds.Select(id => new DiningOrderInfo
        {
            OrderId = State.NewId(), DiningTableId = id, PeopleNum = peopleNum, BusinessTimespanId = businessTimespanId, OrderStatus = (int)DiningOrderStatus.Take, Discount = 100, BeginTime = DateTime.Now, BillDate = DateTime.Now,
        }).ToList();
        foreach (var order in orders)
        {
            State.Orders[order.OrderId] = Bill(order, wholeBillId > 0 ? wholeBillId : orders[0].OrderId);
            State.Dishes[order.OrderId] = new();
        }
        return orders;
    }

    /// <summary>Puts the order on a bill (and its consumption); the order that gives the bill its id is the main one.</summary>
    private static DiningOrderInfo Bill(DiningOrderInfo order, long wholeBillId)
    {
        (order.WholeBillId, order.ConsumptionId, order.IsMain) = (wholeBillId, wholeBillId, order.OrderId == wholeBillId ? 1 : 0);
        return order;
    }

    /// <summary>Keeps the order's dish count and amount to its dishes, less what was returned.</summary>
    private void Sum(DiningOrderInfo order)
    {
        var dishes = State.Dishes[order.OrderId].FindAll(d => !d.IsPackageDishChild && d.DishNum != 0);
        order.OrderDishCount = dishes.Count(d => d.RealDishNum > 0);
        order.DishSaleAmount = dishes.Sum(d => d.DishSaleAmount * d.RealDishNum / d.DishNum);
    }

    private List<DiningOrderTimerInfo> TimersOf(DiningOrderInfo order) => State.Timers.FindAll(t => t.DiningOrderId == order.OrderId);

    /// <summary>A table's rows in the table list: one per order open on it, or one empty row.</summary>
    private IEnumerable<DiningTableViewModel> TableRows(DiningTableInfoView table) =>
        State.Orders.Values.Where(o => o.DiningTableId == table.DiningTableId).DefaultIfEmpty().Select(o => new DiningTableViewModel
        {
            DiningTableId = table.DiningTableId, DiningTableTypeId = table.DiningTableTypeId, TableSerial = table.TableSerial, TableName = table.TableName,
            DiningTableStatus = o == null ? DiningTableStatusType.Empty : DiningTableStatusType.Taken, OrderId = o?.OrderId ?? 0, WholeBillId = o?.WholeBillId ?? 0,
            ConsumptionId = o?.ConsumptionId ?? 0, IsMainTable = o?.IsMain == 1, PeopleNum = o?.PeopleNum ?? 0, Waiter = o?.Waiter ?? 0, DiningRemark = o?.DiningRemark,
            CreateOrderDate = o?.BeginTime ?? default, OrderDishCount = o?.OrderDishCount ?? 0, OrderAmount = o?.DishSaleAmount ?? 0,
        });
}
