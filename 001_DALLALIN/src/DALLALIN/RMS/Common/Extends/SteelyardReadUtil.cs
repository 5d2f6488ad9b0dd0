/*
 * Reassembles fixed-length frames from scale byte streams. Each reader has the selfReadStream
 * shape of SerialPort.CreateSerialPort and appends incoming bytes one at a time to a single static
 * buffer. It passes each complete frame to weightDataAction and answers a null chunk with an empty
 * array. Most readers close a frame at a terminator byte and accept it only at one exact length.
 * DHACSReader looks for a trailing "KG" instead, and YTReader for a leading 0x55 0xAA header. All
 * readers share lastReadData and locker, so bytes left by one reader are seen by the next call of
 * any other, and two ports feeding readers at once mix their bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALLALIN.RMS.Common.Extends
{
    /// <summary>
    /// 榴壳过滤条件
    /// </summary>
    public static class SteelyardReadUtil
    {
        /// <summary>
        /// Holds the frame being assembled. It persists between calls, so a frame split across
        /// several reads is joined.
        /// </summary>
        private static List<byte> lastReadData = new List<byte>();

        /// <summary>
        /// Taken once per byte rather than per chunk, so chunks from concurrent callers can
        /// interleave byte by byte.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// DH模式
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void DHReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            // A null chunk reports an empty array and leaves the buffer untouched.
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现\r
                    if (lastReadData.Count > 0 && lastReadData.Last() == '\r')
                    {
                        // The test runs before the new byte is added, so a frame is emitted only
                        // when the byte after its terminator arrives. For example, 21 bytes plus
                        // '\r' make 22, and the 23rd byte triggers the callback, clears the buffer
                        // and starts the next frame. Terminated runs of any other length are
                        // dropped.
                        if (lastReadData.Count == 22)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// DBASCG模式
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void DBASCGReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现\r
                    if (lastReadData.Count > 0 && lastReadData.Last() == '\r')
                    {
                        // Same rule as DHReader, with an 8-byte frame including the '\r'.
                        if (lastReadData.Count == 8)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// DHACS模式
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void DHACSReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }
            foreach (var receive in receives)
            {
                lock (locker)
                {
                    // A trailing "KG" at any length other than 11 marks a misaligned frame: the
                    // buffer is cleared and the incoming byte starts a new one. For example, 9
                    // bytes ending in "KG" are dropped when the 10th arrives. A buffer of exactly
                    // 2 bytes is not tested.
                    if (lastReadData.Count > 2 && lastReadData[lastReadData.Count - 2] == 'K' && lastReadData[lastReadData.Count - 1] == 'G' && lastReadData.Count != 11)
                    {
                        lastReadData.Clear();
                    }
                    // At 11 bytes the buffer is always emptied when the next byte comes. It is
                    // passed on only if it ends in "KG", for example 9 data bytes then 'K' and
                    // 'G'.
                    if (lastReadData.Count == 11)
                    {
                        if (lastReadData[lastReadData.Count - 1] == 'G' && lastReadData[lastReadData.Count - 2] == 'K')
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// DHDB模式 暂不确定类型
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void DHDBReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现\n
                    if (lastReadData.Count > 0 && lastReadData.Last() == '\n')
                    {
                        // 13-byte frames ending in '\n', emitted when the following byte arrives.
                        if (lastReadData.Count == 13)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// PS1X模式
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void PS1XReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现0x04
                    if (lastReadData.Count > 0 && lastReadData.Last() == 0x04)
                    {
                        // 15-byte frames ending in byte 0x04; PBXReader below applies the
                        // identical rule.
                        if (lastReadData.Count == 15)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// PB模式
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void PBXReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现0x04
                    if (lastReadData.Count > 0 && lastReadData.Last() == 0x04)
                    {
                        if (lastReadData.Count == 15)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// CasPR Plus 404
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void CasPRPLUS404Reader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现\r
                    if (lastReadData.Count > 0 && lastReadData.Last() == '\r')
                    {
                        // 25-byte frames ending in '\r'.
                        if (lastReadData.Count == 25)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// CasPR Plus 216
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void CasPRPLUS216Reader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现\r
                    if (lastReadData.Count > 0 && lastReadData.Last() == '\r')
                    {
                        // 7-byte frames ending in '\r'.
                        if (lastReadData.Count == 7)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// 遥田磅模式
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void YTReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    // Resynchronizes: when the last two bytes are 0x55 0xAA, everything before
                    // them is dropped so the pair starts the frame. A buffer holding only that
                    // pair is left alone. The same pair inside a frame's data also triggers this
                    // and cuts the frame there.
                    if (lastReadData.Count > 2 && lastReadData[lastReadData.Count - 2] == 0x55 && lastReadData[lastReadData.Count - 1] == 0xAA)
                    {
                        lastReadData = lastReadData.TakeLast(2).ToList();
                    }
                    // A 10-byte frame is emitted when the 11th byte arrives, and only if it begins
                    // with the header; a misaligned 10 bytes are discarded.
                    if (lastReadData.Count == 10)
                    {
                        if (lastReadData.Count > 1 && lastReadData[0] == 0x55 && lastReadData[1] == 0xAA)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        // A trailing 0x55 may be the first header byte, so it is kept. For
                        // example, ten bytes ending in 0x55 followed by 0xAA leave [0x55, 0xAA]
                        // for the next frame.
                        if (lastReadData.Last() == 0x55)
                        {
                            lastReadData = lastReadData.TakeLast(1).ToList();
                        }
                        else
                        {
                            lastReadData.Clear();
                        }
                    }
                    lastReadData.Add(receive);
                }
            }
        }

        /// <summary>
        /// ADSP模式
        /// </summary>
        /// <param name="receives"></param>
        /// <param name="weightDataAction"></param>
        public static void ADSPReader(byte[] receives, Action<byte[]> weightDataAction)
        {
            if (receives == null)
            {
                weightDataAction.Invoke(Array.Empty<byte>());
                return;
            }

            foreach (var receive in receives)
            {
                lock (locker)
                {
                    //出现0x04
                    if (lastReadData.Count > 0 && lastReadData.Last() == 0x04)
                    {
                        // 26-byte frames ending in byte 0x04.
                        if (lastReadData.Count == 26)
                        {
                            weightDataAction.Invoke(lastReadData.ToArray());
                        }
                        lastReadData.Clear();
                    }
                    lastReadData.Add(receive);
                }
            }
        }
    }
}
