/*
 * Hashes a string's UTF-8 bytes with MD5 into 32 lowercase hex characters; null input returns
 * null.
 */
using System.Security.Cryptography;
using System.Text;

namespace DALLALIN.RMS.Common;

public class Md5Utils
{
    /// <summary>
    /// MD5 32位加密
    /// </summary>
    public static string MD5Encrypt32(string input)
    {
        if (input == null) return null;
        using var md5 = MD5.Create();
        var output = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
        var sb = new StringBuilder();
        for (int i = 0; i < output.Length; i++)
        {
            // "x2" keeps leading zeros: byte 10 becomes "0a".
            sb.Append(output[i].ToString("x2"));
        }

        return sb.ToString();
    }
}
