using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 商户信息（RegisterShopResultDTO.Merchant）；调用方不读取其成员
    /// </summary>
    [Serializable]
    public class MerchantInfoModel
    {
    }
}
