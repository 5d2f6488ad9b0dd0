/*
 * Wraps the tablet's calls to a back-end HTTP service. Each public method posts a JSON body to a
 * named action and returns the typed result. BuildRequest chooses a local or cloud URL form and
 * attaches the shop key, operator, device and session headers. PostJsonAsync sends the request and
 * DisposeResult unpacks the status envelope, and every failure reaches the caller as a
 * MessageException. When the service answers with status 2, PostJsonAsync asks AuthorHandler for
 * credentials and resends the request with user and pwd headers. Several actions return Base64
 * text holding Zstd-compressed MessagePack, which the calling method decodes itself; shared state
 * (URLs, session, staff) comes from BusinessConsts and printer settings from ConfigDataCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.PadApiResponse;
using DALLALIN.POS.EMenu.Models.PadApiResponses;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;
using DALLALIN.RMS.BusinessLogicCommon.Common;
using DALLALIN.POS.EMenu.Models.Enums;
using Flurl.Http;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Microsoft.Maui.Networking;
using Newtonsoft.Json;
using DALLALIN.RMS.Common.Exceptions;
using DALLALIN.RMS.Common.EventsManager;

namespace DALLALIN.POS.EMenu.Business.Apis
{
    public static class PosPadApi
    {
        /// <summary>
        /// 授权处理委托
        /// </summary>
        public static Func<string, Task<AuthorHandlerResultVModel>> AuthorHandler { get; set; }

        #region 方法

        #region Private

        /// <summary>
        /// TypeNameHandling.All writes and reads $type names in the JSON, so a payload is bound to
        /// concrete types by name. The custom binder decides which names map to which types.
        /// </summary>
        private static readonly JsonSerializerSettings settleDataSerial = new JsonSerializerSettings()
        {
            TypeNameHandling = TypeNameHandling.All,
            SerializationBinder = new SettleDataVModelSerializationBinder()
        };

        /// <summary>
        /// Composite resolver: PaymentItemMessagePackFormatter is consulted first for the type it
        /// formats, and every other type falls back to ContractlessStandardResolver, which needs no
        /// MessagePack attributes on the model classes. Every method that decodes a
        /// SettleDataVModel uses these options, so they must match how the server encodes settle
        /// data.
        /// </summary>
        private static MessagePackSerializerOptions settleSerializerOptions = MessagePackSerializerOptions.Standard
             .WithResolver(CompositeResolver.Create(new IMessagePackFormatter[] { new PaymentItemMessagePackFormatter() }
             , new List<IFormatterResolver> { ContractlessStandardResolver.Instance }));

        /// <summary>
        /// Passed to Flurl's WithTimeout(int), which takes seconds. Used whenever a caller supplies
        /// a timeout of 0 or less.
        /// </summary>
        private const int RequestTimeout = 10;

        /// <summary>
        /// 获取设备Id
        /// </summary>
        /// <returns></returns>
        private static string GetDeviceId()
        {
            // The value is embedded in the Cyterel-Header string that BuildRequest and
            // CheckApiIsOk(string, int) send with each request.
            return AndroidHelper.GetDeviceId();
        }

        /// <summary>
        /// Central send path for almost every action. It builds a fresh request, posts the data as
        /// JSON, reads the body as text and hands it to DisposeResult for the envelope check and
        /// typed conversion. Every exception is mapped to a MessageException, except
        /// AuthorizationException, which loops back for an authorised retry. useCloud forces the
        /// cloud URL and the cloud envelope for this call only.
        /// </summary>
        private static async Task<T> PostJsonAsync<T>(string action, object data, bool useCloud = false)
        {
            // Empty on the first attempt. After an AuthorizationException it holds the server's
            // prompt text, which switches the next pass into authorised mode.
            string needAuthorMsg = string.Empty;

        // Target of the goto in the catch block. Each pass rebuilds the request, so the headers
        // are re-read from BusinessConsts. The loop repeats for as long as the server keeps
        // answering with status 2 and the handler does not cancel.
        reTry:
            try
            {
                var request = BuildRequest(action, 0, useCloud);
                if (!needAuthorMsg.IsNullOrWhiteSpace())
                {
                    await Task.Delay(250);
                    // A cancel throws MessageException inside the try. The catch then rewraps it
                    // as another MessageException with the same text, so the caller sees the
                    // authorisation error message.
                    var author = await AuthorHandler(needAuthorMsg);
                    if (author.IsCancel)
                    {
                        throw new MessageException($"授权错误，操作失败！");
                    }

                    // The credentials are attached only to this retried request. needAuthorMsg is
                    // never cleared, so if the server answers with status 2 again, the handler is
                    // prompted again before the next attempt.
                    request.WithHeader("user", author.User);
                    request.WithHeader("pwd", author.Pwd);
                }
                // By default, Flurl throws FlurlHttpException for non-success HTTP status codes,
                // so only successful bodies reach DisposeResult. The body is read as a raw string
                // because the envelope shape depends on cloud or local mode.
                var result = await request.PostJsonAsync(data).ReceiveString();
                return DisposeResult<T>(result, useCloud);
            }
            catch (Exception ex)
            {
                // This check must stay before the FlurlHttpException check.
                // FlurlHttpTimeoutException derives from FlurlHttpException, so in the other order
                // a timeout would get the connection-failure message.
                if (ex is FlurlHttpTimeoutException)
                {
                    throw new MessageException("请求超时！");
                }

                if (ex is FlurlHttpException httpException)
                {
                    if (!BusinessConsts.UseCloud && httpException.Call.HttpRequestMessage.RequestUri.AbsoluteUri.StartsWith(BusinessConsts.WebApiUrl))
                    {
                        throw new MessageException($"请求失败，无法连接到 {httpException.Call.HttpRequestMessage.RequestUri.Host}:{httpException.Call.HttpRequestMessage.RequestUri.Port}，请检查服务是否启动！");
                    }
                    else
                    {
                        throw new MessageException($"请求失败，请检查服务是否启动！");
                    }
                }

                // Raised by DisposeResult for envelope status 2. Its message becomes the prompt
                // passed to AuthorHandler on the retry.
                if (ex is AuthorizationException)
                {
                    needAuthorMsg = ex.Message;
                    goto reTry;
                }
                // Every remaining exception, including MessageException from DisposeResult, is
                // rethrown as a new MessageException with the same text. As a result,
                // PostJsonAsync surfaces only MessageException to its callers.
                throw new MessageException(ex.Message);
            }
        }

        #endregion Private

        #region 通用接口
        /// <summary>
        /// Probes the configured endpoint through BuildRequest but skips DisposeResult. Any
        /// completed HTTP call counts as reachable, even when its envelope carries an error status,
        /// and any exception yields false.
        /// </summary>
        public static async Task<bool> CheckApiIsOk()
        {
            try
            {
                await BuildRequest("CheckIsOk", 0, false).PostJsonAsync(null).ReceiveString();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tests a URL that the caller supplies, always with the local /PadApi/ path regardless of
        /// UseCloud. The default timeout is 5 seconds, and a value of 0 or less falls back to
        /// RequestTimeout. The headers are assembled here the same way BuildRequest does it, so a
        /// header change must be made in both places.
        /// </summary>
        public static async Task<bool> CheckApiIsOk(string webApiUrl, int timeout = 5)
        {
            try
            {
                // Produces, for example, "AppSign=newPad;DeviceId=abc;IP=;DeviceType=1", with the
                // IP field left empty.
                string deviceInfo = $"AppSign=newPad;DeviceId={GetDeviceId()};IP=;";
                deviceInfo += $"DeviceType=1";
                var request = (webApiUrl + "/PadApi/CheckIsOk")
                    .WithHeader("shop-key", EncodingShopKey())
                    .WithHeader("operator", BusinessConsts.CurrentStaffId)
                    .WithHeader("Cyterel-Header", deviceInfo)
                    .WithHeader("SessionID", BusinessConsts.SessionID)
                    .WithTimeout(timeout > 0 ? timeout : RequestTimeout);

                await request.PostJsonAsync(null).ReceiveString();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 拍档5.x用于检查是否可用，新9.0以上不用该接口。
        /// </summary>
        /// <returns></returns>
        public static async Task CheckAndRegisterTerminal()
        {
            // The returned value is discarded. Only success or a MessageException matters to the
            // caller.
            await PostJsonAsync<string>("CheckAndRegisterTerminal", null);
        }

        /// <summary>
        /// 下单或加菜后，点击催菜出单，
        /// 传入订单ID,然后自动获取催菜数据打扫
        /// </summary>
        /// <returns></returns>
        public static async Task ReminderDish(long orderId, KitPrintType printType, List<long> orderDishIds, QuickDishType quickDishType)
        {
            // Property names of the anonymous object become the JSON keys the server reads, so
            // renaming these parameters changes the request body.
            await PostJsonAsync<string>("PadReminderDish", new { printType, orderId, orderDishIds, quickDishType });
        }

        /// <summary>
        /// 查询菜品需要称重确认的菜品item
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static Task<List<OrderDishViewModel>> FindNeedWeightDishes(long orderId)
        {
            // The server decides which dishes need weighing. An empty list is returned as the
            // server sends it.
            return PostJsonAsync<List<OrderDishViewModel>>("PadFindNeedWeightDishes", new { orderId });
        }

        /// <summary>
        /// 更新菜品需要称重确认的菜品item
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Task UpdateConfirmWeight(Dictionary<long, decimal> data)
        {
            // Newtonsoft writes dictionary keys as JSON strings, so {1001: 2.5} is sent as
            // {"data":{"1001":2.5}}.
            return PostJsonAsync<string>("PadUpdateConfirmWeight", new { data });
        }

        /// <summary>
        /// 清除所有优惠
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static Task ClearAllPreferential(long orderId)
        {
            return PostJsonAsync<string>("PadClearAllPreferential", new { orderId });
        }

        /// <summary>
        /// 取消所有打折
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static Task CancelAllDiscount(long orderId)
        {
            return PostJsonAsync<string>("PadCancelAllDiscount", new { orderId });
        }

        /// <summary>
        /// Returns the server's string unchanged. In cloud mode an empty data field yields null.
        /// </summary>
        public static Task<string> GetPrepayBillQr(long orderId)
        {
            return PostJsonAsync<string>("PadGetPrepayBillQr", new { orderId });
        }

        /// <summary>
        /// POS平板端登录处理
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <returns></returns>
        public static async Task Login(string userName, string password)
        {
            // Set before the login request because BuildRequest sends BusinessConsts.SessionID as
            // a header, so the login call already carries it. The value is the MD5 of
            // "userName_deviceId", so the same user on the same device always gets the same
            // session ID.
            BusinessConsts.SessionID = SecurityUtil.ToMD5(userName + "_" + DeviceHelper.GetDeviceId());
            // A failed login throws here and skips the assignments below, but the session ID set
            // above stays in place.
            var loginData = await PostJsonAsync<LoginDataVModel>("PadLogin", new
            {
                userName,
                password
            });

            // CurrentUser and the other values are assigned before the staff check below. If
            // CurrentStaffId is still 0, the login is reported as a bad user name or password
            // while these assignments remain in effect.
            BusinessConsts.CurrentUser = loginData.LoginInfo;
            BusinessConsts.MerchantRealHost = loginData.LoginInfo.MerchantRealHost;
            BusinessConsts.UserPassword = password;
            // A version type of 0 leaves the previously configured EMenuVerType unchanged.
            if (loginData.EMenuVerType != 0)
            {
                BusinessConsts.EMenuVerType = (VersionType)loginData.EMenuVerType;
            }
            if (BusinessConsts.CurrentStaffId == 0)
            {
                throw new MessageException("用户名或密码错误！");
            }
        }
        #endregion 通用接口

        #region 商户平板端AP
        /// <summary>
        /// 获取商户下桌位List
        /// </summary>
        /// <returns></returns>
        public static async Task<List<DiningTableViewModel>> FindDiningTableList()
        {
            // The payload is decoded as Base64, then Zstd, then contractless MessagePack. Empty
            // decompressed bytes give an empty list. A null string makes FromBase64String throw
            // ArgumentNullException, which reaches the caller directly because this code runs
            // outside PostJsonAsync's catch.
            var strResult = await PostJsonAsync<string>("PadFindDiningTableList", null);
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            if (!dataBytes.IsNullOrEmpty())
            {
                // A new options object is built per call. Contractless resolution maps members by
                // name, so the view-model property names must match the server's.
                return MessagePackSerializer.Deserialize<List<DiningTableViewModel>>(dataBytes, MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance));
            }
            return new List<DiningTableViewModel>();
        }

        /// <summary>
        /// 客户端初始化，获取客户端需要的系统数据
        /// </summary>
        /// <returns></returns>
        public static Task<List<SystemConfigInfo>> GetSystemConfigs()
        {
            return PostJsonAsync<List<SystemConfigInfo>>("PadGetSystemConfigs", null);
        }

        public static Task<string> CheckClientByCloud(string shopCode, string userName, string userPwd)
        {
            // Passing true sends this call to the cloud URL and parses the cloud envelope, even
            // when BusinessConsts.UseCloud is false.
            return PostJsonAsync<string>("PadCheckClient", new { shopCode, userName, userPwd }, true);
        }

        /// <summary>
        /// 获取桌台下订单的详细信息
        /// </summary>
        /// <returns></returns>
        public static Task<GetTableDetailInfoResponse> GetTableDetailInfo(long orderId, int tableTypeId)
        {
            return PostJsonAsync<GetTableDetailInfoResponse>("PadGetTableDetailInfo", new { orderId, tableTypeId });
        }

        /// <summary>
        /// 开台，门市登记基本信息操作
        /// </summary>
        public static Task<long> OpenTable(OpenTableRequest request)
        {
            return PostJsonAsync<long>("PadOpenTable", request);
        }

        /// <summary>
        /// 锁台
        /// </summary>
        public static async Task<DiningTableOperateLockInfo> LockTable(LockTableRequest request)
        {
            var result = await PostJsonAsync<DiningTableOperateLockInfo>("PadLockTable", request);
            // LockId is parsed with a fallback of 0, and only a negative number yields null. For
            // example, "-1" gives null, while "abc" becomes 0 and the result is returned, so
            // callers must handle null.
            if (StringExtend.ToInt(result.LockId, 0) < 0) return null;
            return result;
        }

        /// <summary>
        /// 解锁
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static async Task UnLockTable(long orderId)
        {
            // An orderId of 0 is treated as no order: the method returns without sending a
            // request.
            if (orderId == 0) { return; }
            await PostJsonAsync<string>("PadUnLockTable", new { orderId });
        }

        /// <summary>
        /// 获取订单，包括退菜菜品
        /// </summary>
        /// <returns></returns>
        public static Task<List<OrderDishViewModel>> GetOrderDishViewModels(long orderId)
        {
            return PostJsonAsync<List<OrderDishViewModel>>("PadGetOrderDishViewModels", new { orderId });
        }

        public static Task<List<OrderDishViewModel>> GetOrderDishViewModels(List<long> orderIds)
        {
            // Sends the list to a separate action from the single-order overload. The list is
            // serialised as given, including null.
            return PostJsonAsync<List<OrderDishViewModel>>("PadGetOrderDishViewModelsByOrderIds", new { orderIds });
        }

        /// <summary>
        /// 获取点菜页面所需的初始化数据
        /// </summary>
        /// <returns></returns>
        public static async Task<OrderDishPageInitResponse> GetOrderDishPageInitData(long orderId)
        {
            // Decodes the same way as FindDiningTableList, but empty decompressed data throws a
            // MessageException instead of returning an empty object.
            var strResult = await PostJsonAsync<string>("PadGetOrderDishPageInitData", new { orderId });
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            if (!dataBytes.IsNullOrEmpty())
            {
                return MessagePackSerializer.Deserialize<OrderDishPageInitResponse>(dataBytes, MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance));
            }
            throw new MessageException("获取数据失败！");
        }

        /// <summary>
        /// 强制解锁
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static Task ForceUnLockTable(long orderId)
        {
            return PostJsonAsync<string>("PadForceUnLockTable", new { orderId });
        }

        /// <summary>
        /// 获取预约，营业时间段信息
        /// </summary>
        /// <param name="onlineOrderId"></param>
        /// <returns></returns>
        public static Task<BaseReservationVModel> GetReservationVModel(long onlineOrderId)
        {
            return PostJsonAsync<BaseReservationVModel>("PadGetReservationVModel", new { onlineOrderId });
        }

        /// <summary>
        /// 批量改台
        /// </summary>
        /// <returns></returns>
        public static Task BatchChangeDishDiningTable(BatchChangeDishDiningTableRequest request)
        {
            return PostJsonAsync<string>("PadBatchChangeDishDiningTable", request);
        }

        /// <summary>
        /// 预约转订单
        /// </summary>
        /// <returns></returns>
        public static Task<List<DiningOrderInfo>> BookToOrder(int bookOrderId, List<int> tableIds)
        {
            // The table IDs are sent as a JSON array alongside the booking ID. The server returns
            // the resulting orders.
            return PostJsonAsync<List<DiningOrderInfo>>("PadBookToOrder", new { bookOrderId, tableIds });
        }

        /// <summary>
        /// 清台
        /// </summary>
        /// <param name="tableId"></param>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static async Task ClearUpTable(int tableId, long orderId)
        {
            await PostJsonAsync<string>("PadClearUpTable", new { tableId, orderId });
        }

        /// <summary>
        /// 用户权限检查
        /// </summary>
        /// <param name="loginName"></param>
        /// <param name="password"></param>
        /// <param name="operation"></param>
        /// <returns></returns>
        public static Task<LoginInfoVModel> CheckUserRole(string loginName, string password, int operation)
        {
            // Sends the password exactly as the caller passes it. On success, the server's login
            // info for that user is returned.
            return PostJsonAsync<LoginInfoVModel>("PadCheckUserRole", new { loginName, password, operation });
        }

        /// <summary>
        /// 执行安用户权限实现优惠
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="schemeId"></param>
        /// <param name="reasonId"></param>
        /// <returns></returns>
        public static Task<CheckUserRightResultDTO> ApplyDiscountScheme(long orderId, int schemeId, int reasonId)
        {
            // The server's result object is returned as-is, and authorisation prompts go through
            // PostJsonAsync's status 2 retry.
            return PostJsonAsync<CheckUserRightResultDTO>("PadDoApplyDiscountScheme", new { orderId, schemeId, reasonId });
        }

        /// <summary>
        /// 执行安用户权限实现优惠
        /// </summary>
        /// <returns></returns>
        public static Task<CheckUserRightResultDTO> ApplyBillDiscount(long orderId, bool isRateDiscount, int discount, int reasonId)
        {
            // The discount is sent as an integer together with the isRateDiscount flag. The reason
            // ID is required by the server body.
            return PostJsonAsync<CheckUserRightResultDTO>("PadDoApplyBillDiscount", new { orderId, isRateDiscount, reasonId, discount });
        }

        /// <summary>
        /// 获取结算数据
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public static async Task<SettleDataVModel> GetSettleData(long orderId)
        {
            // Uses settleSerializerOptions so that payment items go through the custom formatter.
            // This method does no empty check before deserialising.
            var strResult = await PostJsonAsync<string>("PadGetSettleData", new { orderId });
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            return MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions);
        }

        /// <summary>
        /// 翻台提交订单打印预结单
        /// </summary>
        /// <returns></returns>
        public static Task PreBilledOrder(long consumptionId, MergeTablePrtType mergeType)
            => PostJsonAsync<string>("PadPreBilledOrder", new
            {
                consumptionId,
                mergeType,
                billId = ConfigDataCache.LocalConfig.PreBillId,
                printerIp = ConfigDataCache.LocalConfig.CashBillPrinterIp,
                printerPort = ConfigDataCache.LocalConfig.CashBillPrinterPort,
                pageType = ConfigDataCache.LocalConfig.PrintHeaderLines,
                printFooter = ConfigDataCache.LocalConfig.PrintFooterLines
            });

        /// <summary>
        /// Uses the same PreBillId and cash-bill printer settings as PreBilledOrder but posts to a
        /// different action. All values are read from ConfigDataCache.LocalConfig at call time, so
        /// configuration changes apply on the next call.
        /// </summary>
        public static Task PrintPrepayBill(long consumptionId, MergeTablePrtType mergeType)
            => PostJsonAsync<string>("PadPrintPrepayBill", new
            {
                consumptionId,
                mergeType,
                billId = ConfigDataCache.LocalConfig.PreBillId,
                printerIp = ConfigDataCache.LocalConfig.CashBillPrinterIp,
                printerPort = ConfigDataCache.LocalConfig.CashBillPrinterPort,
                pageType = ConfigDataCache.LocalConfig.PrintHeaderLines,
                printFooter = ConfigDataCache.LocalConfig.PrintFooterLines
            });

        /// <summary>
        /// Uses the table-bill template and printer rather than the cash-bill ones. The header and
        /// footer settings are shared with the other print calls.
        /// </summary>
        public static Task PrintTableBill(long orderId)
            => PostJsonAsync<string>("PadPrintTableBill", new
            {
                orderId,
                billId = ConfigDataCache.LocalConfig.TableBillId,
                printerIp = ConfigDataCache.LocalConfig.TableBillPrinterIp,
                printerPort = ConfigDataCache.LocalConfig.TableBillPrinterPort,
                pageType = ConfigDataCache.LocalConfig.PrintHeaderLines,
                printFooter = ConfigDataCache.LocalConfig.PrintFooterLines
            });

        /// <summary>
        /// 保存点菜到指定餐台订单
        /// </summary>
        /// <returns></returns>
        public static Task SaveOrderDishes(List<long> orderIds, string sessionId, List<OrderDishViewModel> dishes, string remark, bool kitPrint = true)
        {
            // SaveOrderDishes is not async, so this exception is thrown directly to the caller
            // when the method is invoked, not stored in the returned Task.
            if (dishes.IsNullOrEmpty())
            {
                throw new MessageException("提交商品不能为空");
            }

            // LastCheckedStaffId is set by CheckUserPassword after a successful check. When it is
            // set, it overwrites CreatedBy and Waiter on the caller's own dish objects before they
            // are serialised.
            if (BusinessConsts.LastCheckedStaffId > 0)
            {
                foreach (var item in dishes)
                {
                    item.CreatedBy = BusinessConsts.LastCheckedStaffId;
                    item.Waiter = BusinessConsts.LastCheckedStaffId;
                }
            }

            // The dishes are sent as Base64 of Zstd-compressed UTF-8 JSON in dishesStr. checkSum
            // is the string form of GetHashCode on that same uncompressed JSON text, not on the
            // Base64.
            var strContent = JsonConvert.SerializeObject(dishes);
            var dishesStr = Convert.ToBase64String(CompressUtil.CompressByZstd(System.Text.Encoding.UTF8.GetBytes(strContent)));
            var checkSum = strContent.GetHashCode().ToStr();

            return PostJsonAsync<string>("PadSaveOrderDishes", new
            {
                dishesStr,
                orderIds,
                remark,
                billId = ConfigDataCache.LocalConfig.TableBillId,
                printerIp = ConfigDataCache.LocalConfig.TableBillPrinterIp,
                printerPort = ConfigDataCache.LocalConfig.TableBillPrinterPort,
                pageType = ConfigDataCache.LocalConfig.PrintHeaderLines,
                printFooter = ConfigDataCache.LocalConfig.PrintFooterLines,
                checkSum,
                kitPrint
            });
        }

        /// <summary>
        /// Uses the same action as TakeOrderDishes with qcType fixed at 2 and no orderDishIds
        /// property in the body.
        /// </summary>
        public static Task AllTakeOrderDishes(long orderId)
        {
            return PostJsonAsync<string>("PadTakeOrderDishes", new { qcType = 2, orderId });
        }

        public static Task TakeOrderDishes(long orderId, List<long> orderDishIds, int qcType)
        {
            return PostJsonAsync<string>("PadTakeOrderDishes", new { orderId, qcType, orderDishIds });
        }

        public static Task CancelTable(long orderId)
        {
            return PostJsonAsync<string>("PadCancelTable", new { orderId });
        }

        /// <summary>
        /// 检查用户密码
        /// </summary>
        /// <param name="md5Password">用户密码</param>
        /// <param name="staffSerial">需要检查的用户工号（为空时为当前登录账号）</param>
        /// <returns></returns>
        public static async Task CheckUserPassword(string md5Password, string staffSerial = "")
        {
            // Requires a logged-in user. An empty staffSerial checks the current staff member;
            // otherwise the serial is looked up in the cached staff list, and an unknown serial
            // throws before any request is sent.
            if (BusinessConsts.CurrentUser == null) { throw new MessageException("当前未登录！"); }
            var staffId = BusinessConsts.CurrentStaffId;
            if (!staffSerial.IsNullOrWhiteSpace())
            {
                var staffInfo = ConfigDataCache.Staffs.Find(t => t.StaffSerial == staffSerial);
                if (staffInfo == null) { throw new MessageException("用户不存在！"); }
                staffId = staffInfo.StaffId;
            }
            await PostJsonAsync<string>("PadCheckUserPassword", new { staffId, md5Password });
            // Reached only when the server accepts the password, because PostJsonAsync throws
            // otherwise. The staff ID stored here is the one SaveOrderDishes later stamps onto
            // dishes.
            BusinessConsts.LastCheckedStaffId = staffId;
        }

        public static Task<List<DiningOrderTimerInfo>> GetOrderTimers(long orderId)
        {
            return PostJsonAsync<List<DiningOrderTimerInfo>>("PadGetOrderTimers", new { orderId });
        }

        public static Task<DiningOrderInfo> GetDiningOrderInfo(long orderId)
        {
            return PostJsonAsync<DiningOrderInfo>("PadGetDiningOrderInfo", new { orderId });
        }

        public static Task<List<DiningOrderInfo>> GetDiningOrdersInfo(List<long> orderIds)
        {
            return PostJsonAsync<List<DiningOrderInfo>>("PadGetDiningOrdersInfo", new { orderIds });
        }

        public static Task ChangeOrderTable(long orderId, int tableId, int newTimeChargeId, bool isChangePrice, bool isPrint = true)
        {
            // isPrint defaults to true. All five values travel as flat JSON properties.
            return PostJsonAsync<string>("PadChangeOrderTable", new { orderId, tableId, isPrint, newTimeChargeId, isChangePrice });
        }

        public static Task ModifyDiningTableHeader(ModifyTableDTO request)
        {
            return PostJsonAsync<string>("PadModifyDiningTableHeader", request);
        }

        public static Task UseOrUnUseMemberCard(long consumptionId, int memberCardId, UseMemberCouponType couponType = UseMemberCouponType.Auto, MemberCardViewModel cardInfo = null)
        {
            // The coupon type is sent as its integer value under the name
            // orderDishMemberCouponType. The card is nested as a JSON string, and an empty string
            // is sent when no card is given.
            return PostJsonAsync<string>("PadUseMemberCard", new { memberCardId, consumptionId, orderDishMemberCouponType = (int)couponType, cardInfoJson = cardInfo == null ? string.Empty : JsonConvert.SerializeObject(cardInfo) });
        }

        public static Task CancelMemberPreferential(long orderId)
        {
            return PostJsonAsync<string>("PadCancelMemberPreferential", new { orderId });
        }

        public static Task<ConsumptionInfo> GetConsumptionById(long consumptionId)
        {
            return PostJsonAsync<ConsumptionInfo>("PadGetConsumptionById", new { consumptionId });
        }

        public static Task SetConsumptionNoScore(long consumptionId, bool noScore)
        {
            return PostJsonAsync<string>("PadSetConsumptionNoScore", new { consumptionId, noScore });
        }

        /// <summary>
        /// Returns the server's string unchanged. Callers decide how to use it.
        /// </summary>
        public static Task<string> SetOrCanelFreeDish(long orderId, long orderDishId, decimal dishNum, int reasonId)
        {
            return PostJsonAsync<string>("PadSetOrCanelFreeDish", new { orderDishId, orderId, dishNum, reasonId });
        }

        public static Task SetTeaStatus(long orderId)
        {
            return PostJsonAsync<string>("PadSetTeaStatus", new { orderId });
        }

        public static Task<MemberCardViewModel> GetMemberCardByOrderId(long orderId)
        {
            return PostJsonAsync<MemberCardViewModel>("PadGetMemberCardByOrderId", new { orderId });
        }

        public static Task SetServiceFreeStatus(long orderId)
        {
            return PostJsonAsync<string>("PadSetServiceFreeStatus", new { orderId });
        }

        public static Task SetMinimumChargeStatus(long orderId)
        {
            return PostJsonAsync<string>("PadSetMinimumChargeStatus", new { orderId });
        }

        public static Task ReturnDish(long orderId, long orderDishId, decimal dishNum, int reasonId, bool isPrintKit, List<OrderDishRequestMappingInfo> returnRequest)
        {
            // The return request list is sent as a JSON array next to the single dish fields.
            // isPrintKit is passed through to the server unchanged.
            return PostJsonAsync<string>("PadReturnDish", new { orderId, orderDishId, dishNum, reasonId, isPrintKit, returnRequest });
        }

        public static Task SetDishDiscount(long orderDishId, int discount, int reasonId)
        {
            return PostJsonAsync<string>("PadSetDishDiscount", new { orderDishId, reasonId, discount });
        }

        public static Task SetManualCutMoney(long orderId, decimal amount)
        {
            return PostJsonAsync<string>("PadSetManualCutMoney", new { orderId, amount });
        }

        public static Task<long> CheckHasOnlinePay(long orderId)
        {
            return PostJsonAsync<long>("PadCheckHasOnlinePay", new { orderId });
        }

        public static Task<long> BeginOnlinePay(long orderId, decimal amount, string barCode)
        {
            // The amount and scanned bar code are sent with the order. The server returns a long
            // ID, and CheckOnlinePayResult takes an ID as its argument.
            return PostJsonAsync<long>("PadBeginOnlinePay", new { orderId, amount, barCode });
        }

        public static Task<CheckOnlinePayResultResponse> CheckOnlinePayResult(long onlinePayId)
        {
            return PostJsonAsync<CheckOnlinePayResultResponse>("PadCheckOnlinePayResult", new { onlinePayId });
        }

        public static Task NetPrinterTest(string ip, string port)
        {
            // The IP and port are both sent as strings. Validation, if any, happens on the server.
            return PostJsonAsync<string>("PadNetPrinterTest", new { ip, port });
        }

        public static Task<List<long>> AddTable(long mainOrderId, List<int> tableIds, int peopleNum, int businessTimespanId)
        {
            return PostJsonAsync<List<long>>("PadAddTable", new
            {
                mainOrderId,
                tableIds,
                peopleNum,
                businessTimespanId
            });
        }

        public static Task MergeTableOrCancelMergeTable(long mainOrderId, List<long> addedOrderIds, List<long> removedOrderIds)
        {
            return PostJsonAsync<string>("PadMergeTableOrCancelMergeTable", new
            {
                mainOrderId,
                addedOrderIds,
                removedOrderIds
            });
        }

        public static Task<long> CuttingTable(int tableId, int peopleNum, int businessTimespanId)
        {
            return PostJsonAsync<long>("PadCuttingTable", new
            {
                tableId,
                peopleNum,
                businessTimespanId
            });
        }

        /// <summary>
        /// 结算支付
        /// </summary>
        /// <returns></returns>
        public static async Task<SettleDataVModel> SettlePayment(SettlePaymentRequest request)
        {
            // Decodes the response exactly as GetSettleData does, using settleSerializerOptions.
            var strResult = await PostJsonAsync<string>("PadSettlePayment", request);
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            return MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions);
        }

        /// <summary>
        /// 提交结账
        /// </summary>
        public static async Task<bool> SubmitSettle(long orderId)
        {
            // Prints with the cash-bill template and printer. The method returns true only after
            // the server accepts; any failure throws a MessageException instead of returning
            // false.
            await PostJsonAsync<string>("PadSubmitSettle", new
            {
                orderId,
                billId = ConfigDataCache.LocalConfig.CashBillId,
                printerIp = ConfigDataCache.LocalConfig.CashBillPrinterIp,
                printerPort = ConfigDataCache.LocalConfig.CashBillPrinterPort,
                pageType = ConfigDataCache.LocalConfig.PrintHeaderLines,
                printFooter = ConfigDataCache.LocalConfig.PrintFooterLines,
            });
            return true;
        }

        /// <summary>
        /// 清理结账付款项目
        /// </summary>
        public static async Task<SettleDataVModel> ClearSettlePaymentItem(long orderId, long paymentId, decimal amount)
        {
            // Same decode path as GetSettleData. The paymentId and amount identify the payment
            // entry to clear.
            var strResult = await PostJsonAsync<string>("PadClearSettlePaymentItem", new { orderId, paymentId, amount });
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            return MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions);
        }

        /// <summary>
        /// 会员卡余额退款
        /// </summary>
        public static async Task<SettleDataVModel> MemberPayRefund(long orderId, long paymentId, decimal refundAmount)
        {
            var strResult = await PostJsonAsync<string>("PadMemberPayRefund", new { orderId, paymentId, refundAmount });
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            return MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions);
        }

        /// <summary>
        /// 取消使用的已付代金券
        /// </summary>
        public static async Task<SettleDataVModel> ReUseTicketPay(long orderId, long paymentId)
        {
            var strResult = await PostJsonAsync<string>("PadReUseTicketPay", new { orderId, paymentId });
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            return MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions);
        }

        /// <summary>
        /// 代金券支付
        /// </summary>
        public static async Task<SettleDataVModel> GrouponPaymentTicketPay(long orderId, int paymentPatternId, string ticketData, string grouponCode)
        {
            var strResult = await PostJsonAsync<string>("PadGrouponPaymentTicketPay", new { orderId, paymentPatternId, ticketData, grouponCode });
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            return MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions);
        }

        /// <summary>
        /// 创建挂单
        /// </summary>
        /// <param name="orderId"></param>
        /// <param name="dishes"></param>
        public static async Task CreateRestaurantHangDish(long orderId, List<OrderDishViewModel> dishes)
        {
            // Packs dishes the same way as SaveOrderDishes, but without the empty check or the
            // staff stamping. A null list serialises to the JSON text "null".
            var strContent = JsonConvert.SerializeObject(dishes);
            var dishesStr = Convert.ToBase64String(CompressUtil.CompressByZstd(System.Text.Encoding.UTF8.GetBytes(strContent)));
            var checkSum = strContent.GetHashCode().ToStr();

            await PostJsonAsync<string>("PadCreateRestaurantHangDish", new
            {
                orderId,
                dishesStr,
                checkSum
            });
        }

        /// <summary>
        /// 删除挂单
        /// </summary>
        /// <param name="hangDishId"></param>
        public static async Task DeleteRestaurantHangDish(long hangDishId)
        {
            await PostJsonAsync<string>("PadDeleteRestaurantHangDish", new { hangDishId });
        }

        public static async Task<SettleDataVModel> CancelTempMemberPreferential(long orderId)
        {
            var strResult = await PostJsonAsync<string>("PadCancelTempMemberPreferential", new { orderId });
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(strResult));
            return MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions);
        }

        public static async Task<(SettleDataVModel settleData, bool canUseMemberPreferential)> ApplyTempMemberCard(long orderId, MemberCardViewModel preferentialMemberCard, MemberCardViewModel payMemberCard)
        {
            // Each card is sent as a JSON string, or as an empty string when it is null. The
            // response wraps compressed settle data in its SettleData field, next to a flag that
            // is passed back unchanged.
            var result = await PostJsonAsync<ApplyTempMemberCardResponse>("PadApplyTempMemberCard", new
            {
                orderId,
                preferentialMemberCardStr = preferentialMemberCard == null ? string.Empty : JsonConvert.SerializeObject(preferentialMemberCard),
                payMemberCardStr = payMemberCard == null ? string.Empty : JsonConvert.SerializeObject(payMemberCard)
            });

            // A null or empty SettleData makes FromBase64String or the deserialiser throw. That
            // exception reaches the caller unwrapped.
            var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(result.SettleData));
            return (MessagePackSerializer.Deserialize<SettleDataVModel>(dataBytes, settleSerializerOptions), result.CanUseMemberPreferential);
        }

        public static async Task<GetBaseDataResponse> GetBaseData(GetBaseDataRequest request)
        {
            // A null or empty response returns null without decoding. Otherwise the Base64, Zstd
            // and MessagePack work runs on a thread-pool thread.
            var data = await PostJsonAsync<string>("PadGetBaseData", request);
            if (!data.IsNullOrEmpty())
            {
                // The TaskCompletionSource carries the result back from the Task.Run body, which
                // is not awaited itself. Both success and failure are reported through SetResult
                // or SetException.
                TaskCompletionSource<GetBaseDataResponse> tcs = new TaskCompletionSource<GetBaseDataResponse>();
                // Moves the decompression and deserialisation off the calling thread, so the
                // awaiting context is not blocked while a large payload is decoded.
                Task.Run(() => 
                {
                    try
                    {
                        var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(data));
                        if (!dataBytes.IsNullOrEmpty())
                        {
                            tcs.SetResult(MessagePackSerializer.Deserialize<GetBaseDataResponse>(dataBytes, MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance)));
                        }
                        else
                        {
                            tcs.SetResult(null);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception is stored in the task, so the await below rethrows it. It
                        // is not converted to a MessageException.
                        tcs.SetException(ex);
                    }
                });
                // WaitAsync with CancellationToken.None never cancels, so this simply awaits the
                // completion source.
                return await tcs.Task.WaitAsync(System.Threading.CancellationToken.None);
            }
            return null;
        }

        #region 用户登录认证

        /// <summary>
        /// 构造请求数据
        /// </summary>
        /// <returns></returns>
        private static IFlurlRequest BuildRequest(string action, int timeout = 0, bool useCloud = false, string apiUrl = null)
        {
            // Builds the Cyterel-Header string in the same form as CheckApiIsOk(string, int).
            string deviceInfo = $"AppSign=newPad;DeviceId={GetDeviceId()};IP=;";
            deviceInfo += $"DeviceType=1";
            string requestUrl = string.Empty;
            // Either the global UseCloud or this call's useCloud selects the cloud form. For
            // example, ShopCode "S01" and action "PadLogin" give
            // "{CloudApiUrl}/S01/EMenuCloud/PadLogin", while local mode gives WebApiUrl +
            // "/PadApi/PadLogin". A non-blank apiUrl replaces the base in either form.
            if (BusinessConsts.UseCloud || useCloud)
            {
                if (apiUrl.IsNullOrWhiteSpace())
                {
                    requestUrl = $"{BusinessConsts.CloudApiUrl}/{BusinessConsts.ShopCode}/EMenuCloud/{action}";
                }
                else
                {
                    requestUrl = $"{apiUrl}/{BusinessConsts.ShopCode}/EMenuCloud/{action}";
                }
            }
            else
            {
                if (apiUrl.IsNullOrWhiteSpace())
                {
                    requestUrl = BusinessConsts.WebApiUrl + "/PadApi/" + action;
                }
                else
                {
                    requestUrl = apiUrl + "/PadApi/" + action;
                }
            }
            // The header values are read when the request is built. A later change to SessionID or
            // CurrentStaffId affects only requests built afterwards.
            var request = requestUrl
                .WithHeader("shop-key", EncodingShopKey())
                .WithHeader("operator", BusinessConsts.CurrentStaffId)
                .WithHeader("Cyterel-Header", deviceInfo)
                .WithHeader("SessionID", BusinessConsts.SessionID)
                .WithTimeout(timeout > 0 ? timeout : RequestTimeout);

            return request;
        }

        /// <summary>
        /// 处理返回数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="result"></param>
        /// <returns></returns>
        private static T DisposeResult<T>(string result, bool useCloud = false)
        {
            // Unpacks the envelope by status. Status 0 is a business error, 3 means the session
            // expired, 2 asks for authorisation (this is what drives PostJsonAsync's retry), and
            // any other status is success. The cloud-or-local test matches BuildRequest's, so the
            // URL form and the envelope parser always switch together.
            T resultData = default;
            if (BusinessConsts.UseCloud || useCloud)
            {
                var cloudResult = JsonConvert.DeserializeObject<CloudPosPadActionResult>(result);
                if (cloudResult.status == 0)
                {
                    if (cloudResult.data.IsNullOrWhiteSpace()) { throw new MessageException("业务请求错误"); }
                    // In the cloud envelope the error text is itself JSON-encoded, so it is
                    // deserialised as a string to strip the quotes. For example, a data value of
                    // "\"Out of stock\"" becomes Out of stock.
                    throw new MessageException(JsonConvert.DeserializeObject<string>(cloudResult.data));
                }

                if (cloudResult.status == 3)
                {
                    // The login-changed event is sent before the throw, so listeners are notified
                    // while the caller still receives the exception.
                    EventsManager.MsgEvent.Send(ConstsEvents.LOGIN_USER_CHANGED, true);
                    throw new MessageException("登录已失效，需要重新登录");
                }

                if (cloudResult.status == 2)
                {
                    throw new AuthorizationException(JsonConvert.DeserializeObject<string>(cloudResult.data));
                }

                try
                {
                    // Blank data yields default(T): null for reference types, 0 for long, false
                    // for bool.
                    if (string.IsNullOrWhiteSpace(cloudResult.data))
                    {
                        return default;
                    }

                    // When compressed is true, data holds Base64 of Zstd-compressed UTF-8 JSON.
                    // Otherwise it holds the JSON text directly.
                    if (cloudResult.compressed)
                    {
                        var dataBytes = CompressUtil.UnCompressByZstd(Convert.FromBase64String(cloudResult.data));
                        return JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(dataBytes));
                    }
                    else
                    {
                        return JsonConvert.DeserializeObject<T>(cloudResult.data);
                    }
                }
                catch
                {
                    throw;
                }
            }
            else
            {
                // The local envelope is parsed as a generic wrapper typed to T. Error texts use
                // data.ToStr() rather than a second JSON decode.
                var posPadResult = JsonConvert.DeserializeObject<PosPadActionResult<T>>(result);
                if (posPadResult.status == 0)
                {
                    throw new MessageException(posPadResult.data.ToStr());
                }

                if (posPadResult.status == 3)
                {
                    EventsManager.MsgEvent.Send(ConstsEvents.LOGIN_USER_CHANGED, true);
                    throw new MessageException("登录已失效，需要重新登录");
                }

                if (posPadResult.status == 2)
                {
                    throw new AuthorizationException(posPadResult.data.ToStr());
                }

                try
                {
                    resultData = posPadResult.GetData();
                }
                catch
                {
                    throw;
                }
            }
            return resultData;
        }

        /// <summary>
        /// 构造ShopKey
        /// </summary>
        /// <returns></returns>
        private static string EncodingShopKey()
        {
            // The shop-key header carries the MD5 of ShopKey followed by ShopCode. For example,
            // key "k" and code "S01" hash the text "kS01".
            return SecurityUtil.ConvertToMD5(BusinessConsts.ShopKey + BusinessConsts.ShopCode);
        }
        #endregion 用户登录认证

        #endregion Private
        #endregion 方法
    }
}
