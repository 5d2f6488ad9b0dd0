using System.Security.Cryptography;
using System.Text;

namespace App.Crypto
{
    class HexAesCodec
    {
        public HexAesCodec()
        {
        }

        public byte[,] HexToMatrix(string hex)
        {
            byte[,] r = new byte[4, 4];
            for (int i = 0; i < 4;i++)
            {
                for (int j = 0; j<4; j++)
                {
                    r[i, j] = HexPairToByte(hex[i*2*4+j*2], hex[i * 2 * 4 + j * 2 + 1]);
                }
            }
            return r;
        }

        public byte[] HexToBytes(string hex)
        {
            int len = hex.Length / 2 / 4;
            byte[] r = new byte[len * 4];
            for (int i = 0; i <len * 4; i++)
            {
                r[i] = HexPairToByte(hex[i * 2], hex[i * 2 + 1]);
            }
            return r;
        }

        public byte HexPairToByte(char n, char o)
        {
            int p = n;
            int s = o;
            var bs=(byte)(p - (p < 58 ? 48 : p < 97 ? 55 : 87));
            var t = (byte)(s - (s < 58 ? 48 : s < 97 ? 55 : 87));
            return (byte)((byte)(bs << 4) | t);
        }

        public static byte[] AesEncrypt(string n, string o)
        {
            if (string.IsNullOrEmpty(n))
            {
                return null;
            }

            byte[] s = Encoding.UTF8.GetBytes(n);
            using (RijndaelManaged t = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(o),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            })
            {
                ICryptoTransform t2 = t.CreateEncryptor();
                return t2.TransformFinalBlock(s, 0, s.Length);
            }
        }

        public static string AesDecrypt(byte[] n, string o)
        {
            if (n == null || n.Length == 0)
            {
                return null;
            }

            using(RijndaelManaged rijndaelManaged = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(o),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            })
            {
                ICryptoTransform t = rijndaelManaged.CreateDecryptor();
                byte[] bytes = t.TransformFinalBlock(n, 0, n.Length);
                return Encoding.UTF8.GetString(bytes);
            }
            
        }
    }
}
