namespace DALLALIN.POS.EMenu.Models.PadApiResponses
{
    /// <summary>
    /// Client check result giving the store's identity and registration state.
    /// </summary>
    public class CheckClientResponse
    {
        /// <summary>
        /// 验证密钥
        /// </summary>
        public string ShopKey { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary>
        public string ShopCode { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 机构编码
        /// </summary>
        public string OrgId { get; set; }

        /// <summary>
        /// 门店是否已经和平台认证
        /// </summary>
        public bool IsRegistered { get; set; }

        /// <summary>
        /// 连接端代理地址
        /// </summary>
        public string ApiUrl { get; set; }

        /// <summary>
        /// 门店图片
        /// </summary>
        public string ImageUrl { get; set; }
    }
}
