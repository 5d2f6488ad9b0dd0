/*
 * Refreshes the in-memory ConfigDataCache from the pad API's base data and reports whether the
 * refresh worked. Execute runs RefreshCache, marks the network Online on success or Offline on any
 * exception, and then broadcasts that status. RefreshCache sends the cached request of per-section
 * hash codes and copies a data section into the cache only when the returned hash for it differs
 * from the cached one. It then rebuilds the derived package and dish views, stores the returned
 * hashes as the new baseline, and recomputes the dining config and display labels. BuildDishView
 * and CreateDiningConfig read only from ConfigDataCache, so they must run after the section
 * assignments.
 */
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.PadApiResponses;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;
using DALLALIN.RMS.Common.EventsManager;
using System.Diagnostics;
using Newtonsoft.Json;
namespace DALLALIN.POS.EMenu.Business.Tasks;
/// <summary>
/// 刷新配置和缓存数据的任务
/// </summary>
public class RefreshConfigCacheDataJob : BaseJob
{
  private static bool hasInitLocalConfig = false;

  /// <summary>
  /// Any exception thrown by RefreshCache is logged and caught here, so a failed refresh never
  /// leaves the status Online. The event is sent on both paths, with true only when the status
  /// ended as Online.
  /// </summary>
  public override async Task Execute()
  {
    try
    {
      await RefreshCache();
      // Online is set only after the whole refresh has finished, including the package rebuild and
      // the label lookups.
      BusinessConsts.CurrentNetStatus = NetStatus.Online;
    }
    catch (Exception ex)
    {
      LogUtil.Error("刷新缓存错误", ex);
      // A refresh that fails partway can leave some sections already replaced in the cache while
      // BaseDataRequest still holds the old hashes.
      BusinessConsts.CurrentNetStatus = NetStatus.Offline;
    }
    // The payload is a plain bool derived from the status just set, not the status value itself.
    EventsManager.MsgEvent.Send("NETWORK_STATUS_EVENT", BusinessConsts.CurrentNetStatus == NetStatus.Online);
  }

