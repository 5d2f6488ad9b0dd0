using System;
using DALLALIN.POS.EMenu.Models.DataModels;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    ///<summary>
    ///员工工作提成 视图模型
    ///</summary>
    public class StaffWorkCommissionItemVModel
    {

        /// <summary>
        /// 条码
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// 员工姓名
        /// </summary>
        public string Name { get; set; }



        /// <summary>
        /// 上班时间
        /// </summary>
        public DateTime StartWorkTime { get; set; }


        /// <summary>
        /// Counts of undone and done work items for this staff member.
        /// </summary>
        public int UnDoneCount { get; set; }
        public int DoneCount { get; set; }

        /// <summary>
        /// Key for the staff member in commission rows.
        /// </summary>
        public int StaffId { get; set; }
    }
}
