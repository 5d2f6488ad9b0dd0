/*
 * Sends HTTP requests to several back-office services through Flurl and turns each JSON reply into
 * an ActionResult, throwing a MessageException when the reply's status is not 1. Every request
 * carries the same identifying headers: the device MAC, the Base64 device name, the API version
 * and the app sign, and most also carry the operator. Request parameters are flattened by
 * BuildContent into string pairs, so value types and strings stay as text and other objects become
 * JSON. For GET requests those pairs go into the query string, and for form posts they are joined
 * by BuilderBodyParams. Failures are logged and then passed through HandleException, so callers
 * mostly see a MessageException with text they can show.
 */
using Flurl.Http;
using Newtonsoft.Json;
using DALLALIN.RMS.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using static System.Net.Mime.MediaTypeNames;
using CLR = DALLALIN.RMS.Common;
namespace DALLALIN.POS.EMenu.Business.Apis
{
    /// <summary>
    /// Base for the API classes. It holds the shared header set, the timeout default and the error
    /// policy, so each derived call only supplies a method name and its parameters.
    /// </summary>
    public abstract class BaseOnlineApi
    {
        /// <summary>
        /// Default timeout in seconds. Each method uses it when the caller passes zero or a
        /// negative timeout.
        /// </summary>
        protected const int TIME_OUT = 30;
        /// <summary>
        /// Sent as the X-Version header on every request built here.
        /// </summary>
        public const string ApiVersion = "8.1";
        /// <summary>
        /// Expression-bodied, so BrandId, ShopOrg and Mac read BusinessConsts on each access and
        /// pick up any later change to those values.
        /// </summary>
        protected static int BrandId => BusinessConsts.BrandId;
        protected static int ShopOrg => BusinessConsts.ShopOrg;
        protected static string Mac => BusinessConsts.Mac;

        #region 拉一次数据(20240320)

        /// <summary>
        /// Always throws and never returns. The Exception return type only lets callers write
        /// "throw HandleException(ex)" so the compiler sees the catch block end. A MessageException
        /// is rethrown as it is, and any other failure (timeout, network, JSON) is replaced by a
        /// MessageException with a fixed connection-error text.
        /// </summary>
        private static Exception HandleException(Exception ex)
        {
            if (ex is MessageException)
            {
                throw ex;
            }
            throw new MessageException("连接服务器异常！");
        }




