using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.PadApiRequests
{
    /// <summary>
    /// 批量转台
    /// </summary>
    public class BatchChangeDishDiningTableRequest
    {
        /// <summary>
        /// 转出桌位ID
        /// </summary>
        public int originalTableId { get; set; }
        /// <summary>
        ///转出订单号
        /// </summary>
        public long originalOrderId { get; set; }
        /// <summary>
        /// 转入桌位ID
        /// </summary>
        public int aimTableId { get; set; }
        /// <summary>
        /// 转入订单号
        /// </summary>
        public long aimOrderId { get; set; }
        /// <summary>
        /// 菜品行ID列表
        /// </summary>
        public List<long> aimOrderDishIds { get; set; }
        /// <summary>
        /// 是否打印单据
        /// </summary>
        public bool isPrint { get; set; }
        /// <summary>
        /// 是否单品转台包含关联菜、关联挂单菜
        /// </summary>
        public decimal singleTransferNum { get; set; }
    }
}
