#if ANDROID
using Android.Hardware.Usb;
#endif
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Globalization;

namespace DALLALIN.RMS.Common;

public static class ObjectExtend
{
    //转换为BigInt
    public static long ToBigInt(this object self) => TryConvertUtil.ToBigInt(self);

    public static string ToStr(this object self) => TryConvertUtil.ToString(self);

    public static decimal ToDecimal(this object self) => TryConvertUtil.ToDecimal(self);

    public static decimal ToDecimal(this object self, decimal defValue) => TryConvertUtil.ToDecimal(self, defValue);

    public static DateTime ToDateTime(this object self) => TryConvertUtil.ToDateTime(self);

    public static int ToInt(this object self) => TryConvertUtil.ToInt(self);

    public static long ToLong(this object self) => TryConvertUtil.ToLong(self);


    /// <summary>
    /// 当forceError为true的时候，如果t==null,抛出异常
    /// </summary>
    public static T ReturnOrThrow<T>(this T t, bool forceError, string msg = "") where T : class
    {
        // An empty msg falls back to the default "not found" text.
        msg = msg.IsNullOrEmpty() ? "数据不存在" : msg;
        if (forceError && t == null)
        {
            throw MessageException.GetException(msg);
        }

        return t;
    }

#if ANDROID
    /// <summary>
    /// 获取设备标识
    /// </summary>
    public static string GetDeviceSign(this UsbDevice self)
    {
        try
        {
            // The product name can throw or be null on some devices, so any failure returns an
            // empty string.
            return $"{self.ProductName}({self.VendorId}_{self.ProductId})";
        }
        catch
        {
        }

        return string.Empty;
    }
#endif

    /// <summary>
    /// Parses a comma list such as "100,*,2*,auto". Parsing stops at the first bad item and the
    /// items before it are still returned with true; only an empty input returns false.
    /// </summary>
    public static bool TryParseColumnDefinitionCollectionForIdiom(this object self,
        out ColumnDefinitionCollection? columnDefinitionCollection)
    {
        var str = self.ToStr();
        if (!str.IsNullOrEmpty())
        {
            var defineArr = str.Split(',', StringSplitOptions.RemoveEmptyEntries);
            List<ColumnDefinition> columnDefinitionList = new List<ColumnDefinition>();
            foreach (var defItem in defineArr)
            {
                if (!defItem.TryParseColumnDefinitionForIdiom(out var columnDefinition))
                {
                    break;
                }

                columnDefinitionList.Add(columnDefinition);
            }

            columnDefinitionCollection = new ColumnDefinitionCollection(columnDefinitionList.ToArray());
            return true;
        }
        else
        {
            columnDefinitionCollection = null;
            return false;
        }
    }

    public static bool TryParseRowDefinitionCollectionForIdiom(this object self,
        out RowDefinitionCollection? rowDefinitionCollection)
    {
        var str = self.ToStr();
        if (!str.IsNullOrEmpty())
        {
            var defineArr = str.Split(',', StringSplitOptions.RemoveEmptyEntries);
            List<RowDefinition> rowDefinitionList = new List<RowDefinition>();
            foreach (var defItem in defineArr)
            {
                if (!defItem.TryParseRowDefinitionForIdiom(out var rowDefinition))
                {
                    break;
                }

                rowDefinitionList.Add(rowDefinition);
            }

            rowDefinitionCollection = new RowDefinitionCollection(rowDefinitionList.ToArray());
            return true;
        }
        else
        {
            rowDefinitionCollection = null;
            return false;
        }
    }


    public static bool TryParseRowDefinitionForIdiom(this string value, out RowDefinition? rowDefinition)
    {
        if (TryParseGridLengthForIdiom(value, false, out var gridLength))
        {
            rowDefinition = new RowDefinition(gridLength);
            return true;
        }
        else
        {
            rowDefinition = null;
            return false;
        }
    }

    public static bool TryParseColumnDefinitionForIdiom(this string value, out ColumnDefinition? columnDefinition)
    {
        if (TryParseGridLengthForIdiom(value, true, out var gridLength))
        {
            columnDefinition = new ColumnDefinition(gridLength);
            return true;
        }
        else
        {
            columnDefinition = null;
            return false;
        }
    }

    public static bool TryParseGridLengthForIdiom(this string value, bool isWidth, out GridLength gridLength)
    {
        if (!value.IsNullOrEmpty())
        {
            value = value.Trim();
            // The number before "auto" becomes the value of the Auto-unit length, e.g. "2auto".
            if (value.EndsWith("auto"))
            {
                if (value == "auto")
                {
                    gridLength = GridLength.Auto;
                    return true;
                }
                else if (double.TryParse(value.Replace("auto", ""), out var autoValue))
                {
                    gridLength = new GridLength(autoValue, GridUnitType.Auto);
                    return true;
                }
            }
            else if (value.EndsWith("*"))
            {
                if (value == "*")
                {
                    gridLength = GridLength.Star;
                    return true;
                }
                else if (double.TryParse(value.Replace("*", ""), out var starValue))
                {
                    // Star lengths are proportions, so they are not scaled to the screen; "2*"
                    // stays 2.
                    gridLength = new GridLength(starValue, GridUnitType.Star);
                    return true;
                }
            }
            else if (double.TryParse(value, out double absoluteValue))
            {
                // Plain numbers are pixels of the design layout: columns scale by the width rate
                // and rows by the height rate.
                gridLength = new GridLength(absoluteValue *
                                            (isWidth ? AndroidHelper.GetWidthRate() : AndroidHelper.GetHeightRate()));
                return true;
            }
        }

        gridLength = default;
        return false;
    }

