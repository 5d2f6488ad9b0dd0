using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Business.Tasks;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;
using Newtonsoft.Json.Linq;
using PosServer;

namespace DALLALIN.Tests.App;

// J7 tables and orders; J9 kitchen and dish lines; J10 order discounts and member cards: the
// waiter's calls from a logged-in start against the POS stand-in.
public class OrderingJobTests
{
    /// <summary>The demo shop started, its waiter 1001 logged in with the base data loaded, and its manager 9001 at hand to authorize.</summary>
    internal static async Task<Server> LoggedIn()
    {
        var server = await Shop.Start();
        await PosPadApi.Login("1001", "1234");
        await new RefreshConfigCacheDataJob().RefreshCache();
        // Supervisor actions such as free dishes, dish discounts and bill discounts are answered
        // with status 2 unless their user and password belong to a staff member who may authorize.
        // This handler hands PosPadApi the manager's credentials whenever it asks.
        PosPadApi.AuthorHandler = _ => Task.FromResult(new AuthorHandlerResultVModel { User = "9001", Pwd = "8888" });
        return server;
    }

    /// <summary>
    /// Opens a table for 4 people, served by waiter 1 in business timespan 1. A non-zero
    /// timerChargeId gives the order a timer, as J7 checks on table 3.
    /// </summary>
    private static Task<long> Open(int tableId, int timerChargeId = 0) =>
        PosPadApi.OpenTable(new OpenTableRequest { diningTableIds = new() { tableId }, peopleNum = 4, waiter = 1, businessTimespanId = 1, timerChargeId = timerChargeId });

    /// <summary>Opens a table and orders two fish and 1.5 jin of shrimp (a weighed dish) on it.</summary>
    private static async Task<(long OrderId, long Fish, long Shrimp)> Ordered(int tableId)
    {
        var orderId = await Open(tableId);
        var prices = BusinessLogicBusiness.FindDishPriceViewList(DateTime.Now);
        var fish = BusinessLogicBusiness.OrderDefaultDish(prices.Single(p => p.Dish.DishId == 2), 1, 2, 1);
        var shrimp = BusinessLogicBusiness.OrderDefaultDish(prices.Single(p => p.Dish.DishId == 5), 4, 1.5m, 1);
        // Both lines are saved in a single call under the current session. The first OrderDishId
        // of each is returned, so tests can address the fish and shrimp lines.
        await PosPadApi.SaveOrderDishes(new() { orderId }, BusinessConsts.SessionID, fish.Concat(shrimp).ToList(), "");
        return (orderId, fish[0].OrderDishId, shrimp[0].OrderDishId);
    }

    /// <summary>
    /// Compares as JSON trees, so property order and the CLR number types in the expected object do
    /// not matter. Only the latest request for the action is checked.
    /// </summary>
    private static void AssertSent(Server server, string action, object body) =>
        Assert.Equal<JToken>(JObject.FromObject(body), server.State.Requests.Last(r => r.Action == action).Body, JToken.EqualityComparer);

    [Fact]
    public async Task J7_OpenListLockAndLookUpTables()
    {
        using var server = await LoggedIn();
        // Noon falls in the lunch span, and 1 am still falls in the late-night span. 5 am lies in
        // no span and gives null.
        Assert.Equal("午市", BusinessLogicBusiness.GetCurrentBusinessTimespan(DateTime.Today.AddHours(12)).Name);
        Assert.Equal("夜宵", BusinessLogicBusiness.GetCurrentBusinessTimespan(DateTime.Today.AddHours(1)).Name);
        Assert.Null(BusinessLogicBusiness.GetCurrentBusinessTimespan(DateTime.Today.AddHours(5)));

        var orderId = await Open(1);
        var timed = await Open(3, timerChargeId: 1);
        var tables = await PosPadApi.FindDiningTableList();
        // Table 2 was never opened, so it reads as empty with order id 0.
        Assert.Equal(new[] { (1, DiningTableStatusType.Taken, orderId), (2, DiningTableStatusType.Empty, 0L), (3, DiningTableStatusType.Taken, timed) },
            tables.Select(t => (t.DiningTableId, t.DiningTableStatus, t.OrderId)));
        Assert.Equal("1", Assert.Single(await PosPadApi.GetOrderTimers(timed)).TimeChargeOfferId);
        Assert.Equal(4, (await PosPadApi.GetTableDetailInfo(orderId, 1)).Order.PeopleNum);

        // A table locked by another tablet answers with the lock's holder until it is forced open.
        var request = new LockTableRequest { WholeBillId = orderId, StatusType = LockOrderStatusType.Order };
        var mine = await PosPadApi.LockTable(request);
        // Logging in as the manager makes a second user. Its lock request gets back the existing
        // lock held by user 1 instead of a new one, until a forced unlock.
        await PosPadApi.Login("9001", "8888");
        var held = await PosPadApi.LockTable(request);
        Assert.Equal((mine.LockId, 1), (held.LockId, held.LockUser));
        await PosPadApi.ForceUnLockTable(orderId);
        Assert.Equal(2, (await PosPadApi.LockTable(request)).LockUser);

        // An unknown table: opening it is refused, and locking its bill gives no lock.
        var ex = await Assert.ThrowsAsync<MessageException>(() => Open(99));
        Assert.Equal("餐台不存在", ex.Message);
        Assert.Null(await PosPadApi.LockTable(new LockTableRequest { WholeBillId = 99 }));
    }

