/*
 * A static grab-bag of helpers for formatting numbers, amounts and time spans, masking phone
 * numbers and serials, and converting text between hex, Base64, base-62 and base-58. It also
 * counts and cuts strings by a byte-like width, escapes quote and backslash characters, extracts
 * pinyin initials, hashes files with MD5, parses HTML colours, and follows a short link to read an
 * object_id parameter. The methods share no mutable state except the property cache used by
 * HandConfigNullValue and the read-only lookup tables and alphabets built at type initialisation.
 */
using DALLALIN.RMS.Common.Extends;
using DALLALIN.RMS.Common.Log;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using TinyPinyin;

namespace DALLALIN.RMS.Common;

public static class CommonUtil
{
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, System.Reflection.PropertyInfo[]> _propertyCache = new(); // 性能关键点：遍历属性时，使用反射的方法，缓存属性的反射信息
    private static readonly object lockerPropertyCache = new(); // 性能关键点：构建缓存时的锁,使用对象锁，避免锁类型时还去获取类型的Type

    /// <summary>
    /// Always two decimals, for example 1.5 gives "1.50" and 3 gives "3.00".
    /// </summary>
    public static string DecimalFormat(decimal src)
    {
        return string.Format("{0:F2}", src);
    }

    /// <summary>
    /// Trims trailing zeros and then a dangling dot only when the text has a '.', so 1.500 gives
    /// "1.5", 10.00 gives "10", and 100 keeps its zeros as "100".
    /// </summary>
    public static string NumFormat(decimal src)
    {
        var val = src.ToString();
        if (val.Contains('.'))
        {
            return src.ToString().TrimEnd('0').TrimEnd('.');
        }

        return val;
    }

