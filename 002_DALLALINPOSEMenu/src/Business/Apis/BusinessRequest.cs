/*
 * Holds a method name and its parameters for a request, seeded with the MD5 hash of the shop key.
 */
using DALLALIN.RMS.Common;

using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Business.Apis
{
    public class BusinessRequest
    {
        public BusinessRequest()
        {
            Parameters = [];
            // A blank shop key is sent as an empty string.
            Parameters["shopKey"] = BusinessConsts.ShopKey.IsNullOrWhiteSpace() ? "" : SecurityUtil.ToMD5(BusinessConsts.ShopKey);
        }

        public string MethodName { get; set; }

        public Dictionary<string, object> Parameters { get; set; }
    }
}
