/*
 * Holds forty-one int hash values, one for each base-data collection the pad caches, with no
 * logic; any hash left unset is 0. GetBaseDataResponse returns this request next to the
 * GetBaseDataVModel data.
 */
namespace DALLALIN.POS.EMenu.Models.PadApiRequests;

/// <summary>
/// 初始化餐厅pad端缓存请求实体
/// </summary>
public class GetBaseDataRequest
{
    /// <summary>
    /// 业务配置哈希值
    /// </summary>
    public int SystemConfigHashCode { get; set; }
    /// <summary>
    /// Most hashes line up by name with a GetBaseDataVModel list, for example CookingsHashCode with
    /// Cookings and UnitsHashCode with Units. Distinct data can share an int hash, so equal values
    /// do not prove equal contents.
    /// </summary>
    public int CookingsHashCode { get; set; }
    public int TablesHashCode { get; set; }
    public int DishesHashCode { get; set; }
    public int DishTypesHashCode { get; set; }
    public int UnitsHashCode { get; set; }
    public int DishPortionsMappingsHashCode { get; set; }
    public int ReasonsHashCode { get; set; }
    public int DepartmentArchivesHashCode { get; set; }
    public int ConfigDatasHashCode { get; set; }
    public int BusinessTimespansHashCode { get; set; }
    public int HolidaysHashCode { get; set; }
    public int TableTypesHashCode { get; set; }
    public int PaymentTypesHashCode { get; set; }
    public int TimeChargeOffersHashCode { get; set; }
    public int AreasHashCode { get; set; }
    public int FloorStrategyMapsHashCode { get; set; }
    public int SalePriceSchemesHashCode { get; set; }
    public int SpecialPriceSchemesHashCode { get; set; }
    public int FixedPriceSchemesHashCode { get; set; }
    /// <summary>
    /// DishPackages, DishPackageReplaces and DishPackageGroups each have their own hash, and
    /// AllPackageList has one as well.
    /// </summary>
    public int DishPackagesHashCode { get; set; }
    public int DishPackageReplacesHashCode { get; set; }
    public int DishPackageGroupsHashCode { get; set; }
    public int MemberCouponSchemesHashCode { get; set; }
    public int AllPackageListHashCode { get; set; }
    public int TerminalsHashCode { get; set; }
    public int TerminalBindersHashCode { get; set; }
    public int DishCookieMappingHashCode { get; set; }
    public int DishTypeCookieMappingHashCode { get; set; }
    public int CookingTypesHashCode { get; set; }
    public int DishMultiMappingsHashCode { get; set; }
    public int DishUnitSpecialMapsHashCode { get; set; }
    public int DiscountPriceSchemesHashCode { get; set; }
    public int PrintFormatsHashCode { get; set; }
    public int StaffsHashCode { get; set; }
    public int TeaFeesHashCode { get; set; }
    public int PrintParamSettingHashCode { get; set; }
    public int EMenuConfigHashCode { get; set; }
    public int EMenuProjectHashCode { get; set; }
    public int EMenuDishStrategyHashCode { get; set; }
    /// <summary>
    /// GetBaseDataVModel's DishImages list has no matching hash in this request.
    /// </summary>
    public int EMenuDishStrategyDetailHashCode { get; set; }
}
