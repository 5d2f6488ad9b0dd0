using Newtonsoft.Json;

namespace DALLALIN.POS.EMenu.Models.PadApiResponses
{

    /// <summary> 聚微量支付 </summary>
    public enum PayStatus
    {
        /// <summary> 发起支付中.. </summary>
        PayStart = 1,
        /// <summary> 支付失败~ </summary>
        PayFail = 2,
        /// <summary> 支付成功~ </summary>
        PaySuccess = 3,
        /// <summary> 取消支付 </summary>
        PayCancel = 4,
        /// <summary> 取消支付错误 </summary>
        CancelError = 5,
        /// <summary> 1s后查询支付状态 </summary>
        Paying = 6
    }
}
