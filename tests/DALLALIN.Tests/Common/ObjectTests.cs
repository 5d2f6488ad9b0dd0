/*
 * Checks object helpers on the nested Dish type, which JsonTests also imports. It covers a
 * MessagePack round trip, deep cloning, copying properties into another type, compiled reflection
 * delegates, combining expression predicates, and turning a list into a DataTable.
 */
using System.Linq.Expressions;
using DALLALIN.RMS.Common;
using DALLALIN.RMS.Common.Extends;
using DALLALIN.RMS.Common.Reflect;

namespace DALLALIN.Tests.Common;

// C18 serializer, object copy, reflection, DataTable and expression helpers
public class ObjectTests
{
    // The dish that the JSON tests read and write too.
    public class Dish
    {
        public int Id { get; set; }
        public long OrderId { get; set; }
        public double Discount { get; set; }
        public decimal Price { get; set; }
        public DateTime At { get; set; }
        public DateTime? Until { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Tags starts as an empty list so that an initializer like Tags = { ... } can add to it.
        /// </summary>
        public List<string> Tags { get; set; } = new();
        /// <summary>
        /// Label is an instance method with one argument, the shape that CreateMethodDelegate is
        /// exercised with.
        /// </summary>
        public object Label(string prefix) => prefix + Name;
    }

    /// <summary>
    /// DishRow shares only Name with Dish, which is the one value that CopyFrom is checked to carry
    /// across.
    /// </summary>
    public class DishRow
    {
        public string Name { get; set; }
    }

    [Fact]
    public void C18_SerializeCopyReflectAndCombine()
    {
        var dish = new Dish { Name = "宫保鸡丁", Price = 38.5m, At = new DateTime(2024, 2, 10, 12, 0, 0, DateTimeKind.Local), Tags = { "辣" } };
        var back = SerializerUtil.MessagePackDeserialize<Dish>(SerializerUtil.MessagePackSerialize(dish));
        Assert.True(ObjectCopyUtil.AreEqual(dish, back));

        // Adding to the clone's Tags must leave the original with its single tag, so the list
        // itself was copied.
        var copy = dish.DeepCloneByEmit();
        copy.Tags.Add("招牌");
        Assert.Equal(new[] { "辣" }, dish.Tags);
        Assert.Equal("宫保鸡丁", dish.CopyFrom<Dish, DishRow>().Name);

        // The delegates take the target as their first argument: the setter takes (target, value),
        // the getter returns an object to cast, and the method delegate takes (target, argument).
        var setName = ReflectionHelper.CreateDelegate<Dish>(typeof(Dish).GetProperty("Name")!.SetMethod!);
        var getPrice = ReflectionHelper.CreateGetDelegate<Dish>(typeof(Dish).GetProperty("Price")!.GetMethod!);
        var label = ReflectionHelper.CreateMethodDelegate<Dish>(typeof(Dish).GetMethod("Label")!);
        setName(copy, "鱼香肉丝");
        Assert.Equal((38.5m, "招牌菜:鱼香肉丝"), ((decimal)getPrice(copy), (string)label(copy, "招牌菜:")));

        Expression<Func<Dish, bool>> cheap = d => d.Price < 40, named = d => d.Name == "宫保鸡丁";
        // And needs both predicates: the original is under 40 and named, while the renamed copy
        // fails on the name; Or lets the copy pass on price alone.
        Assert.Equal((true, false), (cheap.And(named).Compile()(dish), cheap.And(named).Compile()(copy)));
        Assert.True(cheap.Or(named).Compile()(copy));
    }

    [Fact]
    public void ToDataTable_TakesNullableProperties()
    {
        var until = new DateTime(2024, 2, 10, 14, 0, 0);
        // The second row has no Until, which must become DBNull.Value, while the nullable column
        // keeps the DateTime in the first row.
        var table = new List<Dish> { new() { Name = "米饭", Until = until }, new() { Name = "汤" } }.ToDataTable();
        Assert.Equal(("汤", until, DBNull.Value), (table.Rows[1]["Name"], table.Rows[0]["Until"], table.Rows[1]["Until"]));
    }
}
