using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Reflection;
using App.Crypto;

namespace VelviNix
{
    /// <summary>
    /// Base class for all request parameters. Each instance gets a fresh nonce when it is
    /// constructed.
    /// </summary>
    public class ApiParam
    {
        

        public ApiParam()
        {
            // The nonce is a GUID's 32-bit hash written in decimal, for example "-1534200317".
            // That stays well inside the 32-character limit, but it can be negative and it is not
            // unique.
            nonce_str = Guid.NewGuid().GetHashCode().ToString();
        }

        /// <summary>
        /// 商户号
        /// </summary>
        public string merchant_code { get; set; }

        /// <summary>
        /// 随机字符串，长度为32位以内
        /// </summary>
        public string nonce_str { get; set; }

        /// <summary>
        /// Builds the parameters to be signed, sorted by property name in ordinal order. Null and
        /// empty values are left out, so an unset optional field is not signed.
        /// </summary>
        internal SortedDictionary<string,string> ToSortedParams()
        {
            var parameters = new SortedDictionary<string, string>();
            //生成签名字符串
            foreach (PropertyInfo pi in PropertyCache.GetFilteredProperties(this.GetType(), "sign"))
            {
                // Value-type properties are never null. An int amount of 0 is therefore still sent
                // as "0".
                object val = pi.GetValue(this, null);
                if (val != null && !string.IsNullOrEmpty(val.ToString()))
                {
                    // Values use ToString() with the current culture, which matters for the
                    // decimal and DateTime properties in any derived type.
                    parameters.Add(pi.Name, val.ToString());
                }
            }
            return parameters;
        }
    }

    public class BarcodePayOrderParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 交易金额
        /// </summary>
        public int amount { get; set; }


        /// <summary>
        /// 异步通知回调接口
        /// </summary>
        public string notify_url { get; set; }

        /// <summary>
        /// 付款码，微信支付宝通用
        /// </summary>
        public string auth_code { get; set; }

