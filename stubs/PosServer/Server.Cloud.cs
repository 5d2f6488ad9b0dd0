// Stand-in for the product's cloud back office (see Program.cs), served by the same program: after
// PadLogin the app's MerchantRealHost is this stand-in, so BaseOnlineApi calls come here
// (GET or form POST to /app_posapi/{shopCode}/api/{method}, reply {status, data}). It serves the
// member, credit customer (with its creditors), ticket and group-buy look-ups and searches from
// seed/Members.json, CreditCustomers.json, Tickets.json and Coupons.json, the member card's
// password check, pay verify codes (kept in VerifyCodes in place of a text message, each
// accepted once), cards issued and paid from, kept in memory, the log upload and the version
// check (seed/EMenuVersion.json). The shop's registration check on the POS API's cloud route
// (/{shopCode}/EMenuCloud/PadCheckClient) always refuses: the demo shop is not registered.
// Any other method answers status 1 with empty data.
using DALLALIN.POS.EMenu.Models.ViewModels;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer;

public sealed partial class Server
{
    /// <summary>The logs that UploadLogsForAndroid received (base64 of the zip), by file name.</summary>
    public Dictionary<string, byte[]> UploadedLogs { get; } = new();

    /// <summary>The pay verify codes that SendConsumePayVerifyCode sent, by mobile, until ValidConsumePayCode accepts one.</summary>
    public Dictionary<string, string> VerifyCodes { get; } = new();

    private readonly HashSet<string> consumedCoupons = new();
    private JArray members, creditCustomers, tickets, coupons;
    private JObject lastVersion;

    private void MapCloud()
    {
        var seed = Path.Combine(AppContext.BaseDirectory, "seed");
        JToken Seed(string name) => JToken.Parse(File.ReadAllText(Path.Combine(seed, name + ".json")));
        (members, creditCustomers, tickets, coupons) = ((JArray)Seed("Members"), (JArray)Seed("CreditCustomers"), (JArray)Seed("Tickets"), (JArray)Seed("Coupons"));
        lastVersion = (JObject)Seed("EMenuVersion");
        App.MapMethods("/app_posapi/{shopCode}/api/{method}", new[] { "GET", "POST" }, HandleCloud);
        App.MapPost("/{shopCode}/EMenuCloud/PadCheckClient", async (HttpRequest request) =>
        {
            Console.WriteLine($"[PosServer] PadCheckClient {await new StreamReader(request.Body).ReadToEndAsync()}");
            return Results.Text(JsonConvert.SerializeObject(Reply(0, JsonConvert.SerializeObject("店铺未注册"))), "application/json");
        });
    }

    private async Task<IResult> HandleCloud(string shopCode, string method, HttpRequest request)
    {
        var text = request.Method == "GET" ? request.QueryString.Value : await new StreamReader(request.Body).ReadToEndAsync();
        Console.WriteLine($"[PosServer] {shopCode}/api/{method} {string.Join("; ", request.Headers.Select(h => $"{h.Key}: {h.Value}"))} {text}");
        object reply;
        lock (State)
        {
            reply = shopCode != Shop.ShopCode ? Reply(0, "门店不存在") : AnswerCloud(method, QueryHelpers.ParseQuery(text));
        }
        return Results.Text(reply as string ?? JsonConvert.SerializeObject(reply), "application/json");
    }

