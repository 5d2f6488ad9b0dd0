/*
 * Produces lowercase hexadecimal MD5 digests, either of raw bytes or of a string first encoded as
 * UTF-8.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace VelviNix
{
    public class Hasher
    {
        public static string Md5(byte[] bytes)
        {
            using var md = MD5.Create();
            // The result is always 16 bytes, which gives 32 hex characters.
            var result = md.ComputeHash(bytes);
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < result.Length; i++)
            {
                // The x2 format pads each byte to two lowercase digits, so 0x0A becomes 0a rather
                // than a.
                builder.Append(result[i].ToString("x2"));
            }
            var md5result = builder.ToString().ToLower();
            return md5result;
        }

        public static string Md5(string str)
        {
            return Md5(Encoding.UTF8.GetBytes(str));
        }
    }
}
