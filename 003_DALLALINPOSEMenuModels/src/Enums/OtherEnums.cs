using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Models.Enums;

/// <summary>
/// There is no zero member, so an unset value matches none of these message types.
/// </summary>
public enum CrossMsgType
{
    ReturnDish = 1,

    SwitchDishTable = 2,

    ReminderDish = 3,

    UrgentReminderDish = 4,

    TakeUpDish = 5
}

/// <summary>
/// 阶段
/// </summary>
public enum CrossVoiceStageType
{
    /// <summary>
    /// 1：来菜打印
    /// </summary>
    StageType1 = 1,

    /// <summary>
    /// 10：退菜
    /// </summary>
    StageType10 = 10,

    /// <summary>
    /// 11：催菜
    /// </summary>
    StageType11 = 11,

    /// <summary>
    /// 20:并台
    /// </summary>
    StageType20 = 20,

    /// <summary>
    /// 30：转台
    /// </summary>
    StageType30 = 30,

    /// <summary>
    /// 31：换台
    /// </summary>
    StageType31 = 31,

    /// <summary>
    /// 40：定单
    /// </summary>
    StageType40 = 40,

    /// <summary>
    /// 50：催菜
    /// </summary>
    StageType50 = 50
}

/// <summary>
/// 大厨提醒记录种类
/// </summary>
public enum CrossRemindMessageDataType
{
    /// <summary>
    /// 按单
    /// </summary>
    Order = 1,

    /// <summary>
    /// 按菜品大类
    /// </summary>
    DishType = 2,

    /// <summary>
    /// 按具体单菜
    /// </summary>
    Dish = 3
}

/// <summary>
/// 跨厨打状态
/// </summary>
public enum CrossDishStatus
{
    /// <summary>
    /// 未跨打
    /// </summary>
    UnCross = 0,

    /// <summary>
    /// 已跨打
    /// </summary>
    Crossed = 1
}

/// <summary>
/// 长时间未出菜预警时间类型，
/// </summary>
public enum CrossTimeoutType
{
    /// <summary>
    /// 正常
    /// </summary>
    [EnumDescription("正常")] Normal = 0,

    /// <summary>
    /// 一级预警
    /// </summary>
    [EnumDescription("一级提醒")] Warn1 = 1,

    /// <summary>
    /// 二级预警
    /// </summary>
    [EnumDescription("二级提醒")] Warn2 = 2,

    /// <summary>
    /// 三级预警
    /// </summary>  
    [EnumDescription("三级提醒")] Warn3 = 3
}

/// <summary>
/// The numbers run from 0 to 7 with no gaps, and StringType is the default value.
/// </summary>
public enum DataFormatType
{
    [EnumDescription("文本")] StringType = 0, [EnumDescription("数字")] DecimalType = 1, [EnumDescription("日期")] DateType = 2, [EnumDescription("分隔线")] SplitLineType = 3, [EnumDescription("图片")] PicType = 4, [EnumDescription("条码")] BarcodeType = 5, [EnumDescription("二维码")] QRCode = 6, [EnumDescription("打印机指令")] PrintEsc = 7
}

/// <summary>
/// 领取类型
/// </summary>
public enum DevliveryThirdTakeoutType
{
    /// <summary>
    /// The numbers are assigned explicitly and are not in declaration order (CdMeituan is 4, CdElem
    /// is 5). The value 7 is not used, so the number, not the position, identifies each source.
    /// </summary>
    Tel = 0,
    Wx = 1,
    Elem = 2,
    Meituan = 3,
    CdElem = 5,
    CdMeituan = 4,
    Cd = 6,
    Wemall = 8,
    DYWM = 9
}

/// <summary>
/// The numbers start at 1, so a zero read from settings matches no rule type.
/// </summary>
public enum CutChangeRuleType
{
    Ten = 1, Yuan = 2, Angle = 3
}

/// <summary>
/// 跨厨打类型
/// </summary>
public enum CrossDishMarkType
{
    /// <summary>
    /// Each value is a separate bit, so marks can be combined with bitwise OR and tested with AND.
    /// For example, QuickDish | ReturnDish is 0x09, and (mark &amp; 0x08) != 0 detects a return.
    /// </summary>
    [EnumDescription("催菜")] QuickDish = 0x01,
    [EnumDescription("换台")] SwitchTable = 0x02,
    [EnumDescription("转台")] SwitchDishTable = 0x04,
    [EnumDescription("退")] ReturnDish = 0x08,
    [EnumDescription("结")] Settled = 0x10,
    [EnumDescription("急")] UrgentQuickDish = 0x20
}

/// <summary>
/// 出品厨打流程，
/// </summary>
public enum CrossDishFlowType
{
    /// <summary>
    /// 不启用流程
    /// </summary>
    NoFlow = 0,

    /// <summary>
    /// （备菜前）确认完成
    /// </summary>
    PrepareCompleted = 1,

    /// <summary>
    /// 备菜出品合一
    /// </summary>
    PrepareMaked = 2,

    /// <summary>
    ///（出品区）确认完成
    /// </summary>
    MakedCompleted = 3,

    /// <summary>
    /// This is undocumented and comes after MakedCompleted in numbering. The values are sequential
    /// and cannot be combined.
    /// </summary>
    PrepareMakedCompleted = 4
}
/// <summary>
/// There is no zero member, so the default value is not a named mode.
/// </summary>
public enum CrossDishMode
{
    /// <summary>
    /// 简易模式（A区退菜打A与B区都退）
    /// </summary>
    Simple = 1,