    /// <summary>
    /// The reply: an envelope from Reply, or, for the methods that the app reads without one
    /// (the credit customer, card password, card issue and pay, and group-buy calls), the body
    /// itself as a string; "" when not found.
    /// </summary>
    private object AnswerCloud(string method, Dictionary<string, StringValues> form)
    {
        int Int(string key) => int.Parse(form[key]);
        JToken Card(int cardId) => members.FirstOrDefault(m => (int)m["MemberCardId"] == cardId);
        // Whether one of these fields of the item holds the query (or is it, when exact).
        bool Matches(JToken item, bool exact, params string[] fields) => fields.Select(f => (string)item[f] ?? "").Any(v => exact ? v == form["query"] : v.Contains(form["query"]));
        // The creditors (who may sign for a credit customer) of the member or other credit customers that match.
        IEnumerable<MemberCreditorModel> Creditors(Func<JToken, bool> customer) => creditCustomers.Where(c => (int)c["IsMember"] == Int("isMember") && customer(c))
            .SelectMany(c => c["CustomerCreditorList"] ?? new JArray()).Select(c => new MemberCreditorModel { MemberCreditorID = (int)c["CustomerCreditorId"], CreditorName = (string)c["CreditorName"] });
        switch (method)
        {
            case "GetEMenuApiUrlAndCheckShopCode":
                return Reply(1, BaseUrl);
            case "GetMemberInfoByCardId":
                var card = Card(Int("cardId"));
                return card == null ? Reply(0, "会员卡不存在") : Reply(1, card);
            case "GetMemberInfo":
            case "ExactFindMember":
                return Reply(1, members.Where(m => Matches(m, method == "ExactFindMember", "CardNumber", "Mobile", "MemberName")).Take(Int("maxCount")));
            case "GetMemberInfoByMemberId":
                return Reply(1, members.Where(m => (int)m["MemberId"] == Int("memberId")));
            case "GetDishesAndTicketsByMemberId":
                // The seed keeps no dishes for members: only their tickets count.
                var memberId = Int("memberId");
                return Reply(1, members.Any(m => (int)m["MemberId"] == memberId) ? new MemberDishAndTicketModel { TicketCount = tickets.Count(t => (int?)t["MemberId"] == memberId) } : null);
            case "VerifyCardPass":
                return (string)Card(Int("cardId"))?["CardPassword"] == form["password"] ? "true" : "false";
            case "SendConsumePayVerifyCode":
                // The code goes to VerifyCodes in place of a text message; the app reads nothing of the reply.
                VerifyCodes[form["mobile"]] = Random.Shared.Next(100000, 1000000).ToString();
                return "true";
            case "ValidConsumePayCode":
                return Reply(1, VerifyCodes.GetValueOrDefault(form["mobile"]) == form["code"] && VerifyCodes.Remove(form["mobile"]) ? "sucess" : "验证码错误");
            case "QuicklySendCard":
                if (members.Any(m => (string)m["Mobile"] == form["mobile"]))
                {
                    return "";
                }
                var cardId = members.Max(m => (int)m["MemberCardId"]) + 1;
                var issued = JObject.FromObject(new { MemberCardId = cardId, CardNumber = (88000000 + cardId).ToString(), MemberId = members.Max(m => (int)m["MemberId"]) + 1, Mobile = form["mobile"].ToString(), Money = 0m });
                members.Add(issued);
                return issued.ToString();
            case "PayApi":
                // baseParam: {MemberCardId, Amount}; pays from the card's balance (Money) and answers the card.
                var pay = JObject.Parse(form["baseParam"]);
                var payer = Card((int)pay["MemberCardId"]);
                if (payer == null || (decimal)payer["Money"] < (decimal)pay["Amount"])
                {
                    return "";
                }
                payer["Money"] = (decimal)payer["Money"] - (decimal)pay["Amount"];
                return payer.ToString();
            case "GetCreditCustomerById":
                return creditCustomers.FirstOrDefault(c => (int)c["Id"] == Int("creditCustomerId") && (int)c["IsMember"] == Int("isMember"))?.ToString() ?? "";
            case "FindCreditCustomers":
                // pageIndex counts from 1.
                var page = creditCustomers.Where(c => Matches(c, false, "Serial", "Name", "Phone"));
                return JsonConvert.SerializeObject(page.Skip((Int("pageIndex") - 1) * Int("pageSize")).Take(Int("pageSize")));
            case "GetCreditorInfo":
                var creditor = Creditors(_ => true).FirstOrDefault(c => c.MemberCreditorID == Int("creditorId"));
                return creditor == null ? "" : JsonConvert.SerializeObject(creditor);
            case "GetCreditorInfoList":
                return JsonConvert.SerializeObject(Creditors(c => (int)c["Id"] == Int("memberId")));
            case "GetTickPaymentModel":
                var ids = JsonConvert.DeserializeObject<List<int>>(form["ticketIds"]);
                return Reply(1, tickets.Where(t => ids.Contains((int)t["TicketId"])));
            case "GetVerifyTicketsByMemberId":
                return Reply(1, tickets.Where(t => (int?)t["MemberId"] == Int("memberId")));
            case "GetTickPaymentModelByConsumeNo":
                return Reply(1, tickets.FirstOrDefault(t => (string)t["TicketConsumeNo"] == form["consumeNo"]));
            case "CouponPrepare":
                return coupons.FirstOrDefault(c => (string)c["couponCode"] == form["code"] && !consumedCoupons.Contains(form["code"]))?.ToString() ?? "";
            case "CouponConsume":
                var coupon = coupons.FirstOrDefault(c => (string)c["couponCode"] == form["code"] && (string)c["verify_token"] == form["verifyToken"]);
                if (coupon == null || !consumedCoupons.Add(form["code"]))
                {
                    return "";
                }
                var consumed = new { couponCodes = new[] { form["code"].ToString() }, dealTitle = coupon["dealTitle"], dealid = coupon["rms_group_id"].ToString(), message = "验券成功", result = 1 };
                return JsonConvert.SerializeObject(new { CouponConsumeResult = consumed, Tickets = new[] { coupon["Ticket"] } });
            case "UploadLogsForAndroid":
                UploadedLogs[form["fileName"]] = Convert.FromBase64String(form["logData"]);
                return Reply(1, true);
            case "GetLastEMenuVersion":
                return Reply(1, long.Parse(form["currentVersion"]) < (int)lastVersion["sys_version_id"] ? lastVersion : null);
            default:
                return Reply(1);
        }
    }
}
