/*
 * Wraps the payment gateway in one client object. Most request methods fill a parameter object
 * from their arguments plus the stored merchant code, then hand it to RequestSender.Send together
 * with an endpoint from ApiUrl and the stored private and AES keys, returning the typed result
 * task. Refund adds a follow-up loop that queries the refund order until it reaches a final
 * status. SyncOrderStatus instead passes a caller-built body through SendNoSign. The static
 * members set a user agent shared by all instances and write tagged log lines, and
 * VelviNixException is a plain exception type with an optional message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Flurl;
using Flurl.Http;
using App.Crypto;

namespace VelviNix
{
    public class VelviNixApi
    {
        /// <summary>
        /// Copied into merchant_code of each parameter object that the request methods build.
        /// </summary>
        private string _merchantCode;
        /// <summary>
        /// Neither key is read by this class itself. Both are passed unchanged to RequestSender on
        /// every call, including SyncOrderStatus.
        /// </summary>
        private string _privateKey;
        private string _aesKey;
        /// <summary>
        /// Only read in the constructor, where it is handed to RequestSender. Nothing here changes
        /// it later.
        /// </summary>
        bool _forceErrorOnBusinessFailed;
        private RequestSender _requester;

        /// <summary>
        /// 创建一个支付API客户端
        /// </summary>
        /// <param name="merchantCode">商户号</param>
        /// <param name="privateKey">商户私钥（RSA）</param>
        /// <param name="aesKey">平台私钥（AES）</param>
        /// <param name="forceErrorOnBusinessFailed">当状态码为200但业务失败时抛出异常</param>
        public VelviNixApi(string merchantCode, string privateKey, string aesKey, bool forceErrorOnBusinessFailed = false)
        {
            _merchantCode = merchantCode;
            _privateKey = privateKey;
            _aesKey = aesKey;
            _forceErrorOnBusinessFailed = forceErrorOnBusinessFailed;
            // One sender per client, so every request from this instance shares the same
            // business-failure behaviour chosen at construction.
            _requester = new RequestSender(_forceErrorOnBusinessFailed);
        }

        /// <summary>
        /// H5支付
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="payWay">支付渠道</param>
        /// <param name="amount">交易金额</param>
        /// <param name="jump_url">用户支付完成跳转地址</param>
        /// <param name="notify_url">异步通知回调接口</param>
        /// <param name="body">商品描述信息</param>
        public Task<H5PayOrderResult> H5Pay(string out_trade_no, PayWay payWay, int amount, string jump_url, string notify_url, string body)
        {
            // pay_way takes the numeric value of the PayWay enum member, and amount is passed
            // through as an int.
            var p = new H5PayOrderParam { pay_way = (int)payWay, amount = amount, jump_url = jump_url, notify_url = notify_url, out_trade_no = out_trade_no, body = body, merchant_code = _merchantCode };
            return _requester.Send<H5PayOrderResult>(ApiUrl.H5PayGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// 扫码支付
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="payWay">支付渠道</param>
        /// <param name="amount">交易金额</param>
        /// <param name="notify_url">异步通知回调接口</param>
        /// <param name="body">商品描述信息</param>
        /// <returns></returns>
        public async Task<QrCodePayOrderResult> QrCodePay(string out_trade_no, PayWay payWay, int amount, string notify_url, string body)
        {
            var p = new QrCodePayOrderParam { pay_way = (int)payWay, amount = amount, notify_url = notify_url, out_trade_no = out_trade_no, body = body, merchant_code = _merchantCode };
            var result = await _requester.Send<QrCodePayOrderResult>(ApiUrl.QrCodePayGateway, _privateKey, _aesKey, p);

            // Copies the returned payment link into td_code, so after this call both fields hold
            // the same value whatever the gateway put in td_code.
            result.td_code = result.jspay_url;
            return result;
        }

        /// <summary>
        /// 扫码支付
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="payWay">支付渠道</param>
        /// <param name="amount">交易金额</param>
        /// <param name="notify_url">异步通知回调接口</param>
        /// <param name="body">商品描述信息</param>
        /// <param name="auth_code">付款码</param>
        /// <returns></returns>
        public Task<BarcodePayOrderResult> BarcodePay(string out_trade_no, PayWay payWay, int amount, string notify_url, string body, string auth_code)
        {
            var p = new BarcodePayOrderParam { amount = amount, notify_url = notify_url, out_trade_no = out_trade_no, body = body, auth_code = auth_code, merchant_code = _merchantCode };
            return _requester.Send<BarcodePayOrderResult>(ApiUrl.BarcodePayGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// 查询OpenId，并绑定公众号
        /// </summary>
        /// <param name="appId">微信应用APPID</param>
        /// <param name="autoCode">微信授权码，可通过微信授权获得，获取方式参考https://pay.weixin.qq.com/wiki/doc/api/jsapi.php?chapter=4_9</param>
        public Task<QueryOpenidResult> QueryOpenid(string appId, string autoCode)
        {
            // The autoCode argument is sent in the auth_code property.
            var p = new QueryOpenidParam { appid = appId, auth_code = autoCode, merchant_code = _merchantCode };
            return _requester.Send<QueryOpenidResult>(ApiUrl.QueryOpenidGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// JS支付
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="payWay">支付渠道</param>
        /// <param name="amount">交易金额</param>
        /// <param name="notify_url">异步通知回调接口</param>
        /// <param name="body">商品描述信息</param>
        /// <param name="openId">用户OPENID</param>
        /// <param name="appid">微信APPID</param>
        /// <returns></returns>
        public Task<JsPayOrderResult> JsPay(string out_trade_no, PayWay payWay, int amount, string notify_url, string body, string openId, string appid,
            sbyte? gold_plan_type, string gold_plan_url, string attach = null)
        {
            // gold_plan_type, gold_plan_url and attach may be null and are passed through exactly
            // as given.
            var p = new JsPayOrderParam {
                amount = amount, merchant_code = _merchantCode, notify_url = notify_url, out_trade_no = out_trade_no, body = body, openid = openId, pay_way = (int)payWay, appid = appid,
                gold_plan_url = gold_plan_url,
                gold_plan_type = gold_plan_type,
                attach = attach };
            return _requester.Send<JsPayOrderResult>(ApiUrl.JsPayGateway, _privateKey, _aesKey, p);
        }

        public Task<JsPayOrderResult> JsPay(string out_trade_no, PayWay payWay, int amount, string notify_url, string body, string openId, string appid)
        {
            // Delegates to the full overload with null for both plan fields and for attach.
            return JsPay(out_trade_no, payWay, amount, notify_url, body, openId, appid, null, null, null);
        }

        /// <summary>
        /// 微信小程序支付
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="amount">交易金额</param>
        /// <param name="notify_url">异步通知回调接口</param>
        /// <param name="body">商品描述信息</param>
        /// <param name="openId">用户OPENID</param>
        /// <param name="appid">微信小程序ID</param>
        /// <returns></returns>
        public Task<JsPayOrderResult> MiniPay(string out_trade_no, int amount, string notify_url, string body, string openId, string appid)
        {
            // Reuses JsPayOrderParam and JsPayOrderResult but posts to MiniPayGateway, with
            // pay_way fixed at 1 instead of a caller-chosen PayWay.
            var p = new JsPayOrderParam { amount = amount, merchant_code = _merchantCode, notify_url = notify_url, out_trade_no = out_trade_no, body = body, openid = openId, pay_way = 1, appid = appid };
            return _requester.Send<JsPayOrderResult>(ApiUrl.MiniPayGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// Wap支付
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="payWay">支付渠道</param>
        /// <param name="amount">交易金额</param>
        /// <param name="notify_url">异步通知回调接口</param>
        /// <param name="body">商品描述信息</param>
        /// <returns></returns>
        public Task<WapPayOrderResult> WapPay(string out_trade_no, PayWay payWay, int amount, string notify_url, string body)
        {
            var p = new WapPayOrderParam { amount = amount, notify_url = notify_url, out_trade_no = out_trade_no, body = body, pay_way = (int)payWay, merchant_code = _merchantCode };
            return _requester.Send<WapPayOrderResult>(ApiUrl.WapPayGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// 云闪付快捷
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="installment_number">分期期数</param>
        /// <param name="amount">交易金额</param>
        /// <param name="notify_url">异步通知回调接口</param>
        /// <param name="body">商品描述信息</param>
        /// <returns></returns>
        public Task<QrCodePayOrderResult> QuickPay(string out_trade_no, int installment_number, int amount, string notify_url, string body)
        {
            // The result is typed as QrCodePayOrderResult, but unlike QrCodePay this method does
            // not copy jspay_url into td_code.
            var p = new QuickPayOrderParam { amount = amount, notify_url = notify_url, out_trade_no = out_trade_no, body = body, merchant_code = _merchantCode, installment_number = installment_number };
            return _requester.Send<QrCodePayOrderResult>(ApiUrl.QuickPayGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// 关闭订单，只有未付款的的订单可以关闭
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        public Task<CloseOrderResult> CloseOrder(string out_trade_no)
        {
            var p = new CloseOrderParam { merchant_code = _merchantCode, out_trade_no = out_trade_no };
            return _requester.Send<CloseOrderResult>(ApiUrl.CloseOrderGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// 订单退款
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="out_refund_no">退款号</param>
        /// <param name="refund_amount">退款金额</param>
        /// <param name="pay_time">支付时间,yyyy-MM-dd HH:mm:ss</param>
        /// <remarks>微信支付需要订单支付时间</remarks>
        public async Task<RefundResult> Refund(string out_trade_no, string out_refund_no, int refund_amount, string pay_time)
        {
            var p = new RefundParam { merchant_code = _merchantCode, out_trade_no = out_trade_no, out_refund_no = out_refund_no, refund_amount = refund_amount, pay_time = pay_time };
            // This first result is what the method returns. The queries below can only confirm it
            // or overwrite its code and message.
            var result = await _requester.Send<RefundResult>(ApiUrl.RefundGateway, _privateKey, _aesKey, p);

            // Polling starts only when the gateway accepted the refund. Otherwise the first result
            // goes back to the caller unchanged.
            if (result.BusinessSuccessful)
            {
                // i runs from 0 to 10 inclusive, so at most 11 queries are made, one right after
                // another with no wait between them.
                for (int i = 0; i <= 10; i++)
                {
                    var refundResult = await QueryRefundOrder(out_refund_no);

                    // A query that fails at business level is ignored, and the loop moves on to
                    // the next attempt.
                    if (refundResult.BusinessSuccessful)
                    {
                        // Any status other than these two, such as one still in progress, lets the
                        // loop query again.
                        if (refundResult.status == OrderStaus.RefundFail || refundResult.status == OrderStaus.RefundSuccess)
                        {
                            if (refundResult.status == OrderStaus.RefundSuccess) return result;
                            // On a final refund failure, the code is overwritten with "-1" and the
                            // message from the refund query replaces the original one.
                            result.result_code = "-1";
                            result.result_msg = refundResult.result_msg;

                            return result;
                        }
                    }
                }
            }

            // Reached when the refund request itself failed, or when all 11 queries passed without
            // a final refund status. In the latter case the caller gets the original, unconfirmed
            // result.
            return result;
        }

        /// <summary>
        /// 订单退款
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        /// <param name="out_refund_no">退款号</param>
        /// <param name="refund_amount">退款金额</param>
        public Task<RefundResult> Refund(string out_trade_no, string out_refund_no, int refund_amount)
        {
            // Passes string.Empty as pay_time, keeping the other three arguments unchanged.
            return this.Refund(out_trade_no, out_refund_no, refund_amount, string.Empty);
        }

        /// <summary>
        /// 查询订单状态
        /// </summary>
        /// <param name="out_trade_no">订单号</param>
        public Task<QueryOrderResult> QueryOrder(string out_trade_no)
        {
            var p = new QueryOrderParam { merchant_code = _merchantCode, out_trade_no = out_trade_no };
            return _requester.Send<QueryOrderResult>(ApiUrl.QueryOrderGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// 查询退款订单状态
        /// </summary>
        /// <param name="out_refund_no">退款号</param>
        public Task<QueryRefundOrderResult> QueryRefundOrder(string out_refund_no)
        {
            var p = new QueryRefundOrderParam { merchant_code = _merchantCode, out_refund_no = out_refund_no };
            return _requester.Send<QueryRefundOrderResult>(ApiUrl.QueryRefundOrderGateway, _privateKey, _aesKey, p);
        }

        /// <summary>
        /// 同步订单状态
        /// </summary>
        /// <remarks>
        /// 请使用SyncOrderStatusParam对象描述订单内容
        /// </remarks>
        public Task<SyncOrderStatusResult> SyncOrderStatus(string body)
        {
            // The list holds only 204 No Content and is handed to SendNoSign along with the raw
            // body.
            var okstatus = new List<HttpStatusCode>{ HttpStatusCode.NoContent };
            // The body is sent as the caller gives it, with no parameter object built and no
            // merchant code added here.
            return this._requester.SendNoSign<SyncOrderStatusResult>(ApiUrl.SyncOrderStatus, _privateKey, _aesKey, body, okstatus);
        }

        /// <summary>
        /// 设置自定义的User-Agent头
        /// </summary>
        /// <param name="userAgent">自定义的头</param>
        /// <remarks>设置User-Agent后，连接池将关闭。设置User-Agent并非线程安全的操作。</remarks>
        public static void SetUserAgent(string userAgent)
        {
            // Written to a static member of D, so it affects every VelviNixApi instance rather
            // than just one.
            App.Crypto.D.user_agent = userAgent;
        }

        internal static void LogInfo(string msg)
        {
            // Every message gets the same fixed tag in front, so lines from this client can be
            // picked out in the shared log.
            var message = $"[lorratec] {msg}";
            DALLALIN.RMS.Common.Log.LogUtil.Info(message);
        }
    }

    /// <summary>
    /// Derives directly from Exception and adds nothing beyond its two constructors.
    /// </summary>
    public class VelviNixException : Exception
    {
        public VelviNixException() : base()
        {

        }

        public VelviNixException(string message) : base(message)
        {

        }
    }
}