    /// <summary>
    /// 摘要模式 (A区退菜同时打印B区变价小票)
    /// </summary>
    Summary = 2,

    /// <summary>
    /// 点菜模式
    /// </summary>
    Order = 3
}
/// <summary>
/// The values jump from 2 to 4, so 3 is unnamed. Prepare | Maked also equals 3, and a combined
/// status would not match any single member.
/// </summary>
public enum CrossDishFlowStatus
{
    /// <summary>
    /// Zero means no flow status has been set, and it is also the default for this type.
    /// </summary>
    None = 0,

    /// <summary>
    /// 进行中 即备菜 
    /// </summary>
    Prepare = 1,
    /// <summary>
    /// 出品
    /// </summary>
    Maked = 2,

    /// <summary>
    /// （消费）确认完成
    /// </summary>
    Completed = 4
}

/// <summary>
/// The stages are numbered 1 to 7 in the order a dish moves from preparation to output to service,
/// so a higher number means a later stage.
/// </summary>
public enum AllKdsCrossStage
{
    /// <summary>
    /// Zero is both the default and the state before any stage.
    /// </summary>
    None = 0,

    /// <summary>
    /// 备菜区来菜
    /// </summary>
    PrepareDispose = 1,

    /// <summary>
    /// 备菜区称重
    /// </summary>
    PrepareWeight = 2,

    /// <summary>
    /// 备菜区收到做好信息0~100
    /// </summary>
    PrepareEnd = 3,

    /// <summary>
    /// 出品区来菜
    /// </summary>
    MakedAssigned = 4,

    /// <summary>
    /// 出品区分配路线
    /// </summary>
    MakedEnd = 5,

    /// <summary>
    /// 服务区来菜
    /// </summary>
    ServiceStage = 6,

    /// <summary>
    /// 服务区收到上菜指令
    /// </summary>
    ServiceEnd = 7
}

#region 自定义店名输入框（小食）
/// <summary>
/// 类型
/// </summary>
public enum CustomJoinType
{
    /// <summary>
    /// The descriptions give the display text for each input type; the values start at 1.
    /// </summary>
    [EnumDescription("文本类型")]
    Text = 1,
    [EnumDescription("数字类型")]
    Decimal = 2
}
#endregion
/// <summary>
/// All is 0, which is also the default value, so an uninitialised status reads as All.
/// </summary>
public enum BookStatusType
{
    /// <summary>
    /// This is the display text for the all-statuses choice.
    /// </summary>
    [EnumDescription("全部")]
    All = 0,
    /// <summary>
    /// The display text for each status comes from its EnumDescription rather than from the member
    /// name.
    /// </summary>
    [EnumDescription("正常")]
    Normal=1,
    /// <summary>
    /// Cancelled is numbered 2; the text above is what the user sees.
    /// </summary>
    [EnumDescription("已取消")]
    Canceled = 2,
    /// <summary>
    /// Completed is the highest value, 3.
    /// </summary>
    [EnumDescription("已完成")]
    Completed = 3
}
/// <summary>
/// Zero (None) is the default and means no booking table action.
/// </summary>
public enum BookDiningTableType
{
    /// <summary>
    /// None has no description attribute, unlike the other members.
    /// </summary>
    None = 0,
    /// <summary>
    ///预订选台
    /// </summary>
    [EnumDescription("预订选台")]
    BookTable = 1,
    /// <summary>
    ///预订入座
    /// </summary>
    [EnumDescription("预订入座")]
    OpenTable = 2
}



/// <summary>
/// 预订、结算开台自定义菜品计价方式字典里有启用的做法，
/// 则显示其中所有启用做法不能输入自定义名称，或者
/// 在点菜时自定义选择“启用的做法不可用”
/// </summary>
public enum CustomShopcarSetCookingType
{

    /// <summary>
    /// Fixed is 0 and therefore the default when the value is not set.
    /// </summary>
    [EnumDescription("仅可选专有做法")]
    Fixed = 0,
    /// <summary>
    /// This member allows the wider set of cooking methods only when the narrower set is empty.
    /// </summary>
    [EnumDescription("专有做法优先选择，无专有做法可选所有")]
    FixedFirst = 1,
    /// <summary>
    /// All is the least restrictive option and has the highest value.
    /// </summary>
    [EnumDescription("可选所有做法")]
    All = 2
}

/// <summary>
/// 是否（IsFreeDish、IsConfirmWeight、IsSystem 等 int 标志）
/// </summary>
public enum YesOrNoEnum
{
    Yes = 1
}

/// <summary>
/// 点菜明细 TeaType：定价库 TeaTypeEnums 为 PayTea 1、GiveTea 2
/// </summary>
public enum DishTeaType
{
    PackageBox = 3
}

/// <summary>
/// 点菜明细 OrderDishStatus：0 未划单（定价库 DishCookingStatusEnums.UnCooking），1 已划单（同 CrossDishStatus.Crossed）
/// </summary>
public enum OrderedDishStatus
{
    Return = 1
}

/// <summary>
/// 点菜明细 PriceType：特价（促销价方案，同定价库 DishPriceTypeEnum.价格方案），计入每桌特价菜限量
/// </summary>
public enum OrderDishPriceType
{
    SpecialOffer = 1
}
