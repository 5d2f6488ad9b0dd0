/*
 * Returns settlement data as a string and whether member discounts may apply.
 */
namespace DALLALIN.POS.EMenu.Models.PadApiResponses
{
    public class ApplyTempMemberCardResponse
    {
        public string SettleData { get; set; }

        /// <summary>
        /// 是否能使用会员优惠
        /// </summary>
        public bool CanUseMemberPreferential { get; set; }
    }
}
