/*
 * Android image helpers: build a resized image URL, and save downloaded or base64 images under the
 * app's images folder with optional JPEG recompression. They also read saved images back and turn
 * a stored bitmap into ESC/POS raster bytes. Every local path goes through GetLocalImgFullName, so
 * saving, existence checks, reading and raster conversion all use the same folder.
 */
using Android.Graphics;
using Microsoft.Maui.Graphics;
using System;
using System.IO;
using System.Threading.Tasks;
using Path = System.IO.Path;

namespace DALLALIN.RMS.Common;

public class ImageUtil
{
    public static string GetImgUrl(string url)
    {
        if (url.IsNullOrEmpty())
        {
            return string.Empty;
        }

        // Forces https and appends an image-processing query that asks the server to auto-orient,
        // resize to width 704 and re-encode as JPEG at quality 80.
        return url.Replace("http://", "https://") + "?x-oss-process=image/auto-orient,1/resize,m_lfit,w_704/quality,q_80/format,jpg";
    }

    public static Task<string> SaveLocalImg(string imgName, string base64Data, bool isCompress = true)
    {
        // Invalid base64 makes Convert throw FormatException before anything is written.
        byte[] bytes = Convert.FromBase64String(base64Data);
        return SaveLocalImg(imgName, bytes, isCompress);
    }

    public static async Task<string> SaveLocalImg(string imgName, byte[] bytes, bool isCompress = true)
    {
        if (bytes.IsNullOrEmpty())
        {
            throw MessageException.GetException("没有图片数据");
        }

        if (isCompress)
        {
            bytes = await CompressImage(bytes);
        }

        string fullName = GetLocalImgFullName(imgName);
        // Overwrites any existing file with the same name.
        await File.WriteAllBytesAsync(fullName, bytes);

        return fullName;
    }

