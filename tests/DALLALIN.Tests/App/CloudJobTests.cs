using System.IO.Compression;
using DALLALIN.POS.EMenu.Business;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Business.Infrastructure;
using DALLALIN.RMS.Common;
using Flurl.Http.Testing;
using Newtonsoft.Json;

namespace DALLALIN.Tests.App;

// J4 shop binding (the registration check), J14 member, credit, ticket and group-buy look-ups,
// J15 voice reminders, J16 log upload and version check. After login the cloud back office is the
// POS stand-in (MerchantRealHost); the hosts that the code names go through HttpTest.
public class CloudJobTests
{
    /// <summary>
    /// Every test but J15 starts here. Waiter 1001 logs in first, so that the cloud calls made
    /// later carry a valid session.
    /// </summary>
    private static async Task<PosServer.Server> LoggedIn()
    {
        var server = await Shop.Start();
        await PosPadApi.Login("1001", "1234");
        return server;
    }

    [Fact]
    public async Task J4_TheUnregisteredShopIsRefused()
    {
        using var server = await LoggedIn();
        var ex = await Assert.ThrowsAsync<MessageException>(() => new ShopOnlineApi().GetEMenuApiUrlAndCheckShopCode("99999999"));
        Assert.Equal("门店不存在", ex.Message);
        Assert.Equal("", BusinessConsts.ShopCode);

        // The start without settings, then binding the shop through the cloud (the stand-in).
        var settings = Path.Combine(TestPlatform.Init(), "settings", "local_config.json");
        // Both the file and the cached config are cleared, so Main has to read settings from disk
        // and finds none there.
        File.Delete(settings);
        LocalConfigTests.SetLocalConfig(null);
        // Main reports failure as exit code 1, with its reason written to standard error; Start
        // captures that text.
        Assert.Equal((1, "启动失败: 未设置连接方式：请检查 settings/local_config.json"), await Start("1001", "1234"));
        await File.WriteAllTextAsync(settings, "{\"ConnectionType\":2}");
        Environment.SetEnvironmentVariable(DALLALIN.POS.EMenu.Program.CloudHostVariable, server.BaseUrl);
        Assert.Equal((1, "启动失败: 店铺未注册"), await Start("1001", "1234", server.Shop.ShopCode));
        Assert.Equal(server.BaseUrl, BusinessConsts.CloudApiUrl);
        Assert.False(BusinessConsts.UseCloud);
        Assert.Equal("{\"ConnectionType\":2}", await File.ReadAllTextAsync(settings));
    }

    /// <summary>
    /// Runs Main with standard error redirected into a buffer and returns the exit code with the
    /// trimmed error text. The finally block restores the real stream even when Main throws, so
    /// later tests still write to the console.
    /// </summary>
    private static async Task<(int, string)> Start(params string[] args)
    {
        var error = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(error);
        try
        {
            return (await DALLALIN.POS.EMenu.Program.Main(args), error.ToString().Trim());
        }
        finally
        {
            Console.SetError(stderr);
        }
    }

    [Fact]
    public async Task J14_MemberCreditCustomerAndTicketComeBackFromTheCache()
    {
        using var server = await LoggedIn();
        // Each look-up also fills ROMDataCache, which the next line reads back. An unknown card
        // throws, while unknown credit customers and tickets give null.
        Assert.Equal("88000008", (await new MemberOnlineApi().GetMemberInfoByCardId(8)).CardNumber);
        Assert.Equal("王芳", ROMDataCache.GetMemberCard(8)?.MemberName);
        var ex = await Assert.ThrowsAsync<MessageException>(() => new MemberOnlineApi().GetMemberInfoByCardId(9));
        Assert.Equal("会员卡不存在", ex.Message);
        Assert.Equal(8, Assert.Single(await new MemberOnlineApi().FindMembers("王", false, 10)).MemberCardId);

        Assert.Equal("华星贸易公司", (await new CreditOnlineApi().GetCreditCustomerById(3, 0)).Name);
        Assert.Equal(400, ROMDataCache.GetCreditCustomer(3, 0)?.TotalRemainAmount);
        Assert.Null(await new CreditOnlineApi().GetCreditCustomerById(4, 0));
        Assert.Equal("GZ003", Assert.Single(await new CreditOnlineApi().FindCreditCustomers("华星", 1, 10)).Serial);

        Assert.Equal(50, (await new TicketOnlineApi().GetTickPaymentModel(21)).Amt);
        Assert.Equal("T0021", ROMDataCache.GetTicket(21)?.TicketConsumeNo);
        Assert.Null(await new TicketOnlineApi().GetTickPaymentModel(22));
    }