    /// <summary>
    /// 从GUID 生成 LONG ID,使用生成GUID后截断,性能极好
    /// </summary>
    /// <returns>产生的Long ID</returns>
    public static long GuidToLongID()
    {
        // Takes the first 8 of the GUID's 16 bytes, so the value can be negative.
        return BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0);
    }

    /// <summary>
    /// 对象所有类型为字符串类型的属性赋空字符
    /// 避免保存数据库时因为字符属性为Null值导致报错,统一设置空格元素
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="config"></param>
    public static void HandConfigNullValue<T>(T config)
    {
        // 性能关键点:需要对类型的属性信息,进行缓存
        var type = config.GetType();
        System.Reflection.PropertyInfo[] prop;
        // The read is lock-free; on a miss two threads may both call GetProperties, and the lock
        // only serialises the store, where the last write wins with an equal array.
        if (!_propertyCache.TryGetValue(type, out prop))
        {
            prop = type.GetProperties();
            lock (lockerPropertyCache)
            {
                _propertyCache[type] = prop;
            }
        }

        // Only string properties whose current value is null are changed, so existing values
        // including empty strings are left as they are.
        foreach (var p in prop)
        {
            if (p.PropertyType == typeof(string))
            {
                if (p.GetValue(config) == null)
                {
                    p.SetValue(config, string.Empty);
                }
            }
        }
    }

    public static string HideMoblie(string phone)
    {
        if (string.IsNullOrWhiteSpace(phone))
        {
            return string.Empty;
        }

        // Keeps the first 3 and everything from index 7, so an 11-digit number keeps its last 4
        // digits and a 7-character input becomes "xxx****".
        if (phone.Length >= 7)
        {
            return phone[..3] + "****" + phone[7..]; //手机号隐藏中间 4 位
        }

        return phone;
    }

    public static string HideSerai(string text)
    {
        // The result keeps the input's length, for example "12345678" gives "****5678"; inputs
        // shorter than 4 collapse to "****".
        if (text.Length >= 4)
        {
            return "****" + text[4..]; // 流水号隐藏前 4 位
        }

        return "****";
    }

    public static string AmountFormat(decimal src, int len = 2)
    {
        // Any len other than 2 falls to four decimals; both formats add group separators, so
        // 1234.5 gives "1,234.50".
        if (len == 2)
        {
            return string.Format("{0:N2}", src);
        }

        return string.Format("{0:N4}", src);
    }

    /// <summary>
    /// 判断小数点后，如为0则截取，如小数点后一位，则保留一位
    /// </summary>
    /// <param name="src"></param>
    /// <returns></returns>
    public static string DecimalFormatCutDot(decimal src)
    {
        // Picks the shortest of 0, 1 or 2 decimals: 3.00 gives "3", 3.50 gives "3.5", 3.456 is
        // rounded by F2 to "3.46".
        if (src == Math.Truncate(src))//如果小数点后全为0，说明decimal为整数
        {
            return string.Format("{0:F0}", src);
        }
        else if (src * 10 == Math.Truncate(src * 10)) //余数为0，则说明小数点后一位都为0
        {
            return string.Format("{0:F1}", src);
        }
        else
        {
            return string.Format("{0:F2}", src);
        }
    }

    /// <summary>
    /// # 三位数量：修复D-176处理数字错误
    ///返回一个合适的数字
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
    public static decimal ToFixDishNum(this decimal d)
    {
        // The string form decides the branch: no dot is parsed back unchanged, 1.5 becomes "1.50",
        // 2 to 4 decimals such as 1.2345 are kept, and 5 or more such as 1.23456 are rounded half
        // away from zero to 1.235.
        var s = d.ToString("g0");
        if (s.IndexOf('.') < 0)
        {
            return s.ToDecimal();
        }
        var infos = s.Split('.');
        if (infos.Length > 1)
        {
            var fraction = infos[1];
            if (fraction.Length == 1)
            {
                return s.PadRight(s.Length + 1, '0').ToDecimal();
            }
            else if (fraction.Length >= 2 && fraction.Length <= 4)
            {
                return s.ToDecimal();
            }
        }
        return Math.Round(d, 3, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// 过滤 Emoji 表情, 默认替换为空
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string FilterEmoji(string str)
    {
        string source = str;

        try
        {
            // foreach evaluates str once, so reassigning str inside the loop does not disturb the
            // iteration; each Replace removes every copy of that surrogate char.
            foreach (var item in str)
            {
                // 单个代理字符无法按 UTF-32 编码，会被替换为 U+FFFD，据此识别 Emoji，避免大量的正则替换
                byte[] bts = Encoding.UTF32.GetBytes(item.ToString());
                // A lone surrogate encodes as U+FFFD, whose little-endian UTF-32 bytes start 253,
                // 255; ordinary BMP characters never produce that pair.
                if (bts[0].ToString() == "253" && bts[1].ToString() == "255")
                {
                    str = str.Replace(item.ToString(), "");
                }
            }

            return str;
        }
        catch (Exception)
        {
            return source;
        }
    }

    /// <summary>
    /// lr equal to 1 pads on the left and any other value on the right; strings already at least
    /// zeroLength long come back unchanged, for example "7" with 3 gives "007".
    /// </summary>
    public static string ToFixedZero(this string str, int zeroLength, int lr = 1)
    {
        if (lr == 1)
        {
            return str.PadLeft(zeroLength, '0');
        }

        return str.PadRight(zeroLength, '0');
    }

    /// <summary>
    /// 获取传递内容长度，如果是中文算两个字母
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    public static int GetStringLen(string content)
    {
        if (content == null)
        {
            return 0;
        }

        // The width count comes from the CnLength extension, and only null is special-cased here.
        return content.CnLength();
    }

    /// <summary>
    /// 是否存数字
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static bool IsNumber(string s)
    {
        // Null, empty and whitespace-only input give false.
        if (!string.IsNullOrWhiteSpace(s))
        {
            foreach (var c in s.ToArray())
            {
                // char.IsNumber accepts any Unicode numeric character, such as full-width digits,
                // not just ASCII 0 to 9.
                if (!(char.IsNumber(c)))
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// 过滤字符串中的特殊字符，只保留字母和数字
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string FilterSpecialChar(string s)
    {
        StringBuilder res = new StringBuilder();
        foreach (char c in s.ToCharArray())
        {
            // Only ASCII letters and digits survive, so Chinese characters, spaces and punctuation
            // are all dropped.
            if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z'))
            {
                res.Append(c);
            }
        }

        return res.ToString();
    }

    /// <summary>
    /// 解析逗号分隔的字符串
    /// </summary>
    /// <param name="commaSeparatedString"></param>
    /// <returns></returns>
    public static List<string> ResolveCommaSeparatedList(string commaSeparatedString)
    {
        if (string.IsNullOrWhiteSpace(commaSeparatedString))
        {
            return [];
        }

        // Empty segments are removed but entries are not trimmed, so "a,,b" gives ["a","b"] and
        // "a, b" gives ["a"," b"].
        var strArr = commaSeparatedString.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        if (strArr == null || strArr.Length == 0)
        {
            return [];
        }

        return strArr.ToList();
    }

    private static string stringOfBackslashChars = @"\¥Š₩∖﹨＼";
    private static string stringOfQuoteChars = "\"'`´ʹʺʻʼˈˊˋ˙̀́‘’‚′‵❛❜＇";

    /// <summary>
    /// Byte-sized so the table of all 65536 chars takes 64 KB.
    /// </summary>
    private enum CharClass : byte {
        None = 0,
        Quote,
        Backslash
    }

    /// <summary>
    /// 生成一个通解的单个字符 到 类型 的数组
    /// </summary>
    private static CharClass[] MakeCharClassArray() {          
        // 64KB, 默认均为 None
        var array = new CharClass[65536];

        foreach ( var c in stringOfBackslashChars ) {
            array[c] = CharClass.Backslash;
        }
        // Quote characters are written after backslash characters, so a char in both strings would
        // end up as Quote.
        foreach ( var c in stringOfQuoteChars ) {
            array[c] = CharClass.Quote;
        }

        return array;            
    }

    /// <summary>
    /// Built once at type initialisation; every char indexes it directly, so each lookup costs one
    /// array read.
    /// </summary>
    private static readonly CharClass[] charClassArray = MakeCharClassArray();

    private static bool NeedEscaping( string value ) {
        foreach ( char c in value ) {
            if ( charClassArray[c] != CharClass.None ) {
                return true;
            }
        }
        return false;
    }

    ///<summary>
    /// Adds escape sequences to all chars needing escapes in the string
    ///</summary>
    public static string EscapeString( string value )
    {
        // Unchanged input is returned as the same instance, so callers must not rely on getting a
        // new string.
        if ( !NeedEscaping(value) )
            return value; // save allocation          

        StringBuilder sb = new();
        foreach ( char c in value ) {
            if ( charClassArray[c] != CharClass.None ) {
                // Quote and backslash classes are treated alike here, so a'b becomes a\'b and a\b
                // becomes a\\b.
                sb.Append("\\");
            }
            sb.Append( c );
        }
        return sb.ToString();
    }

    ///<summary>
    /// Doubles quote chars and escapes backslash chars in the string
    ///</summary>
    public static string DoubleQuoteString( string value )
    {
        if ( !NeedEscaping(value) )
            return value; // save allocation          

        StringBuilder sb = new();
            
        foreach ( var c in value ) {

            var type = charClassArray[c];
                
            // Quotes are doubled rather than escaped: a'b becomes a''b, while a backslash-class
            // char still gets a leading backslash.
            if ( type == CharClass.Quote ) {
                sb.Append(c);
            }
            else if ( type == CharClass.Backslash ) {
                sb.Append("\\");
            }
            sb.Append( c );
        }
        return sb.ToString();
    }

    /// <summary>
    /// 字符转16进制
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string ConvertCharToHex(string data)
    {
        string src = "";
        foreach (char c in data.ToCharArray())
        {
            // Each char becomes exactly four uppercase hex digits, so "A" gives "0041"; chars
            // above 0x7FFF turn into negative shorts that X4 still prints as four digits.
            src += ((short)(c)).ToString("X4");
        }

        return src;
    }

    /// <summary>
    /// 16进制转字符
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string ConvertHexToChar(string data)
    {
        string src = "";
        // Reads whole groups of four digits only; a trailing remainder shorter than four is
        // ignored, and hex parsing of a short maps "FFFF" back to char 0xFFFF, matching
        // ConvertCharToHex.
        for (int i = 0; i < data.Length / 4; i++)
        {
            src += (char)short.Parse(data.Substring(i * 4, 4), NumberStyles.HexNumber);
        }

        return src;
    }

    public static string EncodeBase64(Encoding encoding, string code)
    {
        string encode = "";
        // GetBytes runs outside the try, so an encoding failure propagates; the catch only returns
        // the input text when the Base64 step fails.
        byte[] bytes = encoding.GetBytes(code);
        try
        {
            encode = Convert.ToBase64String(bytes);
        }
        catch
        {
            encode = code;
        }

        return encode;
    }

    public static string DecodeBase64(Encoding encoding, string code)
    {
        string decode = "";
        // Invalid Base64 throws here to the caller; only a failure in GetString falls back to
        // returning the input.
        byte[] bytes = Convert.FromBase64String(code);
        try
        {
            decode = encoding.GetString(bytes);
        }
        catch
        {
            decode = code;
        }

        return decode;
    }

    /// <summary>
    /// 判定输入的字符串是否是一个合法的Base64字符串
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static bool IsBase64Formatted(string input)
    {
        try
        {
            // Null also lands in the catch and gives false.
            Convert.FromBase64String(input);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 按字节截取字符串
    /// </summary>
    /// <param name="str"></param>
    /// <param name="len"></param>
    /// <returns></returns>
    public static string CutByteString(string str, int len)
    {
        string tempStr = string.Empty;
        if (string.IsNullOrEmpty(str))
        {
            return tempStr;
        }

        //按字节求字符串长度
        int byteLen = str.CnLength();
        int charLen = str.Length;
        int byteCount = 0, pos = 0;
        if (byteLen > len)
        {
            for (int i = 0; i < charLen; i++)
            {
                // Chars above 255 count 2 and others 1; for "ab中文" with len 3 the count goes 1, 2,
                // 4 and stops at index 2, giving "ab", while len 4 hits exactly 4 and gives "ab中".
                if (Convert.ToInt32(str.ToCharArray()[i]) > 255) //按中文字符计算加2
                {
                    byteCount += 2;
                }
                else //按英文字符计算加1
                {
                    byteCount += 1;
                }
                if (byteCount > len) //超出时只记下上一个有效位置
                {
                    pos = i;
                    break;
                }
                else if (byteCount == len) //记下当前位置
                {
                    pos = i + 1;
                    break;
                }
            }

            if (pos >= 0)
            {
                tempStr = str.Substring(0, pos);
            }
        }
        else
        {
            tempStr = str;
        }

        return tempStr;
    }

    /// <summary>
    /// 判断是否是网络异常
    /// </summary>
    /// <param name="errMsg"></param>
    /// <returns></returns>
    public static bool IsNetError(string errMsg)
    {
        // A substring test against one fixed server-timeout message; any other wording gives
        // false.
        return !string.IsNullOrWhiteSpace(errMsg) && errMsg.Contains("服务端连接超时,请检查网络情况");
    }

    private static string _convert62Keys = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
    /// <summary>
    /// 62 symbols, digits first, then lower case, then upper case.
    /// </summary>
    private static int _convert62Exponent = _convert62Keys.Length;

    /// <summary>
    /// 10进制转换62进制
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ConvertTo62(long value)
    {
        string result = string.Empty;
        // The do-while emits at least one digit, so 0 gives "0"; 125 gives remainder 1, then 2,
        // producing "21".
        do
        {
            // value must be non-negative, since a negative remainder would index outside the
            // alphabet.
            long mod = value % _convert62Exponent;
            result = _convert62Keys[(int)mod] + result;
            value = (value - mod) / _convert62Exponent;
        } while (value > 0);
        return result;
    }

    /// <summary>
    /// 62进制转换10进制
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static long From62ToLong(string value)
    {
        long result = 0;
        for (int i = 0; i < value.Length; i++)
        {
            int exponent = value.Length - i - 1;
            // Each symbol's alphabet position is weighted by 62 to the power of its distance from
            // the right, so "21" gives 2 × 62 + 1 = 125.
            result += _convert62Keys.IndexOf(value[i]) * Power(_convert62Exponent, exponent);
        }
        return result;
    }

    private static long Power(int value, int exponent)
    {
        // Repeated multiplication; exponent 0 returns 1.
        long result = 1;
        for (; exponent > 0; exponent--)
        {
            result = result * value;
        }
        return result;
    }

    private static string _convert58Keys = "123456789abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";
    private static int _convert58Exponent = _convert58Keys.Length;

    public static string ConvertTo58(long value)
    {
        string result = string.Empty;
        // Same scheme as ConvertTo62 with this alphabet, so 0 gives "1" and 58 gives "21"; no
        // decoder for it appears here.
        do
        {
            long mod = value % _convert58Exponent;
            result = _convert58Keys[(int)mod] + result;
            value = (value - mod) / _convert58Exponent;
        } while (value > 0);
        return result;
    }

    public static bool IsIp(string str)
    {
        return Regex.IsMatch(str, @"^((2(5[0-5]|[0-4]\d))|[0-1]?\d{1,2})(\.((2(5[0-5]|[0-4]\d))|[0-1]?\d{1,2})){3}$");
    }

    /// <summary>
    /// 取出字符串中中文的首字母，非字符串或中文返回原字符
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string ToFirstChineseSpell(string s)
    {
        if (string.IsNullOrWhiteSpace(s))
        {
            return string.Empty;
        }

        // Initials come from TinyPinyin; characters it does not convert are passed through as the
        // library returns them.
        return PinyinHelper.GetPinyinInitials(s);
    }

    /// <summary>
    /// 解析抖音得到加密数据的正常接口
    /// openapi.douyin.com/platform/generate_qrcode 返回以下链接
    /// return "http://www.snssdk.com/augmentation/microapp?" + urlParams.toString();
    /// </summary>
    /// <param name="url">获取链接 http://im.snssdk.com/schema_link/v1/43000/messages/ticket/1922960136192236-m_12345678/?code=0</param>
    /// <returns></returns>
    public static async Task<string> DouyinScanEncryptedData(string url)
    {
        try
        {
            // 获取302重定向到的真实链接
            var httpClientHandler = new HttpClientHandler { AllowAutoRedirect = false };
            using var httpClient = new HttpClient(httpClientHandler);
            var response = await httpClient.GetAsync(url);
            using var stream = await response.Content.ReadAsStreamAsync();
            using var stmReader = new StreamReader(stream);
            string longLinkUrl = await stmReader.ReadToEndAsync();
            LogUtil.Debug($"根据抖音二维码连接:[{url}]解析参数,longLinkUrl:[{longLinkUrl}]");
            // Strips the anchor wrapper and turns &amp; back into &, leaving a plain query string
            // for the regex.
            longLinkUrl = longLinkUrl.Replace("<a href=\"", "").Replace("\">Found</a>.", "").Replace("&amp;", "&");

            string encryptedData = ""; // 长链接中的encryptedData
            Regex regex = new("(^|&)?(\\w+)=([^&]+)(&|$)?", RegexOptions.Compiled);
            // Group 2 is a parameter name and group 3 its value; if object_id appears more than
            // once the last one wins, and if none appears the result is empty.
            foreach (Match match in regex.Matches(longLinkUrl))
            {
                if (match.Result("$2").Equals("object_id"))
                {
                    encryptedData = match.Result("$3");
                }
            }
            LogUtil.Debug($"根据抖音二维码连接:[{url}]解析参数,encryptedData:[{encryptedData}]");

            return encryptedData;
        }
        catch (Exception e)
        {
            // Any network or parsing failure is logged and reported as an empty string rather than
            // thrown.
            LogUtil.Error("抖音扫二维码解析参数错误：" + e.Message);
            return string.Empty;
        }
    }

    private static readonly List<string> funcKeys = ["F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9", "F10", "F11", "F12"];

    /// <summary>
    /// 是否功能键
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static bool IsFuncKey(string key)
    {
        // Exact, case-sensitive match, so "f1" or "F13" give false.
        return funcKeys.Contains(key);
    }

    /// <summary>
    /// 是否中文
    /// </summary>
    /// <param name="chars"></param>
    /// <returns></returns>
    public static bool IsChinese(string chars)
    {
        foreach (var c in chars.ToArray())
        {
            // True as soon as any char falls in this CJK ideograph range; empty input gives false
            // and null throws.
            if (c >= 0x4E00 && c <= 0x9FBB)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 文件MD5
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    public static string GetFileMd5Hash(string filePath)
    {
        using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            var md5 = MD5.Create();
            // The hash is read from md5.Hash after ComputeHash, then Clear releases the hasher.
            md5.ComputeHash(fs);
            fs.Close();
            var hashs = md5.Hash;
            md5.Clear();
            StringBuilder hashHexString = new StringBuilder(32);
            for (int i = 0; i < hashs.Length; i++)
            {
                // 16 bytes as uppercase two-digit hex give a 32-character result.
                hashHexString.Append(hashs[i].ToString("X2"));
            }
            return hashHexString.ToString();
        }
    }

    /// <summary>
    /// 获取时间距离当前时间的距离，最大时间提示
    /// </summary>
    /// <param name="time"></param>
    /// <param name="maxHour">最大小时数，超过时显示为“maxHour+小时”</param>
    /// <returns></returns>
    public static string GetTimeSpanDesc(DateTime time, int maxHour = 0)
    {
        // Truncated to whole minutes, so anything under a minute reads as "刚刚"; a future time
        // gives negative minutes, for example "-30分钟".
        var totalMinutes = (int)(RMSDateTime.Now - time).TotalMinutes;
        if (totalMinutes == 0)
            return "刚刚";

        var hour = totalMinutes / 60;
        //maxHour有值，则小时数超过maxHour从小时改为显示+小时
        if (maxHour > 0 && hour > maxHour)
            return $"{maxHour}+小时";

        var minute = totalMinutes % 60;
        return (hour > 0 ? $"{hour}小时" : "") + $"{minute}分钟";
    }

    /// <summary>
    /// 格式化时间跨度为"X小时Y分钟"
    /// </summary>
    /// <param name="timeSpan">要格式化的时间跨度</param>
    /// <returns>格式化后的字符串</returns>
    public static string FormatTimeSpan(TimeSpan timeSpan)
    {
        // 检查是否为负数
        bool isNegative = timeSpan.TotalMinutes < 0;

        // 如果是负数，先转换为正数进行计算
        TimeSpan absoluteTimeSpan = isNegative ? timeSpan.Negate() : timeSpan;

        // 计算总分钟数
        int totalMinutes = (int)absoluteTimeSpan.TotalMinutes;

        // 计算小时部分
        int hours = totalMinutes / 60;
        // 计算剩余分钟数
        int minutes = totalMinutes % 60;

        // 构建格式化字符串
        string timeString;
        // Minutes are truncated after taking the absolute value, so -75.9 minutes gives "-1小时15分钟"
        // and -30 seconds gives "-0分钟".
        if (hours > 0)
        {
            // 如果有小时，显示小时和分钟
            timeString = $"{hours}小时{minutes}分钟";
        }
        else
        {
            // 如果没有小时，只显示分钟
            timeString = $"{minutes}分钟";
        }

        // 如果原始时间是负数，添加负号
        return isNegative ? $"-{timeString}" : timeString;
    }

    /// <summary>
    /// 格式化手机号，隐藏中间 4 位数字
    /// </summary>
    /// <param name="phoneNumber"></param>
    /// <returns></returns>
    public static string MaskPhoneNumber(string phoneNumber)
    {
        // Only exactly 11 characters get the fixed 3 + **** + 4 mask; null or other lengths go to
        // the percentage mask, which returns null unchanged.
        if (phoneNumber?.Length == 11)
        {
            // 手机号（11位）保留前3位和后4位，中间用****代替
            return phoneNumber[..3] + "****" + phoneNumber[7..];
        }
        else
        {
            // 其他情况保留中间区域隐藏60%
            return HideMiddleByPercentage(phoneNumber);
        }
    }

    /// <summary>
    /// 隐藏字符串中间部分
    /// </summary>
    /// <param name="input">输入字符串</param>
    /// <param name="hidePercentage">隐藏百分比（0.0-1.0）</param>
    /// <param name="minLength">最小长度要求</param>
    /// <returns></returns>
    public static string HideMiddleByPercentage(string input, double hidePercentage = 0.6, int minLength = 0)
    {
        if (string.IsNullOrEmpty(input))
            return input;

        // 检查最小长度
        if (input.Length < minLength)
            return input;

        int totalLength = input.Length;

        // 计算保留的字符数（基于原始长度）
        int keepCount = (int)(totalLength * (1 - hidePercentage));

        // 无保留字符时全部隐藏
        if (keepCount <= 0)
            return new string('*', totalLength);

        // 计算前后保留的字符数
        int keepFront = keepCount / 2;
        // The odd extra kept character goes to the end.
        int keepEnd = keepCount - keepFront;

        // 提取前后部分
        string front = input.Substring(0, keepFront);
        string end = input.Substring(input.Length - keepEnd);

        // 计算实际应该隐藏的字符数（确保总长度正确）
        int actualHideCount = totalLength - keepFront - keepEnd;

        // 构建结果
        return front + new string('*', actualHideCount) + end;
    }

    /// <summary>
    /// 隐藏手机号，保留尾号
    /// </summary>
    /// <param name="mobile"></param>
    /// <returns></returns>
    public static string MobileTailNumber(string mobile)
    {
        if (mobile.IsNullOrWhiteSpace() || mobile.Length < 11)
        {
            return string.Empty;
        }
        // Any run of 11 digits is replaced by its last 4, so "13812345678" gives "5678"; without
        // such a run the text comes back unchanged.
        return Regex.Replace(mobile, @"\d{3}\d{4}(\d{4})", "$1");// 隐藏前 7 位
    }

    /// <summary>
    /// 将16进制RGB颜色转为真实颜色
    /// </summary>
    /// <param name="hex">#ffffff</param>
    /// <returns>(r, g, b)</returns>
    public static (int, int, int) HtmlColorToRgb(string hex)
    {
        try
        {
            hex = hex.TrimStart('#');
            // Three-digit shorthand doubles each digit, so "#f80" gives (255, 136, 0).
            if (hex.Length == 3)
            {
                int r = Convert.ToInt32(hex[0].ToString() + hex[0].ToString(), 16);
                int g = Convert.ToInt32(hex[1].ToString() + hex[1].ToString(), 16);
                int b = Convert.ToInt32(hex[2].ToString() + hex[2].ToString(), 16);
                return (r, g, b);
            }
            else if (hex.Length == 6 || hex.Length == 8)
            {
                // For eight digits only the first three pairs are read and the last pair is
                // ignored.
                int r = Convert.ToInt32(hex.Substring(0, 2), 16);
                int g = Convert.ToInt32(hex.Substring(2, 2), 16);
                int b = Convert.ToInt32(hex.Substring(4, 2), 16);
                return (r, g, b);
            }
        }
        catch
        { 
        }
        // Other lengths, invalid hex digits and null input all end here as (0, 0, 0).
        return (0, 0, 0);
    }
}
