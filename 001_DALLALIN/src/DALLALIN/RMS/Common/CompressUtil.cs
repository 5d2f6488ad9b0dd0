/*
 * Compresses and decompresses byte arrays in one step with ZstdSharp, creating a fresh compressor
 * or decompressor on each call and disposing it afterwards.
 */
using ZstdSharp;

namespace DALLALIN.RMS.Common;

/// <summary>
/// Zstd 压缩
/// </summary>
public static class CompressUtil
{
    public static byte[] CompressByZstd(byte[] data)
    {
        using var compressor = new Compressor();
        return compressor.Wrap(data).ToArray();
    }

    public static byte[] UnCompressByZstd(byte[] data)
    {
        using var decompressor = new Decompressor();
        return decompressor.Unwrap(data).ToArray();
    }
}
