/*
 * Serializable shape of a received order, holding nested products, commodity groups and items.
 * Property names keep their lowercase and snake_case forms, which Newtonsoft uses as JSON keys
 * when no attribute renames them.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels;

[Serializable]
public class DyReceiveOrderViewModel
{
    /// <summary>
    /// A Product holds a list of Commodit groups, and each group holds its own list of Item
    /// entries, so walking an order means three nested levels.
    /// </summary>
    [Serializable]
    public class Product
    {
        [Serializable]
        public class Commodit
        {
            [Serializable]
            public class Item
            {
                public string name { get; set; }

                public int count { get; set; }

                public string unit { get; set; }

                public decimal price { get; set; }
            }

            public string group_name { get; set; }

            /// <summary>
            /// total_count and option_count are stored as given. Nothing here checks them against
            /// items.
            /// </summary>
            public int total_count { get; set; }

            public int option_count { get; set; }

            public List<Item> items { get; set; }
        }

        public string product_id { get; set; }

        public string sku_id { get; set; }

        public string product_name { get; set; }

        public int num { get; set; }

        public List<Commodit> commodities { get; set; }

        public string ext_sku_id { get; set; }

        public decimal product_origin_amount { get; set; }

        public decimal origin_amount { get; set; }
    }

    public string id { get; set; }

    public int orgId { get; set; }

    public string poiId { get; set; }

    public int certificateCount { get; set; }

    /// <summary>
    /// Kept as a single string next to certificateCount. Any splitting into individual certificates
    /// is left to the reader.
    /// </summary>
    public string certificates { get; set; }

    public string shopNumber { get; set; }

    public int isBook { get; set; }

    public int isSelfDeliver { get; set; }

    /// <summary>
    /// A string rather than a DateTime, unlike the nullable order times below, so it must be parsed
    /// before use.
    /// </summary>
    public string sysExpectTime { get; set; }

    public string remark { get; set; }

    public string receiverName { get; set; }

    public string receiverPhone { get; set; }

    public string secretNumber { get; set; }

    public string province { get; set; }

    public string city { get; set; }

    public string district { get; set; }

    public string town { get; set; }

    public string locationAddress { get; set; }

    public int deliveryStatus { get; set; }

    public string riderName { get; set; }

    public string riderPhone { get; set; }

    public DateTime? deliveryUpdateTime { get; set; }

    /// <summary>
    /// List properties start null, so a payload without products leaves this null.
    /// </summary>
    public List<Product> products { get; set; }

    public decimal payAmount { get; set; }

    public decimal originAmount { get; set; }

    public decimal merchantDiscountAmount { get; set; }

    public decimal platformDiscountAmount { get; set; }

    public decimal productOriginAmount { get; set; }

    public decimal payDiscountAmount { get; set; }

    public decimal originDeliverFee { get; set; }

    public decimal payDeliverFee { get; set; }

    public DateTime? orderCreateTime { get; set; }

    public DateTime? orderPayTime { get; set; }

    public DateTime? orderUpdateTime { get; set; }

    public string cancelApplySource { get; set; }

    public string cancelReasons { get; set; }

    public string poiCancelReasons { get; set; }

    public string rejectReasons { get; set; }

    public string refuseAuditReasons { get; set; }

    public int isRefundPass { get; set; }

    /// <summary>
    /// Status values are free-form strings, not an enum.
    /// </summary>
    public string status { get; set; }

    public string refundStatus { get; set; }

    /// <summary>
    /// The only PascalCase property here, so it serializes under that exact name.
    /// </summary>
    public bool IsAutoAcceptOrder { get; set; }
}
