using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 开台状态
    /// </summary>
    public enum DiningTableStatusType
    {
        /// <summary>
        /// 全部
        /// </summary>
        [EnumDescription("全部")]
        None = 0,
        /// <summary>
        /// 空台
        /// </summary>
        [EnumDescription("空台")]
        Empty,
        /// <summary>
        /// 占用
        /// </summary>
        [EnumDescription("占用")]
        Taken,
        /// <summary>
        /// 预结
        /// </summary>
        [EnumDescription("预结")]
        Bill,
        /// <summary>
        /// 脏台
        /// </summary>
        [EnumDescription("脏台")]
        CheckedOut,
        /// <summary>
        /// 停用
        /// </summary>
        [EnumDescription("停用")]
        Stop,
        /// <summary>
        /// 预订
        /// </summary>
        [EnumDescription("预订")]
        Reservation,
        /// <summary>
        /// 不可预订
        /// </summary>
        [EnumDescription("不可预订")]
        NoReservation
    }
}
