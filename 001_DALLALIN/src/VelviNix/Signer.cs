/*
 * Produces and checks signatures over a canonical "key=value&key=value" string built from a sorted
 * map. Outgoing requests are signed with RSA over SHA-1 through RSAUtil. Replies are checked
 * another way: the same kind of string is hashed with SHA-1 into uppercase hex, and that hex text
 * is AES-encrypted with a shared key. The result is Base64-encoded and compared with the sign the
 * reply carried.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DALLALIN.RMS.Common.Extends;
using DALLALIN.RMS.Common.Helpers;
using VelviNix.Tool;

namespace VelviNix
{
    public static class Signer
    {
        public static string RSASign(SortedDictionary<string, string> keyValues, string privateKey)
        {
            var sorted = new SortedDictionary<string, string>(keyValues);
            // Entries are joined in the map's sorted key order; {amt=5, id=7} gives "amt=5&id=7",
            // and a null value gives "key=" with nothing after the equals sign.
            var sourceStr = keyValues.Select(f => string.Format("{0}={1}", f.Key, f.Value)).JoinString("&");
            var str = Sign(sourceStr, privateKey);
            return str;
        }

        public static string Sign(string data, string privateKey)
        {
            return RSAUtil.Sign(privateKey, data, "UTF-8", "SHA1");
        }

        public static void CheckSign(SortedDictionary<string, string> keyValues, string key, string thirdSign)
        {
            var sorted = new SortedDictionary<string, string>(keyValues);
            var sourceStr = keyValues.Select(f => string.Format("{0}={1}", f.Key, f.Value)).JoinString("&");
            // A SHA-1 digest is 20 bytes, so the hex text is 40 characters; AES pads that to 48
            // bytes, which Base64 renders as 64 characters.
            var actualSign = Signer.AESEncrypt(Signer.Hash_SHA_1(sourceStr), key);
            var encodeString = System.Convert.ToBase64String(actualSign);


            // The comparison is ordinal and exact; any mismatch raises a plain Exception, since
            // the method returns nothing.
            if (thirdSign.Equals(encodeString))//验签的时候已经去掉了“sign"个字段
            {
                return;
            }
            throw new System.Exception("返回签名验证失败！");
        }

        //AES加密
        public static byte[] AESEncrypt(string plainText, string strKey)
        {
            // Aes.Create defaults to CBC with PKCS7 padding, so output length is the input rounded
            // up to the next 16-byte block, with a full extra block when already aligned.
            Aes aes = Aes.Create();
            byte[] bPlain = Encoding.UTF8.GetBytes(plainText);

            // The key is the raw UTF-8 bytes of strKey, so it must encode to 16, 24 or 32 bytes or
            // setting Key throws; with a fixed IV, equal inputs always give equal output.
            aes.Key = Encoding.UTF8.GetBytes(strKey);
            aes.IV = Encoding.UTF8.GetBytes("IV_PLACEHOLDER16");
            using (MemoryStream mStream = new MemoryStream())
            {
                using (CryptoStream ctStream = new CryptoStream(mStream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    ctStream.Write(bPlain, 0, bPlain.Length);
                    // FlushFinalBlock writes the padded last block; reading the stream before it
                    // would miss those bytes.
                    ctStream.FlushFinalBlock();
                    byte[] rToEncrypt = mStream.ToArray();

                    ctStream.Close();
                    mStream.Close();
                    return rToEncrypt;
                }
            }
        }
        //SHA1加密
        public static string Hash_SHA_1(string word, bool toUpper = true)
        {
            try
            {
                SHA1 sha = SHA1.Create();
                byte[] strRes = Encoding.UTF8.GetBytes(word);
                byte[] hashRes = sha.ComputeHash(strRes);
                sha.Clear();
                string enText = "";
                string fistEncode = "";
                for (int iter = 0; iter < hashRes.Count(); iter++)
                {
                    // Each byte becomes two uppercase hex digits, high nibble first; 175 gives 10
                    // -> 'A' (10-10+65) and 15 -> 'F', so "AF".
                    var MyIByte = hashRes[iter] / 16;
                    if (MyIByte > 9)
                    {
                        fistEncode = ((char)(MyIByte - 10 + 65)).ToString();
                    }
                    else
                    {
                        fistEncode = ((char)(MyIByte + 48)).ToString();
                    }
                    MyIByte = hashRes[iter] % 16;
                    if (MyIByte > 9)
                    {
                        fistEncode += ((char)(MyIByte - 10 + 65)).ToString();
                    }
                    else
                    {
                        fistEncode += ((char)(MyIByte + 48)).ToString();
                    }
                    enText += fistEncode;

                }

                // Passing false only lowercases the finished string.
                return toUpper ? enText : enText.ToLower();
            }
            catch (System.Exception e)
            {
                // Any failure surfaces as a plain Exception carrying only the original message.
                throw new System.Exception(e.Message);
            }
        }
    }
}
