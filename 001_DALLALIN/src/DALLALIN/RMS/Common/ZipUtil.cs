/*
 * Packs files into ZIP archives with SharpZipLib. One overload writes a uniquely named file in a
 * "zips" folder under the documents directory, and the other builds the archive as a byte array in
 * memory. Both read each existing file whole, compute its CRC-32 and write one entry named after
 * the file. Both log exceptions and return a failure value instead of throwing. The static
 * constructor prepares the folder before either overload runs, and GetZipFullName supplies the
 * path for the list overload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace DALLALIN.RMS.Common
{
    public class ZipUtil
    {
        /// <summary>
        /// Set once by the static constructor, which creates the folder if it is absent, so later
        /// writes need not check for it.
        /// </summary>
        private static readonly string _zipDir;

        static ZipUtil()
        {
            _zipDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "zips");
            if (!Directory.Exists(_zipDir))
                Directory.CreateDirectory(_zipDir);
        }

        /// <summary>
        /// 生成ZIP文件
        /// </summary>
        /// <param name="files">文件列表</param>
        /// <param name="zipFile">压缩文件路路径</param>
        /// <param name="errMsg">生成失败则返回错误信息</param>
        /// <returns>返回是否已经成功</returns>
        public static bool CompressFile(List<FileInfo> files, out string zipFile, out string errMsg)
        {
            // Missing files are skipped without error, so an empty or all-missing list still gives
            // a valid archive with no entries. On failure errMsg holds the exception message, and
            // zipFile keeps any path already assigned.
            zipFile = string.Empty;
            errMsg = string.Empty;

            try
            {
                zipFile = GetZipFullName();
                using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipFile)))
                {
                    // Level 6 on SharpZipLib's 0 to 9 compression scale.
                    zipStream.SetLevel(6);
                    foreach (FileInfo item in files)
                    {
                        Crc32 objCrc32 = new Crc32();
                        

                        if (item.Exists)
                        {
                            //打开压缩文件
                            using (FileStream fs = item.OpenRead())
                            {
                                byte[] buffer = new byte[fs.Length];
                                fs.Read(buffer, 0, buffer.Length);

                                // Entries carry only the file name, so the archive is flat with no
                                // folder structure. The entry time is the moment of compression,
                                // not the file's own timestamp.
                                ZipEntry entry = new ZipEntry(item.Name);
                                entry.DateTime = DateTime.Now;
                                entry.Size = fs.Length;
                                fs.Close();
                                // The CRC and size are set on the entry before PutNextEntry, so
                                // they are written into the entry's local header.
                                objCrc32.Reset();
                                objCrc32.Update(buffer);
                                entry.Crc = objCrc32.Value;
                                zipStream.PutNextEntry(entry);
                                zipStream.Write(buffer, 0, buffer.Length);
                            }
                        }
                    }

                    // Finish writes the central directory, which the archive needs to be opened.
                    zipStream.Finish();
                    zipStream.Close();
                }
                return true;
            }
            catch (Exception ex)
            {

                LogUtil.Error($"生成压缩文件异常,异常信息：{ex}");
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 文件压缩
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static byte[] CompressFile(FileInfo file)
        {
            // Returns a whole archive as bytes with at most one entry. A missing file gives an
            // archive with no entries, and any exception gives null.
            try
            {
                byte[] result = null;
                var outputStream = new MemoryStream();
                using (ZipOutputStream zipStream = new ZipOutputStream(outputStream))
                {
                    zipStream.SetLevel(6);

                    Crc32 objCrc32 = new Crc32();
                    string fileName = file.FullName;


                    if (file.Exists)
                    {
                        //打开压缩文件
                        using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            // The file was opened with FileShare.ReadWrite, so this can read a
                            // file another process still has open for writing.
                            byte[] buffer = new byte[fs.Length];
                            fs.Read(buffer, 0, buffer.Length);

                            ZipEntry entry = new ZipEntry(file.Name);
                            entry.DateTime = DateTime.Now;
                            entry.Size = fs.Length;
                            fs.Close();
                            objCrc32.Reset();
                            objCrc32.Update(buffer);
                            entry.Crc = objCrc32.Value;
                            zipStream.PutNextEntry(entry);
                            zipStream.Write(buffer, 0, buffer.Length);
                        }
                    }
                    zipStream.Finish();
                    // Copied after Finish so the bytes include the central directory and form a
                    // complete archive.
                    result = outputStream.ToArray();
                    zipStream.Close();
                }


                return result;
            }
            catch (Exception ex)
            {

                LogUtil.Error($"生成压缩文件异常,异常信息：{ex}");

                return null;
            }
        }

        /// <summary>
        /// 获取压缩文件名称
        /// </summary>
        /// <returns></returns>
        private static string GetZipFullName()
        {
            // Builds a twelve-digit minute timestamp, a dash and the GUID's 32 hex digits. The
            // GUID keeps names distinct for archives made within the same minute.
            return Path.Combine(_zipDir, DateTime.Now.ToString("yyyyMMddHHmm")+"-"+Guid.NewGuid().ToString().Replace("-","") + ".zip");
        }


    }
}
