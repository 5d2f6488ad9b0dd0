/*
 * Round-trips data through both compressors. The ZipUtil archives are opened with the framework's
 * own ZIP readers, so their format must be standard. The Zstd output from CompressUtil is checked
 * for its size and for exact restoration. The test files are written under the directory that
 * TestPlatform.Init returns.
 */
using System.IO.Compression;
using System.Text;
using DALLALIN.RMS.Common;

namespace DALLALIN.Tests.Common;

// C6 compression: ZipUtil (SharpZipLib) and CompressUtil (Zstd)
public class CompressionTests
{
    [Fact]
    public void C6_ZipsReadBackAndZstdRoundTrips()
    {
        var dir = Directory.CreateDirectory(Path.Combine(TestPlatform.Init(), "c6")).FullName;
        var files = new[] { "a.txt", "b.txt" }.Select(n => Path.Combine(dir, n)).ToList();
        files.ForEach(f => File.WriteAllText(f, "content of " + Path.GetFileName(f)));

        // The list overload reports through out parameters: err becomes the assertion message when
        // it returns false, and the entries are expected in list order.
        Assert.True(ZipUtil.CompressFile(files.Select(f => new FileInfo(f)).ToList(), out var zipFile, out var err), err);
        using (var zip = ZipFile.OpenRead(zipFile))
        {
            Assert.Equal(new[] { "content of a.txt", "content of b.txt" }, zip.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd()));
        }
        // The single-file overload returns the archive bytes instead, with the entry named after
        // the file.
        using (var zip = new ZipArchive(new MemoryStream(ZipUtil.CompressFile(new FileInfo(files[1])))))
        {
            Assert.Equal("content of b.txt", new StreamReader(zip.GetEntry("b.txt")!.Open()).ReadToEnd());
        }

        // 200 repeats of one phrase are highly redundant, so Zstd must shrink them below a tenth
        // of their UTF-8 size.
        var data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("宫保鸡丁,", 200)));
        var packed = CompressUtil.CompressByZstd(data);
        Assert.True(packed.Length < data.Length / 10);
        Assert.Equal(data, CompressUtil.UnCompressByZstd(packed));
    }
}
