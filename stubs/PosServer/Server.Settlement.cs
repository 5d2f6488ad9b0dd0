// Stand-in for the POS server's settlement and print actions (see Program.cs): the bill of an
// order (what its dishes come to, the payments posted to it, what is left), paying, taking
// payments back and closing the bill, which frees the table. Online payments stay unpaid unless a
// test marks one paid (no money moves here). Print requests are recorded, never printed; a
// printer in State.UnreachablePrinters fails as one that cannot be reached.
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Business.Services;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.Interfaces;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.PadApiResponses;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer;

public sealed partial class Server
{
    /// <summary>Settle data as the app reads it: payment items as [class name, body], the rest contractless.</summary>
    private static readonly MessagePackSerializerOptions SettleOptions = MessagePackSerializerOptions.Standard.WithResolver(CompositeResolver.Create(
        new IMessagePackFormatter[] { new PaymentItemMessagePackFormatter() }, new IFormatterResolver[] { ContractlessStandardResolver.Instance }));

    private static readonly HashSet<string> PrintActions = new() { "PadPreBilledOrder", "PadPrintPrepayBill", "PadPrintTableBill", "PadNetPrinterTest" };

    /// <summary>Actions on the bill of an order that is open (orderId in the body).</summary>
    private static readonly HashSet<string> OrderActions = new()
    {
        "PadGetSettleData", "PadSettlePayment", "PadClearSettlePaymentItem", "PadMemberPayRefund", "PadReUseTicketPay", "PadGrouponPaymentTicketPay",
        "PadSubmitSettle", "PadCheckHasOnlinePay", "PadBeginOnlinePay", "PadGetPrepayBillQr",
    };

    private readonly List<PaymentPatternInfo> paymentTypes = Seed<PaymentPatternInfo>("PaymentTypes");
    private readonly List<DiningTableViewModel> tables = Seed<DiningTableViewModel>("Tables");

    /// <summary>The reply to a settlement or print action, or null for any other action.</summary>
    private object AnswerSettlement(string action, IHeaderDictionary headers, string body)
    {
        var args = body.StartsWith('{') ? JObject.Parse(body) : new JObject();
        if (PrintActions.Contains(action))
        {
            State.Requests.Add((action, args));
            var printer = (string)(args["printerIp"] ?? args["ip"]);
            return State.UnreachablePrinters.Contains(printer) ? Reply(0, $"打印机[{printer}]连接失败") : Reply(1);
        }
        if (action == "PadCheckOnlinePayResult")
        {
            return State.OnlinePays.TryGetValue(args.Value<long>("onlinePayId"), out var pay)
                ? Reply(1, new CheckOnlinePayResultResponse { Amount = pay.Amount, PayStatus = pay.Paid ? PayStatus.PaySuccess : PayStatus.Paying, Message = pay.Paid ? "支付成功" : "等待顾客付款" })
                : Reply(0, "支付记录不存在");
        }
        if (!OrderActions.Contains(action))
        {
            return null;
        }
        var orderId = (long?)args.GetValue("orderId", StringComparison.OrdinalIgnoreCase) ?? 0;
        var order = State.Orders.GetValueOrDefault(orderId);
        if (order == null || order.OrderStatus == (int)DiningOrderStatus.Over)
        {
            return Reply(0, "订单不存在或已结账");
        }
        var payments = State.Payments.TryGetValue(orderId, out var list) ? list : State.Payments[orderId] = new();
        var left = Math.Max(Due(orderId) - payments.Sum(p => p.PaymentMoney), 0);
        switch (action)
        {
            case "PadSettlePayment":
            case "PadGrouponPaymentTicketPay":
                var ticket = JsonConvert.DeserializeObject<TickPaymentModel>((string)args["ticketData"] ?? "{}");
                var request = action == "PadSettlePayment" ? args.ToObject<SettlePaymentRequest>()
                    : new SettlePaymentRequest { PaymentPatternId = (int)args["paymentPatternId"], Amount = ticket.Amt, TicketId = ticket.TicketId, Remark = (string)args["grouponCode"] };
                if (paymentTypes.All(t => t.PaymentPatternId != request.PaymentPatternId))
                {
                    return Reply(0, "付款方式不存在");
                }
                payments.Add(new ConsumptionPaymentInfo
                {
                    PaymentId = State.NewId(), ConsumptionId = order.ConsumptionId, PaymentTypeId = request.PaymentPatternId, PaymentMoney = request.Amount,
                    ActuallyPayMoney = request.Amount, SaleIncome = request.SaleIncomeAmount, MemberId = request.MemberId, MemberCardId = request.MemberCardId,
                    TicketId = request.TicketId, Remark = request.Remark, CreatedBy = int.Parse(headers["operator"]), CreatedOn = DateTime.Now, StatusCode = 1,
                });
                break;
            case "PadClearSettlePaymentItem":
            case "PadReUseTicketPay":
                payments.RemoveAll(p => p.PaymentId == args.Value<long>("paymentId"));
                break;
            case "PadMemberPayRefund":
                var refunded = payments.Find(p => p.PaymentId == args.Value<long>("paymentId"));
                if (refunded == null || refunded.PaymentMoney < args.Value<decimal>("refundAmount"))
                {
                    return Reply(0, "退款金额不能大于付款金额");
                }
                refunded.ActuallyPayMoney = refunded.PaymentMoney -= args.Value<decimal>("refundAmount");
                break;
            case "PadSubmitSettle":
                if (left > 0)
                {
                    return Reply(0, $"还需支付{left:0.00}元");
                }
                order.OrderStatus = (int)DiningOrderStatus.Over;
                State.TableLocks.Remove(orderId);
                return Reply(1);
            case "PadCheckHasOnlinePay":
                return Reply(1, State.OnlinePays.LastOrDefault(p => p.Value.OrderId == orderId && !p.Value.Paid).Key);
            case "PadBeginOnlinePay":
                var id = State.NewId();
                State.OnlinePays[id] = new OnlinePay(orderId, args.Value<decimal>("amount"));
                return Reply(1, id);
            case "PadGetPrepayBillQr":
                return Reply(1, $"prepay:{orderId}:{left:0.00}");
        }
        return Reply(1, SettleData(order, payments));
    }

