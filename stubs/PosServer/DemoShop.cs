// Stand-in for the POS server's own data (see Program.cs): the shop's identity and settings, read
// from the shop database like the real server does, and its base data (staff, floors, tables, the
// menu, price schemes, payment patterns, ...) from the files in seed/, one per GetBaseDataVModel
// section, named after it. Seed/Staffs.json also holds each member's password and whether they
// may authorize; these two stay on the server.
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.PadApiResponses;
using DALLALIN.RMS.Common;
using MessagePack;
using MessagePack.Resolvers;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosServer;

public class DemoShop
{
    public string ShopCode { get; private set; }
    public string ShopKey { get; private set; }

    /// <summary>The shop-key header every call must carry: MD5(ShopKey + ShopCode).</summary>
    public string ShopKeyHeader => SecurityUtil.ConvertToMD5(ShopKey + ShopCode);

    private JArray staff;
    private readonly GetBaseDataVModel baseData = new();

    /// <summary>Each section with the GetBaseDataRequest hash that covers it, and that hash.</summary>
    private readonly List<(PropertyInfo Section, PropertyInfo Hash)> sections = new();
    private readonly Dictionary<PropertyInfo, int> hashes = new();

    public static DemoShop Load(string database)
    {
        var shop = new DemoShop();
        using (var connection = new MySqlConnection(database))
        {
            connection.Open();
            using var reader = new MySqlCommand("SELECT `key`, `value` FROM system_config", connection).ExecuteReader();
            var configs = new List<SystemConfigInfo>();
            while (reader.Read())
            {
                configs.Add(new SystemConfigInfo { Key = reader.GetString(0), Value = reader.GetString(1), Remark = string.Empty });
            }
            shop.baseData.SystemConfigs = configs;
            shop.ShopCode = configs.Find(c => c.Key == "shop_code")?.Value;
            shop.ShopKey = configs.Find(c => c.Key == "shop_key")?.Value;
        }
        var seed = Path.Combine(AppContext.BaseDirectory, "seed");
        shop.staff = JArray.Parse(File.ReadAllText(Path.Combine(seed, "Staffs.json")));
        foreach (var section in typeof(GetBaseDataVModel).GetProperties())
        {
            var file = Path.Combine(seed, section.Name + ".json");
            if (section.GetValue(shop.baseData) == null)
            {
                section.SetValue(shop.baseData, File.Exists(file)
                    ? JsonConvert.DeserializeObject(File.ReadAllText(file), section.PropertyType)
                    : Activator.CreateInstance(section.PropertyType));
            }
            shop.sections.Add((section, HashOf(section.Name)));
        }
        foreach (var group in shop.sections.GroupBy(s => s.Hash))
        {
            var json = string.Concat(group.Select(s => JsonConvert.SerializeObject(s.Section.GetValue(shop.baseData))));
            shop.hashes[group.Key] = BitConverter.ToInt32(MD5.HashData(Encoding.UTF8.GetBytes(json))) | 1;
        }
        return shop;
    }

    /// <summary>The hash that covers a section: same stem, or the singular (EMenuProjects: EMenuProjectHashCode); the dish images go with the dishes.</summary>
    private static PropertyInfo HashOf(string section)
    {
        var stems = section == "DishImages"
            ? new[] { "Dishes" }
            : new[] { section, section.EndsWith("ies") ? section[..^3] + "y" : section.TrimEnd('s') };
        return stems.Select(s => typeof(GetBaseDataRequest).GetProperty(s + "HashCode")).First(p => p != null);
    }

    /// <summary>The staff member with this login (staff serial) and password, or null.</summary>
    public JObject FindStaff(string user, string password) =>
        staff.OfType<JObject>().FirstOrDefault(s => s.Value<string>("StaffSerial") == user && s.Value<string>("Password") == password);

    /// <summary>The staff member with this id whose password's MD5 is md5Password, or null.</summary>
    public JObject FindStaff(int staffId, string md5Password) =>
        staff.OfType<JObject>().FirstOrDefault(s => s.Value<int>("StaffId") == staffId && string.Equals(SecurityUtil.ToMD5(s.Value<string>("Password")), md5Password, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// PadGetBaseData's data: {Request: the server's hashes, Response: the sections} as
    /// contractless MessagePack, Zstd-compressed, base64. A section whose hash the client already
    /// holds is left empty.
    /// </summary>
    public string BaseData(GetBaseDataRequest held)
    {
        var reply = new GetBaseDataResponse { Request = new GetBaseDataRequest(), Response = new GetBaseDataVModel() };
        foreach (var (section, hash) in sections)
        {
            hash.SetValue(reply.Request, hashes[hash]);
            if ((int)hash.GetValue(held) != hashes[hash])
            {
                section.SetValue(reply.Response, section.GetValue(baseData));
            }
        }
        var bytes = MessagePackSerializer.Serialize(reply, MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance));
        return Convert.ToBase64String(CompressUtil.CompressByZstd(bytes));
    }
}
