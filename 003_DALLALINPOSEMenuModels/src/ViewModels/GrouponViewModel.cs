/*
 * Groups three data shapes for group-buy coupon handling as nested classes; the outer class has no
 * members of its own. CouponPrepareModel carries one coupon's price, times, title, message, result
 * code and a TickPaymentModel. CouponConsumeModel carries the consumed codes and their result.
 * CouponConsumeResultViewModel pairs a consume result with a list of TickPaymentModel.
 */
using DALLALIN.RMS.BusinessLogicCommon.Models;
using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class GrouponViewModel
    {

        public class CouponPrepareModel
        {
            public int count { get; set; }
            public decimal couponBuyPrice { get; set; }
            public string couponCode { get; set; }
            /// <summary>
            /// The coupon and deal times are kept as plain strings; nothing here parses or checks
            /// their format.
            /// </summary>
            public string couponEndTime { get; set; }
            public string dealBeginTime { get; set; }
            public string dealTitle { get; set; }
            public string message { get; set; }
            public int minConsume { get; set; }
            public uint rms_group_id { get; set; }
            public int result { get; set; }
            public TickPaymentModel Ticket { get; set; }
            public string verify_token { get; set; }

            public List<string> encrypted_codes { get; set; }
        }

        public class CouponConsumeModel
        {
            public string[] couponCodes { get; set; }
            /// <summary>
            /// 商品标题
            /// </summary>
            public string dealTitle { get; set; }
            /// <summary>
            /// 商品ID
            /// </summary>
            public string dealid { get; set; }
            public string message { get; set; }
            public int result { get; set; }
        }
        public class CouponConsumeResultViewModel
        {
            public CouponConsumeModel CouponConsumeResult
            {
                get;
                set;
            }

            public List<TickPaymentModel> Tickets
            {
                get;
                set;
            }
        }
    }
}
