using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 服务员状态
    /// </summary>
    public enum UserStatusType
    {
        /// <summary>
        /// 未注册
        /// </summary>
        UnRegister = 0,
        /// <summary>
        /// 启用
        /// </summary>
        [EnumDescription("启用")]
        OK = 1,
        /// <summary>
        /// 禁用
        /// </summary>
        [EnumDescription("停用")]
        Stop = 2
    }
}