        /// <summary>
        /// Posts to a full URL with no body and reads the reply as JSON. A null reply is logged and
        /// returned as null rather than thrown. The status check sits inside the try, so its
        /// MessageException goes through the catch, is logged and comes back out unchanged.
        /// </summary>
        protected async Task<ActionResult> PostRomData(string url, int timeout = -1)
        {
            try
            {
                // Timeout normalisation, for example -1 becomes 30, 0 becomes 30 and 10 stays 10.
                timeout = timeout > 0 ? timeout : TIME_OUT;
                var deviceName = AndroidHelper.GetDeviceName();

                var result = await url.WithHeader("X-Requested-With", "XMLHttpRequest")
                                     .WithHeader("mac", Mac)
                                     .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                     .WithHeader("ajax", true)
                                     .WithHeader("X-Version", ApiVersion)
                                     .WithHeader("appsign", "pos")
                                     .WithHeader("Content-Type", "application/x-www-form-urlencoded")
                                     .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                                     .WithTimeout(timeout)
                                     .PostAsync()
                                     .ReceiveJson<ActionResult>();
                LogRequest(url, result);
                if (result == null)
                {
                    return null;
                }
                if (result.status != 1)
                {
                    // The server's data field becomes the exception text, so error messages sent
                    // by the server reach the caller as they are.
                    throw new MessageException(result.data.ToStr());
                }
                return result;
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + url + "错误", ex);
                throw HandleException(ex);
            }
        }
        /// <summary>
        /// Builds a form body from the request parameters and posts it to the back-office method
        /// URL. When useAppResponse is false, the reply body is read as it is, as the result's data;
        /// autoTryAgain sends the request once more when the first try fails. When logResponse is
        /// false, the reply is not written to the debug log, for replies that are large or sensitive. The compressed flag only sets the header; the body is not
        /// changed here.
        /// </summary>
        protected async Task<ActionResult> PostRomData(BusinessRequest requestModel, int timeout = -1, bool useAppResponse = true, bool autoTryAgain = false, bool compressed = false, bool logResponse = true)
        {
            // The timeout and URL are resolved before the try, so the catch can log apiUrl and the
            // retry reuses the already normalised timeout.
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = BusinessConsts.GetRomApiReqeustUrl(requestModel.MethodName);
            try
            {
                // Parameters become "key=value&..." text. Only the values are URL-encoded, and the
                // text is then sent as UTF-8 bytes through a stream.
                string paramContent = BuilderBodyParams(BuildContent(requestModel));
                byte[] data = Encoding.UTF8.GetBytes(paramContent);
                var deviceName = AndroidHelper.GetDeviceName();

                // The using blocks keep the stream and content alive until the reply has been
                // read, and they dispose both before the method returns or the catch runs.
                using (var ms = new System.IO.MemoryStream(data))
                {
                    using (var postContent = new StreamContent(ms))
                    {
                        var call = apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                                 .WithHeader("mac", Mac)
                                                 .WithHeader("compressed", compressed ? "1" : "0")
                                                 .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                                 .WithHeader("ajax", true)
                                                 .WithHeader("X-Version", ApiVersion)
                                                 .WithHeader("appsign", "pos")
                                                 .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                                                 .WithHeader("Content-Type", "application/x-www-form-urlencoded")
                                                 .WithTimeout(timeout)
                                                 .PostAsync(postContent);
                        // When useAppResponse is false, the reply is wrapped with status 1, so the
                        // status check below never throws for raw replies.
                        var result = useAppResponse ? await call.ReceiveJson<ActionResult>() : new ActionResult { status = 1, data = await call.ReceiveString() };
                        if (logResponse)
                        {
                            LogRequest(apiUrl, result);
                        }
                        if (result == null)
                        {
                            return null;
                        }
                        if (result.status != 1)
                        {
                            throw new MessageException(result.data.ToStr());
                        }
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // A retry happens only for transport or parse failures, not for a MessageException
                // from the server. The recursive call passes autoTryAgain as false, so there are
                // at most two attempts, and the first failure is not logged.
                if (autoTryAgain && ex is not MessageException)
                {
                    return await PostRomData(requestModel, timeout, useAppResponse, false, compressed, logResponse);
                }
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Posts raw bytes to a named API method, with queryString appended after "?". This variant
        /// suits payloads that are already encoded, where the compressed header tells the server
        /// how to read the body.
        /// </summary>
        protected async Task<ActionResult> PostRomData(string action, string queryString, byte[] data, bool compressed = false, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = BusinessConsts.GetRomApiReqeustUrl(action);
            // queryString is inserted as it is, so the caller must already have URL-encoded it.
            // For example, the action "Upload" with the query "id=5" gives the method URL followed
            // by "?id=5".
            apiUrl = $"{apiUrl}?{queryString}";

            try
            {
                using (var ms = new System.IO.MemoryStream(data))
                {
                    using (var content = new StreamContent(ms))
                    {
                        var deviceName = AndroidHelper.GetDeviceName();

                        var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                           .WithHeader("mac", Mac)
                                           .WithHeader("compressed", compressed ? "1" : "0")
                                           .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                           .WithHeader("ajax", true)
                                           .WithHeader("X-Version", ApiVersion)
                                           .WithHeader("appsign", "pos")
                                           .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                                           .WithHeader("Content-Type", "application/x-www-form-urlencoded")
                                           .WithTimeout(timeout)
                                           .PostAsync(content)
                                           .ReceiveJson<ActionResult>();
                        LogRequest(apiUrl, result);
                        if (result == null)
                        {
                            return null;
                        }
                        if (result.status != 1)
                        {
                            throw new MessageException(result.data.ToStr());
                        }
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Same as the action-based byte post, but the caller gives the complete base URL. No
        /// Content-Type header is set on this request.
        /// </summary>
        protected async Task<ActionResult> PostRomDataUrl(string url, string queryString, byte[] data, bool compressed = false, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = url;
            apiUrl = $"{apiUrl}?{queryString}";

            try
            {
                var deviceName = AndroidHelper.GetDeviceName();

                using (var ms = new System.IO.MemoryStream(data))
                {
                    using (var content = new StreamContent(ms))
                    {
                        var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                           .WithHeader("mac", Mac)
                                           .WithHeader("compressed", compressed ? "1" : "0")
                                           .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                           .WithHeader("ajax", true)
                                           .WithHeader("X-Version", ApiVersion)
                                           .WithHeader("appsign", "pos")
                                           .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                                           .WithTimeout(timeout)
                                           .PostAsync(content)
                                           .ReceiveJson<ActionResult>();
                        LogRequest(apiUrl, result);
                        if (result == null)
                        {
                            return null;
                        }
                        if (result.status != 1)
                        {
                            throw new MessageException(result.data.ToStr());
                        }
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Registration call sent to a fixed registration host instead of the configured API base.
        /// The reply is read as a string first, so a reply that is not JSON can still be shown to
        /// the user.
        /// </summary>
        protected async Task<ActionResult> CreateMearchOrShop(BusinessRequest requestModel, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = $"https://rom.example//app_posapi/RegisterMerchantApi/{requestModel.MethodName}";
            try
            {
                var deviceName = AndroidHelper.GetDeviceName();

                var paramContent = BuilderBodyParams(BuildContent(requestModel));
                // No operator header is sent on this request, unlike the shop-scoped post below.
                var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                .WithHeader("mac", Mac)
                .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                .WithHeader("ajax", true)
                .WithHeader("X-Version", ApiVersion)
                .WithHeader("appsign", "pos")
                .WithTimeout(timeout)
                .PostUrlEncodedAsync(paramContent)
                .ReceiveString();
                // An empty or whitespace reply becomes a fixed registration-error message.
                if (result.IsNullOrWhiteSpace())
                {
                    throw new MessageException("注册异常！");
                }
                // A reply with no "status" text in any letter case is taken to be a plain error
                // text or page, and its trimmed text becomes the message. Only replies that
                // contain it are deserialised.
                if (!result.Contains("status", StringComparison.OrdinalIgnoreCase))
                {
                    throw new MessageException(result.Trim());
                }
                var actionResult = JsonConvert.DeserializeObject<ActionResult>(result);
                if (actionResult.status != 1)
                {
                    throw new MessageException(actionResult.data.ToStr());
                }
                return actionResult;
            }
            catch (Exception ex)
            {
                // A 404 from Flurl is turned into a fixed merchant-not-found message and is not
                // logged. Every other failure goes through the usual log and HandleException path.
                if (ex is FlurlHttpException && ((FlurlHttpException)ex).StatusCode == 404)
                {
                    throw new MessageException("商家不存在！");
                }
                else
                {
                    CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                    throw HandleException(ex);
                }
            }
        }
        /// <summary>
        /// Same flow as the registration call, but the shop code picks the path on the fixed host,
        /// and the operator and Content-Type headers are added.
        /// </summary>
        protected async Task<ActionResult> PostRomData(string shopCode, BusinessRequest requestModel, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = $"https://rom.example/{shopCode}/app_posapi/api/{requestModel.MethodName}";
            try
            {
                var deviceName = AndroidHelper.GetDeviceName();
                var paramContent = BuilderBodyParams(BuildContent(requestModel));
                var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                .WithHeader("mac", Mac)
                .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                .WithHeader("ajax", true)
                .WithHeader("X-Version", ApiVersion)
                .WithHeader("appsign", "pos")
                .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                .WithHeader("Content-Type", "application/x-www-form-urlencoded")
                .WithTimeout(timeout)
                .PostUrlEncodedAsync(paramContent)
                .ReceiveString();
                if (result.IsNullOrWhiteSpace())
                {
                    throw new MessageException("注册异常！");
                }
                if (!result.Contains("status", StringComparison.OrdinalIgnoreCase))
                {
                    throw new MessageException(result.Trim());
                }
                var actionResult = JsonConvert.DeserializeObject<ActionResult>(result);
                if (actionResult.status != 1)
                {
                    throw new MessageException(actionResult.data.ToStr());
                }
                return actionResult;
            }
            catch (Exception ex)
            {
                if (ex is FlurlHttpException && ((FlurlHttpException)ex).StatusCode == 404)
                {
                    throw new MessageException("商家不存在！");
                }
                else
                {
                    CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                    throw HandleException(ex);
                }
            }
        }

        /// <summary>
        /// GET to a full URL. The reply is logged and must have status 1.
        /// </summary>
        protected async Task<ActionResult> GetRomData(string url, int timeout = -1)
        {
            try
            {
                var deviceName = AndroidHelper.GetDeviceName();
                timeout = timeout > 0 ? timeout : TIME_OUT;
                var result = await url.WithHeader("X-Requested-With", "XMLHttpRequest")
                                      .WithHeader("mac", Mac)
                                      .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                      .WithHeader("ajax", true)
                                      .WithHeader("X-Version", ApiVersion)
                                      .WithHeader("appsign", "pos")
                                      .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                                      .WithTimeout(timeout)
                                      .GetAsync()
                .ReceiveJson<ActionResult>();
                LogRequest(url, result);
                if (result.status != 1)
                {
                    throw new MessageException(result.data.ToStr());
                }
                return result;
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + url + "错误", ex);
                throw HandleException(ex);
            }
        }
        /// <summary>
        /// Writes a debug line for each reply. A null reply is logged as "null", and the data text
        /// is cut to its first 2000 characters, so a 5000-character reply logs only characters 0 to
        /// 1999.
        /// </summary>
        protected void LogRequest(string url, ActionResult result)
        {
            if (result == null)
            {
                LogUtil.Debug($"request {url} response: null");
                return;
            }
            var data = result.GetDataString();
            if (data.Length > 2000)
            {
                data = data.Substring(0, 2000);
            }
            LogUtil.Debug($"request {url} response: status:{result.status} data:{data}");
        }
        /// <summary>
        /// GET version of the method-name call: the request parameters are sent as a URL-encoded
        /// query instead of a body.
        /// </summary>
        protected async Task<ActionResult> GetRomData(BusinessRequest requestModel, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = BusinessConsts.GetRomApiReqeustUrl(requestModel.MethodName);
            try
            {
                var content = BuildContent(requestModel);

                var urlBuilder = new UriBuilder(apiUrl);
                // Each pair becomes key=UrlEncode(value), for example {id: 5, name: "a b"} gives
                // "id=5&name=a+b".
                var overrideQuery = new List<string>();
                foreach (var key in content.Keys)
                {
                    overrideQuery.Add($"{key}={HttpUtility.UrlEncode(content[key])}");
                }
                // The query is set only when there are parameters. Setting UriBuilder.Query
                // replaces any query already in apiUrl, while an empty set keeps it.
                if (overrideQuery.Count > 0)
                {
                    urlBuilder.Query = string.Join("&", overrideQuery);
                }
                apiUrl = urlBuilder.ToString();

                ///获取当前操作的机器名
                var deviceName = AndroidHelper.GetDeviceName();
                var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                         .WithHeader("mac", Mac)
                                         .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                         .WithHeader("ajax", true)
                                         .WithHeader("X-Version", ApiVersion)
                                         .WithHeader("appsign", "pos")
                                         .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                                         .WithTimeout(timeout)
                                         .GetAsync()
                                         .ReceiveJson<ActionResult>();
                LogRequest(apiUrl, result);
                if (result.status != 1)
                {
                    throw new MessageException(result.data.ToStr());
                }
                return result;
            }
            catch (Exception ex)
            {
                // When the failure text contains the fixed MAC-mismatch phrase, the original
                // exception is rethrown unchanged and not logged, so callers can detect that case
                // by its message. Everything else is logged and mapped by HandleException.
                var isMachineError = ex.Message.Contains("由于MAC与上次不一致");
                if (!isMachineError)
                {
                    CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                    throw HandleException(ex);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Posts optional raw bytes to a method on the Wct API base. This call sends no operator or
        /// Content-Type header.
        /// </summary>
        protected async Task<ActionResult> PostWctDataBytes(string action, string queryString, byte[] data, bool compressed = false, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = BusinessConsts.GetWctApiReqeustUrl(action);
            apiUrl = $"{apiUrl}?{queryString}";

            try
            {
                HttpContent content = null;
                System.IO.MemoryStream memoryStream = null;
                // When data is null, content stays null and PostAsync is called with no body.
                if (data != null)
                {
                    memoryStream = new System.IO.MemoryStream(data);
                    content = new StreamContent(memoryStream);
                }
                else
                {
                    memoryStream = new System.IO.MemoryStream();
                }

                var deviceName = AndroidHelper.GetDeviceName();

                var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                   .WithHeader("mac", Mac)
                                   .WithHeader("compressed", compressed ? "1" : "0")
                                   .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                   .WithHeader("ajax", true)
                                   .WithHeader("X-Version", ApiVersion)
                                   .WithHeader("appsign", "pos")
                                   .WithTimeout(timeout)
                                   .PostAsync(content)
                                   .ReceiveJson<ActionResult>();

                // The content is disposed by hand here because it is not inside a using block.
                // This runs only after a reply has been received.
                content?.Dispose();
                LogRequest(apiUrl, result);
                if (result.status != 1)
                {
                    throw new MessageException(result.data.ToStr());
                }
                return result;
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Form post to the Wct API base. The dictionary is flattened by BuildContent and then
        /// URL-encoded by Flurl's PostUrlEncodedAsync.
        /// </summary>
        protected async Task<ActionResult> PostWctData(string action, string queryString, Dictionary<string, object> data, bool compressed = false, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = BusinessConsts.GetWctApiReqeustUrl(action);
            apiUrl = $"{apiUrl}?{queryString}";

            try
            {
                var deviceName = AndroidHelper.GetDeviceName();
                var content = BuildContent(data);

                var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                .WithHeader("mac", Mac)
                .WithHeader("compressed", compressed ? "1" : "0")
                .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                .WithHeader("ajax", true)
                .WithHeader("X-Version", ApiVersion)
                .WithHeader("appsign", "pos")
                .WithTimeout(timeout)
                .PostUrlEncodedAsync(content)
                .ReceiveJson<ActionResult>();

                LogRequest(apiUrl, result);
                if (result.status != 1)
                {
                    throw new MessageException(result.data.ToStr());
                }
                return result;
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// GET against a fixed host, with a path built from the current ShopCode and the method
        /// name. Unlike the other calls, the reply is neither logged nor checked for status, so a
        /// result with status other than 1, or a null result, goes straight back to the caller.
        /// </summary>
        protected async Task<ActionResult> GetAIData(BusinessRequest requestModel, int timeout = -1)
        {
            var apiUrl = $"https://ai.example/{BusinessConsts.ShopCode}/Api/{requestModel.MethodName}";
            try
            {
                timeout = timeout > 0 ? timeout : TIME_OUT;
                var content = BuildContent(requestModel);
                var urlBuilder = new UriBuilder(apiUrl);
                var overrideQuery = new List<string>();
                foreach (var key in content.Keys)
                {
                    overrideQuery.Add($"{key}={HttpUtility.UrlEncode(content[key])}");
                }
                if (overrideQuery.Count > 0)
                {
                    urlBuilder.Query = string.Join("&", overrideQuery);
                }
                apiUrl = urlBuilder.ToString();
                ///获取当前操作的机器名
                var deviceName = AndroidHelper.GetDeviceName();
                var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                         .WithHeader("mac", Mac)
                                         .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                         .WithHeader("ajax", true)
                                         .WithHeader("X-Version", ApiVersion)
                                         .WithHeader("appsign", "pos")
                                         .WithTimeout(timeout)
                                         .GetAsync()
                                         .ReceiveJson<ActionResult>();
                return result;
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }
        /// <summary>
        /// Same query-building GET as the method-name GetRomData, but on the Wct API base. It sends
        /// no operator header, does not log the reply, and has no MAC-mismatch special case.
        /// </summary>
        protected async Task<ActionResult> GetWctData(BusinessRequest requestModel, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;
            var apiUrl = BusinessConsts.GetWctApiReqeustUrl(requestModel.MethodName);
            try
            {
                var content = BuildContent(requestModel);

                var urlBuilder = new UriBuilder(apiUrl);
                var overrideQuery = new List<string>();
                foreach (var key in content.Keys)
                {
                    overrideQuery.Add($"{key}={HttpUtility.UrlEncode(content[key])}");
                }
                if (overrideQuery.Count > 0)
                {
                    urlBuilder.Query = string.Join("&", overrideQuery);
                }
                apiUrl = urlBuilder.ToString();

                ///获取当前操作的机器名
                var deviceName = AndroidHelper.GetDeviceName();
                var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                         .WithHeader("mac", Mac)
                                         .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                         .WithHeader("ajax", true)
                                         .WithHeader("X-Version", ApiVersion)
                                         .WithHeader("appsign", "pos")
                                         .WithTimeout(timeout)
                                         .GetAsync()
                                         .ReceiveJson<ActionResult>();
                if (result.status != 1)
                {
                    throw new MessageException(result.data.ToStr());
                }
                return result;
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }
        /// <summary>
        /// Joins the pairs into a form body. Keys are used as they are and only values are encoded,
        /// so an empty dictionary gives an empty string.
        /// </summary>
        private static string BuilderBodyParams(Dictionary<string, string> content)
        {
            var overrideQuery = new List<string>();
            foreach (var key in content.Keys)
            {
                overrideQuery.Add($"{key}={HttpUtility.UrlEncode(content[key])}");
            }

            return string.Join("&", overrideQuery);
        }
        /// <summary>
        /// Turns request parameters into strings. Numbers, bools, enums and other value types, and
        /// strings, use ToString (true becomes "True", 3.5 becomes "3.5" in the current culture).
        /// Any other object, such as a list, is JSON-serialised ([1,2] becomes "[1,2]"). A null
        /// value is serialised as "null". A null request or null Parameters gives an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> BuildContent(BusinessRequest request)
        {
            var content = new Dictionary<string, string>();
            if (request != null && request.Parameters != null)
            {
                foreach (var key in request.Parameters.Keys)
                {
                    var value = request.Parameters[key];
                    if (value is ValueType || value is string)
                    {
                        content.Add(key, value.ToString());
                    }
                    else
                    {
                        content.Add(key, JsonConvert.SerializeObject(value));
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// Same conversion for a plain dictionary. When IsNullOrEmpty reports the input as null or
        /// empty, the result is an empty dictionary.
        /// </summary>
        private Dictionary<string, string> BuildContent(Dictionary<string, object> request)
        {
            var content = new Dictionary<string, string>();
            if (!request.IsNullOrEmpty())
            {
                foreach (var key in request.Keys)
                {
                    var value = request[key];
                    if (value is ValueType || value is string)
                    {
                        content.Add(key, value.ToString());
                    }
                    else
                    {
                        content.Add(key, JsonConvert.SerializeObject(value));
                    }
                }
            }

            return content;
        }
        /// <summary>
        /// Static byte post to a complete URL, so it can be called without an API instance. It
        /// checks the status but does not log the reply.
        /// </summary>
        public static async Task<ActionResult> PostRomData(string apiUrl, byte[] data, bool compressed = false, int timeout = -1)
        {
            timeout = timeout > 0 ? timeout : TIME_OUT;

            try
            {
                var deviceName = AndroidHelper.GetDeviceName();

                using (var ms = new System.IO.MemoryStream(data))
                {
                    using (var content = new StreamContent(ms))
                    {
                        var result = await apiUrl.WithHeader("X-Requested-With", "XMLHttpRequest")
                                           .WithHeader("mac", Mac)
                                           .WithHeader("compressed", compressed ? "1" : "0")
                                           .WithHeader("machine", CLR.CommonUtil.EncodeBase64(Encoding.UTF8, deviceName))
                                           .WithHeader("ajax", true)
                                           .WithHeader("X-Version", ApiVersion)
                                           .WithHeader("appsign", "pos")
                                           .WithHeader("Content-Type", "application/x-www-form-urlencoded")
                                           .WithHeader("operator", BusinessConsts.AuthorizerStaffId)
                                           .WithTimeout(timeout)
                                           .PostAsync(content)
                                           .ReceiveJson<ActionResult>();
                        if (result.status != 1)
                        {
                            throw new MessageException(result.data.ToStr());
                        }
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                CLR.LogUtil.Error("请求" + apiUrl + "错误", ex);
                throw HandleException(ex);
            }
        }
        #endregion
    }
}
