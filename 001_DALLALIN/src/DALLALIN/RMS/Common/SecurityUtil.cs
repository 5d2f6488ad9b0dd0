using System.Security.Cryptography;
using System.Text;

namespace DALLALIN.RMS.Common;

/// <summary>
/// 加密工具
/// </summary>
public static class SecurityUtil
{
    public static string ToMD5(string input) => Md5Utils.MD5Encrypt32(input);

    public static string ConvertToMD5(string input) => Md5Utils.MD5Encrypt32(input);

    /// <summary>
    /// DES 解密（CBC，密钥前8字节同作向量，密文为 Base64）
    /// </summary>
    public static string DesDecrypt(string key, string data)
    {
        var keyBytes = Encoding.UTF8.GetBytes(key.PadRight(8)).Take(8).ToArray();
        using var des = DES.Create();
        des.Key = keyBytes;
        des.IV = keyBytes;
        var cipher = Convert.FromBase64String(data);
        var plain = des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);
        return Encoding.UTF8.GetString(plain);
    }
}
