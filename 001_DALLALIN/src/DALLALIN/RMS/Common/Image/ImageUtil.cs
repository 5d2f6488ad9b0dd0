/*
 * Fetches, stores and reshapes images kept in an images folder under the application base
 * directory, and turns bitmaps into one-bit BMP bytes. Every local read or write first maps a name
 * through GetLocalImgFullName, which keeps only the file-name part and creates the folder when it
 * is absent. Incoming pictures can be shrunk and re-encoded as JPEG by CompressImage before they
 * are saved. Missing files can be fetched over HTTP with Flurl; download errors are swallowed and
 * show up only as a file that still does not exist. ConvertBlackAndWhite grays and thresholds a
 * bitmap, and ConvertToBpp packs bright pixels into a 1bpp bitmap, saves it as BMP and patches
 * some header fields.
 */
using System.Drawing.Imaging;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using System.Drawing.Drawing2D;
using System.Drawing;
using DALLALIN.RMS.Common.Exceptions;
using DALLALIN.RMS.Common.Extends;
using Flurl.Http;

namespace DALLALIN.RMS.Common.Image;

public class ImageUtil
{
    public static string GetImgUrl(string url)
    {
        if (url.IsNullOrEmpty())
        {
            return string.Empty;
        }
        string str = (url.StartsWith("http://") ? "https://" + url.Substring(7) : url) +
                     "?x-oss-process=image/auto-orient,1/resize,m_lfit,w_704/quality,q_80/format,jpg";
        return str;
    }

    /// <summary>
    /// Convert.FromBase64String throws FormatException on text that is not valid base64, before
    /// anything is written.
    /// </summary>
    public static Task<string> SaveLocalImg(string imgName, string base64Data, bool isCompress = true)
    {
        byte[] bytes = Convert.FromBase64String(base64Data);
        return SaveLocalImg(imgName, bytes, isCompress);
    }

    /// <summary>
    /// Throws a MessageException for empty data. With compression on, the stored bytes are JPEG
    /// whatever extension imgName has. An existing file of the same name is overwritten, and the
    /// full local path is returned.
    /// </summary>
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