    [Fact]
    public async Task J14_PayVerifyCodeIsAcceptedOnceAndTheCardPasswordChecked()
    {
        using var server = await LoggedIn();
        var api = new MemberOnlineApi();
        await api.SendConsumePayVerifyCode(8, "13800000008", 1, 12.5m);
        var code = server.VerifyCodes["13800000008"];
        Assert.True(await api.ValidConsumePayCode("13800000008", code));
        // The same code is refused the second time, so a pay code is good for one use only.
        Assert.False(await api.ValidConsumePayCode("13800000008", code));
        Assert.True(await api.VerifyCardPass(8, "666666"));
        Assert.False(await api.VerifyCardPass(8, "123456"));
    }

    [Fact]
    public async Task J14_GroupBuyCouponPreparedConsumedAndNotAgain()
    {
        using var server = await LoggedIn();
        var api = new GrouponPayOnlineApi();
        var coupon = await api.CouponPrepare("626288881234", "", 1);
        Assert.Equal("双人套餐", coupon.dealTitle);
        var consumed = await api.CouponConsume(coupon.couponCode, (int)coupon.rms_group_id, 1, coupon.verify_token, JsonConvert.SerializeObject(coupon.encrypted_codes), 1);
        Assert.Equal(1, consumed.CouponConsumeResult.result);
        Assert.Equal(168, Assert.Single(consumed.Tickets).Amt);
        // Once consumed, the coupon can no longer be prepared, so the same coupon cannot be spent
        // twice.
        Assert.Null(await api.CouponPrepare("626288881234", "", 1));
    }

    [Fact]
    public async Task J15_APhraseBecomesAPlayedFile()
    {
        const string phrase = "3号桌客人呼叫";
        var file = Path.Combine(AppContext.BaseDirectory, "AutoPlayVoice", phrase + ".mp3");
        // The cached file is removed so that Play has to fetch it. Otherwise no HTTP call would be
        // made and the call-log check would fail.
        if (File.Exists(file)) File.Delete(file);
        var mp3 = new byte[1600];
        using var http = new HttpTest();
        // The reply's data is the JSON of the byte array, which Newtonsoft writes as a base64
        // string. The file that gets saved should hold the same 1600 zero bytes.
        http.RespondWithJson(new { status = 1, data = JsonConvert.SerializeObject(mp3) });
        var console = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(console);
        try
        {
            // Playback runs in the background. The "*?" phrase makes no request, as the Single on
            // the call log later shows.
            PlayVoiceUtils.Play("*?");
            PlayVoiceUtils.Play(phrase);
            // Polls for up to 100 × 100 ms, about 10 s, until the audio stub reports the file as
            // playing.
            for (var i = 0; i < 100 && !console.ToString().Contains($"[NetCoreAudio] playing {file}"); i++)
            {
                await Task.Delay(100);
            }
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.Contains($"[NetCoreAudio] playing {file}", console.ToString());
        Assert.Equal(mp3, File.ReadAllBytes(file));
        Assert.Equal(phrase, Assert.Single(http.CallLog).Request.Url.QueryParams.FirstOrDefault("text"));
        // From here on every call times out. CreateTTS turns that timeout into a MessageException
        // carrying the connection-error text.
        http.SimulateTimeout();
        Assert.Equal("连接服务器异常！", (await Assert.ThrowsAsync<MessageException>(() => new CommonOnlineApi().CreateTTS(phrase))).Message);
    }

    [Fact]
    public async Task J16_ZippedLogsUploadVersionCheckAndCrashLog()
    {
        using var server = await LoggedIn();
        var line = "J16 " + Guid.NewGuid();
        await LogUtil.Info(line);
        // Zips today's log, from today to today, which now holds the unique line written just
        // before.
        Assert.True(LogUtil.CompressLog(DateTime.Today, DateTime.Today, out var zipFile, out var err), err);
        var name = Path.GetFileName(zipFile);
        Assert.True(await new ShopOnlineApi().UploadLogs(Convert.ToBase64String(File.ReadAllBytes(zipFile)), name));
        using (var zip = new ZipArchive(new MemoryStream(server.UploadedLogs[name])))
        {
            Assert.Contains(line, new StreamReader(zip.GetEntry($"{DateTime.Today:yyyy-MM-dd}.log").Open()).ReadToEnd());
        }

        // Version 10 gets an update offer, while version 20 gets null, meaning no newer version.
        Assert.Equal("2.0.0", (await new ShopOnlineApi().GetLastEMenuVersion(10)).version_name);
        Assert.Null(await new ShopOnlineApi().GetLastEMenuVersion(20));

        string body = null;
        using var http = new HttpTest();
        // Grabs the request body before the faked reply is returned.
        http.Configure(s => s.BeforeCallAsync = async call => body = await call.HttpRequestMessage.Content.ReadAsStringAsync());
        http.RespondWith("ok");
        Assert.Equal("ok", await new CommonOnlineApi().UploadCrashLog("a=b&c", "crash.log"));
        http.ShouldHaveCalled("https://api.example/v8.1/app_posapi/CSTApi/UploadCrashLog");
        // The body is form-encoded: the = and & inside the content are escaped as %3d and %26, so
        // they do not split the fields.
        Assert.Equal("content=a%3db%26c&logName=crash.log", body);
    }
}
