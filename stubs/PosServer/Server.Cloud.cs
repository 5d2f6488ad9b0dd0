// Stand-in for the product's cloud back office (see Program.cs), served by the same program: after
// PadLogin the app's MerchantRealHost is this stand-in, so BaseOnlineApi calls come here
// (GET or form POST to /app_posapi/{shopCode}/api/{method}, reply {status, data}). It serves the
// member, credit customer, ticket and group-buy look-ups from seed/Members.json,
// CreditCustomers.json, Tickets.json and Coupons.json, the log upload and the version check
// (seed/EMenuVersion.json). The shop's registration check on the POS API's cloud route
// (/{shopCode}/EMenuCloud/PadCheckClient) always refuses: the demo shop is not registered.
// Any other method answers status 1 with empty data.
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer;

public sealed partial class Server
{
    /// <summary>The logs that UploadLogsForAndroid received (base64 of the zip), by file name.</summary>
    public Dictionary<string, byte[]> UploadedLogs { get; } = new();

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
    /// (the credit customer and group-buy calls), the body itself as a string; "" when not found.
    /// </summary>
    private object AnswerCloud(string method, Dictionary<string, StringValues> form)
    {
        int Int(string key) => int.Parse(form[key]);
        switch (method)
        {
            case "GetEMenuApiUrlAndCheckShopCode":
                return Reply(1, BaseUrl);
            case "GetMemberInfoByCardId":
                var card = members.FirstOrDefault(m => (int)m["MemberCardId"] == Int("cardId"));
                return card == null ? Reply(0, "会员卡不存在") : Reply(1, card);
            case "GetCreditCustomerById":
                return creditCustomers.FirstOrDefault(c => (int)c["Id"] == Int("creditCustomerId") && (int)c["IsMember"] == Int("isMember"))?.ToString() ?? "";
            case "GetTickPaymentModel":
                var ids = JsonConvert.DeserializeObject<List<int>>(form["ticketIds"]);
                return Reply(1, tickets.Where(t => ids.Contains((int)t["TicketId"])));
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
