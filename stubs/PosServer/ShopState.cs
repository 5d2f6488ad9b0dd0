// Stand-in for the POS server's live floor (see Program.cs): what the app's calls open, lock,
// order and pay, kept in memory for as long as the stand-in runs, so that what a client sends
// comes back in later reads. Server.Answer changes it under a lock on this object.
using System.Text;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;
using MessagePack;
using MessagePack.Resolvers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer;

public class ShopState
{
    /// <summary>The SessionIDs that PadLogin accepted.</summary>
    public HashSet<string> Sessions { get; } = new();

    /// <summary>Orders opened on tables, with their status, by order id.</summary>
    public Dictionary<long, DiningOrderInfo> Orders { get; } = new();

    /// <summary>Table locks, by order id.</summary>
    public Dictionary<long, DiningTableOperateLockInfo> TableLocks { get; } = new();

    /// <summary>Ordered dishes, by order id.</summary>
    public Dictionary<long, List<OrderDishViewModel>> Dishes { get; } = new();

    /// <summary>Payments, by order id.</summary>
    public Dictionary<long, List<ConsumptionPaymentInfo>> Payments { get; } = new();

    /// <summary>Online payments begun by PadBeginOnlinePay, by id: unpaid unless a test marks one paid (no money moves here).</summary>
    public Dictionary<long, OnlinePay> OnlinePays { get; } = new();


    /// <summary>Printer addresses that the stand-in cannot reach: a test puts them here.</summary>
    public HashSet<string> UnreachablePrinters { get; } = new();

    /// <summary>Timers of timed tables, of every order.</summary>
    public List<DiningOrderTimerInfo> Timers { get; } = new();

    /// <summary>Held dishes (PadCreateRestaurantHangDish), of every order.</summary>
    public List<HangOrderDishInfo> HangDishes { get; } = new();

    /// <summary>Member cards in use, by consumption id.</summary>
    public Dictionary<long, MemberCardViewModel> MemberCards { get; } = new();

    /// <summary>The waiter and print actions received, with their bodies, in order.</summary>
    public List<(string Action, JObject Body)> Requests { get; } = new();

    private long lastId = 1000;

    /// <summary>A new id for an order, a dish line or a payment.</summary>
    public long NewId() => ++lastId;

    /// <summary>The dishes of a PadSaveOrderDishes/PadCreateRestaurantHangDish dishesStr: base64 of Zstd of UTF-8 JSON.</summary>
    public static List<OrderDishViewModel> DecodeDishes(string dishesStr) =>
        JsonConvert.DeserializeObject<List<OrderDishViewModel>>(Encoding.UTF8.GetString(CompressUtil.UnCompressByZstd(Convert.FromBase64String(dishesStr))));

    /// <summary>The data of a compressed reply (table list, dish page, settle data): contractless MessagePack, Zstd-compressed, base64.</summary>
    public static string Pack(object value) =>
        Convert.ToBase64String(CompressUtil.CompressByZstd(MessagePackSerializer.Serialize(value.GetType(), value, MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance))));
}

public record OnlinePay(long OrderId, decimal Amount)
{
    public bool Paid { get; set; }
}
