using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Store registration result sent back by the server.
    /// </summary>
    [Serializable]
    public class RegisterShopResultDTO
    {
        //注册状态码描述，注册通知必加
        public string Code { get; set; }

        //服务器颁发的唯一密钥（写入HtmlProj验权）
        public string Key { get; set; }

        //日志级别(级别越高日志内容越详细)0:info, 1:error, 2:debug, 3:all
        public string LogLevel { get; set; }

        //创建日志目录的组织ID
        public uint OrganizationId { get; set; }

        /// <summary>
        /// 门店信息
        /// </summary>
        public MerchantInfoModel Merchant { get; set; }

        /// <summary>
        /// 门店logo图片
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 微信点餐开关
        /// </summary>
        public Boolean IsWxOpen { get; set; }
        /// <summary>
        /// 扫一扫接口是否开启
        /// </summary>
        public bool IsOpenYiding { get; set; }
        /// <summary>
        /// Feature switch received with registration; the meaning comes from the server.
        /// </summary>
        public bool IsOpenKbd { get; set; }

        /// <summary>
        /// 客户端值式化精度,0:到分,1:到角,2:到元
        /// </summary>
        public int CompressedType { get; set; }

        //OEM开关
        public bool EnableOem { get; set; }

        /// <summary>
        /// IMS库存盘点
        /// </summary>
        public Boolean EnableIMS { get; set; }

        /// <summary>
        /// 美团外卖接口地址
        /// </summary>
        public string MtTakeoutUISDK { get; set; }

        /// <summary>
        /// 抖音外卖网页地址
        /// </summary>
        public string DyTakeoutUISDK { get; set; }

        /// <summary>
        /// 试用到期提示
        /// </summary>
        public string TryExpiredMsg { get; set; }

        /// <summary>
        /// AppMarket更新提示图片
        /// </summary>
        public string PMAppMarketingImgUrl { get; set; }

        /// <summary>
        /// 饿了么外卖接口地址
        /// </summary>
        public string ELETakeoutUISDK { get; set; }

        /// <summary>
        /// 电子发票对接
        /// </summary>
        public bool EInvoice { get; set; }

        /// <summary>
        /// 包备与平台通讯时长
        /// </summary>
        public int Tranmc { get; set; }
        /// <summary>
        /// Raw value from the server, passed through unchanged.
        /// </summary>
        public string UTTM { get; set; }

        /// <summary>
        /// 线上预订总开关
        /// </summary>
        public bool IsWMBook { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string ROMUrl { get; set; }

        /// <summary>
        /// 抖音外卖开关
        /// </summary>
        public bool CDTakeout { get; set; }

        /// <summary>
        /// 出口IP
        /// </summary>
        public string IPS { get; set; }

        /// <summary>
        /// Tells the client whether to use MQTT for messaging.
        /// </summary>
        public bool UseMqtt { get; set; }

        /// <summary>
        /// 是否忽略 支付插件调用
        /// </summary>
        public bool IsIgnorePayPlugin { get; set; }

        //是否开启百度轻语音
        public bool EnableBaiduDaintinessVoice { get; set; }
        //背景启动页图片路径
        public string StartPageBackImage { get; set; }
        //背景登录页图片路径
        public string LoginPageBackImage { get; set; }
        //背景锁屏页图片路径
        public string LockPageBackImage { get; set; }
        /// <summary>
        /// oem logo 
        /// </summary>
        public string OEM_LOGO { get; set; }
        /// <summary>
        /// oem 门店名称
        /// </summary>
        public string OEM_CONTACT { get; set; }
        /// <summary>
        /// oem 登录背景
        /// </summary>
        public string OEM_LOGINBG { get; set; }

        /// <summary>
        /// oem 锁屏背景
        /// </summary>
        public string OEM_LOCKERBG { get; set; }


        /// <summary>
        /// oem 启动背景
        /// </summary>
        public string OEM_STARTBG { get; set; }
        /// <summary>
        /// 是否允许基础数据管理
        /// </summary>
        public bool AllowBaseDataManager { get; set; }

        /// <summary>
        /// Both switches default to true when the server response leaves them out.
        /// </summary>
        public bool IsGuestShow { get; set; } = true;
        public bool EncodeAmt { get; set; } = true;
    }
}
