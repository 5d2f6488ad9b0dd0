/*
 * Builds the endpoint addresses of the payment gateway. Every property joins one base address
 * constant with a fixed path, so changing that constant moves all endpoints at once. Each getter
 * formats a new string on every read, and nothing is cached. All paths sit under Trade except
 * SyncOrderStatus, which lives under Activity.
 */
namespace VelviNix
{
    public class ApiUrl
    {
        /// <summary>
        /// Holds scheme, host and version segment. The getters add a slash before their path, so
        /// the value must not end with a slash or the URLs get a double slash.
        /// </summary>
        private const string defaultGeteway = "https://pay.gateway.example/v1.1";

        /// <summary>
        /// JsPay网关地址
        /// </summary>
        public static string JsPayGateway
        {
            get
            {
                string url = defaultGeteway;
                // string.Format puts the base into {0}, giving the base followed by /Trade/JsPay.
                // VelviNixApi.JsPay posts its JsPayOrderParam objects here.
                url =string.Format("{0}/Trade/JsPay", url);
                return url;
            }
        }

        /// <summary>
        /// 微信小程序支付
        /// </summary>
        public static string MiniPayGateway
        {
            get
            {
                string url = defaultGeteway;
                // VelviNixApi.MiniPay sends the same JsPayOrderParam shape as JsPay, and only this
                // path differs.
                url = string.Format("{0}/Trade/MiniPay", url);
                return url;
            }
        }

        /// <summary>
        /// H5支付网关地址
        /// </summary>
        public static string H5PayGateway
        {
            get
            {
                string url = defaultGeteway;
                url = string.Format("{0}/Trade/H5Pay", url);
                return url;
            }
        }

        /// <summary>
        /// 扫码支付（聚合支付码）
        /// </summary>
        public static string QrCodePayGateway
        {
            get
            {
                string url = defaultGeteway;
                // This path is the same as QuickPayGateway's, so QrCodePay and QuickPay reach one
                // endpoint with different parameter objects.
                url = string.Format("{0}/Trade/QuickPay", url);
                return url;
            }
        }

        /// <summary>
        /// 扫码支付（付款码）
        /// </summary>
        public static string BarcodePayGateway
        {
            get
            {
                string url = defaultGeteway;
                // Used for paying with a code the customer presents, with BarcodePayOrderParam
                // carrying it in auth_code.
                url = string.Format("{0}/Trade/BarcodePay", url);
                return url;
            }
        }

        /// <summary>
        /// 查询OPENID
        /// </summary>
        public static string QueryOpenidGateway
        {
            get
            {
                string url = defaultGeteway;
                url = string.Format("{0}/Trade/QueryOpenid", url);
                return url;
            }
        }

        /// <summary>
        /// 手机WAP支付
        /// </summary>
        public static string WapPayGateway
        {
            get
            {
                string url = defaultGeteway;
                url = string.Format("{0}/Trade/WapPay", url);
                return url;
            }
        }

        /// <summary>
        /// 关闭订单
        /// </summary>
        public static string CloseOrderGateway
        {
            get
            {
                string url = defaultGeteway;
                url = string.Format("{0}/Trade/CloseOrder", url);
                return url;
            }
        }

        /// <summary>
        /// 订单退款
        /// </summary>
        public static string RefundGateway
        {
            get
            {
                string url = defaultGeteway;
                // After a refund request is sent here, VelviNixApi.Refund polls
                // QueryRefundOrderGateway for its final state.
                url = string.Format("{0}/Trade/Refund", url);
                return url;
            }
        }

        /// <summary>
        /// 订单查询
        /// </summary>
        public static string QueryOrderGateway
        {
            get
            {
                string url = defaultGeteway;
                url = string.Format("{0}/Trade/QueryOrder", url);
                return url;
            }
        }

        /// <summary>
        /// 退款订单查询
        /// </summary>
        public static string QueryRefundOrderGateway
        {
            get
            {
                string url = defaultGeteway;
                url = string.Format("{0}/Trade/QueryRefundOrder", url);
                return url;
            }
        }

        /// <summary>
        /// 同步订单状态
        /// </summary>
        public static string SyncOrderStatus
        {
            get
            {
                string url = defaultGeteway;
                // The only endpoint outside Trade. VelviNixApi.SyncOrderStatus reaches it through
                // SendNoSign, not Send.
                url = string.Format("{0}/Activity/SynchronizeOrderStatus", url);
                return url;
            }
        }

        /// <summary>
        /// 云闪付扫码
        /// </summary>
        public static string QuickPayGateway
        {
            get
            {
                string url = defaultGeteway;
                url = string.Format("{0}/Trade/QuickPay", url);
                return url;
            }
        }
    }
}