    /// <summary>What an order's dishes come to.</summary>
    private decimal Due(long orderId) => State.Dishes.GetValueOrDefault(orderId)?.Sum(d => d.DishSaleAmount) ?? 0;

    /// <summary>The bill: base64 of Zstd of MessagePack SettleDataVModel, every payment pattern with the payments made in it.</summary>
    private string SettleData(DiningOrderInfo order, List<ConsumptionPaymentInfo> payments, MemberCardViewModel card = null)
    {
        decimal due = Due(order.OrderId), paid = payments.Sum(p => p.PaymentMoney), left = Math.Max(due - paid, 0);
        var data = new SettleDataVModel
        {
            EnterOrderId = order.OrderId,
            MemberCard = card,
            Orders = new() { new SettleDataOrderVModel { Order = order, Table = tables.Find(t => t.DiningTableId == order.DiningTableId), Dishes = State.Dishes.GetValueOrDefault(order.OrderId) ?? new() } },
            PaymentItems = paymentTypes.Select(t => new SettlePayment { PaymentPattern = t, Payments = payments.Where(p => p.PaymentTypeId == t.PaymentPatternId).Select(p => PaymentItem(t, p)).ToList() }).ToList(),
            TotalPayableAmount = due,
            ReceivedAmount = paid,
            TotalObligationAmount = left,
            ChangeAmount = Math.Max(paid - due, 0),
            AmountDesc = new() { new() { AmountName = "应收", Amount = $"{due:0.00}" }, new() { AmountName = "已付", Amount = $"{paid:0.00}" }, new() { AmountName = "待付", Amount = $"{left:0.00}" } },
        };
        return Convert.ToBase64String(CompressUtil.CompressByZstd(MessagePackSerializer.Serialize(data, SettleOptions)));
    }

    /// <summary>A payment made, as the payment class of its pattern.</summary>
    private static IPaymentItem PaymentItem(PaymentPatternInfo pattern, ConsumptionPaymentInfo paid)
    {
        var item = BasePaymentItem.Create((PaymentPatternType)pattern.PaymentPatternType, pattern.ThirdPaymentType);
        item.Name = pattern.PaymentPatternName;
        item.PatternInfo = pattern;
        item.PaymentId = paid.PaymentId;
        item.ConsumptionId = paid.ConsumptionId;
        item.FaceAmount = paid.ActuallyPayMoney;
        item.Amount = paid.PaymentMoney;
        item.SaleIncome = paid.SaleIncome;
        item.TicketId = paid.TicketId;
        item.Remark = paid.Remark;
        item.CreatedBy = paid.CreatedBy;
        item.CreatedOn = paid.CreatedOn;
        return item;
    }
}