    public static bool TryParseThicknessForIdiom(this object self, out Thickness thickness)
    {
        string str = self.ToStr();
        if (!string.IsNullOrEmpty(str))
        {
            string[] parts = str.Split(',');
            if (parts.Length == 1 && double.TryParse(parts[0], NumberStyles.Number,
                    CultureInfo.InvariantCulture, out double uniform))
            {
                // A single value scales by the common rate. With two values the first is
                // horizontal and scales by width, the second vertical and scales by height.
                thickness = new Thickness(uniform * AndroidHelper.GetCommonRate());
                return true;
            }

            if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Number,
                    CultureInfo.InvariantCulture, out double horizontal) && double.TryParse(parts[1],
                    NumberStyles.Number, CultureInfo.InvariantCulture, out double vertical))
            {
                thickness = new Thickness(horizontal * AndroidHelper.GetWidthRate(),
                    vertical * AndroidHelper.GetHeightRate());
                return true;
            }

            // The four values are left, top, right, bottom: left and right scale by width, top and
            // bottom by height. Counts of 3, or more than 4, fail.
            if (parts.Length == 4 && double.TryParse(parts[0], NumberStyles.Number,
                    CultureInfo.InvariantCulture, out double left) && double.TryParse(parts[1],
                    NumberStyles.Number, CultureInfo.InvariantCulture, out double top) &&
                double.TryParse(parts[2], NumberStyles.Number,
                    CultureInfo.InvariantCulture, out double right) && double.TryParse(parts[3],
                    NumberStyles.Number, CultureInfo.InvariantCulture, out double bottom))
            {
                thickness = new Thickness(left * AndroidHelper.GetWidthRate(),
                    top * AndroidHelper.GetHeightRate(),
                    right * AndroidHelper.GetWidthRate(),
                    bottom * AndroidHelper.GetHeightRate());
                return true;
            }
        }

        thickness = default;
        return false;
    }

    public static bool TryParseDoubleForIdiom(this object self, out double ret)
    {
        var str = self.ToStr();
        if (!str.IsNullOrEmpty())
        {
            if (double.TryParse(str, out ret))
            {
                ret *= AndroidHelper.GetCommonRate();
                return true;
            }
        }

        ret = 0;
        return false;
    }

    public static bool TryParseIntForIdiom(this object self, out int ret)
    {
        var str = self.ToStr();
        if (!str.IsNullOrEmpty())
        {
            if (int.TryParse(str, out ret))
            {
                // The scaled value is cast back to int, which drops the fraction: 15 at a rate of
                // 1.5 gives 22.
                ret = (int)(ret * AndroidHelper.GetCommonRate());
                return true;
            }
        }

        ret = 0;
        return false;
    }

    public static bool TryParseFloatForIdiom(this object self, out float ret)
    {
        string str = self.ToStr();
        if (!string.IsNullOrEmpty(str))
        {
            if (float.TryParse(str, out ret))
            {
                ret = (float)(ret * AndroidHelper.GetCommonRate());
                return true;
            }
        }

        ret = 0f;
        return false;
    }

    public static bool TryParsePointForIdiom(this object self, out Point ret)
    {
        string str = self.ToStr();
        if (!string.IsNullOrEmpty(str))
        {
            if (Point.TryParse(str, out ret))
            {
                ret = new Point(ret.X * AndroidHelper.GetWidthRate(), ret.Y * AndroidHelper.GetHeightRate());
                return true;
            }
        }

        ret = default;
        return false;
    }

    public static bool TryParseRectForIdiom(this object self, out Rect ret)
    {
        string str = self.ToStr();
        if (!string.IsNullOrEmpty(str))
        {
            if (Rect.TryParse(str, out ret))
            {
                ret = new Rect(ret.X * AndroidHelper.GetWidthRate(), ret.Y * AndroidHelper.GetHeightRate(),
                    ret.Width * AndroidHelper.GetWidthRate(),
                    ret.Height * AndroidHelper.GetHeightRate());
                return true;
            }
        }

        ret = default;
        return false;
    }

    public static bool TryParseSizeForIdiom(this object self, out Size ret)
    {
        string str = self.ToStr();
        if (!string.IsNullOrEmpty(str))
        {
            if (Size.TryParse(str, out ret))
            {
                ret = new Size(ret.Width * AndroidHelper.GetWidthRate(), ret.Height * AndroidHelper.GetHeightRate());
                return true;
            }
        }

        ret = default;
        return false;
    }

    public static bool TryParseCornerRadiusForIdiom(this object self, out CornerRadius ret)
    {
        string str = self.ToStr();
        if (!string.IsNullOrEmpty(str))
        {
            string[] parts = str.Split(',');
            if (parts.Length == 1 && double.TryParse(parts[0], NumberStyles.Number,
                    CultureInfo.InvariantCulture, out double uniform))
            {
                ret = new CornerRadius(uniform * AndroidHelper.GetCommonRate());
                return true;
            }

            if (parts.Length == 4 && double.TryParse(parts[0], NumberStyles.Number,
                    CultureInfo.InvariantCulture, out double topLeft) && double.TryParse(parts[1],
                    NumberStyles.Number, CultureInfo.InvariantCulture, out double topRight) &&
                double.TryParse(parts[2], NumberStyles.Number,
                    CultureInfo.InvariantCulture, out double bottomLeft) && double.TryParse(parts[3],
                    NumberStyles.Number, CultureInfo.InvariantCulture, out double bottomRight))
            {
                // The four corners alternate between the width rate and the height rate in
                // argument order: first and third by width, second and fourth by height.
                ret = new CornerRadius(topLeft * AndroidHelper.GetWidthRate(),
                    topRight * AndroidHelper.GetHeightRate(),
                    bottomLeft * AndroidHelper.GetWidthRate(),
                    bottomRight * AndroidHelper.GetHeightRate());
                return true;
            }
        }

        ret = default;
        return false;
    }
}
