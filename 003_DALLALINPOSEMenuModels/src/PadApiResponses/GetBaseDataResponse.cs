using System.Collections.Generic;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Models;

namespace DALLALIN.POS.EMenu.Models.PadApiResponses;

/// <summary>
/// Pairs the base-data payload with the request that produced it, so a caller can match each
/// returned collection to the hash it sent.
/// </summary>
public class GetBaseDataResponse
{
    /// <summary>
    /// 返回数据集
    /// </summary>
    public GetBaseDataVModel Response { get; set; }

    /// <summary>
    /// 请求参数集
    /// </summary>
    public GetBaseDataRequest Request { get; set; }
}

/// <summary>
/// One collection per base-data table. Each list pairs with a hash property of the same stem in
/// GetBaseDataRequest, for example Dishes with DishesHashCode and Cookings with CookingsHashCode.
/// </summary>
public class GetBaseDataVModel
{
    /// <summary>
    /// 业务配置集
    /// </summary>
    public List<SystemConfigInfo> SystemConfigs { get; set; }

    /// <summary>
    /// 员工信息集
    /// </summary>
    public List<StaffInfoView> Staffs { get; set; }

    /// <summary>
    /// 开台茶位费设置信息
    /// </summary>
    public List<TeaFeeInfoView> TeaFees { get; set; }

    /// <summary>
    /// 打印参数设置
    /// </summary>
    public PrintParamSettingVModel PrintParamSetting { get; set; }

    /// <summary>
    /// 做法集
    /// </summary>
    public List<RequestInfoView> Cookings { get; set; }

    /// <summary>
    /// 餐台信息集
    /// </summary>
    public List<DiningTableInfoView> Tables { get; set; }

    /// <summary>
    /// 菜品集
    /// </summary>
    public List<DishInfoView> Dishes { get; set; }

    /// <summary>
    /// 菜品类别集
    /// </summary>
    public List<DishTypeInfoView> DishTypes { get; set; }

    /// <summary>
    /// 菜品份量集
    /// </summary>
    public List<DishPortionsInfoView> Units { get; set; }

    /// <summary>
    /// 菜品类别和份量映射集
    /// </summary>
    public List<DishPortionsMappingInfoView> DishPortionsMappings { get; set; }

    /// <summary>
    /// 退菜原因集
    /// </summary>
    public List<ReasonInfoView> Reasons { get; set; }

    /// <summary>
    /// 营收中心集
    /// </summary>
    public List<BiDepartmentArchivesInfoView> DepartmentArchives { get; set; }

    /// <summary>
    /// 字典表数据集
    /// </summary>
    public List<DictionaryDataInfoView> ConfigDatas { get; set; }

    /// <summary>
    /// 营业时段集
    /// </summary>
    public List<BusinessTimespanInfoView> BusinessTimespans { get; set; }

    /// <summary>
    /// 假期集
    /// </summary>
    public List<HolidaysSettingInfoView> Holidays { get; set; }

    /// <summary>
    /// 餐台类型集
    /// </summary>
    public List<DiningTableTypeInfoView> TableTypes { get; set; }

    /// <summary>
    /// 支付模式集
    /// </summary>
    public List<PaymentPatternInfoView> PaymentTypes { get; set; }

    /// <summary>
    /// 计时规则集
    /// </summary>
    public List<TimeChargeOfferDTO> TimeChargeOffers { get; set; }

    /// <summary>
    /// 区域
    /// </summary>
    public List<FloorSettingInfoView> Areas { get; set; }

    /// <summary>
    /// 餐厅楼面 策略映射关系表
    /// </summary>
    public List<BmFloorStrategyMapInfoView> FloorStrategyMaps { get; set; }

    /// <summary>
    /// 计价方案
    /// </summary>
    public List<SalePriceSchemeModel> SalePriceSchemes { get; set; }

    /// <summary>
    /// 时价方案
    /// </summary>
    public List<SpecialPriceSchemeModel> SpecialPriceSchemes { get; set; }

    /// <summary>
    /// 特价方案
    /// </summary>
    public List<FixedPriceSchemeModel> FixedPriceSchemes { get; set; }

    /// <summary>
    /// 套菜列表
    /// </summary>
    public List<DishPackageInfoView> DishPackages { get; set; }

    /// <summary>
    /// Has no hash of its own stem in GetBaseDataRequest: DishPackageReplacesHashCode.
    /// </summary>
    public List<DishPackageReplaceInfoView> DishPackageReplaces { get; set; }

    public List<DishPackageGroupInfoView> DishPackageGroups { get; set; }

    /// <summary>
    /// 会员优惠方案
    /// </summary>
    public List<MemberPriceSchemeModel> MemberCouponSchemes { get; set; }

    /// <summary>
    /// Paired with AllPackageListHashCode in the request.
    /// </summary>
    public List<ResPackageView> AllPackageList { get; set; }

    /// <summary>
    /// Terminal list, paired with TerminalsHashCode.
    /// </summary>
    public List<BiTerminalInfoView> Terminals { get; set; }

    /// <summary>
    /// Paired with TerminalBindersHashCode.
    /// </summary>
    public List<BiTerminalBinderInfoView> TerminalBinders { get; set; }

    /// <summary>
    /// 菜品-做法映射信息视图
    /// </summary>
    public List<DishCookieMappingInfoView> DishCookieMapping { get; set; }

    /// <summary>
    /// 菜品类别-做法映射信息视图
    /// </summary>
    public List<DishTypeCookieMappingInfoView> DishTypeCookieMapping { get; set; }

    /// <summary>
    /// Paired with CookingTypesHashCode, which is separate from the Cookings list and its
    /// CookingsHashCode.
    /// </summary>
    public List<RequestTypeInfoView> CookingTypes { get; set; }

    /// <summary>
    /// 多口味搭配菜式信息视图
    /// </summary>
    public List<DishMultiMappingInfoView> DishMultiMappings { get; set; }

    /// <summary>
    /// 菜品-多份量特殊价格映射信息视图
    /// </summary>
    public List<BiDishUnitSpecialMapInfoView> DishUnitSpecialMaps { get; set; }

    /// <summary>
    /// Paired with DiscountPriceSchemesHashCode.
    /// </summary>
    public List<DiscountPriceSchemeViewModel> DiscountPriceSchemes { get; set; }

    /// <summary>
    /// 菜品图片信息
    /// </summary>
    public List<BiImageInfoView> DishImages { get; set; }

    /// <summary>
    /// 小票打印格式
    /// </summary>
    public List<PosPrintFormatMasterInfoView> PrintFormats { get; set; }

    /// <summary>
    /// 电子菜单 项目
    /// </summary>
    public List<EMenuProjectInfoView> EMenuProjects { get; set; }

    /// <summary>
    /// 电子菜单 配置
    /// </summary>
    public List<EMenuConfigView> EMenuConfig { get; set; }

    /// <summary>
    /// 电子菜单 菜品策略
    /// </summary>
    public List<EMenuDishStrategyInfoView> EMenuDishStrategies { get; set; }

    /// <summary>
    /// 电子菜单 菜品策略明细
    /// </summary>
    public List<EMenuDishStrategyDetailInfoView> EMenuDishStrategyDetails { get; set; }
}
