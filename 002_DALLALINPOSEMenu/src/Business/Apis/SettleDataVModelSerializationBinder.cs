/*
 * Redirects Json.NET type names found in stored JSON to the types that now hold that data, for
 * reading with type name handling. The constructor fills a fixed table that pairs old assembly and
 * type names with current types. BindToType searches that table before falling back to Json.NET's
 * default lookup. Rows under mscorlib are matched by substring, which lets them catch collection
 * type names that embed an element type, and each binds to a List of the current element type.
 * Every other row needs an exact match of both assembly name and type name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using DALLALIN.POS.EMenu.Business.Services;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Interfaces;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Enums;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using Type = System.Type;

namespace DALLALIN.POS.EMenu.Business.Apis;


/// <summary>
/// One table row: an assembly name and a type name as they appear in incoming JSON, plus the type
/// to bind to instead.
/// </summary>
public class NamespaceMigration
{
    /// <summary>
    /// Compared for equality with the assembly name Json.NET passes in. The value mscorlib also
    /// lets the type comparison fall back to substring matching.
    /// </summary>
    public string FromAssembly { get; set; }
    /// <summary>
    /// For rows outside mscorlib, this is a full type name for exact matching, with nested types
    /// joined by a plus sign as the runtime writes them. Under mscorlib it is a fragment expected
    /// inside the incoming type name, which may be as short as a bare class name.
    /// </summary>
    public string FromType { get; set; }
    /// <summary>
    /// Returned unchanged from BindToType; nothing checks that it relates to the old name.
    /// </summary>
    public Type ToType { get; set; }
}

/// <summary>
/// Derives from Json.NET's default binder so that any name not in the table still resolves the
/// usual way. Only BindToType is overridden, so the type names written during serialization come
/// from the base class unchanged.
/// </summary>
public class SettleDataVModelSerializationBinder : DefaultSerializationBinder
{
    /// <summary>
    /// Assigned only in the constructor and not changed afterwards. Every lookup scans it from
    /// start to end.
    /// </summary>
    private readonly NamespaceMigration[] _migrations;
    public SettleDataVModelSerializationBinder()
    {
        // The first group, all under mscorlib, maps element type names found inside collection
        // type names to List types of the current classes. The second group maps exact old names
        // from several old assemblies to current classes. The same old type name can appear in
        // both groups without clashing, as DiningOrderTimerInfo and SettlePayment do, because the
        // rows differ by assembly and matching mode.
        _migrations =
        [
            new NamespaceMigration()
            {
                // Json.NET splits a list's type name so that its assembly part is mscorlib and its
                // type part embeds the element type. For example, a name like
                // System.Collections.Generic.List`1[[...SettleDataAmountInfoVModel, ...]] contains
                // SettleDataAmountInfoVModel and so binds to List<SettleDataAmountInfoVModel>. The
                // outer collection named in the text is ignored; these rows always yield a List.
                FromAssembly = "mscorlib",
                FromType = "SettleDataAmountInfoVModel",
                ToType = typeof(List<SettleDataAmountInfoVModel>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "SettleDataOrderVModel",
                ToType = typeof(List<SettleDataOrderVModel>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.Business.DiningOrder",
                ToType = typeof(List<DiningOrder>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.DTO.OrderDishViewModel",
                ToType = typeof(List<OrderDishViewModel>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.DTO.DataModel.OrderDishRequestMappingInfo",
                ToType = typeof(List<OrderDishRequestMappingInfo>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.DTO.DataModel.OrderDishOperationAuthorizerInfo",
                ToType = typeof(List<OrderDishOperationAuthorizerInfo>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.Services.SettlePayment",
                ToType = typeof(List<SettlePayment>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.DTO.IPaymentItem",
                ToType = typeof(List<IPaymentItem>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.DTO.DataModel.DiningOrderTimerInfo",
                ToType = typeof(List<DiningOrderTimerInfo>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "DALLALIN.RMS.BusinessLogicCommon.Models.TicketExchangeDishModel",
                ToType = typeof(List<TicketExchangeDishModel>)
            },
            new NamespaceMigration()
            {
                FromAssembly = "mscorlib",
                FromType = "System.Int32",
                ToType =typeof(List<int>)
            },

            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Services",
                FromType = "DALLALIN.RMS.Services.PadApi.PadV2Responses+SettleDataVModel",
                ToType = typeof(SettleDataVModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Services",
                FromType = "DALLALIN.RMS.Services.PadApi.PadV2Responses+SettleDataOrderVModel",
                ToType = typeof(SettleDataOrderVModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Services",
                FromType = "DALLALIN.RMS.Services.PadApi.PadV2Responses+SettleDataAmountInfoVModel",
                ToType = typeof(SettleDataAmountInfoVModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.Business.DiningOrder",
                ToType = typeof(DiningOrder)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataModel.DiningOrderInfo",
                ToType = typeof(DiningOrderInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataModel.ConsumptionPaymentInfo",
                ToType = typeof(ConsumptionPaymentInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DiningTableViewModel",
                ToType = typeof(DiningTableViewModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataModel.DiningOrderTimerInfo",
                ToType = typeof(DiningOrderTimerInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.OrderDishViewModel",
                ToType = typeof(OrderDishViewModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataModel.OrderDishRequestMappingInfo",
                ToType = typeof(OrderDishRequestMappingInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataModel.OrderDishOperationAuthorizerInfo",
                ToType = typeof(OrderDishOperationAuthorizerInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.MemberCardViewModel",
                ToType = typeof(MemberCardViewModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Services",
                FromType = "DALLALIN.RMS.Services.SettlePayment",
                ToType = typeof(SettlePayment)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataModel.PaymentPatternInfo",
                ToType = typeof(PaymentPatternInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.CashPaymentItem",
                ToType = typeof(CashPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.IPaymentItem",
                ToType = typeof(IPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataModel.ConsumptionInfo",
                ToType = typeof(ConsumptionInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.MemberCardPaymentItem",
                ToType = typeof(MemberCardPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.BankCardPaymentItem",
                ToType = typeof(BankCardPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.ThirdCustomPaymentItem",
                ToType = typeof(ThirdCustomPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.MTTakeoutPaymentItem",
                ToType = typeof(MTTakeoutPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.DyTakeoutPaymentItem",
                ToType = typeof(DyTakeoutPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.ElmTakeoutPaymentItem",
                ToType = typeof(ElmTakeoutPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.CreditPaymentItem",
                ToType = typeof(CreditPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.CreditCustomerModel",
                ToType = typeof(CreditCustomerModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.DataDTO.MemberCreditorModel",
                ToType = typeof(MemberCreditorModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.FreePaymentItem",
                ToType = typeof(FreePaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.VoucherPaymentItem",
                ToType = typeof(VoucherPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.BusinessLogicCommon",
                FromType = "DALLALIN.RMS.BusinessLogicCommon.Models.TickPaymentModel",
                ToType = typeof(TickPaymentModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.BusinessLogicCommon",
                FromType = "DALLALIN.RMS.BusinessLogicCommon.Models.TicketExchangeDishModel",
                ToType = typeof(TicketExchangeDishModel)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.DTO",
                FromType = "DALLALIN.RMS.DTO.ConsumptionPaymentTicketMappingInfo",
                ToType = typeof(ConsumptionPaymentTicketMappingInfo)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.BusinessLogicCommon",
                FromType = "DALLALIN.RMS.BusinessLogicCommon.Enums.TicketUsingMutexType",
                ToType = typeof(TicketUsingMutexType)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.SubscriptionPaymentItem",
                ToType = typeof(SubscriptionPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.AliPayPaymentItem",
                ToType = typeof(AliPayPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.WxPayPaymentItem",
                ToType = typeof(WxPayPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.UnionPayPaymentItem",
                ToType = typeof(UnionPayPaymentItem)
            },
            new NamespaceMigration()
            {
                FromAssembly = "DALLALIN.RMS.Business",
                FromType = "DALLALIN.RMS.Business.GrouponPaymentItem",
                ToType = typeof(GrouponPaymentItem)
            },
        ];
    }
    
    /// <summary>
    /// Called by Json.NET with the assembly part and the type part of a type name. Returns the
    /// mapped type from the table, or defers to the default binder.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        // SingleOrDefault throws if two rows match. A new mscorlib fragment must not be contained
        // in a type name that another row already matches. For instance, adding a bare
        // OrderDishViewModel row under mscorlib would collide with the
        // DALLALIN.RMS.DTO.OrderDishViewModel row on every list of that class.
        var target = _migrations.SingleOrDefault(p =>
        {
            // && binds tighter than ||, so a row matches in one of two ways: by substring when
            // both the incoming and the row assembly are mscorlib, or by exact equality of both
            // names under any assembly. Example: System.Collections.Generic.List`1[[System.Int32,
            // mscorlib]] under mscorlib contains System.Int32 and yields List<int>.
            return assemblyName == "mscorlib" && p.FromAssembly == assemblyName && typeName.Contains(p.FromType) ||
                   p.FromAssembly == assemblyName && p.FromType == typeName;
        });
        if (target != null)
        {
            return target.ToType;
        }
        // No row matched, so the default binder resolves the names as given by loading the named
        // assembly and type.
        return base.BindToType(assemblyName, typeName);
    }
}