    [Fact]
    public async Task J7_ModifyAddMoveMergeChangeCutAndClearOrders()
    {
        using var server = await LoggedIn();
        var (orderId, fish, _) = await Ordered(1);
        await PosPadApi.ModifyDiningTableHeader(new ModifyTableDTO { orderId = orderId, peopleNum = 6, userId = 1, businessTimeId = 2, diningRemark = "靠窗" });
        var added = await PosPadApi.AddTable(orderId, new() { 2 }, 2, 2);
        // Moves the fish line to the added table's order, so each order now holds one line.
        await PosPadApi.BatchChangeDishDiningTable(new BatchChangeDishDiningTableRequest { originalOrderId = orderId, aimOrderId = added[0], aimOrderDishIds = new() { fish } });
        var bill = await PosPadApi.GetDiningOrdersInfo(new() { orderId, added[0] });
        // The added table's order shares the main order's WholeBillId but has IsMain 0. The people
        // count and remark set on the header stay on the main order only.
        Assert.Equal(new[] { (orderId, 1, 6, "靠窗", 1), (orderId, 0, 2, null, 1) }, bill.Select(o => (o.WholeBillId, o.IsMain, o.PeopleNum, o.DiningRemark, o.OrderDishCount)));

        // An empty merge list together with the added order splits that order back off, which is
        // why it later shows its own id as WholeBillId.
        await PosPadApi.MergeTableOrCancelMergeTable(orderId, new(), added);
        await PosPadApi.ChangeOrderTable(added[0], 3, 0, false);
        // Cutting table 1 puts a second order on the same table, so table 1 appears twice in the
        // list that follows.
        var cut = await PosPadApi.CuttingTable(1, 2, 2);
        var tables = await PosPadApi.FindDiningTableList();
        Assert.Equal(new[] { (1, orderId, orderId), (1, cut, cut), (2, 0L, 0L), (3, added[0], added[0]) }, tables.Select(t => (t.DiningTableId, t.OrderId, t.WholeBillId)));

        await PosPadApi.CancelTable(cut);
        await PosPadApi.ClearUpTable(1, orderId);
        var reservation = await PosPadApi.GetReservationVModel(7);
        Assert.Equal("陈先生", reservation.Order.RealName);
        // Table 1 was cleared just before, so the booking can become an order on it, with the
        // reservation's 6 people.
        var booked = Assert.Single(await PosPadApi.BookToOrder(7, reservation.Tables.Select(t => t.DiningTableId).ToList()));
        Assert.Equal((7, 1, 6), (booked.BookOrderId, booked.DiningTableId, booked.PeopleNum));
        var ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.GetReservationVModel(8));
        Assert.Equal("预订单不存在", ex.Message);
    }

    [Fact]
    public async Task J9_KitchenAndDishLines()
    {
        using var server = await LoggedIn();
        var (orderId, fish, shrimp) = await Ordered(1);
        var calls = new (Func<Task> Call, string Action, object Body)[]
        {
            (() => PosPadApi.ReminderDish(orderId, KitPrintType.QuickDish, new() { fish }, QuickDishType.Urgent), "PadReminderDish", new { printType = 2, orderId, orderDishIds = new[] { fish }, quickDishType = 2 }),
            (() => PosPadApi.AllTakeOrderDishes(orderId), "PadTakeOrderDishes", new { qcType = 2, orderId }),
            (() => PosPadApi.TakeOrderDishes(orderId, new() { fish }, 1), "PadTakeOrderDishes", new { orderId, qcType = 1, orderDishIds = new[] { fish } }),
            (() => PosPadApi.SetOrCanelFreeDish(orderId, fish, 1, 2), "PadSetOrCanelFreeDish", new { orderDishId = fish, orderId, dishNum = 1m, reasonId = 2 }),
            (() => PosPadApi.SetDishDiscount(fish, 80, 3), "PadSetDishDiscount", new { orderDishId = fish, reasonId = 3, discount = 80 }),
            (() => PosPadApi.SetTeaStatus(orderId), "PadSetTeaStatus", new { orderId }),
            (() => PosPadApi.SetServiceFreeStatus(orderId), "PadSetServiceFreeStatus", new { orderId }),
            (() => PosPadApi.SetMinimumChargeStatus(orderId), "PadSetMinimumChargeStatus", new { orderId }),
        };
        // Each call is followed by a check on its own recorded body. A later call to the same
        // action, such as PadTakeOrderDishes, does not hide an earlier mismatch.
        foreach (var (call, action, body) in calls)
        {
            await call();
            AssertSent(server, action, body);
        }

        // Only the weighed shrimp waits for a confirmed weight. Confirming 1.6 removes it from the
        // list.
        Assert.Equal(shrimp, Assert.Single(await PosPadApi.FindNeedWeightDishes(orderId)).OrderDishId);
        await PosPadApi.UpdateConfirmWeight(new() { [shrimp] = 1.6m });
        Assert.Empty(await PosPadApi.FindNeedWeightDishes(orderId));

        // A dish number of zero is refused; a returned dish no longer counts in the order.
        var ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.ReturnDish(orderId, fish, 0, 1, false, new()));
        Assert.Equal("退菜数量不正确", ex.Message);
        var before = await PosPadApi.GetDiningOrderInfo(orderId);
        await PosPadApi.ReturnDish(orderId, fish, 2, 1, true, new());
        var after = await PosPadApi.GetDiningOrderInfo(orderId);
        // Returning both fish drops the order from 2 lines to 1 and its sale amount from 278 to
        // 102. The fish line is kept with a real count of 0.
        Assert.Equal(new[] { (2, 278m), (1, 102m) }, new[] { before, after }.Select(o => (o.OrderDishCount, o.DishSaleAmount)));
        Assert.Equal(new[] { (fish, 0m), (shrimp, 1.6m) }, (await PosPadApi.GetOrderDishViewModels(orderId)).Select(d => (d.OrderDishId, d.RealDishNum)));
    }

    [Fact]
    public void J9_ReturnRowsMergeIntoTheirDish()
    {
        // A return row without requests, into a dish that has one.
        var dish = new OrderDish { OrderDishId = 1, DishNum = 3, DishRequestList = new() { new() { RequestId = 5, RequestName = "加辣", RequestNum = 2 } } };
        // The return row points at dish 1 with a count of -1, so the merge gives 3 + (-1) = 2. The
        // request count stays at 2 because the return row carries no requests.
        dish.MergeReturnOrderDish(new() { dish, new OrderDish { OrderDishId = 2, ReturnOrderDishId = 1, DishNum = -1 } });
        Assert.Equal((2m, 2m), (dish.DishNum, Assert.Single(dish.DishRequestList).RequestNum));
    }

    [Fact]
    public async Task J10_OrderDiscountsAndMemberCards()
    {
        using var server = await LoggedIn();
        var (orderId, _, _) = await Ordered(1);
        // Both discounts are supervisor actions and pass through the manager credentials set in
        // LoggedIn.
        Assert.True((await PosPadApi.ApplyDiscountScheme(orderId, 5, 3)).flag);
        Assert.True((await PosPadApi.ApplyBillDiscount(orderId, true, 90, 3)).flag);
        await PosPadApi.SetManualCutMoney(orderId, 0.5m);
        var order = await PosPadApi.GetDiningOrderInfo(orderId);
        Assert.Equal((5, 90m, 0.5m), (order.DiscountSchemeId, order.Discount, order.ManualCutMoney));
        // Cancelling the discounts resets the scheme to 0 and the discount to 100 but keeps the
        // manual cut of 0.5. Only ClearAllPreferential below removes the cut as well.
        await PosPadApi.CancelAllDiscount(orderId);
        order = await PosPadApi.GetDiningOrderInfo(orderId);
        Assert.Equal((0, 100m, 0.5m), (order.DiscountSchemeId, order.Discount, order.ManualCutMoney));
        await PosPadApi.ClearAllPreferential(orderId);
        Assert.Equal(0m, (await PosPadApi.GetDiningOrderInfo(orderId)).ManualCutMoney);

        var card = new MemberCardViewModel { MemberCardId = 8, CardNumber = "88000008", CouponType = MemberCouponType.VipPrice };
        await PosPadApi.UseOrUnUseMemberCard(order.ConsumptionId, card.MemberCardId, UseMemberCouponType.Auto, card);
        Assert.Equal("88000008", (await PosPadApi.GetMemberCardByOrderId(orderId)).CardNumber);
        Assert.Equal(8, (await PosPadApi.GetConsumptionById(order.ConsumptionId)).MemberCardId);
        await PosPadApi.CancelMemberPreferential(orderId);
        Assert.Null(await PosPadApi.GetMemberCardByOrderId(orderId));
        await PosPadApi.SetConsumptionNoScore(order.ConsumptionId, true);
        // No read-back exists for the no-score flag, so the recorded request body is checked
        // instead.
        AssertSent(server, "PadSetConsumptionNoScore", new { consumptionId = order.ConsumptionId, noScore = true });

        // A temporary card gives settle data for this order with the card attached. Cancelling it
        // gives settle data without a card.
        var (settle, canUse) = await PosPadApi.ApplyTempMemberCard(orderId, card, null);
        Assert.Equal(("88000008", orderId, true), (settle.MemberCard.CardNumber, settle.OrderId, canUse));
        Assert.Null((await PosPadApi.CancelTempMemberPreferential(orderId)).MemberCard);

        var ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.ApplyBillDiscount(99, true, 90, 3));
        Assert.Equal("订单不存在", ex.Message);
    }
}
