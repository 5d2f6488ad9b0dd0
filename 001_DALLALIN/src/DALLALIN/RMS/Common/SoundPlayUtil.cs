/*
 * Plays audio files and waits until they finish. On Windows, PlayMP3 joins the MP3 frames of every
 * listed file into one in-memory stream and plays it through NAudio. Elsewhere it plays each file
 * in turn with PlaySound, which uses NetCoreAudio and waits at most MAX_PLAY_TIME per file. Both
 * methods log exceptions instead of throwing them, so awaiting them completes normally.
 */
using NetCoreAudio;
using DALLALIN.RMS.Common.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace DALLALIN.RMS.Common
{
    public class SoundPlayUtil
    {
        public const int PLAY_SLEEP_TIME = 300;
        /// <summary>
        /// 120000 ms, i.e. two minutes, the longest PlaySound waits on one file.
        /// </summary>
        public const int MAX_PLAY_TIME = 1000 * 60 * 2;

        /// <summary>
        /// 播放MP3列表
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public static async Task PlayMP3(List<string> paths)
        {
            // A null or empty list returns at once with nothing logged.
            if (paths == null || paths.Count == 0)
            {
                return;
            }
            if (!OperatingSystem.IsWindows())
            {
                // NAudio's WaveOut is Windows only: elsewhere the files play one by one.
                foreach (string path in paths)
                {
                    await PlaySound(path);
                }
                return;
            }
            try
            {
                using (MemoryStream responseStream = new MemoryStream())
                {
                    foreach (string path in paths)
                    {
                        using (var mp3Reader = new NAudio.Wave.Mp3FileReader(path))
                        {
                            // The ID3v2 tag is copied only while the stream is still empty, that
                            // is from the first file, so the joined stream starts with a single
                            // tag; later files add frames only.
                            if (responseStream.Position == 0 && mp3Reader.Id3v2Tag != null)
                            {
                                responseStream.Write(mp3Reader.Id3v2Tag.RawData, 0, mp3Reader.Id3v2Tag.RawData.Length);
                            }
                            NAudio.Wave.Mp3Frame frame;
                            while ((frame = mp3Reader.ReadNextFrame()) != null)
                            {
                                responseStream.Write(frame.RawData, 0, frame.RawData.Length);
                            }
                        }
                    }
                    // Rewinds so the second reader parses the joined data from its first byte.
                    responseStream.Seek(0, SeekOrigin.Begin);
                    using (NAudio.Wave.Mp3FileReader mp3Reader = new NAudio.Wave.Mp3FileReader(responseStream))
                    using (var waveOut = new NAudio.Wave.WaveOutEvent())
                    {
                        waveOut.Init(mp3Reader);
                        waveOut.Play();
                        // Polls every 100 ms until playback stops; unlike PlaySound, there is no
                        // time cap here.
                        while (waveOut.PlaybackState == NAudio.Wave.PlaybackState.Playing)
                        {
                            await Task.Delay(100);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure on any file, such as a missing path, ends the whole call before
                // anything plays.
                LogUtil.Error("播放声音失败", ex);
            }
        }

        public static async Task PlaySound(string path)
        {
            try
            {
                Player player = new Player();
                // A missing file is logged and the method returns without waiting.
                if (File.Exists(path))
                {
                    await player.Play(path);
                    // Cancels itself after 120000 ms, which ends the poll loop below.
                    CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromMilliseconds(MAX_PLAY_TIME));
                    Task pollTask = Task.Run(async () =>
                    {
                        while (player.Playing)
                        {
                            if (cts.Token.IsCancellationRequested)
                            {
                                break;
                            }
                            await Task.Delay(10);
                        }
                    });
                    // Returns when playback stops or two minutes pass; when the token fires, the
                    // delay completes as cancelled, and WhenAny reports that without throwing.
                    await Task.WhenAny(
                        Task.Delay(MAX_PLAY_TIME, cts.Token), // 最大等待时间
                        pollTask
                    );
                }
                else
                {
                    LogUtil.Error("要播放的音频文件不存在");
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("播放声音失败", ex);
            }
        }
    }
}
