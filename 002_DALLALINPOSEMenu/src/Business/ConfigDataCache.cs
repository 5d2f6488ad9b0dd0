/*
 * Holds the app's shared reference data in static members: shop settings read from a list of
 * key/value entries, dictionary-style config entries filtered by key and an optional data type,
 * and many lists of menu, table, price and terminal records that other code fills through the
 * internal setters. The shop getters search Configs and fall back to an empty string, zero or a
 * not-initialized value when the list or the entry is missing. The local settings file is read and
 * written as indented UTF-8 JSON under the app data folder. LoadLocalConfig must run before
 * LocalConfig is read, since that property starts null.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System.Text;
using System.Dynamic;
using System;

namespace DALLALIN.POS.EMenu.Business
{
    public static class ConfigDataCache
    {
        /// <summary>
        /// Description texts for order and dish states; they start null and can only be set from
        /// inside this assembly.
        /// </summary>
        public static string TakeCalledDescption { get; internal set; }
        //退单状态备注名
        public static string ReturnOrderDescption { get; internal set; }
        public static string WaitCallUpDescption { get; internal set; }
        //退菜状态备注名
        public static string ReturnDishDescption { get; internal set; }
        /// <summary>
        /// Keys looked up in Configs by the shop getters below; each entry's Value is text and is
        /// converted by the getter that reads it.
        /// </summary>
        public const string ShopNameKey = "shop_name";
        public const string ShopKeyKey = "shop_key";
        public const string ShopCodeKey = "shop_code";
        public const string IsFirstLoginKey = "is_first_login";
        public const string ShopOrgKey = "shop_org";
        public const string IsRegisteredKey = "is_registered";
        public const string BaseDataInitializedKey = "base_data_is_initialized";
        /// <summary>
        /// May be null until loaded; every getter reaches it through ?. so a null list behaves like
        /// a missing entry.
        /// </summary>
        public static List<SystemConfigInfo> Configs { get; set; }
        /// <summary>
        /// Starts with one free slot, so WaitAsync lets one caller through at a time until Release
        /// is called.
        /// </summary>
        public static SemaphoreSlim asyncOrderLock = new SemaphoreSlim(1);

        /// <summary>
        /// Each list starts empty rather than null, so Find and LINQ calls on it work before base
        /// data has been loaded.
        /// </summary>
        public static List<RequestInfoView> Cookings { get; internal set; } = new();
        public static List<StaffInfoView> Staffs { get; internal set; } = new();
        public static List<TeaFeeInfoView> TeaFees { get; internal set; } = new();
        public static List<DiningTableInfoView> Tables { get; internal set; } = new();
        public static List<DishInfoView> Dishes { get; internal set; } = new();
        public static List<DishTypeInfoView> DishTypes { get; internal set; } = new();
        public static List<DishPortionsInfoView> Units { get; internal set; } = new();
        public static List<DishPortionsMappingInfoView> DishPortionsMappings { get; internal set; } = new();
        public static List<ReasonInfoView> Reasons { get; internal set; } = new();
        public static List<BiDepartmentArchivesInfoView> DepartmentArchives { get; internal set; } = new();
        public static List<DictionaryDataInfoView> ConfigDatas { get; internal set; } = new();
        public static List<BusinessTimespanInfoView> BusinessTimespans { get; internal set; } = new();
        public static List<HolidaysSettingInfoView> Holidays { get; internal set; } = new();
        public static List<DiningTableTypeInfoView> TableTypes { get; internal set; } = new();
        public static List<PaymentPatternInfoView> PaymentTypes { get; internal set; } = new();
        public static List<TimeChargeOfferDTO> TimeChargeOffers { get; internal set; } = new();
        public static List<FloorSettingInfoView> Areas { get; internal set; } = new();
        public static List<DishViewModel> DishViewList { get; internal set; } = new();
        public static List<BmFloorStrategyMapInfoView> FloorStrategyMaps { get; internal set; } = new();
        public static List<SalePriceSchemeModel> SalePriceSchemes { get; internal set; } = new();
        public static List<SpecialPriceSchemeModel> SpecialPriceSchemes { get; internal set; } = new();
        public static List<FixedPriceSchemeModel> FixedPriceSchemes { get; internal set; } = new();
        public static List<DishPackageInfoView> DishPackages { get; internal set; } = new();
        public static List<DishPackageReplaceInfoView> DishPackageReplaces { get; internal set; } = new();
        public static List<DishPackageGroupInfoView> DishPackageGroups { get; internal set; } = new();
        public static List<MemberPriceSchemeModel> MemberCouponSchemes { get; internal set; } = new();
        public static List<PackageView> AllPackageList { get; internal set; } = new();
        public static List<BiTerminalInfoView> Terminals { get; internal set; } = new();
        public static List<BiTerminalBinderInfoView> TerminalBinders { get; internal set; } = new();
        public static List<DishCookieMappingInfoView> DishCookieMapping { get; internal set; } = new();
        public static List<DishTypeCookieMappingInfoView> DishTypeCookieMapping { get; internal set; } = new();
        public static List<RequestTypeInfoView> CookingTypes { get; internal set; } = new();

        public static List<DishMultiMappingInfoView> DishMultiMappings { get; internal set; } = new();
        public static List<BiDishUnitSpecialMapInfoView> DishUnitSpecialMaps { get; internal set; } = new();

        public static List<DiscountPriceSchemeViewModel> DiscountPriceSchemes { get; internal set; } = new();
        public static List<BiImageInfoView> DishImages { get; internal set; } = new();
        public static List<PosPrintFormatMasterInfoView> PrintFormats { get; internal set; } = new();

        /// <summary>
        /// One shared request object; any caller that changes its fields changes them for every
        /// other user too.
        /// </summary>
        public static GetBaseDataRequest BaseDataRequest = new GetBaseDataRequest();

        public static bool IsRegistered()
        {
            // A missing list and a missing entry both mean not registered; otherwise the stored
            // text is converted to a bool.
            var config = Configs?.Find(o => o.Key == IsRegisteredKey);

            if (config == null)
            {
                return false;
            }

            return TryConvertUtil.ToBool(config.Value);
        }

        /// <summary>门店代码</summary>
        public static string GetShopCode()
        {
            var config = Configs?.Find(o => o.Key == ShopCodeKey);
            if (config == null)
            {
                return string.Empty;
            }

            return config.Value;
        }

        /// <summary>商户代码</summary>
        public static string GetMerchantCode()
        {
            var shopCode = GetShopCode();
            // Only a 14-character shop code yields a merchant code, namely its first 10
            // characters, so "12345678901234" gives "1234567890"; any other length gives an empty
            // string.
            if (shopCode.Length == 14)
            {
                return shopCode.Substring(0, 10);
            }

            return string.Empty;
        }

        public static int GetShopOrg()
        {
            var config = Configs?.Find(o => o.Key == ShopOrgKey);
            // config?.Value passes null when the entry is missing, with 0 given as the fallback.
            return TryConvertUtil.ToInt(config?.Value, 0);
        }

        /// <summary>门店名</summary>
        public static string GetShopName()
        {
            var config = Configs?.Find(o => o.Key == ShopNameKey);
            if (config == null)
            {
                return string.Empty;
            }

            return config.Value;
        }

        /// <summary>门店Key</summary>
        public static string GetShopKey()
        {
            var config = Configs?.Find(o => o.Key == ShopKeyKey);
            if (config == null)
            {
                return string.Empty;
            }

            return config.Value;
        }

        public static BaseDataInitializedType GetBaseDataInitialized()
        {
            var config = Configs?.Find(o => o.Key == BaseDataInitializedKey);
            if (config == null)
            {
                // NoData covers both a null Configs list and a missing key.
                return BaseDataInitializedType.NoData;
            }

            // The number is cast straight to the enum, so a value with no matching member still
            // comes through as that number.
            return (BaseDataInitializedType)TryConvertUtil.ToInt(config.Value, 0);
        }

        /// <summary>
        /// Null until LoadLocalConfig runs.
        /// </summary>
        public static LocalConfigVModel LocalConfig { get; private set; }

        public static async Task LoadLocalConfig()
        {
            var localConfigPath = Path.Combine(FileSystem.AppDataDirectory, "settings", "local_config.json");
            // If the file is absent, LocalConfig keeps whatever it held before; only the null
            // check below replaces it.
            if (File.Exists(localConfigPath))
            {
                try
                {
                    LocalConfig = JsonConvert.DeserializeObject<LocalConfigVModel>(await File.ReadAllTextAsync(localConfigPath, Encoding.UTF8));
                }
                catch (Exception ex)
                {
                    // An unreadable or malformed file resets to defaults and is logged instead of
                    // throwing to the caller.
                    LocalConfig = new LocalConfigVModel();
                    LogUtil.Error("加载本地配置错误", ex);
                }

            }

            // Also covers a file whose JSON deserializes to null.
            if (LocalConfig == null)
            {
                LocalConfig = new LocalConfigVModel();
            }
        }

        public static Task SaveLocalConfig(LocalConfigVModel model)
        {
            var localConfigPath = Path.Combine(FileSystem.AppDataDirectory, "settings", "local_config.json");
            var directory = Path.GetDirectoryName(localConfigPath);
            // CreateDirectory does nothing when the folder already exists, so the settings folder
            // is in place before the write.
            if (!Directory.Exists(localConfigPath))
            {
                Directory.CreateDirectory(directory);
            }
            // The whole file is replaced; the returned task must be awaited to know the write has
            // finished.
            return File.WriteAllTextAsync(localConfigPath, JsonConvert.SerializeObject(model, Formatting.Indented), Encoding.UTF8);
        }

        public static DiningConfigVModel DiningConfig
        {
            get; internal set;
        }


        /// <summary>
        /// 打印参数
        /// </summary>
        public static PrintParamSettingVModel PrintParamSetting
        {
            get; internal set;
        }

        /// <summary>
        /// No initializer, so these two stay null until assigned, unlike the lists above.
        /// </summary>
        public static Dictionary<int, DishInfoView> DishDictionaries
        {
            get; internal set;
        }

        public static Dictionary<int, BiImageInfoView> DishImageDictionaries
        {
            get; internal set;
        }

        public static List<EMenuProjectInfoView> EMenuProjects
        {
            get; internal set;
        } = new();

        public static List<EMenuConfigView> EMenuConfig
        {
            get; internal set;
        } = new();

        public static List<EMenuDishStrategyInfoView> EMenuDishStrategies
        {
            get; internal set;
        } = new();

        public static List<EMenuDishStrategyDetailInfoView> EMenuDishStrategyDetails
        {
            get; internal set;
        } = new();

        /// <summary>
        /// Explicitly null until set; readers must check for null.
        /// </summary>
        public static EMenuConfigVModel EmenuOnlineConfig
        {
            get; set;
        } = null;

        public static string GetConfigStringValue(string key, DictionaryDataTypeEnums? dataType = null)
        {
            if (dataType == null)
            {
                // Returns the first entry with that key, or an empty string when none matches.
                return ConfigDatas.Find(t => t.DataKey == key)?.DataValue ?? "";
            }
            // With a data type given, both the key and the entry's integer DataType must match.
            return ConfigDatas.Find(t => t.DataKey == key && (int)dataType.Value == t.DataType)?.DataValue ?? "";
        }

        public static int GetConfigIntValue(string key, DictionaryDataTypeEnums? dataType = null, int defaultValue = 0)
        {
            if (dataType == null)
            {
                // A missing entry falls back to the default turned into text and converted back,
                // so defaultValue 5 with no entry yields 5.
                return TryConvertUtil.ToInt(ConfigDatas.Find(t => t.DataKey == key)?.DataValue ?? defaultValue.ToStr(), defaultValue);
            }
            return TryConvertUtil.ToInt(ConfigDatas.Find(t => t.DataKey == key && (int)dataType.Value == t.DataType)?.DataValue ?? defaultValue.ToStr(), defaultValue);

        }

        public static bool GetConfigBoolValue(string key, DictionaryDataTypeEnums? dataType = null)
        {
            // Only a stored 1 counts as true; 0, 2 or a missing entry all give false.
            return GetConfigIntValue(key, dataType, 0) == 1;//0-否 1-是
        }

        public static string GetStaffNameByStaffId(int staffId)
        {
            // Empty string when the staff list is null or no staff id matches.
            return Staffs?.Find(t => t.StaffId == staffId)?.StaffName ?? "";
        }


    }
}
