using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 商品组中的一个商品（OGoodsGroup.items）；调用方不读取其成员
    /// </summary>
    [Serializable]
    public class OGoodsItem
    {
    }
}