        /// <summary>
        /// 商品描述信息
        /// </summary>
        public string body { get; set; }
    }
    public class BarcodePayOrderResult : ApiResponse
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 通道二维码URL
        /// </summary>
        public string td_code { get; set; }


        /// <summary>
        /// 扫码支付场景下：为交易流水信息，不需要跳转
        /// APP、小程序、公众号支付场景下：为调起支付前端返回信息，需要跳转使用
        /// </summary>
        public string jspay_info { get; set; }


        /// <summary>
        /// H5、WAP支付场景下：为支付跳转地址
        /// </summary>
        public string jspay_url { get; set; }
        
        /// <summary>
        /// 支付链接参数（已废弃）
        /// </summary>
        public string wap_url { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStaus status { get; set; }
    }
    /// <summary>
    /// The payload of an asynchronous payment callback. CheckSign rebuilds the signed string from
    /// these properties and checks it against sign.
    /// </summary>
    public class CallBackParam
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string merchant_code { get; set; }

        /// <summary>
        /// 平台订单号
        /// </summary>
        public string order_no { get; set; }


        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 支付时间，yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string pay_time { get; set; }

        /// <summary>
        /// 支付状态（0.未支付 1.支付成功 2.支付失败 3.已退款 4.退款失败）
        /// </summary>
        public OrderStaus status { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public int amount { get; set; }

        /// <summary>
        /// 支付渠道
        /// </summary>
        public int pay_way { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        public string sign { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// 校验异步回调签名
        /// </summary>
        /// <param name="aesKey">接口AESKey</param>
        /// <exception cref="ArgumentException">校验不通过时引发的异常</exception>
        public void CheckSign(string aesKey)
        {
            CheckSign(this, aesKey);
        }

        private static void CheckSign(CallBackParam p, string aeskey)
        {
            var parameters = new SortedDictionary<string, string>();
            // This uses GetProperties directly instead of PropertyCache, so each check reflects
            // the type again. Any public property added to this class becomes part of the
            // signature.
            foreach (PropertyInfo pi in p.GetType().GetProperties())
            {
                var val = pi.GetValue(p, null);
                if (pi.Name == "status")
                {
                    // The status is signed as its integer value, not its enum name. For example, a
                    // value whose underlying number is 1 is signed as "1".
                    val = (int)Enum.Parse(typeof(OrderStaus), val.ToString()); 
                }
                parameters.Add(pi.Name, val?.ToString());
            }

            // sign is always a property of this class, so this key is always present, even when
            // the value is null. A null sign is not caught here.
            if (!parameters.ContainsKey("sign"))
            {
                throw new ArgumentException($"缺少参数{"sign"}");
            }
            // The sign field itself and every null or empty value are removed before verifying,
            // matching how the request parameters leave out empty values.
            List<string> list = new List<string>(); list.Add("sign");
            foreach (string key in parameters.Keys)
            {
                // Values of value-type properties such as amount and pay_way are never empty, so
                // they always stay in the signed set.
                if (parameters[key] == null || string.IsNullOrEmpty(parameters[key]))
                {
                    list.Add(key);
                }
            }
            Drop(parameters, list.ToArray());

            Signer.CheckSign(parameters, aeskey, p.sign);
        }

        /// <summary>
        /// Removes the given keys and ignores any that are not present. A null or empty key list
        /// does nothing.
        /// </summary>
        private static void Drop(SortedDictionary<string, string> source, params string[] keys)
        {
            if (keys == null || keys.Length == 0)
            {
                return;
            }
            for (int i = 0; i < keys.Length; i++)
            {
                var key = keys[i];
                if (source.ContainsKey(key))
                {
                    source.Remove(key);
                }
            }
        }
    }
    public class CloseOrderParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }
    }

    public class CloseOrderResult : ApiResponse
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string merchant_code { get; set; }

        /// <summary>
        /// 支付状态
        /// </summary>
        public OrderStaus status { get; set; }


        /// <summary>
        /// 交易金额
        /// </summary>
        public string amount { get; set; }

        /// <summary>
        /// 支付渠道
        /// </summary>
        public int pay_way { get; set; }


        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }
    }
    public class H5PayOrderParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }
        /// <summary>
        /// 支付渠道
        /// </summary>
        public int pay_way { get; set; }
        /// <summary>
        /// 交易金额
        /// </summary>
        public int amount { get; set; }
        /// <summary>
        /// 用户支付完成跳转地址
        /// </summary>
        public string jump_url { get; set; }
        /// <summary>
        /// 异步通知回调接口
        /// </summary>
        public string notify_url { get; set; }
        /// <summary>
        /// 商品描述信息
        /// </summary>
        public string body { get; set; }
    }

    public class H5PayOrderResult : ApiResponse
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 通道二维码URL
        /// </summary>
        public string td_code { get; set; }


        /// <summary>
        /// 扫码支付场景下：为交易流水信息，不需要跳转
        /// APP、小程序、公众号支付场景下：为调起支付前端返回信息，需要跳转使用
        /// </summary>
        public string jspay_info { get; set; }


        /// <summary>
        /// H5、WAP支付场景下：为支付跳转地址
        /// </summary>
        public string jspay_url { get; set; }


        /// <summary>
        /// 支付链接参数（已废弃）
        /// </summary>
        public string wap_url { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStaus status { get; set; }
    }
    public class JsPayOrderParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }

        /// <summary>
        /// 支付渠道
        /// </summary>
        public int pay_way { get; set; }


        /// <summary>
        /// 交易金额
        /// </summary>
        public int amount { get; set; }


        /// <summary>
        /// 异步通知回调接口
        /// </summary>
        public string notify_url { get; set; }

        /// <summary>
        /// 商品描述信息
        /// </summary>
        public string body { get; set; }

        /// <summary>
        /// 用户在发起渠道微信支付宝下的openid(不是特定于公众号的OpenId)
        /// </summary>
        public string openid { get; set; }


        /// <summary>
        /// 微信公众号的APPID
        /// </summary>
        public string appid { get; set; }


        /// <summary>
        /// 计划类型  0包月 1包天 2包次
        /// </summary>
        public sbyte? gold_plan_type { get; set; }


        /// <summary>
        /// 计划详情链接
        /// </summary>
        public string gold_plan_url { get; set; }


        /// <summary>
        /// 传递参数，支付成功后返回
        /// </summary>
        public string attach { get; set; }
    }
    public class JsPayOrderResult : ApiResponse
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 通道二维码URL
        /// </summary>
        public string td_code { get; set; }


        /// <summary>
        /// 扫码支付场景下：为交易流水信息，不需要跳转
        /// APP、小程序、公众号支付场景下：为调起支付前端返回信息，需要跳转使用
        /// </summary>
        public string jspay_info { get; set; }


        /// <summary>
        /// H5、WAP支付场景下：为支付跳转地址
        /// </summary>
        public string jspay_url { get; set; }


        /// <summary>
        /// 支付链接参数（已废弃）
        /// </summary>
        public string wap_url { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStaus status { get; set; }
    }
    public class QrCodePayOrderParam : ApiParam
    {

        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }

        /// <summary>
        /// 支付渠道
        /// </summary>
        public int pay_way { get; set; }


        /// <summary>
        /// 交易金额(分)
        /// </summary>
        public int amount { get; set; }


        /// <summary>
        /// 异步通知回调接口
        /// </summary>
        public string notify_url { get; set; }

        /// <summary>
        /// 商品描述信息
        /// </summary>
        public string body { get; set; }

    }
    public class QrCodePayOrderResult : ApiResponse
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 通道二维码URL
        /// </summary>
        public string td_code { get; set; }


        /// <summary>
        /// 扫码支付场景下：为交易流水信息，不需要跳转
        /// APP、小程序、公众号支付场景下：为调起支付前端返回信息，需要跳转使用
        /// </summary>
        public string jspay_info { get; set; }


        /// <summary>
        /// H5、WAP支付场景下：为支付跳转地址
        /// </summary>
        public string jspay_url { get; set; }


        /// <summary>
        /// 支付链接参数（已废弃）
        /// </summary>
        public string wap_url { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStaus status { get; set; }
    }
    public class QueryOpenidParam : ApiParam
    {
        /// <summary>
        /// 微信分配的公众账号ID（企业号corpid即为此appId）
        /// </summary>
        public string appid { get; set; }


        /// <summary>
        /// 微信授权码，可通过微信授权获得（）
        /// </summary>
        /// <remarks>
        /// https://pay.weixin.qq.com/wiki/doc/api/jsapi.php?chapter=4_9
        /// </remarks>
        public string auth_code { get; set; }
    }
    public class QueryOpenidResult : ApiResponse
    {
        /// <summary>
        /// 微信授权openid
        /// </summary>
        public string openid { get; set; }


        /// <summary>
        /// 企业号子商户的openid
        /// </summary>
        public string sub_openid { get; set; }
    }
    public class QueryOrderParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }
    }

    /// <summary>
    /// pay_time is a DateTime and amount is a decimal here, while the callback uses strings and
    /// ints, so a value the gateway returns in a form Json.NET cannot convert fails to deserialise.
    /// </summary>
    public class QueryOrderResult : ApiResponse
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string merchant_code { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 支付时间，yyyy-MM-dd HH:mm:ss
        /// </summary>
        public DateTime pay_time { get; set; }

        /// <summary>
        /// 支付状态（0.未支付 1.支付成功 2.支付失败 3.已退款 4.退款失败）
        /// </summary>
        public OrderStaus status { get; set; }

        /// <summary>
        /// 交易金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 支付渠道
        /// </summary>
        public int pay_way { get; set; }
    }
    public class QueryRefundOrderParam : ApiParam
    {
        /// <summary>
        /// 退款订单号
        /// </summary>
        public string out_refund_no { get; set; }

    }
    public class QueryRefundOrderResult : ApiResponse
    {
        /// <summary>
        /// 商户号
        /// </summary>
        public string merchant_code { get; set; }

        /// <summary>
        /// 退款状态（0.退款中 1.退款成功 2.退款失败 3.转入代发）
        /// </summary>
        public OrderStaus status { get; set; }


        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 平台退款单号
        /// </summary>
        public string refund_no { get; set; }


        /// <summary>
        /// 商户退款单号
        /// </summary>
        public string out_refund_no { get; set; }


        /// <summary>
        /// 退款金额
        /// </summary>
        public string refund_amount { get; set; }


        /// <summary>
        /// 交易金额
        /// </summary>
        public string total_amount { get; set; }


        /// <summary>
        /// 退款时间，yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string refund_time { get; set; }
    }
    public class QuickPayOrderParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 交易金额
        /// </summary>
        public int amount { get; set; }


        /// <summary>
        /// 异步通知回调接口
        /// </summary>
        public string notify_url { get; set; }

        /// <summary>
        /// 商品描述信息
        /// </summary>
        public string body { get; set; }


        /// <summary>
        /// 分期期数
        /// </summary>
        public int installment_number { get; set; }

    }
    public class RefundParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 退款单号（支付宝订单号不可重复，且退款单长度不大于64位）
        /// </summary>
        public string out_refund_no { get; set; }


        /// <summary>
        /// 退款金额（支付宝必填参数，微信不必填）
        /// </summary>
        public int refund_amount { get; set; }


        /// <summary>
        /// 支付时间，yyyy-MM-dd HH:mm:ss（用于订单退款，微信需要传）
        /// </summary>
        public string pay_time { get; set; }
    }

    public class RefundResult : ApiResponse
    {
        /// <summary>
        /// 商户退款单号
        /// </summary>
        public string out_refund_no { get; set; }


        /// <summary>
        /// 商户订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 平台退款单号
        /// </summary>
        public string refund_no { get; set; }


        /// <summary>
        /// 交易金额
        /// </summary>
        public string total_amount { get; set; }


        /// <summary>
        /// 订单余额
        /// </summary>
        public string order_balance { get; set; }
    }

    public class SyncOrderStatusParam : ApiParam
    {
        /// <summary>
        /// 微信子应用APPID
        /// </summary>
        public string sub_appid { get; set; }

        /// <summary>
        /// 店铺ID
        /// </summary>
        public string out_shop_no { get; set; }

        /// <summary>
        /// 直接传微信用户子OPENID
        /// </summary>
        public string sub_openid { get; set; }

        /// <summary>
        /// JOIN 系统登录Token，多种登录方式获取
        /// </summary>
        public string login_token { get; set; }

        /// <summary>
        /// 订单入口
        /// </summary>
        public string order_entry { get; set; }

        /// <summary>
        /// 订单原始金额
        /// </summary>
        public int total_amount { get; set; }


        /// <summary>
        /// 优惠金额
        /// </summary>
        public int discount_amount { get; set; }


        /// <summary>
        /// 用户实际支付金额
        /// </summary>
        public int user_amount { get; set; }


        /// <summary>
        /// 订单状态
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 订单变更时间
        /// </summary>
        public string action_time { get; set; }


        /// <summary>
        /// 用户下单时间，格式：YYYY-MM-DD HH:MM:SS
        /// </summary>
        public string pay_time { get; set; }


        /// <summary>
        /// 平台订单ID
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 客户端店铺订单ID
        /// </summary>
        public string out_order_no { get; set; }


        /// <summary>
        /// 客户端桌台号
        /// </summary>
        public string out_table_no { get; set; }

        /// <summary>
        /// 就餐人数
        /// </summary>
        public int people_count { get; set; }

        /// <summary>
        /// 订单关联的商户码
        /// </summary>
        public string jsh_merchant_code { get; set; }


        /// <summary>
        /// 订单菜品明细
        /// </summary>
        public List<SyncOrderDish> dish_list { get; set; }

    }
    public class SyncOrderDish
    {
        /// <summary>
        /// 客户端菜品ID
        /// </summary>
        public string out_dish_no { get; set; }

        /// <summary>
        /// 菜品名称
        /// </summary>
        public string name { get; set; }


        /// <summary>
        /// 售价
        /// </summary>
        public int price { get; set; }

        /// <summary>
        /// 度量单位
        /// </summary>
        public string unit { get; set; }

        /// <summary>
        /// 菜品天然计量值
        /// </summary>
        public decimal count { get; set; }

        /// <summary>
        /// 菜品优惠信息
        /// </summary>
        public int discount { get; set; }

        /// <summary>
        /// 菜品分类
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 排序权重（0最低，数值越大越靠前）
        /// </summary>
        public int priority { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        public SyncOrderDishProperties properties { get; set; }
    }

    public class SyncOrderDishProperties
    {
        /// <summary>
        /// 口味
        /// </summary>
        public string taste { get; set; }


        /// <summary>
        /// 风味
        /// </summary>
        public string cuisine { get; set; }


        /// <summary>
        /// 主料
        /// </summary>
        public string main_material { get; set; }


        /// <summary>
        /// 辅料
        /// </summary>
        public string ingredients { get; set; }


        /// <summary>
        /// 其他
        /// </summary>
        public string others { get; set; }
    }
    /// <summary>
    /// code and message carry the error body of the sync endpoint, which is a separate format from
    /// the standard response fields.
    /// </summary>
    public class SyncOrderStatusResult: ApiResponse
    {

        /// <summary>
        /// 错误码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 报错消息
        /// </summary>
        public string message { get; set; }
    }
    public class SyncOrderStatusDetail
    {
        /// <summary>
        /// 出现问题的字段
        /// </summary>
        public string field { get; set; }

        /// <summary>
        /// 出现错误的字段值
        /// </summary>
        public string value { get; set; }

        /// <summary>
        /// 说明具体原因
        /// </summary>
        public string issue { get; set; }

        /// <summary>
        /// 错误自己
        /// </summary>
        public string location { get; set; }
    }
    public class WapPayOrderParam : ApiParam
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 交易金额
        /// </summary>
        public int amount { get; set; }


        /// <summary>
        /// 支付渠道
        /// </summary>
        public int pay_way { get; set; }


        /// <summary>
        /// 异步通知回调接口
        /// </summary>
        public string notify_url { get; set; }

        /// <summary>
        /// 商品描述信息
        /// </summary>
        public string body { get; set; }

    }
    public class WapPayOrderResult : ApiResponse
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }


        /// <summary>
        /// 通道二维码URL
        /// </summary>
        public string td_code { get; set; }


        /// <summary>
        /// 扫码支付场景下：为交易流水信息，不需要跳转
        /// APP、小程序、公众号支付场景下：为调起支付前端返回信息，需要跳转使用
        /// </summary>
        public string jspay_info { get; set; }


        /// <summary>
        /// H5、WAP支付场景下：为支付跳转地址
        /// </summary>
        public string jspay_url { get; set; }


        /// <summary>
        /// 支付链接参数（已废弃）
        /// </summary>
        public string wap_url { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStaus status { get; set; }
    }
}
