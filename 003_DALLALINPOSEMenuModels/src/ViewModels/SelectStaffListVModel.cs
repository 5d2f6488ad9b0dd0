namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Staff entry used in the staff picker list.
    /// </summary>
    public class SelectStaffListVModel
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Serial { get; set; }

        /// <summary>
        /// IC卡
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 员工名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否在职 true 在职 false 离职
        /// </summary>
        public bool IsWork { get; set; }

        /// <summary>
        /// Key that identifies the staff member; Serial and CardNo are lookup codes.
        /// </summary>
        public int StaffId { get; set; }

        /// <summary>
        /// 员工姓名拼音
        /// </summary>
        public string NamePY { get; set; }
    }
}
