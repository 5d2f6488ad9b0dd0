using System;
using DALLALIN.POS.EMenu.Models.DataModels;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Attendance row for one staff member.
    /// </summary>
    public class StaffWorkListVModel
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 职位名称
        /// </summary>
        public string JobType { get; set; }

        /// <summary>
        /// 上班时间
        /// </summary>
        public DateTime StartWorkTime { get; set; }

        /// <summary>
        /// 下班时间
        /// </summary>
        public DateTime EndWorkTime { get; set; }

        /// <summary>
        /// 工作时间合计
        /// </summary>
        public int TotalMinutes { get; set; }

        /// <summary>
        /// TotalMinutes is supplied by the server, not computed from the start and end times.
        /// </summary>
        public int StaffId { get; set; }
    }
}
