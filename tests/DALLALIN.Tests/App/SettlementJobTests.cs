/*
 * Drives the pad app's settlement, payment and print calls through PosPadApi against the PosServer
 * Server that Shop.Start brings up, and reads or changes the server's State directly to set up
 * orders and check outcomes. Each async test logs in as staff 1001 before calling the API, and
 * OpenOrder seeds an order, its table lock and its dish lines into State so that GetSettleData has
 * a bill to build. The synchronous tests work on payment item classes alone: the
 * BasePaymentItem.Create mapping, Validate, the sale income that CreatePaymentInfo records, and
 * MessagePack round trips with the options PosPadApi keeps privately. The print test compares the
 * request bodies the server records with the printer settings written into
 * ConfigDataCache.LocalConfig.
 */
using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Business.Services;
using DALLALIN.POS.EMenu.Business.Tasks;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.Interfaces;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.PadApiResponses;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;
using MessagePack;
using Newtonsoft.Json;
using System.Reflection;
using PosServer;

namespace DALLALIN.Tests.App;

// J12 settlement and payments; J13 print requests.
public class SettlementJobTests
{
    /// <summary>An open order on table A01 with dishes of these amounts, put straight into the stand-in's state (the ordering actions are not on main yet).</summary>
    private static long OpenOrder(Server server, params decimal[] dishAmounts)
    {
        // The same NewId generator supplies the order id and, below, each dish line id, and
        // ConsumptionId is given the order id's value.
        var orderId = server.State.NewId();
        // IsMain 1 with status Take makes this the open main order of table 1; the first test
        // reads the table's serial back as A01 and expects the status to turn Over after
        // SubmitSettle.
        server.State.Orders[orderId] = new DiningOrderInfo { OrderId = orderId, ConsumptionId = orderId, DiningTableId = 1, IsMain = 1, OrderStatus = (int)DiningOrderStatus.Take };
        // The lock is keyed by the order id as its whole-bill id, and the first test checks that a
        // successful SubmitSettle removes this entry.
        server.State.TableLocks[orderId] = new DiningTableOperateLockInfo { WholeBillId = orderId, LockId = "1" };
        // Dish ids count up from 1 by position and each line is one portion of unit 1, so the
        // payable total is the sum of the amounts: 38 and 20 give 58.
        server.State.Dishes[orderId] = dishAmounts.Select((amount, i) => new OrderDishViewModel { OrderDishId = server.State.NewId(), DiningOrderId = orderId, DishId = i + 1, DishPortionsId = 1, DishNum = 1, DishSaleAmount = amount }).ToList();
        return orderId;
    }

    /// <summary>
    /// Takes the first payment item whose pattern type matches, and First throws if the bill offers
    /// no pattern of that type.
    /// </summary>
    private static int PatternId(SettleDataVModel bill, PaymentPatternType type) =>
        bill.PaymentItems.First(p => p.PaymentPattern.PaymentPatternType == (int)type).PaymentPattern.PaymentPatternId;

    /// <summary>
    /// Cash 30 plus card 20 leaves 8 of 58 owed, so submitting is refused; clearing the card
    /// payment brings the debt back to 28, and a 28 card payment then covers the bill exactly.
    /// </summary>
    [Fact]
    public async Task J12_CashAndCardPayTheBillAndSubmitClosesIt()
    {
        using var server = await Shop.Start();
        await PosPadApi.Login("1001", "1234");
        var orderId = OpenOrder(server, 38m, 20m);

        var bill = await PosPadApi.GetSettleData(orderId);
        // The bill totals the seeded dish amounts, and nothing is paid yet, so payable and owed
        // are both 58.
        Assert.Equal((58m, 58m, "A01"), (bill.TotalPayableAmount, bill.TotalObligationAmount, bill.MainOrder.Table.TableSerial));
        await PosPadApi.SettlePayment(new SettlePaymentRequest { OrderId = orderId, PaymentPatternId = PatternId(bill, PaymentPatternType.Cash), Amount = 30m });
        var card = await PosPadApi.SettlePayment(new SettlePaymentRequest { OrderId = orderId, PaymentPatternId = PatternId(bill, PaymentPatternType.BankCard), Amount = 20m });
        bill = await PosPadApi.GetSettleData(orderId);
        // Used payments come back as their concrete payment classes, in the order they were made.
        Assert.Equal(new[] { typeof(CashPaymentItem), typeof(BankCardPaymentItem) }, bill.UsedPaymentItems.Select(p => p.GetType()));
        Assert.Equal((50m, 8m), (bill.ReceivedAmount, bill.TotalObligationAmount));
        // The amount lines read payable, paid and still owed with two decimals: 58 − 50 = 8.
        Assert.Equal(new[] { "应收 58.00", "已付 50.00", "待付 8.00" }, bill.AmountDesc.Select(a => $"{a.AmountName} {a.Amount}"));
        bill.UsedPaymentItems.ForEach(p => p.Validate());
        // A bill with money still owed is refused at submit, and the message carries the remaining
        // 8.00.
        var ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.SubmitSettle(orderId));
        Assert.Equal("还需支付8.00元", ex.Message);

