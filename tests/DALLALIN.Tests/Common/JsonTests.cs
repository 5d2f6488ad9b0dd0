/*
 * Checks the two presets named DefaultJsonSetting, which live in different namespaces and so need
 * the aliases, along with the converters they use. The tests run on the Dish type from
 * ObjectTests. The app preset reads mistyped values leniently, writes longs as strings and writes
 * dates in one fixed format. The RMS preset reads an empty date string as null and leaves null
 * members out when writing.
 */
using DALLALIN.RMS.Common;
using DALLALIN.RMS.Common.Json;
using MySqlConnector;
using Newtonsoft.Json;
using static DALLALIN.Tests.Common.ObjectTests;
using AppJson = DALLALIN.RMS.Common.DefaultJsonSetting;
using RmsJson = DALLALIN.RMS.Common.Json.DefaultJsonSetting;

namespace DALLALIN.Tests.Common;

// C3 JSON converters and the two DefaultJsonSetting presets
public class JsonTests
{
    [Fact]
    public void C3_PresetsReadTolerantlyAndWriteTheirFormats()
    {
        // Every value has the wrong JSON type and Price is not a number at all: the preset must
        // coerce them, giving 0 for Price and the text "7" for Name.
        var json = "{\"Id\":\"12\",\"OrderId\":\"12345678901234567\",\"Discount\":\"1.5\",\"Price\":\"abc\",\"At\":\"2024-02-10 08:30:00\",\"Name\":7}";
        var row = JsonConvert.DeserializeObject<Dish>(json, AppJson.GetDefaultSetting());
        Assert.Equal((12, 12345678901234567L, 1.5, 0m, new DateTime(2024, 2, 10, 8, 30, 0), "7"), (row.Id, row.OrderId, row.Discount, row.Price, row.At, row.Name));
        var written = JsonConvert.SerializeObject(row, AppJson.GetDefaultSetting());
        // The long goes back out as a quoted string, and the date in the same yyyy-MM-dd HH:mm:ss
        // form it was read in.
        Assert.Contains("\"OrderId\":\"12345678901234567\"", written);
        Assert.Contains("\"At\":\"2024-02-10 08:30:00\"", written);

        var rms = JsonConvert.DeserializeObject<Dish>("{\"At\":\"2024-02-10 08:30:00\",\"Until\":\"\"}", RmsJson.GetDefaultSetting());
        Assert.Equal(new DateTime(2024, 2, 10, 8, 30, 0), rms.At);
        Assert.Null(rms.Until);
        // Name was never set, so its absence shows that null members are dropped.
        Assert.DoesNotContain("Name", JsonConvert.SerializeObject(rms, RmsJson.GetDefaultSetting()));
    }

    [Fact]
    public void DateConverters_ReadBackTimestampsAndNullableMySqlDates()
    {
        // The converter built with true must read back its own serialized output.
        var longTime = new DateTimeConverter(true);
        var at = new DateTime(2024, 2, 10, 8, 30, 0);
        Assert.Equal(at, JsonConvert.DeserializeObject<DateTime>(JsonConvert.SerializeObject(at, longTime), longTime));
        // RMSDateTimeConverter fills a nullable MySqlDateTime from a plain date string.
        var mysql = JsonConvert.DeserializeObject<MySqlDateTime?>("\"2024-02-10 08:30:00\"", new RMSDateTimeConverter());
        Assert.Equal(at, mysql.Value.GetDateTime());
    }

    [Fact]
    public void LongJsonConverter_WritesLargeValuesAsStringsAndReadsThemBack()
    {
        // Small longs stay JSON numbers, while 5000000000 (beyond the int range) and
        // ulong.MaxValue are written as strings; reading accepts the quoted form.
        Assert.Equal("5", JsonConvert.SerializeObject(5L, new LongJsonConverter()));
        Assert.Equal("\"5000000000\"", JsonConvert.SerializeObject(5000000000L, new LongJsonConverter()));
        Assert.Equal("\"18446744073709551615\"", JsonConvert.SerializeObject(ulong.MaxValue, new LongJsonConverter()));
        Assert.Equal(5000000000L, JsonConvert.DeserializeObject<long>("\"5000000000\"", new LongJsonConverter()));
    }
}
