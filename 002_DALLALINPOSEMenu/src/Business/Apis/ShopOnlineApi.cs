/*
 * Wraps three remote calls made through the base class: resolving the menu API address for a
 * scanned shop code, uploading log text tagged with the device serial, and fetching the newest
 * upgrade package above a given version. Each call builds a BusinessRequest with a method name and
 * parameters, and a missing result yields null, or false for the upload.
 */
using Flurl.Http;
using Newtonsoft.Json;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business.Apis;

/// <summary>
/// 门店API商城相关接口
/// </summary>
public class ShopOnlineApi : BaseOnlineApi
{
    /// <summary>
    /// 门店门店查询整个EMenu的API接口(因为门店API不是全的的,查询商城时需要查询EMenu的商城控制器)
    /// </summary>
    /// <param name="shopCode">门店二维码扫描出来的</param>
    /// <returns></returns>
    public async Task<string> GetEMenuApiUrlAndCheckShopCode(string shopCode)
    {
        try
        {
            BusinessRequest businessRequest = new BusinessRequest();
            businessRequest.MethodName = "GetEMenuApiUrlAndCheckShopCode";
            // The shop code is stored globally before the request goes out, and the catch clears
            // it again. A failed lookup leaves no code behind, while a lookup that returns nothing
            // keeps it.
            BusinessConsts.ShopCode = shopCode;
            var actionResult = await PostRomData(businessRequest);
            // The result is tested through its string form, while the value returned comes from
            // its data member.
            if (!string.IsNullOrWhiteSpace((string)actionResult))
            {
                return actionResult.data.ToStr();
            }
            return null;
        }
        catch
        {
            BusinessConsts.ShopCode = string.Empty;
            throw;
        }
    }

    /// <summary>
    /// 上传日志
    /// </summary>
    /// <param name="logData"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public async Task<bool> UploadLogs(string logData, string fileName)
    {
        var sn = AndroidHelper.GetDeviceSn();

        // The upload stops with a MessageException before any request when no serial is available.
        if (sn.IsNullOrWhiteSpace())
        {
            throw new MessageException("无法获取到sn号");
        }
        
        BusinessRequest businessRequest = new BusinessRequest();
        businessRequest.MethodName = "UploadLogsForAndroid";
        businessRequest.Parameters.Add("fileName", fileName);
        businessRequest.Parameters.Add("logData", logData);
        businessRequest.Parameters.Add("sn", sn);
        // The second argument fills the same slot that GetLastEMenuVersion uses for its timeout,
        // here set to 120.
        var actionResult = await PostRomData(businessRequest, 120);
        // Any non-null response counts as success; the response content is not inspected.
        return actionResult !=null;
    }

    /// <summary>
    /// 获取最新的EMenu版本
    /// </summary>
    /// <returns></returns>
    public async Task<UpgradePackageVModel> GetLastEMenuVersion(long currentVersion, int timeout = 10)
    {
        BusinessRequest businessRequest = new BusinessRequest();
        businessRequest.MethodName = "GetLastEMenuVersion";
        businessRequest.Parameters.Add("currentVersion", currentVersion);
        businessRequest.Parameters.Add("platform", 1);
        // Sent as a GET with the caller's timeout. A blank response returns null; otherwise the
        // JSON is read as UpgradePackageVModel.
        var actionResult = (string)await GetRomData(businessRequest,timeout);
        if (!string.IsNullOrWhiteSpace(actionResult))
        {
            return JsonConvert.DeserializeObject<UpgradePackageVModel>(actionResult);
        }

        return null;
    }
}
