using DALLALIN.POS.EMenu.Models.Enums;
using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Menu settings fetched from the back end, covering the scan-to-order home images and how
    /// member prices are shown and applied.
    /// </summary>
    public class EMenuConfigVModel
    {
        /// <summary>
        /// 扫码点单首页轮换图片列表(地址;地址)
        /// </summary>
        public List<string> OrderFirstHomePageConverImages { get; set; }

        /// <summary>
        /// 非会员显示会员价
        /// 后台：如果否，就只给出参考价，不能直接显示在界面
        /// </summary>
        public bool ShowMemberPriceForNonMember { get; set; }

        /// <summary>
        /// 会员价优惠有效的会员卡类别
        /// 为空表示全部有效
        /// </summary>
        public int MemberPriceCardTypeId { get; set; }

        /// <summary>
        /// 查询会员价优惠的劵类型
        /// 注：初始默认电子劵
        /// </summary>
        public MemberCouponType MemberPriceCouponType { get; set; }
    }
}