  /// <summary>
  /// Incremental refresh driven by hash codes. Each section is replaced only when its hash in the
  /// returned request differs from the cached baseline. Unchanged sections keep their cached lists.
  /// Derived structures are rebuilt afterwards from the updated cache.
  /// </summary>
  public async Task RefreshCache()
  {
    var sw = Stopwatch.GetTimestamp();
    // The request sent is the cached one, so it carries the hashes of the last successful refresh.
    // The returned Request holds the hashes that all comparisons below check against.
    GetBaseDataResponse baseDataRes = await PosPadApi.GetBaseData(ConfigDataCache.BaseDataRequest);
    GetBaseDataRequest hashReq = baseDataRes.Request;
    GetBaseDataVModel baseDataVModel = baseDataRes.Response;

    // Set only by changes to portions mappings, dishes, dish types or units, which are exactly the
    // four inputs BuildDishView reads.
    bool isRefreshDishView = false;
    // For example, if the cached and returned SystemConfigHashCode match, Configs keeps the list
    // from the previous refresh and the response's SystemConfigs is ignored.
    if (hashReq.SystemConfigHashCode != ConfigDataCache.BaseDataRequest.SystemConfigHashCode)
    {
      ConfigDataCache.Configs = baseDataVModel.SystemConfigs;
    }
    if (hashReq.AreasHashCode != ConfigDataCache.BaseDataRequest.AreasHashCode)
    {
      ConfigDataCache.Areas = baseDataVModel.Areas;
    }
    if (hashReq.BusinessTimespansHashCode != ConfigDataCache.BaseDataRequest.BusinessTimespansHashCode)
    {
      ConfigDataCache.BusinessTimespans = baseDataVModel.BusinessTimespans;
    }
    if (hashReq.ConfigDatasHashCode != ConfigDataCache.BaseDataRequest.ConfigDatasHashCode)
    {
      ConfigDataCache.ConfigDatas = baseDataVModel.ConfigDatas;
    }
    if (hashReq.CookingsHashCode != ConfigDataCache.BaseDataRequest.CookingsHashCode)
    {
      ConfigDataCache.Cookings = baseDataVModel.Cookings;
    }
    if (hashReq.CookingTypesHashCode != ConfigDataCache.BaseDataRequest.CookingTypesHashCode)
    {
      ConfigDataCache.CookingTypes = baseDataVModel.CookingTypes;
    }
    if (hashReq.DepartmentArchivesHashCode != ConfigDataCache.BaseDataRequest.DepartmentArchivesHashCode)
    {
      ConfigDataCache.DepartmentArchives = baseDataVModel.DepartmentArchives;
    }
    if (hashReq.DiscountPriceSchemesHashCode != ConfigDataCache.BaseDataRequest.DiscountPriceSchemesHashCode)
    {
      ConfigDataCache.DiscountPriceSchemes = baseDataVModel.DiscountPriceSchemes;
    }
    if (hashReq.DishCookieMappingHashCode != ConfigDataCache.BaseDataRequest.DishCookieMappingHashCode)
    {
      ConfigDataCache.DishCookieMapping = baseDataVModel.DishCookieMapping;
    }
    if (hashReq.DishTypeCookieMappingHashCode != ConfigDataCache.BaseDataRequest.DishTypeCookieMappingHashCode)
    {
      ConfigDataCache.DishTypeCookieMapping = baseDataVModel.DishTypeCookieMapping;
    }
    if (hashReq.DishMultiMappingsHashCode != ConfigDataCache.BaseDataRequest.DishMultiMappingsHashCode)
    {
      ConfigDataCache.DishMultiMappings = baseDataVModel.DishMultiMappings;
    }
    if (hashReq.DishPackageGroupsHashCode != ConfigDataCache.BaseDataRequest.DishPackageGroupsHashCode)
    {
      ConfigDataCache.DishPackageGroups = baseDataVModel.DishPackageGroups;
    }
    if (hashReq.DishPackageReplacesHashCode != ConfigDataCache.BaseDataRequest.DishPackageReplacesHashCode)
    {
      ConfigDataCache.DishPackageReplaces = baseDataVModel.DishPackageReplaces;
    }
    if (hashReq.DishPackagesHashCode != ConfigDataCache.BaseDataRequest.DishPackagesHashCode)
    {
      ConfigDataCache.DishPackages = baseDataVModel.DishPackages;
    }
    if (hashReq.DishPortionsMappingsHashCode != ConfigDataCache.BaseDataRequest.DishPortionsMappingsHashCode)
    {
      isRefreshDishView = true;
      ConfigDataCache.DishPortionsMappings = baseDataVModel.DishPortionsMappings;
    }
    if (hashReq.DishesHashCode != ConfigDataCache.BaseDataRequest.DishesHashCode)
    {
      isRefreshDishView = true;
      ConfigDataCache.Dishes = baseDataVModel.Dishes;
      ConfigDataCache.DishImages = baseDataVModel.DishImages;
      // ToDictionary throws on a duplicate DishId. That aborts the refresh and is caught in
      // Execute, which then reports Offline.
      ConfigDataCache.DishDictionaries = ConfigDataCache.Dishes.ToDictionary(d => d.DishId);
      // Grouping by ImageId and keeping the first item of each group removes duplicates before
      // ToDictionary. If two images share ImageId 7, only the first one in DishImages order is
      // kept, so the call cannot throw on a duplicate key.
      ConfigDataCache.DishImageDictionaries = ConfigDataCache.DishImages.GroupBy(g => g.ImageId).Select(v => v.FirstOrDefault()).ToDictionary(d => d.ImageId);
    }
    if (hashReq.DishTypesHashCode != ConfigDataCache.BaseDataRequest.DishTypesHashCode)
    {
      isRefreshDishView = true;
      ConfigDataCache.DishTypes = baseDataVModel.DishTypes;
    }
    if (hashReq.DishUnitSpecialMapsHashCode != ConfigDataCache.BaseDataRequest.DishUnitSpecialMapsHashCode)
    {
      ConfigDataCache.DishUnitSpecialMaps = baseDataVModel.DishUnitSpecialMaps;
    }
    if (hashReq.FixedPriceSchemesHashCode != ConfigDataCache.BaseDataRequest.FixedPriceSchemesHashCode)
    {
      ConfigDataCache.FixedPriceSchemes = baseDataVModel.FixedPriceSchemes;
    }
    if (hashReq.FloorStrategyMapsHashCode != ConfigDataCache.BaseDataRequest.FloorStrategyMapsHashCode)
    {
      ConfigDataCache.FloorStrategyMaps = baseDataVModel.FloorStrategyMaps;
    }
    if (hashReq.HolidaysHashCode != ConfigDataCache.BaseDataRequest.HolidaysHashCode)
    {
      ConfigDataCache.Holidays = baseDataVModel.Holidays;
    }
    if (hashReq.MemberCouponSchemesHashCode != ConfigDataCache.BaseDataRequest.MemberCouponSchemesHashCode)
    {
      ConfigDataCache.MemberCouponSchemes = baseDataVModel.MemberCouponSchemes;
    }
    if (hashReq.PaymentTypesHashCode != ConfigDataCache.BaseDataRequest.PaymentTypesHashCode)
    {
      ConfigDataCache.PaymentTypes = baseDataVModel.PaymentTypes;
    }
    if (hashReq.PrintFormatsHashCode != ConfigDataCache.BaseDataRequest.PrintFormatsHashCode)
    {
      ConfigDataCache.PrintFormats = baseDataVModel.PrintFormats;
    }
    if (hashReq.PrintParamSettingHashCode != ConfigDataCache.BaseDataRequest.PrintParamSettingHashCode)
    {
      ConfigDataCache.PrintParamSetting = baseDataVModel.PrintParamSetting;
    }
    if (hashReq.ReasonsHashCode != ConfigDataCache.BaseDataRequest.ReasonsHashCode)
    {
      ConfigDataCache.Reasons = baseDataVModel.Reasons;
    }
    if (hashReq.SalePriceSchemesHashCode != ConfigDataCache.BaseDataRequest.SalePriceSchemesHashCode)
    {
      ConfigDataCache.SalePriceSchemes = baseDataVModel.SalePriceSchemes;
    }
    if (hashReq.SpecialPriceSchemesHashCode != ConfigDataCache.BaseDataRequest.SpecialPriceSchemesHashCode)
    {
      ConfigDataCache.SpecialPriceSchemes = baseDataVModel.SpecialPriceSchemes;
    }
    if (hashReq.StaffsHashCode != ConfigDataCache.BaseDataRequest.StaffsHashCode)
    {
      ConfigDataCache.Staffs = baseDataVModel.Staffs;
    }
    if (hashReq.TeaFeesHashCode != ConfigDataCache.BaseDataRequest.TeaFeesHashCode)
    {
      ConfigDataCache.TeaFees = baseDataVModel.TeaFees;
    }
    if (hashReq.TablesHashCode != ConfigDataCache.BaseDataRequest.TablesHashCode)
    {
      ConfigDataCache.Tables = baseDataVModel.Tables;
    }
    if (hashReq.TableTypesHashCode != ConfigDataCache.BaseDataRequest.TableTypesHashCode)
    {
      ConfigDataCache.TableTypes = baseDataVModel.TableTypes;
    }
    if (hashReq.TerminalBindersHashCode != ConfigDataCache.BaseDataRequest.TerminalBindersHashCode)
    {
      ConfigDataCache.TerminalBinders = baseDataVModel.TerminalBinders;
    }
    if (hashReq.TerminalsHashCode != ConfigDataCache.BaseDataRequest.TerminalsHashCode)
    {
      ConfigDataCache.Terminals = baseDataVModel.Terminals;
    }
    if (hashReq.TimeChargeOffersHashCode != ConfigDataCache.BaseDataRequest.TimeChargeOffersHashCode)
    {
      ConfigDataCache.TimeChargeOffers = baseDataVModel.TimeChargeOffers;
    }
    if (hashReq.UnitsHashCode != ConfigDataCache.BaseDataRequest.UnitsHashCode)
    {
      isRefreshDishView = true;
      ConfigDataCache.Units = baseDataVModel.Units;
    }

    // EmenuOnlineConfig is parsed from the ConfigJson of the first EMenuConfig entry. A null list,
    // an empty list, or null or blank JSON gives a default EMenuConfigVModel. Malformed JSON makes
    // JsonConvert throw, and Execute handles that as a failed refresh.
    if (hashReq.EMenuConfigHashCode != ConfigDataCache.BaseDataRequest.EMenuConfigHashCode)
    {
      ConfigDataCache.EMenuConfig = baseDataVModel.EMenuConfig;
      var strConfig = baseDataVModel.EMenuConfig?.FirstOrDefault()?.ConfigJson ?? "";
      if (strConfig.IsNullOrWhiteSpace())
      {
        ConfigDataCache.EmenuOnlineConfig = new EMenuConfigVModel();
      }
      else
      {
        ConfigDataCache.EmenuOnlineConfig = JsonConvert.DeserializeObject<EMenuConfigVModel>(strConfig);
      }
    }

    if (hashReq.EMenuProjectHashCode != ConfigDataCache.BaseDataRequest.EMenuProjectHashCode)
    {
      ConfigDataCache.EMenuProjects = baseDataVModel.EMenuProjects;
    }

    if (hashReq.EMenuDishStrategyHashCode != ConfigDataCache.BaseDataRequest.EMenuDishStrategyHashCode)
    {
      ConfigDataCache.EMenuDishStrategies = baseDataVModel.EMenuDishStrategies;
    }

    if (hashReq.EMenuDishStrategyDetailHashCode != ConfigDataCache.BaseDataRequest.EMenuDishStrategyDetailHashCode)
    {
      ConfigDataCache.EMenuDishStrategyDetails = baseDataVModel.EMenuDishStrategyDetails;
    }

    // Runs on every refresh whatever the hash, and changes the cached objects in place. It
    // therefore also applies to a CookingTypes list kept from an earlier run. A MustChoiceNum of 2
    // sets AllowMultipleSelect to 1, while 0 or 1 leaves the flag as it was.
    if (!ConfigDataCache.CookingTypes.IsNullOrEmpty())
    {
      foreach (var cookingType in ConfigDataCache.CookingTypes)
      {
        if (cookingType.MustChoiceNum > 1) { cookingType.AllowMultipleSelect = 1; }
      }
    }



    // This rebuild resolves ids against ConfigDataCache lists that may already have been replaced
    // earlier in this run. It must therefore stay after the assignments of Dishes, DishPackages,
    // DishPackageReplaces, DishPackageGroups and Units.
    if (hashReq.AllPackageListHashCode != ConfigDataCache.BaseDataRequest.AllPackageListHashCode)
    {
      // A null or empty AllPackageList in the response still replaces the cached list, in that
      // case with an empty one.
      var newList = new List<PackageView>();
      if (!baseDataVModel.AllPackageList.IsNullOrEmpty())
      {
        // Built from the cached Dishes rather than the response, so an unchanged dish list still
        // resolves correctly. A duplicate DishId throws here.
        var dishMap = ConfigDataCache.Dishes.ToDictionary(f => f.DishId);
        foreach (var package in baseDataVModel.AllPackageList)
        {
          // A package whose own dish is not in the current dish list is skipped completely,
          // together with all of its children.
          if (!dishMap.TryGetValue(package.DishId, out var dish))
          {
            continue;
          }

          // Each view nests the required dishes, the optional dishes, the package portions and the
          // package groups. A child whose dish or package record cannot be found becomes null and
          // is filtered out, so only fully resolved entries remain.
          newList.Add(new PackageView
          {
            Dish = dish,
            MustPackageDishList = package.MustPackageDishList
            .Select(t =>
            {
              // A required item is dropped when its DishId has no dish. The next step also drops
              // it when its PackageDishId matches no DishPackages record.
              if (!dishMap.TryGetValue(t.DishId, out var dishInfo))
              {
                return null;
              }
              // List.Find scans linearly and returns the first match, or null when none matches.
              // That null case is handled just below.
              var packageDish = ConfigDataCache.DishPackages.Find(p => p.PackageDishId == t.PackageDishId);
              if (packageDish == null)
              {
                return null;
              }

              // PortionsList maps each unit id to the first Units entry with that DishPortionsId.
              // No filter follows, so an id with no match leaves a null element in the list. A
              // null UnitIds gives an empty list, but a null ReplacePackageDishList stays null
              // because of the ?. operator.
              return new PackageDishView
              {
                PackageDish = packageDish,
                Dish = dishInfo,
                PortionsList = t.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                ReplacePackageDishList = t.ReplacePackageDishList?.
                Select(d =>
                {
                  // A replacement is dropped if any one of three lookups fails: its dish, its
                  // current portion in Units, or its DishPackageReplaces record.
                  if (!dishMap.TryGetValue(d.DishId, out var rdInfo))
                  {
                    return null;
                  }
                  var dPortion = ConfigDataCache.Units.Find(m => m.DishPortionsId == d.CurrentDishPortionId);
                  if (dPortion == null)
                  {
                    return null;
                  }
                  var dpReplace = ConfigDataCache.DishPackageReplaces.Find(m => m.PackageDishReplaceId == d.ReplacePackageDishId);
                  if (dpReplace == null)
                  {
                    return null;
                  }
                  return new ReplacePackageDishView
                  {
                    Dish = rdInfo,
                    PortionsList = d.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                    CurrentDishPortion = dPortion,
                    ReplacePackageDish = dpReplace
                  };
                })
                .Where(p => p != null)
                .ToList()
              };
            }).Where(t => t != null).ToList(),
            NotMustPackageDishList = package.NotMustPackageDishList
            .Select(t =>
            {
              // Optional dishes follow exactly the same resolution and dropping rules as the
              // required list above.
              if (!dishMap.TryGetValue(t.DishId, out var dishInfo))
              {
                return null;
              }
              var packageDish = ConfigDataCache.DishPackages.Find(p => p.PackageDishId == t.PackageDishId);
              if (packageDish == null)
              {
                return null;
              }
              return new PackageDishView
              {
                PackageDish = packageDish,
                Dish = dishInfo,
                PortionsList = t.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                ReplacePackageDishList = t.ReplacePackageDishList?.
                Select(d =>
                {
                  // Same three-lookup rule for replacements as in the required list.
                  if (!dishMap.TryGetValue(d.DishId, out var rdInfo))
                  {
                    return null;
                  }
                  var dPortion = ConfigDataCache.Units.Find(m => m.DishPortionsId == d.CurrentDishPortionId);
                  if (dPortion == null)
                  {
                    return null;
                  }
                  var dpReplace = ConfigDataCache.DishPackageReplaces.Find(m => m.PackageDishReplaceId == d.ReplacePackageDishId);
                  if (dpReplace == null)
                  {
                    return null;
                  }
                  return new ReplacePackageDishView
                  {
                    Dish = rdInfo,
                    PortionsList = d.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                    CurrentDishPortion = dPortion,
                    ReplacePackageDish = dpReplace
                  };
                }).Where(p => p != null).ToList()
              };
            }).Where(t => t != null).ToList(),
            PortionsList = package.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
            PackageGroupList = package.PackageGroupList.
            Select(pg =>
            {
              // A group is dropped when its PackageGroupId matches no DishPackageGroups record.
              // Its required and optional dish lists are resolved with the same rules as the
              // package-level lists.
              var pgPackage = ConfigDataCache.DishPackageGroups.Find(m => m.DishPackageGroupId == pg.PackageGroupId);
              if (pgPackage == null)
              {
                return null;
              }
              return new PackageGroupDishView
              {
                PackageGroup = pgPackage,
                PackageGroupMustDishList = pg.PackageGroupMustDishList.
                Select(t =>
                {
                  // Required group dishes are dropped when the dish or the package record is
                  // missing.
                  if (!dishMap.TryGetValue(t.DishId, out var dishInfo))
                  {
                    return null;
                  }
                  var packageDish = ConfigDataCache.DishPackages.Find(p => p.PackageDishId == t.PackageDishId);
                  if (packageDish == null)
                  {
                    return null;
                  }
                  return new PackageDishView
                  {
                    PackageDish = packageDish,
                    Dish = dishInfo,
                    PortionsList = t.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                    ReplacePackageDishList = t.ReplacePackageDishList?.
                    Select(d =>
                    {
                      // A group replacement needs its dish, current portion and replace record all
                      // found, otherwise it is discarded.
                      if (!dishMap.TryGetValue(d.DishId, out var rdInfo))
                      {
                        return null;
                      }
                      var dPortion = ConfigDataCache.Units.Find(m => m.DishPortionsId == d.CurrentDishPortionId);
                      if (dPortion == null)
                      {
                        return null;
                      }
                      var dpReplace = ConfigDataCache.DishPackageReplaces.Find(m => m.PackageDishReplaceId == d.ReplacePackageDishId);
                      if (dpReplace == null)
                      {
                        return null;
                      }
                      return new ReplacePackageDishView
                      {
                        Dish = rdInfo,
                        PortionsList = d.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                        CurrentDishPortion = dPortion,
                        ReplacePackageDish = dpReplace
                      };
                    }).Where(p => p != null).ToList()
                  };
                }).Where(t => t != null).ToList(),
                PackageGroupNotMustDishList = pg.PackageGroupNotMustDishList.
                Select(t =>
                {
                  // Optional group dishes use the same dish and package-record checks as the
                  // required ones.
                  if (!dishMap.TryGetValue(t.DishId, out var dishInfo))
                  {
                    return null;
                  }
                  var packageDish = ConfigDataCache.DishPackages.Find(p => p.PackageDishId == t.PackageDishId);
                  if (packageDish == null)
                  {
                    return null;
                  }
                  return new PackageDishView
                  {
                    PackageDish = packageDish,
                    Dish = dishInfo,
                    PortionsList = t.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                    ReplacePackageDishList = t.ReplacePackageDishList?.
                    Select(d =>
                    {
                      // Same replacement checks as in every other dish list of the package.
                      if (!dishMap.TryGetValue(d.DishId, out var rdInfo))
                      {
                        return null;
                      }
                      var dPortion = ConfigDataCache.Units.Find(m => m.DishPortionsId == d.CurrentDishPortionId);
                      if (dPortion == null)
                      {
                        return null;
                      }
                      var dpReplace = ConfigDataCache.DishPackageReplaces.Find(m => m.PackageDishReplaceId == d.ReplacePackageDishId);
                      if (dpReplace == null)
                      {
                        return null;
                      }
                      return new ReplacePackageDishView
                      {
                        Dish = rdInfo,
                        PortionsList = d.UnitIds?.Select(u => ConfigDataCache.Units.Find(m => m.DishPortionsId == u)).ToList() ?? new List<DishPortionsInfoView>(),
                        CurrentDishPortion = dPortion,
                        ReplacePackageDish = dpReplace
                      };
                    }).Where(p => p != null).ToList()
                  };
                }).Where(t => t != null).ToList()
              };
            }).Where(pg => pg != null).ToList()
          });
        }
      }
      // The cached package list is swapped as a whole for the newly built list, never merged with
      // the old one.
      ConfigDataCache.AllPackageList = newList;
    }

    // The dish view is rebuilt only when one of its four source sections changed. Otherwise the
    // previous DishViewList stays.
    if (isRefreshDishView)
    {
      ConfigDataCache.DishViewList = BuildDishView();
    }

    // The baseline is stored only after every comparison. Storing it earlier would make all later
    // hashes compare equal and skip their updates. If an exception happens before this line, the
    // next call sends the old hashes again.
    ConfigDataCache.BaseDataRequest = hashReq;
    // Rebuilt on every refresh from the cached system configs, whether or not they changed.
    ConfigDataCache.DiningConfig = CreateDiningConfig();

    // Each of these four labels comes from the ConfigDatas entry with DataType 1003 and the
    // matching DataKey. A missing entry, null ConfigDatas or a blank value falls back to the
    // built-in default, so a DataValue of "  " yields "起菜".
    ConfigDataCache.TakeCalledDescption = ConfigDataCache.ConfigDatas?.FirstOrDefault(t => t.DataType == 1003 && t.DataKey == "TakeCalledDescption")?.DataValue ?? string.Empty;
    ConfigDataCache.TakeCalledDescption = ConfigDataCache.TakeCalledDescption.IsNullOrWhiteSpace() ? "起菜" : ConfigDataCache.TakeCalledDescption;
    ConfigDataCache.ReturnDishDescption = ConfigDataCache.ConfigDatas?.FirstOrDefault(t => t.DataType == 1003 && t.DataKey == "ReturnDishDescption")?.DataValue ?? string.Empty;
    ConfigDataCache.ReturnDishDescption = ConfigDataCache.ReturnDishDescption.IsNullOrWhiteSpace() ? "退货" : ConfigDataCache.ReturnDishDescption;
    ConfigDataCache.WaitCallUpDescption = ConfigDataCache.ConfigDatas?.FirstOrDefault(t => t.DataType == 1003 && t.DataKey == "WaitCallUpDescption")?.DataValue ?? string.Empty;
    ConfigDataCache.WaitCallUpDescption = ConfigDataCache.WaitCallUpDescption.IsNullOrWhiteSpace() ? "等叫" : ConfigDataCache.WaitCallUpDescption;
    ConfigDataCache.ReturnOrderDescption = ConfigDataCache.ConfigDatas?.FirstOrDefault(t => t.DataType == 1003 && t.DataKey == "ReturnOrderDescption")?.DataValue ?? string.Empty;
    ConfigDataCache.ReturnOrderDescption = ConfigDataCache.ReturnOrderDescption.IsNullOrWhiteSpace() ? "退单" : ConfigDataCache.ReturnOrderDescption;

    // Taken from the System-type entry keyed api_run_flag. It becomes an empty string when that
    // entry or ConfigDatas itself is missing.
    BusinessConsts.Mac = ConfigDataCache.ConfigDatas?.Find(t => t.DataType == (int)DictionaryDataTypeEnums.System && t.DataKey == "api_run_flag")?.DataValue ?? "";
    // Measured from the timestamp taken before the API call, so the logged time includes network
    // time and all of the rebuilding.
    var swEnd = Stopwatch.GetElapsedTime(sw).TotalMilliseconds;
    LogUtil.Info($"刷新数据耗时:{swEnd}ms");
  }

