using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// The numbers give the order not initialised, then in progress, then done, so comparisons such
    /// as &gt;= Initializing follow that order.
    /// </summary>
    public enum BaseDataInitializedType
    {
        /// <summary>
        /// Zero is the default for an uninitialised field of this enum type, which makes a new
        /// value read as NoInitialized.
        /// </summary>
        NoInitialized = 0,
        Initializing = 1,
        Initialized = 2,
        /// <summary>
        /// 无数据（同 NoInitialized）
        /// </summary>
        NoData = NoInitialized
    }

    /// <summary>
    /// 监听的客户端类型
    /// </summary>
    public enum ClientType
    {
        /// <summary>
        /// POS
        /// </summary>
        POS = 1,

        /// <summary>
        /// 厨打监听
        /// </summary>
        KitPrt = 2,

        /// <summary>
        /// 抢单
        /// </summary>
        DCB = 3,

        /// <summary>
        /// "打印服务"
        /// </summary>
        ROMPrintService = 4,
        /// <summary>
        /// The numbering starts at 1, so a default zero ClientType matches no named member.
        /// </summary>
        API = 5,
        /// <summary>
        /// KDS continues the sequence after API.
        /// </summary>
        KDS=6
    }

    /// <summary>
    /// 客户端连接类型
    /// </summary>
    public enum ClientConnectionType
    {
        /// <summary>
        /// 未设置类型
        /// </summary>
        None = 0,

        /// <summary>
        /// 局部连接
        /// </summary>
        WAL = 1,

        /// <summary>
        /// 外网连接
        /// </summary>
        WWW = 2,
    }

    /// <summary>
    /// 银行终端类型
    /// </summary>
    public enum BankThirdPaymentType
    {
        /// <summary>
        /// The values are explicit and not contiguous (0 and 3), so casting other integers gives
        /// unnamed values.
        /// </summary>
        NormalPay = 0,
        Lakala = 3
    }

    /// <summary>
    /// There is no zero member, so default(CardStatusType) is not a named status.
    /// </summary>
    public enum CardStatusType
    {
        /// <summary>
        /// Each EnumDescription holds the display text shown for that status. The numbers, not the
        /// order of declaration, identify each status.
        /// </summary>
        [EnumDescription("启用")] Using = 1, [EnumDescription("停用")] blockUp = 2, [EnumDescription("挂失")] ReportLost = 3, [EnumDescription("废止")] Abolish = 4
    }
}
