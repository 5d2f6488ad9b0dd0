/*
 * Turns hex text into key bytes and encrypts or decrypts UTF-8 strings with AES. The hex helpers
 * rely on InterpretChars; the static methods take the key as UTF-8 text instead, and share key
 * bytes, ECB mode and PKCS7 padding so AesDecrypt reverses AesEncrypt for the same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DALLALIN.RMS.Common.Utils
{
    /// <summary>
    /// Aes加解密
    /// </summary>
    public class AesParser
    {
        public AesParser()
        {
           
        }

        /// <summary>
        /// 将16进制字符串解析成数组，输出一个4x4字节的密钥
        /// </summary>
        /// <param name="hexStr">输入一个32个字符的16进制字符串，表示128位密钥</param>
        /// <returns>一个4x4个字节的密钥</returns>
        public byte[,] ParseHexString(string hexStr)
        {
            byte[,] output = new byte[4, 4];//密钥的值
            for (int i = 0; i < 4; i++)
            {
                // Row i, column j takes characters 8i+2j and 8i+2j+1: output[1,2] comes from
                // characters 12 and 13. Fewer than 32 characters throws IndexOutOfRangeException.
                for (int j = 0; j < 4; j++)//AES的密钥是128位，也就是16字节，将字符串的16进制密钥按次序组合成16字节
                {
                    output[i, j] = InterpretChars(hexStr[i * 2 * 4 + j * 2], hexStr[i * 2 * 4 + j * 2 + 1]);//将表示成字符串的密钥，组合成类似 "A1=0xAD"这样
                }
            }

            return output;
        }
        /// <summary>
        /// 将16进制字符串解析成数组，输出一个N字节的密钥
        /// </summary>
        /// <param name="hexStr">输入一个2*N字节的字符串，表示N字节的明文</param>
        /// <returns>一个N个字节的密钥</returns>
        public byte[] ParseKey(string hexStr)
        {
            // Length is rounded down to whole 4-byte groups: 20 hex characters give count 2, so 8
            // bytes, and the last 4 characters are ignored.
            int count = hexStr.Length / 2 / 4;
            byte[] output = new byte[count * 4];//密钥的值
            for (int j = 0; j < count * 4; j++)//每两个16进制字符组合成一个字节
            {
                output[j] = InterpretChars(hexStr[j * 2], hexStr[j * 2 + 1]);//将表示成字符串的密钥，组合成类似 "A1=0xAD"这样
            }

            return output;
        }
        /// <summary>
        /// 将两个16进制字符组合成一个字节，第一个字符为高半字节，第二个字符为低半字节
        /// </summary>
        /// <param name="inChar">高半字节字符</param>
        /// <param name="inChar2">低半字节字符</param>
        /// <returns></returns>
        public byte InterpretChars(char inChar, char inChar2)
        {
            int inChar_ = (int)inChar;
            int inChar2_ = (int)inChar2;
            // Digits subtract 0x30, below 0x61 uppercase subtracts 0x37 ('A' to 10), else
            // lowercase subtracts 0x57 ('a' to 10); non-hex characters are not rejected.
            byte inCharRaw = (byte)(inChar_ - (inChar_ < 0x3A ? (0x30) : ((inChar_ < 0x61) ? (0x37) : (0x57))));//数字0-9为30-39，或小写字母61-7A，大写字母41-5A，因此如果出现小于3A表示是数字，大于等于61表示是小写字母
            byte inChar2Raw = (byte)(inChar2_ - (inChar2_ < 0x3A ? (0x30) : ((inChar2_ < 0x61) ? (0x37) : (0x57))));//数字0-9为30-39，或小写字母61-7A，大写字母41-5A，因此如果出现小于3A表示是数字，大于等于61表示是小写字母
            // 'A','d' gives 0xA0 | 0x0D = 0xAD.
            return (byte)(((byte)(inCharRaw << 4)) | inChar2Raw);
        }

        /// <summary>
        /// Aes加密
        /// </summary>
        /// <param name="str">明文（待加密）</param>
        /// <param name="key">密钥</param>
        /// <returns></returns>
        public static byte[] AesEncrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str)) return null;
            Byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);

            using var rm = Aes.Create();
            // Key bytes are the UTF-8 bytes of the string, so it must encode to 16, 24 or 32 bytes
            // or the setter throws CryptographicException.
            rm.Key = Encoding.UTF8.GetBytes(key);
            rm.Mode = CipherMode.ECB;
            rm.Padding = PaddingMode.PKCS7;

            using var cTransform = rm.CreateEncryptor();
            // PKCS7 always pads to the next 16-byte block: 5 input bytes give 16 output bytes, 16
            // give 32.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return resultArray;
        }
        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="encryptArray">被加密的数据</param>
        /// <param name="key">密钥</param>
        /// <returns></returns>
        public static string AesDecrypt(byte[] encryptArray, string key)
        {
            if (encryptArray == null || encryptArray.Length == 0) return null;
            using var rm = Aes.Create();
            rm.Key = Encoding.UTF8.GetBytes(key);
            rm.Mode = CipherMode.ECB;
            rm.Padding = PaddingMode.PKCS7;

            using var cTransform = rm.CreateDecryptor();
            // A different key or altered data can fail the padding check and throw
            // CryptographicException.
            byte[] resultArray = cTransform.TransformFinalBlock(encryptArray, 0, encryptArray.Length);
            return UTF8Encoding.UTF8.GetString(resultArray);
        }
    }
}
