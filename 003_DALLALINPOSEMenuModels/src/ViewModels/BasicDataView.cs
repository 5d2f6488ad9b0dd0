using System;
using System.Collections.Generic;
using System.Linq;
using DALLALIN.RMS.BusinessLogicCommon.Models;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// EMenu设置维护视图模型
    /// </summary>
    public class EMenuConfigView
    {
        /// <summary>
        /// Id is a long here, while most other views in this file use int keys.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Holds the settings as raw JSON text; this model does not parse or validate it.
        /// </summary>
        public string ConfigJson { get; set; }
    }
    /// <summary>
    /// 电子菜单工程项目(新增，编辑)
    /// </summary>
    public class EMenuProjectInfoView
    {
        public long Id { get; set; }
        /// <summary>
        /// 工程名称
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// 工程配置内容
        /// </summary>
        public string? Content { get; set; }
        /// <summary>
        /// Width, Height and Direction are set independently; nothing here checks that the size
        /// matches the V/H orientation.
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 横竖版(V/H)
        /// </summary>
        public string Direction { get; set; }
        public int Height { get; set; }

    }

    /// <summary>
    /// 策略时段关联菜品(新增，编辑)
    /// </summary>
    public class EMenuDishStrategyInfoView
    {
        /// <summary>
        /// StrategyId is a long, matching EMenuDishStrategyDetailInfoView.StrategyId; IsEnable is
        /// an int flag, not a bool.
        /// </summary>
        public long StrategyId { get; set; }
        /// <summary>
        /// 策略名
        /// </summary>
        public string StrategyName { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public int IsEnable { get; set; }


    }
    /// <summary>
    /// One row tying a strategy to a data item; several rows can share the same StrategyId.
    /// </summary>
    public class EMenuDishStrategyDetailInfoView
    {
        public long StrategyId { get; set; }
        /// <summary>
        /// DataId
        /// </summary>
        public int DataId { get; set; }
        /// <summary>
        /// Tells which kind of record DataId points to; this model defines no values for it, so
        /// DataId alone is not enough to find the record.
        /// </summary>
        public int DataType { get; set; }

    }


    /// <summary>
    /// 员工资料
    /// </summary>
    public class StaffInfoView
    {
        /// <summary>
        /// 员工资料_ID
        /// </summary>
        public int StaffId { get; set; }
        /// <summary>
        /// 员工编码
        /// </summary>
        public string StaffSerial { get; set; }
        /// <summary>
        /// 员工名称
        /// </summary>
        public string StaffName { get; set; }
        /// <summary>
        /// 员工卡号
        /// </summary>
        public string StaffCard { get; set; }
        /// <summary>
        /// IsSystem
        /// </summary>
        public int IsSystem { get; set; }

        /// <summary>
        /// 员工编码+['+名称+']
        /// </summary>
        public string StaffDisplayName => @$"{StaffSerial}[{StaffName}]";

    }
    /// <summary>
    /// 加工费菜品明细
    /// </summary>
    public class TeaFeeInfoView
    {
        /// <summary>
        /// ID
        /// </summary>
        public int TeaFeeId { get; set; }
        /// <summary>
        /// 分组号
        /// </summary>
        public int TeaFeeGroupId { get; set; }
        /// <summary>
        /// 时段Id
        /// </summary>
        public int BusinessTimespanId { get; set; }
        /// <summary>
        /// 台位类型Id
        /// </summary>
        public int TableTypeId { get; set; }
        /// <summary>
        /// 菜品ID
        /// </summary>
        public int DishId { get; set; }
        /// <summary>
        /// 规格ID
        /// </summary>
        public int DishPortionsId { get; set; }
        /// <summary>
        /// 是否最低
        /// </summary>
        public int IsDefault { get; set; }
        /// <summary>
        /// 数据类型：1-按桌，2-按客，3-按菜，4-按公斤数计算
        /// </summary>
        public int TeaFeeType { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int FeeNum { get; set; }


    }
    /// <summary>
    /// 要求
    /// </summary>
    public class RequestInfoView
    {
        /// <summary>
        /// 要求_ID
        /// </summary>
        public int RequestId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string RequestSerial { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string RequestName { get; set; }
        /// <summary>
        /// 助记码
        /// </summary>
        public string MnemonicCode { get; set; }
        /// <summary>
        /// 要求
        /// </summary>
        public decimal RequestPrice { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public decimal SortIndex { get; set; }
        /// <summary>
        /// 要求类型_ID
        /// </summary>
        public int RequestTypeId { get; set; }
        /// <summary>
        /// IsRequestNum
        /// </summary>
        public int IsRequestNum { get; set; }
        /// <summary>
        /// IsRequestNumWithDish
        /// </summary>
        public int IsRequestNumWithDish { get; set; }
    }
    /// <summary>
    ///  台位视图实体
    /// </summary>
    public class DiningTableInfoView
    {
        /// <summary>
        ///  台牌_ID
        /// </summary>
        public int DiningTableId { get; set; }
        /// <summary>
        ///  台牌类型_ID
        /// </summary>
        public int DiningTableTypeId { get; set; }
        /// <summary>
        ///  台牌编码
        /// </summary>
        public string? TableSerial { get; set; }
        /// <summary>
        ///  台牌名称
        /// </summary>
        public string? TableName { get; set; }
    }
    /// <summary>
    /// 菜品
    /// </summary>
    public class DishInfoView
    {
        /// <summary>
        /// 菜品资料_ID
        /// </summary>
        public int DishId { get; set; }
        /// <summary>
        /// 菜品类型_ID
        /// </summary>
        public int DishTypeId { get; set; }
        /// <summary>
        /// 菜品名称
        /// </summary>
        public string DishName { get; set; }
        /// <summary>
        /// 套菜类型
        /// </summary>
        public int PackageCategory { get; set; }
        /// <summary>
        /// 特色指数
        /// </summary>
        public int IsSpecial { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string DishSerial { get; set; }
        /// <summary>
        /// 助记码
        /// </summary>
        public string DishSpell { get; set; }
        /// <summary>
        /// 菜品属性
        /// </summary>
        public int DishProperty { get; set; }
        /// <summary>
        /// 是否时价菜
        /// </summary>
        public int IsRandomPrice { get; set; }
        /// <summary>
        /// 是否称重菜
        /// </summary>
        public int IsConfirmWeight { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public int ImageId { get; set; }
        /// <summary>
        /// 是否临时菜
        /// </summary>
        public int IsTemporary { get; set; }
        /// <summary>
        /// 能否改折
        /// </summary>
        public int IsRateDiscount { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public decimal SortIndex { get; set; }
        /// <summary>
        /// IsModifyNum
        /// </summary>
        public int IsModifyNum { get; set; }
        /// <summary>
        /// DishSummary
        /// </summary>
        public string DishSummary { get; set; }
        /// <summary>
        /// DishIntroduction
        /// </summary>
        public string DishIntroduction { get; set; }
        /// <summary>
        /// EnabledMinCharge
        /// </summary>
        public int EnabledMinCharge { get; set; }

        /// <summary>
        /// 菜品详情,图片轮播
        /// </summary>
        public int IsDetailImgSlider { get; set; }

        /// <summary>
        /// Like the other Is* members here, this flag is an int rather than a bool, so checks
        /// compare against numbers.
        /// </summary>
        public int IsDetail { get; set; }
        /// <summary>
        /// 菜品口味
        /// </summary>
        public int DishLabelPungencyDegree { get; set; }
        /// <summary>
        /// 菜品推荐类型
        /// </summary>
        public int DishLabelRecommendLevel { get; set; }
        /// <summary>
        /// IsEnable
        /// </summary>
        public int IsEnable { get; set; }
        /// <summary>
        /// IsServiceFee
        /// </summary>
        public int IsServiceFee { get; set; }
        /// <summary>
        /// IsTicketPay
        /// </summary>
        public int IsTicketPay { get; set; }

        /// <summary>
        /// IsAllowUseCardBalance
        /// </summary>
        public int IsAllowUseCardBalance { get; set; }

        /// <summary>
        /// Builds a new DishModel from this view. IsDetailImgSlider, IsDetail, IsTicketPay and
        /// IsAllowUseCardBalance are not copied, so they are lost when converting. Strings are
        /// copied as references.
        /// </summary>
        public RMS.BusinessLogicCommon.Models.DishModel CopyToDishModel()
        {
            // Each call returns a new object, so changes made to the result do not flow back into
            // this view. DishIntroduction is written to the model's Introduction member.
            return new RMS.BusinessLogicCommon.Models.DishModel()
            {
                DishId = this.DishId,
                DishName = this.DishName,
                DishProperty = this.DishProperty,
                DishSerial = this.DishSerial,
                DishSpell = this.DishSpell,
                DishSummary = this.DishSummary,
                DishTypeId = this.DishTypeId,
                EnabledMinCharge = this.EnabledMinCharge,
                ImageId = this.ImageId,
                IsConfirmWeight = this.IsConfirmWeight,
                IsEnable = this.IsEnable,
                IsModifyNum = this.IsModifyNum,
                IsRandomPrice = this.IsRandomPrice,
                IsRateDiscount = this.IsRateDiscount,
                IsServiceFee = this.IsServiceFee,
                IsSpecial = this.IsSpecial,
                IsTemporary = this.IsTemporary,
                PackageCategory = this.PackageCategory, //菜品所属套菜类型  
                SortIndex = this.SortIndex,
                //菜品口味和推荐类别
                DishLabelPungencyDegree = this.DishLabelPungencyDegree,
                DishLabelRecommendLevel = this.DishLabelRecommendLevel,
                Introduction = this.DishIntroduction
            };
        }
    }
    /// <summary>
    /// 菜品类型
    /// </summary>
    public class DishTypeInfoView
    {
        /// <summary>
        /// 菜品类型_ID
        /// </summary>
        public int DishTypeId { get; set; }
        /// <summary>
        /// 上级ID
        /// </summary>
        public int ParentId { get; set; }
        /// <summary>
        /// 菜品类型编码
        /// </summary>
        public string DishTypeSerial { get; set; }
        /// <summary>
        /// 助记码
        /// </summary>
        public string MnemonicCode { get; set; }
        /// <summary>
        /// 菜品类型名称
        /// </summary>
        public string DishTypeName { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public decimal SortOrder { get; set; }

        /// <summary>
        /// Copies the type's identity and naming fields only; SortOrder is not carried over.
        /// </summary>
        public RMS.BusinessLogicCommon.Models.DishTypeModel CopyToDishTypeModel()
        {
            // Each call returns a new DishTypeModel; the view and the model do not share state
            // afterwards.
            return new RMS.BusinessLogicCommon.Models.DishTypeModel()
            {
                DishTypeId = this.DishTypeId,
                DishTypeName = this.DishTypeName,
                DishTypeSerial = this.DishTypeSerial,
                MnemonicCode = this.MnemonicCode,
                ParentId = this.ParentId
            };
        }
    }
    /// <summary>
    /// 规格
    /// </summary>
    public class DishPortionsInfoView
    {
        /// <summary>
        /// 规格资料_ID
        /// </summary>
        public int DishPortionsId { get; set; }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string DishPortionsName { get; set; }
        /// <summary>
        /// 是否默认规格
        /// </summary>
        public int IsDefaultPortions { get; set; }
    }
    /// <summary>
    /// One row per dish and portion pair; IsDefault marks the dish's default portion and SortIndex
    /// orders the portions of one dish.
    /// </summary>
    public class DishPortionsMappingInfoView
    {
        /// <summary>
        /// 菜品ID
        /// </summary>
        public int DishId { get; set; }
        /// <summary>
        /// 规格ID
        /// </summary>
        public int DishPortionsId { get; set; }
        /// <summary>
        /// 是否默认
        /// </summary>
        public int IsDefault { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public decimal SortIndex { get; set; }
    }
    /// <summary>
    /// 原因
    /// </summary>
    public class ReasonInfoView
    {
        /// <summary>
        /// 原因_ID
        /// </summary>
        public int ReasonId { get; set; }
        /// <summary>
        /// 原因类型
        /// </summary>
        public int ReasonType { get; set; }
        /// <summary>
        /// 原因
        /// </summary>
        public string Reason { get; set; }
    }
    /// <summary>
    /// 部门
    /// </summary>
    public class BiDepartmentArchivesInfoView
    {
        /// <summary>
        /// 部门_ID
        /// </summary>
        public int DepartmentArchivesId { get; set; }
        /// <summary>
        /// 部门编码
        /// </summary>
        public string DepartmentSerial { get; set; }
        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName { get; set; }

    }
    /// <summary>
    /// 字典表
    /// </summary>
    public class DictionaryDataInfoView
    {
        /// <summary>
        /// 数据类型
        /// </summary>
        public int DataType { get; set; }
        /// <summary>
        /// 数据键
        /// </summary>
        public string DataKey { get; set; }
        /// <summary>
        /// 数据值
        /// </summary>
        public string DataValue { get; set; }
    }
    /// <summary>
    /// 时段
    /// </summary>
    public class BusinessTimespanInfoView
    {
        /// <summary>
        /// 时段_ID
        /// </summary>
        public int BusinessTimespanId { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string BusinessTimespanSerial { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 用餐开始时间
        /// </summary>
        public string BeginTime { get; set; }
        /// <summary>
        /// 用餐结束时间
        /// </summary>
        public string EndTime { get; set; }
    }
    /// <summary>
    /// 节假日设置实体
    /// </summary>
    public class HolidaysSettingInfoView
    {
        /// <summary>
        /// 假日
        /// </summary>
        public DateTime HolidayDate { get; set; }
    }
    /// <summary>
    /// 台位费视图实体
    /// </summary>
    public class DiningTableTypeInfoView
    {
        /// <summary>
        /// 台位类型_ID
        /// </summary>
        public int DiningTableTypeId { get; set; }
        /// <summary>
        /// 台位费
        /// </summary>
        public decimal TypeFee { get; set; }
        /// <summary>
        /// 计算方式：1-固定值，2-按菜品金额
        /// </summary>
        public int TypeFeeCalculateType { get; set; }
        /// <summary>
        /// 菜价计算方式
        /// </summary>
        public int DishPriceType { get; set; }
        /// <summary>
        /// 计时方式：0-不计时，1-固定时长，2-按时段优惠计时
        /// </summary>
        public int TimeChargeType { get; set; }
        /// <summary>
        /// 时段优惠方案_ID
        /// </summary>
        public string TimeChargeOfferId { get; set; }
        /// <summary>
        /// 免时间计费
        /// </summary>
        public int EnableIgnoreTime { get; set; }
        /// <summary>
        /// 免时间计费金额
        /// </summary>
        public decimal IgnoreTimeAmount { get; set; }
    }
    /// <summary>
    /// 付款方式信息视图模型
    /// </summary>
    public class PaymentPatternInfoView
    {
        /// <summary>
        /// 付款方式_ID
        /// </summary>
        public int PaymentPatternId { get; set; }
        /// <summary>
        /// 付款方式类型:现金，刷卡，等
        /// </summary>
        public int PaymentPatternType { get; set; }
        /// <summary>
        /// 第三方付款方式类型
        /// </summary>
        public int ThirdPaymentType { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string PaymentPatternName { get; set; }
        /// <summary>
        /// 助记码
        /// </summary>
        public string Symbol { get; set; }
        /// <summary>
        /// 付款方式属性：1-出账，2-冲账，3-自动调账
        /// </summary>
        public int PaymentProperty { get; set; }
        /// <summary>
        /// 快捷键
        /// </summary>
        public string ShortcutKey { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public decimal SortIndex { get; set; }
        /// <summary>
        /// 是否允许找零
        /// </summary>
        public int IsChange { get; set; }
        /// <summary>
        /// 是否打印发票
        /// </summary>
        public int IsInvoice { get; set; }
        /// <summary>
        /// 是否为系统付款方式（系统付款方式不允许删除）
        /// </summary>
        public int IsSystem { get; set; }
        /// <summary>
        /// 实际金额
        /// </summary>
        public decimal RealAmount { get; set; }
        /// <summary>
        /// 纸钞金额
        /// </summary>
        public decimal DenominationAmount { get; set; }
        /// <summary>
        /// 固定卡号
        /// </summary>
        public uint FixedTicketNumber { get; set; }
        /// <summary>
        /// 是否固定卡号
        /// </summary>
        public sbyte IsFixedTicket { get; set; }
    }
    /// <summary>
    /// 时段优惠方案视图实体
    /// </summary>
    public class TimeChargeOfferInfoView
    {
        /// <summary>
        /// 方案_ID
        /// </summary>
        public int TimeChargeOfferId { get; set; }
        /// <summary>
        /// 方案名称
        /// </summary>
        public string OfferName { get; set; }
        /// <summary>
        /// 计费方式:1-按时，2-按时段
        /// </summary>
        public int TimeChargeType { get; set; }
        /// <summary>
        /// 最高消费标准
        /// </summary>
        public decimal LimitMaxAmount { get; set; }
        /// <summary>
        /// 最小计费时间
        /// </summary>
        public int LimitMinTime { get; set; }
        /// <summary>
        /// 不足1小时以分钟
        /// </summary>
        public int TimeMinuteUnit { get; set; }
        /// <summary>
        /// 首次计费
        /// </summary>
        public int EnableFirstTime { get; set; }
        /// <summary>
        /// 首次计费时长(分钟)
        /// </summary>
        public int FirstTimeMinute { get; set; }
        /// <summary>
        /// 首次计费价格
        /// </summary>
        public decimal FirstTimeAmount { get; set; }
        /// <summary>
        /// 启用服务费
        /// </summary>
        public int EnableServiceCharge { get; set; }
        /// <summary>
        /// 服务费
        /// </summary>
        public string? ServiceChargeSetting { get; set; }
        /// <summary>
        /// 启用套餐:0-清空json数据
        /// </summary>
        public string? PackageSetting { get; set; }
    }
    /// <summary>
    /// 时段优惠明细实体
    /// </summary>
    public class TimeChargeOfferDetailsInfoView
    {
        /// <summary>
        /// 优惠时段ID
        /// </summary>
        public int TimeChargeOfferDetailsId { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime BeginTime { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// 累计分钟
        /// </summary>
        public int TimeMinutes { get; set; }
        /// <summary>
        /// 累计金额
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// 累计折扣
        /// </summary>
        public int Discount { get; set; }
    }
    /// <summary>
    /// 楼层设置
    /// </summary>
    public class FloorSettingInfoView
    {
        /// <summary>
        /// 楼层_ID
        /// </summary>
        public int FloorSettingId { get; set; }
        /// <summary>
        /// 楼层名称
        /// </summary>
        public string FloorName { get; set; }
    }
    /// <summary>
    /// 楼层策略关联实体类
    /// </summary>
    public class BmFloorStrategyMapInfoView
    {
        /// <summary>
        /// 楼层_ID
        /// </summary>
        public int FloorSettingId { get; set; }
        /// <summary>
        /// 策略类型
        /// </summary>
        public int StrategyType { get; set; }
        /// <summary>
        /// 策略id
        /// </summary>
        public int StrategyId { get; set; }
    }

    /// <summary>
    /// One child dish row of a set meal. PackageId is the parent dish, and DishPackageGroupId links
    /// the row to a DishPackageGroupInfoView when it belongs to a group. DishNum, OrderNum and
    /// SubDishPrice are decimals, so fractional amounts are allowed.
    /// </summary>
    public class DishPackageInfoView
    {
        /// <summary>
        /// PackageDishId
        /// </summary>
        public int PackageDishId { get; set; }
        /// <summary>
        /// 菜品ID
        /// </summary>
        public int DishId { get; set; }
        /// <summary>
        /// 套餐ID
        /// </summary>
        public int PackageId { get; set; }
        /// <summary>
        /// 是否必选
        /// </summary>
        public int IsMust { get; set; }
        /// <summary>
        /// CanReplace
        /// </summary>
        public int CanReplace { get; set; }
        /// <summary>
        /// 菜品数量
        /// </summary>
        public decimal DishNum { get; set; }
        /// <summary>
        /// 下单数量
        /// </summary>
        public decimal OrderNum { get; set; }
        /// <summary>
        /// 规格
        /// </summary>
        public int DishPortionsId { get; set; }
        /// <summary>
        /// 是否默认选中
        /// </summary>
        public int IsDefaultSelect { get; set; }
        /// <summary>
        /// 子菜价格
        /// </summary>
        public decimal SubDishPrice { get; set; }
        /// <summary>
        /// 套餐组ID
        /// </summary>
        public int DishPackageGroupId { get; set; }
    }


    /// <summary>
    /// A substitute for one set-meal child row, found through PackageDishId. PriceChanging is the
    /// price adjustment applied when this substitute is chosen.
    /// </summary>
    public class DishPackageReplaceInfoView
    {
        /// <summary>
        /// PackageDishReplaceId
        /// </summary>
        public int PackageDishReplaceId { get; set; }
        /// <summary>
        /// PackageDishId
        /// </summary>
        public int PackageDishId { get; set; }
        /// <summary>
        /// 父菜ID
        /// </summary>
        public int PackageId { get; set; }
        /// <summary>
        /// 替换下的子菜ID
        /// </summary>
        public int DishId { get; set; }
        /// <summary>
        /// 替换下的子菜数量
        /// </summary>
        public decimal DishNum { get; set; }
        /// <summary>
        /// 调整价格
        /// </summary>
        public decimal PriceChanging { get; set; }
        /// <summary>
        /// 替换下的子菜规格
        /// </summary>
        public int DishPortionsId { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public decimal SortIndex { get; set; }
    }
    /// <summary>
    /// 套菜分组实体
    /// </summary>
    public class DishPackageGroupInfoView
    {
        /// <summary>
        /// 套餐组ID
        /// </summary>
        public int DishPackageGroupId { get; set; }
        /// <summary>
        /// 必点套餐组名称
        /// </summary>
        public string DishPackageGroupName { get; set; }
        /// <summary>
        /// 菜品数量
        /// </summary>
        public decimal DishNum { get; set; }
        /// <summary>
        /// 最少点菜数量
        /// </summary>
        public decimal MinDishCount { get; set; }
        /// <summary>
        /// 父菜ID
        /// </summary>
        public int PackageId { get; set; }
        /// <summary>
        /// 同类菜品只可选一道
        /// </summary>
        public decimal OnlyOneForSameDish { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public int SortIndex { get; set; }
    }
    /// <summary>
    /// 终端视图模型
    /// </summary>
    public class BiTerminalInfoView
    {
        /// <summary>
        /// 终端ID
        /// </summary>
        public int TerminalId { get; set; }
        /// <summary>
        /// 终端名称
        /// </summary>
        public string TerminalName { get; set; }
        /// <summary>
        /// 终端唯一代码
        /// </summary>
        public string UniqueCode { get; set; }
        /// <summary>
        /// 终端加密代码
        /// </summary>
        public string EncryptCode { get; set; }
        /// <summary>
        /// 终端类型:Pos主机，Pos客显，自助终端，LED终端，语音终端，刷卡器，钱箱等等
        /// </summary>
        public int TerminalType { get; set; }
        /// <summary>
        /// 绑定类型:绑定楼层，绑定打印机，绑定桌位
        /// </summary>
        public int BinderType { get; set; }

    }
    /// <summary>
    /// 终端绑定
    /// </summary>
    public class BiTerminalBinderInfoView
    {
        /// <summary>
        ///  终端ID
        /// </summary>
        public int TerminalId { get; set; }
        /// <summary>
        ///  绑定类型
        /// </summary>
        public int BinderType { get; set; }
        /// <summary>
        ///  绑定数据ID,如果绑定类型是绑定楼层，那么就存放一条绑定楼层的数据，如果绑定的是类型是绑定台位，那么就绑定多条台位的数据。。
        /// </summary>
        public int BinderDataId { get; set; }
    }
    /// <summary>
    /// 菜品做法关联实体类
    /// </summary>
    public class DishCookieMappingInfoView
    {
        /// <summary>
        /// 菜品ID
        /// </summary>
        public int DishId { get; set; }
        /// <summary>
        /// 做法ID
        /// </summary>
        public int DishCookieId { get; set; }
    }
    /// <summary>
    /// 类型口味关联实体类
    /// </summary>
    public class DishTypeCookieMappingInfoView
    {
        /// <summary>
        /// 菜品类型
        /// </summary>
        public int DishTypeId { get; set; }
        /// <summary>
        /// 菜品口味ID
        /// </summary>
        public int DishCookieId { get; set; }
    }
    /// <summary>
    /// 要求类型
    /// </summary>
    public class RequestTypeInfoView
    {
        /// <summary>
        /// 要求类型_ID
        /// </summary>
        public int RequestTypeId { get; set; }
        /// <summary>
        /// 要求类型
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 是否允许多选
        /// </summary>
        public int AllowMultipleSelect { get; set; }
        /// <summary>
        /// 是否为必选
        /// </summary>
        public int IsMustChoice { get; set; }
        /// <summary>
        /// 必选数量
        /// </summary>
        public int MustChoiceNum { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public decimal SortIndex { get; set; }

    }
    /// <summary>
    /// 菜品多子菜关联对象
    /// </summary>
    public class DishMultiMappingInfoView
    {
        /// <summary>
        /// 主菜资料ID
        /// </summary>
        public int MainDishId { get; set; }
        /// <summary>
        /// 主菜规格
        /// </summary>
        public int MainDishPortionsId { get; set; }
        /// <summary>
        /// 子菜资料ID
        /// </summary>
        public int SubDishId { get; set; }
        /// <summary>
        /// 子菜规格
        /// </summary>
        public int SubDishPortionsId { get; set; }
    }

    /// <summary>
    /// Minimum order quantity for one dish and unit pair; it is a decimal, so fractional minimums
    /// are allowed.
    /// </summary>
    public class BiDishUnitSpecialMapInfoView
    {
        /// <summary>
        /// 菜品ID
        /// </summary>
        public int DishId { get; set; }
        /// <summary>
        /// 单位ID
        /// </summary>
        public int UnitId { get; set; }
        /// <summary>
        /// 最低点菜数量
        /// </summary>
        public decimal MinOrderNum { get; set; }
    }
    /// <summary>
    /// 折扣方案信息
    /// </summary>
    public class DiscountPriceSchemeViewModel
    {
        /// <summary>
        /// 折扣方案 数据
        /// </summary>
        public BiPriceSchemeInfoView PriceScheme { get; set; }

        /// <summary>
        /// 折扣菜类详情
        /// </summary>
        public List<BiPriceSchemeDiscountDetailInfoView> PriceSchemeDiscountDetails { get; set; }

        /// <summary>
        /// 优惠星期
        /// </summary>
        public List<BiPriceSchemeWeekInfoView> PriceSchemeWeeks { get; set; }
    }


    /// <summary>
    /// 价格方案折扣菜类明细
    /// </summary>
    public class BiPriceSchemeDiscountDetailInfoView
    {
        /// <summary>
        /// 菜品类型_ID
        /// </summary>
        public int DishTypeId { get; set; }
        /// <summary>
        /// 折扣
        /// </summary>
        public int DiscountRate { get; set; }
        /// <summary>
        /// 折扣优惠方案_ID
        /// </summary>
        public int PriceSchemeId { get; set; }
    }

    /// <summary>
    /// 图片实体
    /// </summary>
    public class BiImageInfoView
    {
        /// <summary>
        /// 图片Id
        /// </summary>
        public int ImageId { get; set; }
        /// <summary>
        /// 菜品ID/菜类ID
        /// </summary>
        public int ItemId { get; set; }
        /// <summary>
        /// 第一个像素
        /// </summary>
        public string? Img1 { get; set; }
        /// <summary>
        /// 第二个像素
        /// </summary>
        public string? Img2 { get; set; }
        /// <summary>
        /// 第三个像素
        /// </summary>
        public string? Img3 { get; set; }
    }
    /// <summary>
    /// 配菜打印篇模版类
    /// </summary>
    public class PosPrintFormatMasterInfoView
    {
        /// <summary>
        /// 模板ID
        /// </summary>
        public long PrintFormatMasterId { get; set; }
        /// <summary>
        /// 模版类型
        /// </summary>
        public int BillTypeNo { get; set; }
        /// <summary>
        /// 模版名称
        /// </summary>
        public string FormatName { get; set; }
    }

    /// <summary>
    /// Id-only counterpart of PackageView: it keeps dish, group and portion ids instead of full
    /// view objects.
    /// </summary>
    public class ResPackageView
    {
        /// <summary>
        /// The three dish lists start empty so callers can add to them directly. UnitIds is not
        /// created here and stays null until set.
        /// </summary>
        public ResPackageView()
        {
            this.MustPackageDishList = new List<ResPackageDishView>();
            this.NotMustPackageDishList = new List<ResPackageDishView>();
            this.PackageGroupList = new List<ResPackageGroupDishView>();
        }
        public int DishId { get; set; }

        //菜品单位
        public List<int> UnitIds { get; set; }
        public List<ResPackageGroupDishView> PackageGroupList { get; set; }
        public List<ResPackageDishView> MustPackageDishList { get; set; }
        public List<ResPackageDishView> NotMustPackageDishList { get; set; }
    }

    /// <summary>
    /// Id-only counterpart of PackageGroupDishView; only the group id is kept, not the group row.
    /// </summary>
    public class ResPackageGroupDishView
    {
        /// <summary>
        /// Both lists start empty; they are null only if a caller or deserializer assigns null.
        /// </summary>
        public ResPackageGroupDishView()
        {
            this.PackageGroupMustDishList = new List<ResPackageDishView>();
            this.PackageGroupNotMustDishList = new List<ResPackageDishView>();
        }
        public int PackageGroupId { get; set; }
        public List<ResPackageDishView> PackageGroupMustDishList { get; set; }
        public List<ResPackageDishView> PackageGroupNotMustDishList { get; set; }
    }

    /// <summary>
    /// Adds the set-meal row id and its substitutes to the plain dish ids.
    /// </summary>
    public class ResPackageDishView : ResDishView
    {
        public ResPackageDishView()
        {
            this.ReplacePackageDishList = new List<ResReplacePackageDishView>();
        }
        public int PackageDishId { get; set; }
        public List<ResReplacePackageDishView> ReplacePackageDishList { get; set; }
    }

    /// <summary>
    /// A substitute stored by id. ReplacePackageDishId identifies the replace row, and DishId is
    /// the substitute dish.
    /// </summary>
    public class ResReplacePackageDishView : ResDishView
    {
        public int ReplacePackageDishId { get; set; }
    }
    /// <summary>
    /// UnitIds is never initialised here, so it is null until assigned.
    /// </summary>
    public class ResDishView
    {
        public int DishId { get; set; }
        public List<int> UnitIds { get; set; }

        /// <summary>
        /// 当前菜品规格Id
        /// </summary>
        public int CurrentDishPortionId { get; set; }
    }
    /// <summary>
    /// Neither Dish nor PortionsList is created by the constructor; both are null until set.
    /// </summary>
    public class BaseDishView
    {
        public BaseDishView()
        {
        }
        /// <summary>
        /// 菜品基本信息
        /// </summary>
        public DishInfoView Dish { get; set; }

        /// <summary>
        /// 菜品规格列表
        /// </summary>
        public List<DishPortionsInfoView> PortionsList { get; set; }
    }
    /// <summary>
    /// CurrentDishPortion is virtual so PackageDishView can work out the portion from its package
    /// row instead of storing it.
    /// </summary>
    public class DishView : BaseDishView
    {
        public DishView()
        {
        }
        /// <summary>
        /// 当前菜品规格
        /// </summary>
        public virtual DishPortionsInfoView CurrentDishPortion { get; set; }
    }
    /// <summary>
    /// A set meal: dishes outside groups are split into must and optional lists, and grouped dishes
    /// sit under PackageGroupList.
    /// </summary>
    public class PackageView : BaseDishView
    {
        /// <summary>
        /// All three lists start empty, so PackageDishList normally has nothing to skip.
        /// </summary>
        public PackageView()
        {
            this.MustPackageDishList = new List<PackageDishView>();
            this.NotMustPackageDishList = new List<PackageDishView>();
            this.PackageGroupList = new List<PackageGroupDishView>();
        }
        /// <summary>
        /// 套餐组
        /// </summary>
        public List<PackageGroupDishView> PackageGroupList { get; set; }

        /// <summary>
        /// 菜品列表
        /// </summary>
        public List<PackageDishView> MustPackageDishList { get; set; }
        /// <summary>
        /// 菜品列表
        /// </summary>
        public List<PackageDishView> NotMustPackageDishList { get; set; }

        /// <summary>
        /// 所有套餐菜品
        /// </summary>
        public List<PackageDishView> PackageDishList
        {
            // Builds the list again on every read. Adding to or removing from the result does not
            // change this view, but the items are the same objects.
            get
            {
                var list = new List<PackageDishView>();
                // Null or empty lists are skipped, so the result is empty rather than null when
                // nothing is set.
                if (this.MustPackageDishList != null &&
                    this.MustPackageDishList.Count > 0)
                {
                    list.AddRange(this.MustPackageDishList);
                }
                if (this.NotMustPackageDishList != null && this.NotMustPackageDishList.Count > 0)
                {
                    list.AddRange(this.NotMustPackageDishList);
                }

                // Grouped dishes come after all ungrouped ones. Within each group the must dishes
                // come before the optional ones, and groups keep their list order.
                if (this.PackageGroupList != null && this.PackageGroupList.Count > 0)
                {
                    this.PackageGroupList.ForEach(o =>
                    {
                        // PackageGroupDishView.PackageDishList always returns a list, never null.
                        list.AddRange(o.PackageDishList);
                    });
                }
                return list;
            }
        }
        /// <summary>
        /// 套餐替换菜列表
        /// </summary>
        public List<DishPackageReplaceInfoView> DishPackageReplaceList
        {
            // Flattens the substitute rows of every dish in PackageDishList, in that order. The
            // list is rebuilt on each read, so cache it in loops.
            get
            {
                var list = new List<DishPackageReplaceInfoView>();
                if (PackageDishList != null && PackageDishList.Count > 0)
                {
                    PackageDishList.ForEach(o =>
                    {
                        if (o.ReplacePackageDishList != null && o.ReplacePackageDishList.Count > 0)
                        {
                            // Only the ReplacePackageDish data row is taken from each substitute
                            // view; the view's dish and portion data are not included.
                            list.AddRange(o.ReplacePackageDishList.Select(r => r.ReplacePackageDish).ToList());
                        }
                    });
                }
                return list;
            }
        }
    }


    /// <summary>
    /// A set-meal group and its dishes, split into must and optional lists.
    /// </summary>
    public class PackageGroupDishView
    {
        public PackageGroupDishView()
        {
            this.PackageGroupMustDishList = new List<PackageDishView>();
            this.PackageGroupNotMustDishList = new List<PackageDishView>();
        }
        public DishPackageGroupInfoView PackageGroup { get; set; }
        public List<PackageDishView> PackageGroupMustDishList { get; set; }
        public List<PackageDishView> PackageGroupNotMustDishList { get; set; }

        /// <summary>
        /// Must dishes first, then optional ones. A new list is returned on every read, and it is
        /// empty rather than null when both lists are missing.
        /// </summary>
        public List<PackageDishView> PackageDishList
        {
            get
            {
                var list = new List<PackageDishView>();
                if (this.PackageGroupMustDishList != null &&
                    this.PackageGroupMustDishList.Count > 0)
                {
                    list.AddRange(this.PackageGroupMustDishList);
                }
                if (this.PackageGroupNotMustDishList != null && this.PackageGroupNotMustDishList.Count > 0)
                {
                    list.AddRange(this.PackageGroupNotMustDishList);
                }
                return list;
            }
        }
    }

    /// <summary>
    /// A child dish of a set meal. PackageDish holds the set-meal row it came from.
    /// </summary>
    public class PackageDishView : DishView
    {
        public PackageDishView()
            : base()
        {
            // Substitutes start as an empty list; PackageDish and the base lists are not created
            // here.
            this.ReplacePackageDishList = new List<ReplacePackageDishView>();
        }

        public DishPackageInfoView PackageDish { get; set; }

        /// <summary>
        /// Only the getter is overridden. A value assigned through the inherited setter is stored
        /// but never returned, because the portion always comes from PackageDish.DishPortionsId.
        /// </summary>
        public override DishPortionsInfoView CurrentDishPortion
        {
            get
            {
                // Returns null when either the package row or the portions list is missing.
                if (this.PackageDish == null || this.PortionsList == null)
                {
                    return null;
                }
                // Returns the first portion whose id matches, or null if none does. For example,
                // with DishPortionsId 5 and portions 3 and 5, the entry with id 5 is returned.
                return this.PortionsList.Find(p => p.DishPortionsId == this.PackageDish.DishPortionsId);
            }
        }

        public List<ReplacePackageDishView> ReplacePackageDishList { get; set; }
    }

    /// <summary>
    /// Does not override CurrentDishPortion, so the assigned value is returned as-is;
    /// ReplacePackageDish.DishPortionsId is not looked up.
    /// </summary>
    public class ReplacePackageDishView : DishView
    {
        public DishPackageReplaceInfoView ReplacePackageDish { get; set; }
    }
}
