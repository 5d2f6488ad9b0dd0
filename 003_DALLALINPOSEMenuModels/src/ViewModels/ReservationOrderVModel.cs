using System;
using DALLALIN.POS.EMenu.Models.Enums;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Reservation order shown on the client. ArriveTime, CancelTime and CreatedOn are
    /// non-nullable, so a missing time comes through as DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class ReservationOrderVModel
    {
        public ReservationOrderVModel()
        {

        }
        /// <summary>
        /// 就餐人数
        /// </summary>
        public int PeopleNum { get; set; }
        /// <summary>
        /// 预订来源类型
        /// </summary>
        public OnlineOrderSourceType BookOrderType { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public int BookOrderId { get; set; }

        /// <summary>
        /// 预定餐台名称
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 预定餐台ID
        /// </summary>
        public int TableId { get; set; }

        /// <summary>
        /// 预约号
        /// </summary>
        public string BookSerial { get; set; }


        /// <summary>
        /// 客户姓名
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// 客户手机号码
        /// </summary>
        public string CustomerPhone { get; set; }

        /// <summary>
        /// 预定到店时间
        /// </summary>
        public DateTime ArriveTime { get; set; }

        /// <summary>
        /// 取消时间
        /// </summary>
        public DateTime CancelTime { get; set; }

        /// <summary>
        /// 定金金额
        /// </summary>
        public decimal Deposit { get; set; }

        /// <summary>
        /// 业务员姓名
        /// </summary>
        public string SalesmanName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatedOn { get; set; }


        /// <summary>
        /// 订单状态
        /// </summary>
        public int OrderStatus { get; set; }

        /// <summary>
        /// 用户备注
        /// </summary>
        public string UserRemark { get; set; }


    }
}
