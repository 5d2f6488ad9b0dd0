/*
 * Hashes strings to MD5 through `Md5Utils` and decrypts Base64 DES ciphertext, taking the key and
 * IV either from a text key or from the MD5 of a salt.
 */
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
        // The key is padded with spaces to at least 8 characters, and its first 8 UTF-8 bytes
        // serve as both key and IV. A multi-byte character can take up more than one of those 8
        // bytes.
        var keyBytes = Encoding.UTF8.GetBytes(key.PadRight(8)).Take(8).ToArray();
        return DesDecrypt(keyBytes, keyBytes, data);
    }

    /// <summary>
    /// 数据库字段的 DES 解密：密钥与向量取盐值 MD5 的前后8字节，密文为 Base64
    /// </summary>
    public static string SqlDesDecrypt(string salt, string data)
    {
        // The 16-byte MD5 is split in two: bytes 0-7 become the key and bytes 8-15 the IV.
        var hash = MD5.HashData(Encoding.UTF8.GetBytes(salt));
        return DesDecrypt(hash[..8], hash[8..], data);
    }

    private static string DesDecrypt(byte[] key, byte[] iv, string data)
    {
        using var des = DES.Create();
        des.Key = key;
        des.IV = iv;
        // Invalid Base64 throws here. A wrong key or IV usually fails at the padding check in
        // `TransformFinalBlock`.
        var cipher = Convert.FromBase64String(data);
        var plain = des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length);
        return Encoding.UTF8.GetString(plain);
    }
}
