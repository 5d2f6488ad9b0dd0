/*
 * Copies and compares objects: Mapster does the copies, using name-matching settings applied once
 * in the static constructor to every mapping, and CompareNetObjects compares values deeply. Copy
 * failures are logged through LogUtil and return null instead of throwing.
 */
using KellermanSoftware.CompareNetObjects;
using Mapster;
using Newtonsoft.Json;

namespace DALLALIN.RMS.Common;

public static class ObjectCopyUtil
{
    static ObjectCopyUtil()
    {
        // 配置Mapster，使其在映射时忽略大小写
        TypeAdapterConfig.GlobalSettings.Default.NameMatchingStrategy(NameMatchingStrategy.Flexible);
        TypeAdapterConfig.GlobalSettings.Default.NameMatchingStrategy(NameMatchingStrategy.IgnoreCase);
    }

    /// <summary>
    /// 深拷贝，使用Emit
    /// </summary>
    public static T DeepCloneByEmit<T>(this T obj) where T : class
    {
        try
        {
            return TypeAdapter.Adapt<T>(obj);
        }
        catch (Exception e)
        {
            LogUtil.Error($"DeepCloneByEmit error", e);
            return default;
        }
    }

    /// <summary>
    /// 对象内存拷贝
    /// </summary>
    public static TResult CopyFrom<TSource, TResult>(this TSource source) where TResult : class, new()
    {
        // A null source returns null without creating a TResult.
        if (source == null) return default;
        var result = new TResult();
        return CopyFrom(source, result);
    }


    /// <summary>
    /// 对象内存拷贝
    /// </summary>
    public static TResult? CopyFrom<TSource, TResult>(TSource? source, TResult result) where TResult : class
    {
        try
        {
            if (result == null)
            {
                return null;
            }

            // Mapster creates a new TResult from source here; result is checked for null but is
            // not written to.
            return TypeAdapter.BuildAdapter(source).AdaptToType<TResult>();
        }
        catch (Exception e)
        {
            // The source is serialized to JSON in the log text so the input that failed to map can
            // be seen.
            LogUtil.Error($"map error,map object:{JsonConvert.SerializeObject(source)}", e);
            return null;
        }
    }

    public static bool AreEqual(object? obj1, object? obj2)
    {
        CompareLogic comparer = new CompareLogic();
        // CompareLogic walks both object graphs member by member, so two separate instances with
        // equal values count as equal.
        var result = comparer.Compare(obj1, obj2);

        return result.AreEqual;
    }
}