    public static async Task<byte[]> CompressImage(byte[] bytes, float destHeight = 600f, float destWidth = 704f, int quality = 50)
    {
        var newOpts = new BitmapFactory.Options();
        // A decode of the bounds only fills OutWidth and OutHeight without allocating pixels; the
        // second decode below does the real work.
        newOpts.InJustDecodeBounds = true;

        await BitmapFactory.DecodeByteArrayAsync(bytes, 0, bytes.Length, newOpts);

        newOpts.InJustDecodeBounds = false;
        int width = newOpts.OutWidth;
        int height = newOpts.OutHeight;

        //为避免变形，采集宽高比
        float hh = destHeight;
        float ww = destWidth;

        //缩放比,为表较精确的变形、用宽高比较大的比值做为缩放值。采集宽高为2的n次方时、才能有效压缩
        int sampleSize = 1;
        // Example: 2000 x 1500 gives 2000 / 704 = 2.84, truncated to 2. A square image, or one
        // within both limits, keeps 1.
        if (width > height && width > ww)
        {
            //如果宽度大的话根据宽度固定大小缩放
            sampleSize = (int)(width / ww);
        }
        else if (width < height && height > hh)
        {
            //如果高度高的话根据高度固定大小缩放
            sampleSize = (int)(height / hh);
        }

        if (sampleSize <= 0)
            sampleSize = 1;
        newOpts.InSampleSize = sampleSize;

        Bitmap bitmap = await BitmapFactory.DecodeByteArrayAsync(bytes, 0, bytes.Length, newOpts);

        MemoryStream stream = new MemoryStream();
        // Always re-encodes as JPEG at the given quality, 50 by default, whatever the input
        // format.
        bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);//将压缩后的数据输出到流stream
        bitmap.Dispose();
        return stream.ToArray();
    }

    public static async Task<Microsoft.Maui.Graphics.Size> GetImageSize(byte[] bytes)
    {
        var newOpts = new BitmapFactory.Options();
        newOpts.InJustDecodeBounds = true;

        await BitmapFactory.DecodeByteArrayAsync(bytes, 0, bytes.Length, newOpts);
        return new Microsoft.Maui.Graphics.Size(newOpts.OutWidth, newOpts.OutHeight);
    }

    /// <summary>
    /// 生成的byte[]将会作为二进制数据打印
    /// </summary>
    /// <param name="imgName"></param>
    /// <returns></returns>
    public static async Task<byte[]> ConvertToBpp(string imgName)
    {
        if (imgName.IsNullOrEmpty())
        {
            return new byte[0];
        }

        // A missing name or file gives an empty array rather than an exception.
        var imageExists = IsImageExists(imgName, out var fullName);
        if (!imageExists)
            return new byte[0];

        using (var img = await BitmapFactory.DecodeFileAsync(fullName))
        {
            return ConvertToBpp(img);
        }
    }

    public static byte[] ConvertToBpp(Bitmap bmp)
    {
        var width = bmp.Width;
        var height = bmp.Height;
        // ESC 3 0 takes 3 bytes; each 24-row band, the last one partial, takes 3 bytes a column
        // plus 6 header and line-feed bytes.
        byte[] data = new byte[(height + 23) / 24 * (width * 3 + 6) + 3];

        var k = 0;

        data[k++] = 0x1B;
        data[k++] = 0x33;
        data[k++] = 0;//换行0px

        // Runs ceil(height / 24) times, matching the buffer size; height 50 gives bands starting
        // at rows 0, 24 and 48.
        for (int i = 0; i < height / 24f; i++)
        {
            data[k++] = 0x1B;
            data[k++] = 0x2A;
            // ESC * header with 24-dot mode 33, followed by the column count as low byte and high
            // byte; width 384 gives 128 and 1.
            data[k++] = 33;

            data[k++] = (byte)(width % 256);
            data[k++] = (byte)(width / 256);

            for (int x = 0; x < width; x++)
            {
                for (int j = 0; j < 3; j++)
                {
                    for (int b = 0; b < 8; b++)
                    {
                        // Rows past the image height, in a partial last band, read as 0 from
                        // Px2Byte.
                        var tmp = Px2Byte(x, i * 24 + j * 8 + b, bmp);
                        data[k] += (byte)((data[k] + tmp));
                    }

                    k++;
                }
            }

            // A line feed ends each band; with line spacing set to 0 at the start, the bands print
            // without gaps.
            data[k++] = 10;
        }

        return data;
    }

    private static byte Px2Byte(int x, int y, Bitmap bit)
    {
        byte result = 0;
        if (x < bit.Width && y < bit.Height)
        {
            var tmp = bit.GetPixel(x, y);
            // GetPixel returns packed ARGB; the masks take the red, green and blue bytes and
            // ignore alpha.
            int r = (tmp & 0xff0000) >> 16, g = (tmp & 0x00ff00) >> 8, b = (tmp & 0x0000ff);
            // Only dark pixels, with gray below 128, become 1. Pure red gives 76 and prints, while
            // a gray of 200 does not.
            if (RGB2Gray(r, g, b) < 128)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }

            return result;
        }

        return result;
    }

    private static int RGB2Gray(int r, int g, int b)
    {
        return (int)(0.29900 * r + 0.58700 * g + 0.11400 * b);
    }

    public static async Task<byte[]> ReadLocalImg(string imgName)
    {
        string fullName = GetLocalImgFullName(imgName);
        // A missing file gives an empty array here and an empty string in GetLocalImgForBase64.
        if (!File.Exists(fullName))
        {
            return new byte[0];
        }

        return await File.ReadAllBytesAsync(fullName);
    }

    public static async Task<string> GetLocalImgForBase64(string imgName)
    {
        string fullName = GetLocalImgFullName(imgName);
        if (!File.Exists(fullName))
        {
            return string.Empty;
        }

        var bytes = await File.ReadAllBytesAsync(fullName);
        return Convert.ToBase64String(bytes);
    }

    public static string GetLocalImgFullName(string imgName)
    {
        // Only the file-name part is kept, so "a/b.jpg" maps to b.jpg in the images folder; the
        // folder is created on first use.
        imgName = Path.GetFileName(imgName);
        var folder = Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "images");
        if (!Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }

        return Path.Combine(folder, imgName);
    }

    public static bool IsImageExists(string imgName, out string fullName)
    {
        fullName = GetLocalImgFullName(imgName);
        return File.Exists(fullName);
    }
}
