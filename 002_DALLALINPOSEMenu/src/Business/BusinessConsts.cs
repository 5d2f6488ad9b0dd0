/*
 * Holds process-wide static state for the menu client: shop identity, the current user, network
 * and display values, and server base addresses built from them. Shop identity is filled in one of
 * two ways. `Init`, in WAL connection mode, finds a reachable local Web API and loads the shop
 * fields from `system_config` through `BasicDataBusiness`. `InitShopInfoByCloud` instead
 * DES-decrypts a cloud response and switches to cloud mode. `RomApiUrl` and `WctApiUrl` are built
 * from `MerchantRealHost` or `ApiHost` plus `ShopCode`, so `ShopCode` should be set before any
 * request URL is built.
 */
using Newtonsoft.Json;
using Flurl.Http;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.RMS.Common;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.PadApiResponses;

namespace DALLALIN.POS.EMenu.Business;

public class BusinessConsts
{
    public static string SessionID;
    /// <summary>
    /// Runs once per process, so `SessionID` is a fresh GUID for each run.
    /// </summary>
    static BusinessConsts() { 
    
        UseCloud = false;
        SessionID = System.Guid.NewGuid().ToStr();
    }
    public const string AIUrl = "https://ai.menu-service.example";
    public const string ApiHost = "https://rom.menu-service.example/";
    /// <summary>
    /// `InitShopInfoByCloud` decrypts each field with its own key from these constants.
    /// </summary>
    private const string SHOP_KEY_KEY = "<SHOP_KEY_SECRET>";
    private const string SHOP_NAME_KEY = "<SHOP_NAME_SECRET>";
    private const string SHOP_ORG_KEY = "<SHOP_ORG_SECRET>";
    private const string SHOP_CODE_KEY = "<SHOP_CODE_SECRET>";
    private const string API_URL_KEY = "<API_URL_SECRET>";
    private const string IMG_URL_KEY = "<IMG_URL_SECRET>";
    private const string SHOP_INFO_KEY = "<SHOP_INFO_SECRET>";
 
    public static string ShopKey { get; set; }

    public static string ShopName { get; set; }
    public static int BrandId {  get; set; }

    public static int ShopOrg { get; set; }

    public static string Mac { get; set; }
    private static string _shopCode = string.Empty;
    public static string ShopCode
    {
        get
        {
            // A whitespace-only code reads back as an empty string.
            if (_shopCode.IsNullOrWhiteSpace()) return string.Empty;

            return _shopCode;
        }
        set
        {
            _shopCode = value;
        }
    }

    /// <summary>
    /// When non-blank, this replaces `ApiHost` and places `ShopCode` after "app_posapi" in the path
    /// rather than before it.
    /// </summary>
    public static string MerchantRealHost = string.Empty;

    public static string WebApiUrl { get; set; } = string.Empty;

    public static VersionType EMenuVerType { get; set; } = VersionType.Standard;

    /// <summary>
    /// 是否是云端服务模式
    /// </summary>
    public static bool UseCloud = false;

    /// <summary>
    /// 网络状态
    /// </summary>
    public static NetStatus CurrentNetStatus { get; set; } = NetStatus.Online;

    /// <summary>
    /// 获取完整的点餐服务器Api请求地址
    /// </summary>
    public static string RomApiUrl
    {
        get
        {
            if (!string.IsNullOrWhiteSpace(MerchantRealHost))
            {
                return $"{MerchantRealHost.TrimEnd('/')}/app_posapi/{ShopCode}/api/";
            }
            return $"{ApiHost}{ShopCode}/app_posapi/api/";
        }
    }

    /// <summary>
    /// 获取完整的收银服务器Api请求地址
    /// </summary>
    public static string WctApiUrl
    {
        get
        {
            if (!string.IsNullOrWhiteSpace(MerchantRealHost))
            {
                return $"{MerchantRealHost.TrimEnd('/')}/app_posapi/{ShopCode}/WctApi/";
            }
            return $"{ApiHost}{ShopCode}/app_posapi/WctApi/";
        }
    }

    /// <summary>
    /// 授权人Id
    /// </summary>
    public static int AuthorizerStaffId { get; set; }
    public static LoginInfoVModel? CurrentUser { get; set; }

    public static string UserPassword { get; set; }

