/*
 * Serializes objects to MessagePack bytes and back, and has private helpers that write or read a
 * whole text file. MessagePackSerialize<T>(data) and MessagePackDeserialize<T> both use the shared
 * packSerializerOptions, so bytes from one read back with the other. Bytes made through the
 * overload that takes caller options are still read back with the shared options, which may not
 * match them.
 */
using log4net.Core;
using MessagePack;
using MessagePack.Resolvers;
using System.Buffers;
using System.Dynamic;
using System.IO;
using System.Security.Cryptography;

namespace DALLALIN.RMS.Common
{
    public class SerializerUtil
    {
        /// <summary>
        /// NativeDateTimeResolver is tried before the contractless resolver so DateTime values keep
        /// their Kind, and ContractlessStandardResolver lets types without MessagePack attributes
        /// be serialized by member name.
        /// </summary>
        private static MessagePackSerializerOptions packSerializerOptions = MessagePackSerializerOptions.Standard.WithResolver(CompositeResolver.Create(NativeDateTimeResolver.Instance, ContractlessStandardResolver.Instance));

        /// <summary>
        /// 序列化成文件
        /// </summary>
        /// <param name="str"></param>
        /// <param name="path"></param>
        private static void SaveToFile(string str, string path)
        {
            // FileMode.Create replaces any existing file at path or creates a new one.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    sw.Write(str);
                    //刷新缓冲区
                    sw.Flush();
                }
            }
        }

        /// <summary>
        /// 从文件反序列化
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static string LoadFromFile(string path)
        {
            string result = string.Empty;
            // FileShare.Read lets other readers open the file at the same time; a missing file
            // throws FileNotFoundException.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    result = sr.ReadToEnd();
                }
            }
            return result;
        }

        #region "MessagePack"
        public static byte[] MessagePackSerialize<T>(T data)
        {
            return MessagePackSerializer.Serialize<T>(data, packSerializerOptions);
        }

        public static byte[] MessagePackSerialize<T>(T data, MessagePackSerializerOptions options)
        {
            return MessagePackSerializer.Serialize<T>(data, options);
        }

        public static T MessagePackDeserialize<T>(byte[] bytes)
        {

            using (var stream = new MemoryStream(bytes))
            {
                return MessagePackSerializer.Deserialize<T>(stream, packSerializerOptions);
            }
        }
        #endregion
    }
}
