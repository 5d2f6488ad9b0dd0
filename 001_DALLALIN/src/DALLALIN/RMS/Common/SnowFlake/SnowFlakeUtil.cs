/*
 * Configures the process-wide Yitter ID generator with a worker ID and hands out its next 64-bit
 * IDs as a number or as text; InitIdWorker is to be called before GetId so the IDs carry the
 * chosen worker ID.
 */
using Yitter.IdGenerator;

namespace DALLALIN.RMS.Common
{
    /*
     * 雪花ID
     * 使用雪花算法生成唯一ID
    */
    public static class SnowFlakeUtil
    {
        static SnowFlakeUtil()
        {
         
        }

        #region WorkerID设置 
        /// <summary>
        /// 初始化WorkerID
        /// </summary>
        public static void InitIdWorker(int workerId)
        {
            // The int is cast to ushort, which wraps, e.g. 65536 becomes 0.
            IdGeneratorOptions options = new IdGeneratorOptions((ushort)workerId);
            //10位workerid 相对 终端做分类
            options.WorkerIdBitLength = 10;
            YitIdHelper.SetIdGenerator(options);
        }
        #endregion

        #region 获取ID
        /// <summary>
        /// 获取id
        /// </summary>
        /// <returns></returns>
        public static long GetId()
        {
            return YitIdHelper.NextId();
        }

        /// <summary>
        /// 获取id字符串
        /// </summary>
        /// <returns></returns>
        public static string GetIdStr()
        {
            return YitIdHelper.NextId().ToString();
        }
        #endregion
    }
}