  /// <summary>
  /// 菜单视图
  /// </summary>
  private List<DishViewModel> BuildDishView()
  {
    // Builds one view per dish from the four cached lists, with each dish's portions resolved to
    // unit names.
    var dishes = ConfigDataCache.Dishes;
    var dishTypes = ConfigDataCache.DishTypes;
    var dishPortions = ConfigDataCache.DishPortionsMappings;
    var units = ConfigDataCache.Units;

    // ToDictionary throws on a duplicate DishTypeId here or a duplicate DishPortionsId in the unit
    // dictionary below. Portion mappings are grouped by DishId, so duplicates there are allowed.
    var dishTypeDict = dishTypes.ToDictionary(k => k.DishTypeId, v => v);
    var dishPortionsDict = dishPortions.GroupBy(g => g.DishId).ToDictionary(k => k.Key, v => v.ToList());
    var unitDict = units.ToDictionary(k => k.DishPortionsId, v => v);
    Dictionary<int, DishViewModel> dishViewModelsMap = new();
    foreach (var dish in dishes)
    {
      //菜品
      DishViewModel viewModel = new DishViewModel();
      viewModel.Dish = dish.CopyToDishModel();
      var dishType = dishTypeDict.GetValueOrDefault(dish.DishTypeId);
      viewModel.DishType = dishType?.CopyToDishTypeModel() ?? new();
      viewModel.Portions = new List<DishPortionsMappingViewModel>();
      // A dish with no portion mapping is left out of the result altogether.
      if (dishPortionsDict.ContainsKey(dish.DishId))
      {
        //菜品份
        var dishPortion = dishPortionsDict[dish.DishId];
        // DishType is never null because of the fallback to new() above. In effect a dish only
        // needs a non-empty portion list, and a dish with an unknown type still appears with a
        // default type.
        if (dishPortion != null && dishPortion.Count > 0 && viewModel.DishType != null)
        {
          dishPortion.ForEach(o =>
          {
            //份数
            var unit = unitDict.GetValueOrDefault(o.DishPortionsId);
            // PortionsSerial and SortIndex are fixed placeholders. The name is empty when the
            // portion id has no unit. IsDefault is true only when the mapping's value is exactly
            // 1.
            DishPortionsMappingViewModel portions = new DishPortionsMappingViewModel()
            {
              IsDefault = o.IsDefault == 1,
              PortionsId = o.DishPortionsId,
              PortionsSerial = string.Empty,
              PortionsName = unit == null ? string.Empty : unit.DishPortionsName,
              SortIndex = 0
            };

            viewModel.Portions.Add(portions);
          });

          // The first view for a DishId is kept, and a later dish with the same id is skipped
          // instead of throwing.
          if (!dishViewModelsMap.ContainsKey(viewModel.Dish.DishId))
          {
            dishViewModelsMap.Add(viewModel.Dish.DishId, viewModel);
          }
        }
      }
    }

    return dishViewModelsMap.Values.ToList();
  }

