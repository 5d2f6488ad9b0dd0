/*
 * Checks the hashing and decryption helpers against values built here with the framework's own
 * crypto classes. Each helper must therefore match a standard algorithm, not only its own
 * counterpart.
 */
using System.Security.Cryptography;
using System.Text;
using DALLALIN.RMS.Common;
using DALLALIN.RMS.Common.Utils;

namespace DALLALIN.Tests.Common;

// C5 hashing and encryption
public class CryptoTests
{
    [Fact]
    public void C5_Md5AesAndDesRoundTrips()
    {
        // The expected value is the well-known MD5 digest of "abc" as 32 lowercase hex digits, and
        // SecurityUtil.ToMD5 must agree with it.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Utils.MD5Encrypt32("abc"));
        Assert.Equal(Md5Utils.MD5Encrypt32("abc"), SecurityUtil.ToMD5("abc"));

        // AesParser and the card code's HexAesCodec (internal) are the same AES-ECB.
        const string aesKey = "0123456789abcdef";
        var cipher = AesParser.AesEncrypt("桌台 A1", aesKey);
        // HexAesCodec is internal, so it is found by name in AesParser's assembly and its static
        // AesDecrypt is called by reflection; it must read AesParser's output.
        var codec = typeof(AesParser).Assembly.GetType("App.Crypto.HexAesCodec")!;
        Assert.Equal("桌台 A1", codec.GetMethod("AesDecrypt")!.Invoke(null, new object[] { cipher, aesKey }));
        Assert.Equal("桌台 A1", AesParser.AesDecrypt(cipher, aesKey));

        using var des = DES.Create();
        // DesDecrypt expects base64 ciphertext made with the UTF-8 key as both key and IV, using
        // the framework's default mode and padding.
        des.Key = des.IV = Encoding.UTF8.GetBytes("shopkey1");
        var plain = Encoding.UTF8.GetBytes("{\"ShopId\":1}");
        var data = Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
        Assert.Equal("{\"ShopId\":1}", SecurityUtil.DesDecrypt("shopkey1", data));

        // SqlDesDecrypt derives its key from the salt: the MD5 of the salt's UTF-8 bytes gives the
        // first 8 bytes as key and the last 8 as IV.
        var hash = MD5.HashData(Encoding.UTF8.GetBytes("salt00000008"));
        (des.Key, des.IV) = (hash[..8], hash[8..]);
        var mobile = Encoding.UTF8.GetBytes("13800138000");
        Assert.Equal("13800138000", SecurityUtil.SqlDesDecrypt("salt00000008", Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(mobile, 0, mobile.Length))));
    }
}