    public static int CurrentStaffId
    {
        get
        {
            // This is 0 when no user is logged in.
            return CurrentUser?.StaffId ?? 0;
        }
    }
    /// <summary>
    /// 上一个操作收银机的人的Id
    /// </summary>
    public static int LastCheckedStaffId { get; set; }

    public static bool IsOnline { get; internal set; }
    //方便随时调用
    public static string GetWctApiReqeustUrl(string action, string queryString = "")
    {
        // Example: action "Orders" with query "a=1" gives `WctApiUrl` + "Orders?a=1". The query is
        // appended as given, and a blank query adds no '?'.
        string url = $"{WctApiUrl}{action}";
        if (!StringExtend.IsNullOrWhiteSpace(queryString))
        {
            url += "?" + queryString;
        }
        return url;
    }
    //方便随时调用
    public static string GetRomApiReqeustUrl(string action, string queryString = "")
    {
        string url = $"{RomApiUrl}{action}";
        if (!StringExtend.IsNullOrWhiteSpace(queryString))
        {
            url += "?" + queryString;
        }
        return url;
    }

    public static async Task Init(string apiUrl = "")
    {
        //如果为云端服务，则此时WebApiUrl应为空

        if (ConfigDataCache.LocalConfig.ConnectionType == (int)ClientConnectionType.WAL)
        {
            // `GetWebApiUrl` throws when no server answers, which leaves the shop fields
            // unchanged. The configs must be cached before the `ConfigDataCache` getters below
            // read them. For other connection types, `Init` changes nothing.
            var dataService = new BasicDataBusiness();
            WebApiUrl = await dataService.GetWebApiUrl();
            var configs = await dataService.GetSystemConfigs();
            ConfigDataCache.Configs = configs;
            ShopCode = ConfigDataCache.GetShopCode();
            ShopKey = ConfigDataCache.GetShopKey();
            ShopName = ConfigDataCache.GetShopName();
            ShopOrg = ConfigDataCache.GetShopOrg();
        }

    }

    public static void InitShopInfoByCloud(string data)
    {
        // The whole payload is decrypted with `SHOP_INFO_KEY` and then parsed as JSON. Each field
        // inside is encrypted again and decrypted separately.
        var shopInfo = JsonConvert.DeserializeObject<CheckClientResponse>(SecurityUtil.DesDecrypt(SHOP_INFO_KEY, data));
        ShopKey = SecurityUtil.DesDecrypt(SHOP_KEY_KEY, shopInfo.ShopKey);
        UseCloud = true;
        ShopCode = SecurityUtil.DesDecrypt(SHOP_CODE_KEY, shopInfo.ShopCode);
        ShopName = SecurityUtil.DesDecrypt(SHOP_NAME_KEY, shopInfo.ShopName);
        // An org id that does not parse becomes 0, which the last check rejects.
        ShopOrg = SecurityUtil.DesDecrypt(SHOP_ORG_KEY, shopInfo.OrgId).ToInt(0);
        CloudApiUrl = SecurityUtil.DesDecrypt(API_URL_KEY, shopInfo.ApiUrl).TrimEnd('/');
        CloudImageUrl = SecurityUtil.DesDecrypt(IMG_URL_KEY, shopInfo.ImageUrl).TrimEnd('/');

        // These checks run after every field and `UseCloud` are assigned, so those values stay set
        // when one throws. The `ShopKey` check tests the still-encrypted value from the response.
        if (!shopInfo.IsRegistered)
        {
            throw new MessageException("店铺未注册");
        }
        if (shopInfo.ShopKey.IsNullOrWhiteSpace())
        {
            throw new MessageException("店铺信息错误");
        }
        if (ShopOrg == 0)
        {
            throw new MessageException("店铺信息错误");
        }
    }

    /// <summary>
    /// 需要进行升级的版本信息
    /// </summary>
    public static UpgradePackageVModel NeedUpgradeVersionInfo { get; set; }

    /// <summary>
    /// 云端服务接口根目录
    /// </summary>
    public static string CloudApiUrl { get; set; }

    /// <summary>
    /// 云端图片资源根目录
    /// </summary> 
    public static string CloudImageUrl { get; set; }


    public static int ClientWidth { get; set; }


    public static int ClientHeight { get; set; }


    public static double ClientDensity { get; set; }
}