        var imgFielPath = GetLocalImgFullName(imgName);
        await File.WriteAllBytesAsync(imgFielPath, bytes);
        return imgFielPath;
    }

    /// <summary>
    /// 压缩图片
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="destWidth"></param>
    /// <param name="destHeight"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static Task<byte[]> CompressImage(byte[] bytes, float destWidth = 704, float destHeight = 600,
        int quality = 80)
    {
        // Runs synchronously and returns a completed task. The scale factor is the smaller of the
        // two ratios, so the result fits inside 704x600 with its aspect ratio kept: 1408x900 gives
        // min(0.5, 0.667) = 0.5 and 704x450. Smaller images are enlarged as well, so 352x300 gives
        // a factor of 2 and 704x600.
        using (Bitmap srcImage = new Bitmap(new MemoryStream(bytes)))
        {
            // 计算缩放比例，保持宽高比
            float scaleFactor = Math.Min(destWidth / srcImage.Width, destHeight / srcImage.Height);

            // The cast truncates, so 1000x333 scaled by 0.704 gives 704x234.
            int newWidth = (int)(srcImage.Width * scaleFactor);
            int newHeight = (int)(srcImage.Height * scaleFactor);

            using (Bitmap destImage = new Bitmap(newWidth, newHeight))
            {
                using (Graphics g = Graphics.FromImage(destImage))
                {
                    // 设置高质量参数
                    g.CompositingQuality = CompositingQuality.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;

                    g.DrawImage(srcImage, 0, 0, newWidth, newHeight);

                    // 创建内存流
                    MemoryStream stream = new MemoryStream();

                    // 根据编码格式设置质量参数
                    EncoderParameters encoderParameters = new EncoderParameters(1);
                    encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);

                    // 获取ImageCodecInfo
                    ImageCodecInfo jpgEncoder = GetEncoder(ImageFormat.Jpeg);

                    // 保存图像到内存流
                    destImage.Save(stream, jpgEncoder, encoderParameters);
                    return Task.FromResult(stream.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Finds the codec whose FormatID equals the format's Guid, and returns null when none matches.
    /// </summary>
    private static ImageCodecInfo GetEncoder(ImageFormat format)
    {
        ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
        foreach (ImageCodecInfo codec in codecs)
        {
            if (codec.FormatID == format.Guid)
            {
                return codec;
            }
        }

        return null;
    }

    public static Task<Size> GetImageSize(byte[] bytes)
    {
        using (Bitmap srcImage = new Bitmap(new MemoryStream(bytes)))
        {
            return Task.FromResult(new Size(srcImage.Width, srcImage.Height));
        }
    }

    /// <summary>
    /// Returns an empty array when the name is empty or no file with that name is in the images
    /// folder; otherwise the file is loaded and converted synchronously.
    /// </summary>
    public static Task<byte[]> ConvertToBpp(string imgName)
    {
        if (imgName.IsNullOrEmpty())
        {
            return Task.FromResult(new byte[0]);
        }

        if (IsImageExists(imgName, out var file) == false)
        {
            return Task.FromResult(new byte[0]);
        }

        using (Bitmap bitMap = new Bitmap(file))
        {
            return Task.FromResult(ConvertToBpp(bitMap));
        }
    }

    /// <summary>
    /// Goes through GetLocalImgFullName, so even this check creates the images folder when it is
    /// missing.
    /// </summary>
    public static bool IsImageExists(string imgName, out string fullName)
    {
        fullName = GetLocalImgFullName(imgName);
        var fileExist = File.Exists(fullName);
        return fileExist;
    }

    /// <summary>
    /// Does nothing when the local copy already exists or when imgName lacks the marker text.
    /// Otherwise imgName itself is fetched as a URL and stored under its file-name part; any
    /// failure leaves no file and raises nothing.
    /// </summary>
    public static async Task CheckPrintImage(string imgName)
    {
        var imgFielPath = GetLocalImgFullName(imgName);
        if (File.Exists(imgFielPath))
        {
            return;
        }

        if (imgName.Contains("005_RMS_IMAGE_FILE") == false)
        {
            return;
        }

        try
        {
            var bytes = await imgName.GetBytesAsync();
            await File.WriteAllBytesAsync(imgFielPath, bytes);
        }
        catch (Exception)
        {
            return;
        }
    }

    public static string GetLocalImgFullName(string imgName)
    {
        // Keeping only the file name means "a/b/c.jpg" and "c.jpg" map to the same file in the
        // images folder.
        imgName = Path.GetFileName(imgName);
        var baseDir = AppDomain.CurrentDomain.BaseDirectory;
        string path = Path.Combine(baseDir, "images");
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        var imgFielPath = Path.Combine(path, imgName);
        return imgFielPath;
    }

    /// <summary>
    /// Takes ownership of bitMap and disposes it, so callers must not use it afterwards.
    /// </summary>
    public static byte[] ConvertToBpp(Bitmap bitMap)
    {
        Bitmap image = ConvertToImageData(bitMap);
        MemoryStream ms = new MemoryStream();
        image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp); // 将图像以指定的格式存入缓存内存流
        byte[] bmpBytes = new byte[ms.Length];
        ms.Seek(0, SeekOrigin.Begin);
        ms.Read(bmpBytes, 0, bmpBytes.Length); // 将内存留中的数据写入到字节数组
        byte[] bytes = new byte[4];
        // In the BMP layout, offset 2 holds the 4-byte file size; it is copied into the image-size
        // field at offset 34.
        Array.Copy(bmpBytes, 2, bytes, 0, 4); // 改变图形数据起始位置
        ByteArrayToInt32(bytes, 0);
        Array.Copy(bytes, 0, bmpBytes, 34, 4); // 改变图形数据起始位置完成
        byte[] bytesTmp = new byte[1] { 0 };
        // Offsets 46 and 50 are the colors-used and important-colors fields; only their lowest
        // byte is cleared.
        Array.Copy(bytesTmp, 0, bmpBytes, 46, 1);
        Array.Copy(bytesTmp, 0, bmpBytes, 50, 1);
        bitMap.Dispose();
        image.Dispose();
        return bmpBytes;
    }
  private static int ByteArrayToInt32(byte[] bytesTemp, int start)
  {
      return (int)((bytesTemp[start] & 0xff) | bytesTemp[start + 1] << 8 & 0xff00 | bytesTemp[start + 2] << 16 & 0xff0000 | bytesTemp[start + 3] << 24 & 0xff000000L);
  }

    /// <summary>
    /// 转为点阵
    /// </summary>
    /// <param name="bitMap"></param>
    /// <returns></returns>
    private static Bitmap ConvertToImageData(Bitmap bitMap)
    {
        // A pixel whose brightness is at least 0.5 gets bit value 1, which the palette maps to
        // white, and every other pixel stays 0, which is black.
        var imgWidth = bitMap.Width;
        var imgHeight = bitMap.Height;
        Bitmap bmp = new Bitmap(imgWidth, imgHeight, PixelFormat.Format1bppIndexed); // 使用1位索引位图
        BitmapData bitMapData = bmp.LockBits(new Rectangle(0, 0, imgWidth, imgHeight), ImageLockMode.ReadWrite,
            PixelFormat.Format1bppIndexed); // 将图像数据写入到内存区域
        for (int y = 0; y < imgHeight; y++)
        {
            // Rows are packed with the leftmost pixel in the most significant bit. A width of 10
            // needs (10+7)/8 = 2 bytes, and x = 10 sets bit 0x80 >> 2 = 0x20 in byte 1.
            byte[] scanLine = new byte[(imgWidth + 7) / 8]; // 计算每一行所需的字节数，向上取整
            for (int x = 0; x < imgWidth; x++)
            {
                if (bitMap.GetPixel(x, y).GetBrightness() >= 0.5) // 因为上门做了处理，只可能是白色或黑色
                {
                    scanLine[x / 8] |= (byte)(0x80 >> (x % 8)); // 设置白色点
                }
            }

            // 将扫描线复制到位图数据中
            System.Runtime.InteropServices.Marshal.Copy(scanLine, 0, bitMapData.Scan0 + bitMapData.Stride * y,
                scanLine.Length);
        }

        bmp.UnlockBits(bitMapData);
        // The palette is assigned after writing and unlocking the bits; entry 0 is black and
        // entry 1 white.
        bmp.Palette = GetPalette();
        return bmp;
    }


    /// <summary>
    /// 获取黑色和白色调色板
    /// </summary>
    /// <returns></returns>
    private static ColorPalette GetPalette()
    {
        // Both entries are set with alpha 0.
        ColorPalette ncp = GetPalette(PixelFormat.Format1bppIndexed);
        ncp.Entries[0] = Color.FromArgb(0, 0, 0, 0);
        ncp.Entries[1] = Color.FromArgb(0, 255, 255, 255);
        return ncp;
    }

    /// <summary>
    /// 获取指定格式颜色板
    /// </summary>
    /// <param name="pixelFormat"></param>
    /// <returns></returns>
    private static ColorPalette GetPalette(PixelFormat pixelFormat)
    {
        // ColorPalette has no public constructor, so the palette is taken from a throwaway 1x1
        // bitmap of an indexed format; for any other format the result is null.
        ColorPalette palette = null;
        if (pixelFormat == PixelFormat.Format1bppIndexed || pixelFormat == PixelFormat.Format4bppIndexed ||
            pixelFormat == PixelFormat.Format8bppIndexed)
        {
            Bitmap bitmap = new Bitmap(1, 1, pixelFormat); // 获取Bitmap支持的任意一种索引格式图片
            palette = bitmap.Palette; // 获取调色板
            bitmap.Dispose();
        }

        return palette;
    }

    /// <summary>
    /// 图形灰度处理
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="colorArea"></param>
    /// <returns></returns>
    public static Bitmap ConvertBlackAndWhite(Bitmap Image, int colorArea)
    {
        // Each output channel gets 0.3R + 0.59G + 0.11B and alpha passes through unchanged, so the
        // gray pass yields a weighted luminance. The caller still owns Image and must dispose the
        // returned bitmap.
        float[][] colorMatrixElements =
        {
            new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
            new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
            new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
            new float[] { 0, 0, 0, 1, 0 },
            new float[] { 0, 0, 0, 0, 1 }
        };
        Bitmap returnImage = ConvertGRAY(Image, colorMatrixElements);
        Bitmap returnTwoImage = ConvertHb(returnImage, colorArea);
        returnImage.Dispose();
        return returnTwoImage;
    }


    /// <summary>
    /// 二值图转换BMP格式
    /// </summary>
    /// <param name="image"></param>
    /// <param name="colorArea"></param>
    /// <returns></returns>
    private static Bitmap ConvertHb(Bitmap image, int colorArea)
    {
        // Works on a copy and rewrites every pixel with GetPixel and SetPixel. Because
        // Color.FromArgb(R, G, B) is opaque, any transparency is lost here.
        var srcImage = new Bitmap(image);
        Color pixel;
        {
            for (int x = 0; x < srcImage.Width; x++)
            {
                for (int y = 0; y < srcImage.Height; y++)
                {
                    pixel = srcImage.GetPixel(x, y);
                    int R = 0;
                    R = Convert.ToInt16(pixel.R);
                    int G = 0;
                    G = Convert.ToInt16(pixel.G);
                    int B = 0;
                    B = Convert.ToInt16(pixel.B);
                    // The comparison is strict: with an average of 128, a colorArea of 127 gives
                    // white and 128 gives black. A negative colorArea turns every pixel white, and
                    // 255 or more turns every pixel black.
                    if ((R + G + B) / 3 > colorArea) //灰度值大于阈值则为白色，否则为黑色
                    {
                        R = 255;
                        G = 255;
                        B = 255;
                    }
                    else
                    {
                        R = 0;
                        G = 0;
                        B = 0;
                    }

                    pixel = Color.FromArgb(R, G, B);
                    srcImage.SetPixel(x, y, pixel);
                }
            }
        }
        return srcImage;
    }

    /// <summary>
    /// 将图片灰度处理
    /// </summary>
    /// <param name="image"></param>
    /// <param name="colorMatrixElements"></param>
    /// <returns></returns>
    private static Bitmap ConvertGRAY(Bitmap image, float[][] colorMatrixElements)
    {
        // The new bitmap matches the source size, and the color matrix is applied while drawing
        // the source onto it.
        Bitmap dstImaga = new Bitmap(image.Width, image.Height);
        using (Graphics gs = Graphics.FromImage(dstImaga))
        {
            ColorMatrix cm = new ColorMatrix(colorMatrixElements);
            using (ImageAttributes ia = new ImageAttributes())
            {
                ia.SetColorMatrix(cm);
                gs.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0,
                    image.Width, image.Height, GraphicsUnit.Pixel, ia);
            }
        }

        return dstImaga;
    }

    #region 本地文件处理

    /// <summary>
    /// 读取本地图片
    /// </summary>
    /// <param name="imgName"></param>
    /// <returns></returns>
    public static async Task<byte[]> ReadLocalImg(string imgName)
    {
        var imgFielPath = GetLocalImgFullName(imgName);
        byte[] result = null;
        if (File.Exists(imgFielPath))
        {
            result = await File.ReadAllBytesAsync(imgFielPath);
        }

        return result;
    }


    /// <summary>
    /// Returns an empty string when the file does not exist.
    /// </summary>
    public static async Task<string> GetLocalImgForBase64(string imgName)
    {
        var res = string.Empty;
        var imgFielPath = GetLocalImgFullName(imgName);
        if (File.Exists(imgFielPath))
        {
            var bytes = await File.ReadAllBytesAsync(imgFielPath);
            res = Convert.ToBase64String(bytes);
        }

        return res;
    }

    public static async Task<string> GetLocalImgForBase64AndAutoDown(string imgUrl)
    {
        // The text after the last slash of the path, without any query string, is the file name.
        var path = imgUrl.Split('?')[0];
        var name = path.Substring(path.LastIndexOf("/") + 1);
        var imgFielPath = GetLocalImgFullName(name);
        if (!File.Exists(imgFielPath))
        {
            try
            {
                // The download goes into the images folder under that same name, and any exception
                // is swallowed.
                await imgUrl.DownloadFileAsync(Path.GetDirectoryName(imgFielPath), name);
            }
            catch
            {
            }
        }

        // A second existence check decides the result, so a failed download yields an empty
        // string.
        if (!File.Exists(imgFielPath))
        {
            return string.Empty;
        }

        var bytes = await File.ReadAllBytesAsync(imgFielPath);
        var base64Str = Convert.ToBase64String(bytes);
        return base64Str;
    }

    #endregion
}