  /// <summary>
  /// 创建点菜配置
  /// </summary>
  private DiningConfigVModel CreateDiningConfig()
  {
    // Reads ten named settings through the ConfigDataCache getters. It is called after the
    // baseline update, so it sees any system configs replaced in this run.
    return new DiningConfigVModel()
    {
      CutChangeRule = ConfigDataCache.GetConfigIntValue("cut_change_rule"),
      CutChangeRuleType = ConfigDataCache.GetConfigIntValue("cut_change_rule_type"),
      IsAutoClearTable = ConfigDataCache.GetConfigIntValue("is_auto_clear_table"),
      IsAutoCutChange = ConfigDataCache.GetConfigIntValue("is_auto_cut_change"),
      IsFeeInMinCharge = ConfigDataCache.GetConfigIntValue("is_fee_in_min_charge"),
      IsMarkServingDish = ConfigDataCache.GetConfigIntValue("is_mark_serving_dish"),
      SettlementBeginTime = ConfigDataCache.GetConfigStringValue("settlement_begin_time"),
      SettlementEndTime = ConfigDataCache.GetConfigStringValue("settlement_end_time"),
      OftenDiscount = ConfigDataCache.GetConfigStringValue("often_discount"),
      CookingNotUseCanRateDiscount = ConfigDataCache.GetConfigBoolValue("CookingNotUseCanRateDiscount")
    };
  }

}
