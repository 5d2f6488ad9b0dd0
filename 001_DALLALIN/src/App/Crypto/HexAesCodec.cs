/*
 * Converts hex text into a 4×4 byte matrix or a flat byte array, and encrypts or decrypts UTF-8
 * strings with Rijndael in ECB mode with PKCS7 padding, using a UTF-8 string key. The hex helpers
 * are instance methods that share HexPairToByte and do no input checking. The two cipher methods
 * are static and are inverses of each other.
 */
using System.Security.Cryptography;
using System.Text;

namespace App.Crypto
{
    class HexAesCodec
    {
        public HexAesCodec()
        {
        }

        /// <summary>
        /// Fills the matrix row by row: cell [i, j] comes from the hex characters at i*8 + j*2 and
        /// the one after it. For example, cell [1, 2] reads characters 12 and 13. The string needs
        /// at least 32 characters.
        /// </summary>
        public byte[,] HexToMatrix(string hex)
        {
            byte[,] output = new byte[4, 4];
            for (int i = 0; i < 4;i++)
            {
                for (int j = 0; j<4; j++)
                {
                    output[i, j] = HexPairToByte(hex[i*2*4+j*2], hex[i * 2 * 4 + j * 2 + 1]);
                }
            }
            return output;
        }

        /// <summary>
        /// Only whole groups of 8 hex characters count, and each group gives 4 bytes. For example,
        /// 10 characters give len = 1, so 4 bytes come out and characters 8 and 9 are ignored.
        /// </summary>
        public byte[] HexToBytes(string hex)
        {
            int len = hex.Length / 2 / 4;
            byte[] output = new byte[len * 4];
            for (int i = 0; i <len * 4; i++)
            {
                output[i] = HexPairToByte(hex[i * 2], hex[i * 2 + 1]);
            }
            return output;
        }

        public byte HexPairToByte(char high, char low)
        {
            int highCode = high;
            int lowCode = low;
            // ASCII offsets: digits subtract 48 ('0'), codes below 97 subtract 55 so 'A' (65)
            // gives 10, and lowercase subtracts 87 so 'a' (97) gives 10. For example, 'F' and 'f'
            // both give 15, so "Ff" gives 0xFF.
            var highNibble=(byte)(highCode - (highCode < 58 ? 48 : highCode < 97 ? 55 : 87));
            var lowNibble = (byte)(lowCode - (lowCode < 58 ? 48 : lowCode < 97 ? 55 : 87));
            return (byte)((byte)(highNibble << 4) | lowNibble);
        }

        public static byte[] AesEncrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);
            // The key's UTF-8 byte length must be a size Rijndael accepts (16, 24 or 32 bytes), or
            // setting Key throws. PKCS7 pads the output to the next multiple of 16 bytes: a 5-byte
            // input gives 16 bytes, and a 16-byte input gives 32.
            using (RijndaelManaged rijndaelManaged = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            })
            {
                ICryptoTransform cTransform = rijndaelManaged.CreateEncryptor();
                return cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            }
        }

        public static string AesDecrypt(byte[] encryptArray, string key)
        {
            if (encryptArray == null || encryptArray.Length == 0)
            {
                return null;
            }

            using(RijndaelManaged rijndaelManaged = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            })
            {
                ICryptoTransform cTransform = rijndaelManaged.CreateDecryptor();
                byte[] bytes = cTransform.TransformFinalBlock(encryptArray, 0, encryptArray.Length);
                return Encoding.UTF8.GetString(bytes);
            }
            
        }
    }
}
