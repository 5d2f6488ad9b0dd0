// Stand-in for the POS server's web API (see Program.cs): the route, the checks every call goes
// through, and the actions that the app's start-up jobs need. Any other action answers status 1
// with empty data; to serve one, add a case to Answer that reads and changes State.
using System.Net;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer;

public sealed partial class Server : IDisposable
{
    /// <summary>Actions that need no session (the client calls them before or to log in).</summary>
    private static readonly HashSet<string> OpenActions = new() { "CheckIsOk", "PadLogin", "CheckAndRegisterTerminal" };

    /// <summary>Actions that a supervisor must authorize: returning a dish, a free dish, bill and dish discounts.</summary>
    private static readonly HashSet<string> SupervisorActions = new() { "PadReturnDish", "PadSetOrCanelFreeDish", "PadDoApplyBillDiscount", "PadDoApplyDiscountScheme", "PadSetDishDiscount" };

    public WebApplication App { get; private init; }
    public DemoShop Shop { get; private init; }
    public ShopState State { get; } = new();
    public string BaseUrl { get; private init; }
    private DiscoveryResponder discovery;

    /// <summary>
    /// Starts the stand-in on 127.0.0.1:port for the shop in the given database, and its answer
    /// to the database discovery broadcast. Dispose stops both.
    /// </summary>
    public static Server Start(int port, string database = Program.DefaultDatabase)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
        var server = new Server { App = builder.Build(), Shop = DemoShop.Load(database), BaseUrl = $"http://127.0.0.1:{port}" };
        server.App.MapPost("/PadApi/{action}", server.Handle);
        server.MapCloud();
        server.App.Start();
        server.discovery = DiscoveryResponder.Start(database);
        return server;
    }

    private async Task<IResult> Handle(string action, HttpRequest request)
    {
        var body = await new StreamReader(request.Body).ReadToEndAsync();
        Console.WriteLine($"[PosServer] {action} {string.Join("; ", request.Headers.Select(h => $"{h.Key}: {h.Value}"))} {body}");
        object reply;
        lock (State)
        {
            reply = Answer(action, request.Headers, body);
        }
        return Results.Text(JsonConvert.SerializeObject(reply), "application/json");
    }

    /// <summary>A section of the demo shop's seed, stubs/PosServer/seed/{section}.json.</summary>
    private static List<T> Seed<T>(string section) =>
        JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed", section + ".json")));

    /// <summary>The reply as PosPadApi.DisposeResult reads it: status 1 ok, 0 error (data = message), 2 a supervisor must authorize, 3 session no longer valid.</summary>
    private static object Reply(int status, object data = null) => new { status, data };

    private object Answer(string action, IHeaderDictionary headers, string body)
    {
        if (headers["shop-key"] != Shop.ShopKeyHeader)
        {
            return Reply(0, "门店密钥不正确");
        }
        if (!OpenActions.Contains(action) && !State.Sessions.Contains(headers["SessionID"].ToString()))
        {
            return Reply(3, "登录已失效");
        }
        if (SupervisorActions.Contains(action) && Shop.FindStaff(headers["user"], headers["pwd"])?.Value<bool>("MayAuthorize") != true)
        {
            return Reply(2, "该操作需要主管授权");
        }
        switch (action)
        {
            case "PadLogin":
                var login = JObject.Parse(body);
                var staff = Shop.FindStaff(login.Value<string>("userName"), login.Value<string>("password"));
                if (staff == null)
                {
                    return Reply(0, "用户名或密码错误");
                }
                State.Sessions.Add(headers["SessionID"].ToString());
                return Reply(1, new LoginDataVModel { LoginInfo = LoginInfoOf(staff) });
            case "PadCheckUserRole":
                var role = JObject.Parse(body);
                return StaffReply(Shop.FindStaff(role.Value<string>("loginName"), role.Value<string>("password")));
            case "PadCheckUserPassword":
                var check = JObject.Parse(body);
                return StaffReply(Shop.FindStaff(check.Value<int>("staffId"), check.Value<string>("md5Password")));
            case "PadGetBaseData":
                return Reply(1, Shop.BaseData(JsonConvert.DeserializeObject<GetBaseDataRequest>(body) ?? new GetBaseDataRequest()));
            default:
                return AnswerOrdering(action, headers, body) ?? AnswerSettlement(action, headers, body) ?? Reply(1);
        }
    }

    /// <summary>A staff check's reply: the staff member's login info, or status 0 when no staff member has that login and password.</summary>
    private object StaffReply(JObject staff) => staff == null ? Reply(0, "用户名或密码错误") : Reply(1, LoginInfoOf(staff));

    private LoginInfoVModel LoginInfoOf(JObject staff) => new()
    {
        StaffId = staff.Value<int>("StaffId"),
        LoginName = staff.Value<string>("StaffSerial"),
        UserName = staff.Value<string>("StaffName"),
        MerchantRealHost = BaseUrl,
    };

    public void Dispose()
    {
        discovery?.Dispose();
        App.StopAsync().GetAwaiter().GetResult();
        ((IDisposable)App).Dispose();
    }
}