        // The payment id is taken from the card payment's own response, not from the bill read
        // afterwards.
        var paymentId = card.UsedPaymentItems.Single(p => p is BankCardPaymentItem).PaymentId;
        // Clearing the 20 card payment raises the debt from 8 to 28.
        Assert.Equal(28m, (await PosPadApi.ClearSettlePaymentItem(orderId, paymentId, 20m)).TotalObligationAmount);
        await PosPadApi.SettlePayment(new SettlePaymentRequest { OrderId = orderId, PaymentPatternId = PatternId(bill, PaymentPatternType.BankCard), Amount = 28m });
        Assert.True(await PosPadApi.SubmitSettle(orderId));
        // After submit the order record on the server is Over and its table lock is gone, and the
        // settle data can no longer be read.
        Assert.Equal((int)DiningOrderStatus.Over, server.State.Orders[orderId].OrderStatus);
        Assert.False(server.State.TableLocks.ContainsKey(orderId));
        ex = await Assert.ThrowsAsync<MessageException>(() => PosPadApi.GetSettleData(orderId));
        Assert.Equal("订单不存在或已结账", ex.Message);
    }

    /// <summary>
    /// A group-buy ticket worth 20 pays through the bank-card pattern and leaves 38 owed; refunding
    /// 10 of it raises the debt to 48, and ReUseTicketPay then leaves no used payments.
    /// </summary>
    [Fact]
    public async Task J12_RefundTicketAndOnlinePayments()
    {
        using var server = await Shop.Start();
        await PosPadApi.Login("1001", "1234");
        var orderId = OpenOrder(server, 58m);
        var bill = await PosPadApi.GetSettleData(orderId);
        var ticket = JsonConvert.SerializeObject(new TickPaymentModel { TicketId = 77, Amt = 20m });
        bill = await PosPadApi.GrouponPaymentTicketPay(orderId, PatternId(bill, PaymentPatternType.BankCard), ticket, "G-77");
        var paid = bill.UsedPaymentItems.Single();
        Assert.Equal((77, 20m, 38m), (paid.TicketId, paid.Amount, bill.TotalObligationAmount));
        Assert.Equal(48m, (await PosPadApi.MemberPayRefund(orderId, paid.PaymentId, 10m)).TotalObligationAmount);
        Assert.Empty((await PosPadApi.ReUseTicketPay(orderId, paid.PaymentId)).UsedPaymentItems);
        // The prepay QR text is built from the order id and the full 58 to two decimals.
        Assert.Equal($"prepay:{orderId}:58.00", await PosPadApi.GetPrepayBillQr(orderId));

        // The online pay reports Paying until the test sets Paid on the server's record; after
        // that the result carries 58 with PaySuccess and CheckHasOnlinePay returns 0 for the
        // order.
        var payId = await PosPadApi.BeginOnlinePay(orderId, 58m, "281234567890");
        Assert.Equal(payId, await PosPadApi.CheckHasOnlinePay(orderId));
        Assert.Equal(PayStatus.Paying, (await PosPadApi.CheckOnlinePayResult(payId)).PayStatus);
        server.State.OnlinePays[payId].Paid = true;
        var result = await PosPadApi.CheckOnlinePayResult(payId);
        Assert.Equal((58m, PayStatus.PaySuccess), (result.Amount, result.PayStatus));
        Assert.Equal(0, await PosPadApi.CheckHasOnlinePay(orderId));
    }

    /// <summary>Each payment class with the pattern type and third-party code that BasePaymentItem.Create maps to it.</summary>
    private static readonly (PaymentPatternType Type, int Third, Type Class)[] PaymentClasses =
    {
        (PaymentPatternType.Cash, 0, typeof(CashPaymentItem)), (PaymentPatternType.MemberCard, 0, typeof(MemberCardPaymentItem)),
        (PaymentPatternType.BankCard, 0, typeof(BankCardPaymentItem)), (PaymentPatternType.BankCard, 6, typeof(OnlineBankPaymentItem)),
        (PaymentPatternType.Credit, 0, typeof(CreditPaymentItem)), (PaymentPatternType.Free, 0, typeof(FreePaymentItem)),
        (PaymentPatternType.Voucher, 0, typeof(VoucherPaymentItem)), (PaymentPatternType.Subscription, 0, typeof(SubscriptionPaymentItem)),
        (PaymentPatternType.ThirdParyDocking, 1, typeof(AliPayPaymentItem)), (PaymentPatternType.ThirdParyDocking, 2, typeof(WxPayPaymentItem)),
        (PaymentPatternType.ThirdParyDocking, 3, typeof(GrouponPaymentItem)), (PaymentPatternType.ThirdParyDocking, 8, typeof(MTTakeoutPaymentItem)),
        (PaymentPatternType.ThirdParyDocking, 9, typeof(ElmTakeoutPaymentItem)), (PaymentPatternType.ThirdParyDocking, 11, typeof(WeMallTakeoutPaymentItem)),
        (PaymentPatternType.ThirdParyDocking, 12, typeof(UnionPayPaymentItem)), (PaymentPatternType.ThirdParyDocking, 16, typeof(DyTakeoutPaymentItem)),
        (PaymentPatternType.ThirdParyDocking, 100, typeof(ThirdCustomPaymentItem)),
    };

    /// <summary>
    /// For every class, Create must return exactly that type, and Validate must refuse the pattern
    /// of each other class with "付款错误！", so no two classes accept the same type and third-party
    /// code.
    /// </summary>
    [Fact]
    public void J12_EachPaymentClassIsFoundValidatesItsPatternAndRoundTrips()
    {
        var items = new List<IPaymentItem>();
        foreach (var (type, third, cls) in PaymentClasses)
        {
            var item = BasePaymentItem.Create(type, third);
            Assert.IsType(cls, item);
            foreach (var other in PaymentClasses.Where(o => o.Class != cls))
            {
                item.PatternInfo = new PaymentPatternInfo { PaymentPatternType = (int)other.Type, ThirdPaymentType = other.Third };
                // Record.Exception gives null when Validate passes, the pattern match then fails,
                // and the message names which class took which pattern.
                Assert.True(Record.Exception(item.Validate) is MessageException { Message: "付款错误！" }, $"{cls.Name} took {other.Class.Name}'s pattern");
            }
            item.PatternInfo = new PaymentPatternInfo { PaymentPatternType = (int)type, ThirdPaymentType = third };
            // Amounts are the item's position plus one, so each item in the round trip carries a
            // distinct amount.
            item.FaceAmount = item.Amount = items.Count + 1;
            item.Validate();
            items.Add(item);
        }

        // The private static settleSerializerOptions is read by reflection so the round trip uses
        // PosPadApi's own settings; if the field is renamed GetField returns null and GetValue
        // throws.
        var options = (MessagePackSerializerOptions)typeof(PosPadApi).GetField("settleSerializerOptions", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // The list is serialized as IPaymentItem, so each concrete class must be restored from the
        // data, checked by type, amount and third-party code.
        var read = MessagePackSerializer.Deserialize<List<IPaymentItem>>(MessagePackSerializer.Serialize(items, options), options);
        Assert.Equal(PaymentClasses.Select(c => c.Class), read.Select(i => i.GetType()));
        Assert.Equal(items.Select(i => (i.Amount, i.PatternInfo.ThirdPaymentType)), read.Select(i => (i.Amount, i.PatternInfo.ThirdPaymentType)));
        // A null item keeps its place in the list.
        read = MessagePackSerializer.Deserialize<List<IPaymentItem>>(MessagePackSerializer.Serialize(new List<IPaymentItem> { null, items[0] }, options), options);
        Assert.Equal(new[] { null, typeof(CashPaymentItem) }, read.Select(i => i?.GetType()));
    }

    [Fact]
    public void J12_ValidateRefusesPayingMoreThanWasHandedOver()
    {
        // IsChange 1 lets the cash item give change: 100 handed over for 86.5 leaves 13.50 on the
        // item, while the record keeps 100 paid, 86.5 as payment and 0 change; a face of 50 below
        // 86.5 is then refused.
        var cash = new CashPaymentItem { PatternInfo = new PaymentPatternInfo { PaymentPatternType = (int)PaymentPatternType.Cash, IsChange = 1 }, FaceAmount = 100m, Amount = 86.5m };
        cash.Validate();
        var record = cash.CreatePaymentInfo();
        Assert.Equal((13.50m, 100m, 86.5m, 0m), (cash.ChangeAmount, record.ActuallyPayMoney, record.PaymentMoney, record.ChangeMoney));
        cash.FaceAmount = 50m;
        Assert.Equal("支付面额不能小于实际支付金额。", Assert.Throws<MessageException>(cash.Validate).Message);
    }

    [Fact]
    public void J12_BillAmountLinesReadTheSameEachTime()
    {
        // A discount of 5 on sales of 50 shows a discount line in both views, with a trailing
        // colon only in the settle labels, and a second read of the settle labels must match the
        // first.
        var show = new ConsumptionAmountShow(new ConsumptionInfo { DiscountAmount = 5m, DishSaleAmount = 50m });
        var settle = show.SettleAmountItems.Select(o => o.LabelName).ToList();
        Assert.Contains("(-)折扣金额:", settle);
        Assert.Contains("(-)折扣金额", show.FindOrderAmountItems.Select(o => o.LabelName));
        Assert.Equal(settle, show.SettleAmountItems.Select(o => o.LabelName));
    }

    /// <summary>
    /// Each item gets face 100, amount 100, sale income 70 and principal 80, and only
    /// PaymentProperty varies by row: property 2 records 0 throughout, property 3 gives cash and
    /// voucher 70 but member card 100, and property 4 gives member card its principal 80 and the
    /// voucher the ticket's SoldAmt 45.
    /// </summary>
    [Theory]
    [InlineData(1, 100, 100, 100, 100)]
    [InlineData(2, 0, 0, 0, 0)]
    [InlineData(3, 70, 100, 70, 0)]
    [InlineData(4, 100, 80, 45, 135)]
    public void J12_SaleIncomeFollowsThePaymentProperty(int property, decimal cash, decimal member, decimal voucher, decimal timesTicket)
    {
        T Paid<T>(T item) where T : BasePaymentItem
        {
            item.PatternInfo = new PaymentPatternInfo { PaymentProperty = property };
            (item.FaceAmount, item.Amount, item.SaleIncome, item.PrincipalAmount) = (100m, 100m, 70m, 80m);
            return item;
        }
        Assert.Equal(cash, Paid(new CashPaymentItem()).CreatePaymentInfo().SaleIncome);
        Assert.Equal(member, Paid(new MemberCardPaymentItem()).CreatePaymentInfo().SaleIncome);
        var ticket = new TickPaymentModel { SoldAmt = 45m };
        Assert.Equal(voucher, Paid(new VoucherPaymentItem { Ticket = ticket }).CreatePaymentInfo().SaleIncome);
        // A group-buy payment whose ticket did not load has no principal.
        Assert.Equal(0m, Paid(new GrouponPaymentItem { TicketId = 21 }).CreatePaymentInfo().PrincipalAmount);
        // Each row registers its own pattern 900 + property so CalcTimesTicketSaleIncome finds
        // that payment property in the cache; the property 4 row expects 135, which is SoldAmt 45
        // times the count 3.
        ConfigDataCache.PaymentTypes.Add(new PaymentPatternInfoView { PaymentPatternId = 900 + property, PaymentProperty = property });
        Assert.Equal(timesTicket, VoucherPaymentItem.CalcTimesTicketSaleIncome(900 + property, ticket, 3, 100m));
    }

    [Fact]
    public async Task J12_TicketsPayForTheirDishesAndOrderTheMissingOnes()
    {
        using var server = await Shop.Start();
        await PosPadApi.Login("1001", "1234");
        // Refreshes the config cache before the ticket calls below read from it.
        await new RefreshConfigCacheDataJob().RefreshCache();
        var bill = await PosPadApi.GetSettleData(OpenOrder(server, 30m, 20m));
        VoucherPaymentItem Ticket(int pattern, decimal amt, int dishId) => new()
        {
            TicketPattern = pattern, Amount = amt,
            Ticket = new TickPaymentModel { Pattern = pattern, Amt = amt, ExchangeDishes = new() { new TicketExchangeDishModel { DishId = dishId, UnitId = 1, DishNum = 2 } } },
        };
        // Two pattern 3 tickets of 25 and 10 and a pattern 1 ticket of 50: against 100 the call
        // returns 35, the pattern 3 sum, with amounts unchanged; against 30 it trims the second
        // ticket to 5 so that 25 + 5 = 30, and the pattern 1 ticket stays 50.
        var tickets = new List<IPaymentItem> { Ticket(3, 25m, 1), Ticket(3, 10m, 2), Ticket(1, 50m, 1) };
        Assert.Equal(35m, await bill.CalculateTickExchageDishMoneyPayment(tickets, 100m));
        Assert.Equal(new[] { 25m, 10m, 50m }, tickets.Select(t => t.Amount));
        Assert.Equal(30m, await bill.CalculateTickExchageDishMoneyPayment(tickets, 30m));
        Assert.Equal(new[] { 25m, 5m, 50m }, tickets.Select(t => t.Amount));

        // The complimentary-dish ticket orders nothing while GroupTicketAutoOrderDish is unset;
        // once the Sys entry reads 1, only the dish 3 line in unit 3 with quantity 2 comes back,
        // the order already holding dishes 1 and 2.
        var dishTicket = new TickPaymentModel { Pattern = (int)TicketTypesEnums.ComplimentaryDish, ExchangeDishes = new() { new() { DishId = 1, UnitId = 1, DishNum = 1 }, new() { DishId = 3, UnitId = 3, DishNum = 2 } } };
        Assert.Null(bill.AutoOrderTicketDishes(dishTicket));
        ConfigDataCache.ConfigDatas.Add(new DictionaryDataInfoView { DataKey = "GroupTicketAutoOrderDish", DataType = (int)DictionaryDataTypeEnums.Sys, DataValue = "1" });
        var ordered = Assert.Single(bill.AutoOrderTicketDishes(dishTicket));
        Assert.Equal((3, 3, 2m), (ordered.DishId, ordered.DishPortionsId, ordered.DishNum));
    }

    /// <summary>
    /// Pre-bill and prepay prints use PreBillId 13 on the cash-bill printer, the table bill uses
    /// TableBillId 11 on its own printer, and bill bodies carry PrintFooterLines 3 as printFooter;
    /// once the three printer addresses are unreachable, each call must throw.
    /// </summary>
    [Fact]
    public async Task J13_PrintRequestsCarryThePrinterSettingsAndFailuresReachTheCaller()
    {
        using var server = await Shop.Start();
        await PosPadApi.Login("1001", "1234");
        var config = ConfigDataCache.LocalConfig;
        (config.TableBillId, config.TableBillPrinterIp, config.TableBillPrinterPort) = (11, "127.0.0.21", "9100");
        (config.CashBillId, config.PreBillId, config.CashBillPrinterIp, config.CashBillPrinterPort) = (12, 13, "127.0.0.22", "9101");
        (config.PrintHeaderLines, config.PrintFooterLines) = (2, 3);
        var prints = new Func<Task>[]
        {
            () => PosPadApi.PreBilledOrder(501, MergeTablePrtType.PrtEveryTable),
            () => PosPadApi.PrintPrepayBill(502, MergeTablePrtType.PrtSingleTable),
            () => PosPadApi.PrintTableBill(503),
            () => PosPadApi.NetPrinterTest("127.0.0.23", "9102"),
        };
        foreach (var print in prints)
        {
            await print();
        }
        // Only actions containing Print, plus PadPreBilledOrder, are compared, which keeps login
        // and other requests out; PrtEveryTable is sent as mergeType 3 and PrtSingleTable as 2,
        // and CashBillId 12 is in no body.
        Assert.Equal(new[]
        {
            """PadPreBilledOrder {"consumptionId":501,"mergeType":3,"billId":13,"printerIp":"127.0.0.22","printerPort":"9101","pageType":2,"printFooter":3}""",
            """PadPrintPrepayBill {"consumptionId":502,"mergeType":2,"billId":13,"printerIp":"127.0.0.22","printerPort":"9101","pageType":2,"printFooter":3}""",
            """PadPrintTableBill {"orderId":503,"billId":11,"printerIp":"127.0.0.21","printerPort":"9100","pageType":2,"printFooter":3}""",
            """PadNetPrinterTest {"ip":"127.0.0.23","port":"9102"}""",
        }, server.State.Requests.Where(r => r.Action.Contains("Print") || r.Action == "PadPreBilledOrder").Select(r => $"{r.Action} {r.Body.ToString(Formatting.None)}"));

        server.State.UnreachablePrinters.UnionWith(new[] { "127.0.0.21", "127.0.0.22", "127.0.0.23" });
        foreach (var print in prints)
        {
            Assert.StartsWith("打印机[127.0.0.2", (await Assert.ThrowsAsync<MessageException>(print)).Message);
        }
    }
}
