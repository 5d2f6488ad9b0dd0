/*
 * Queues text to be spoken and plays it on one background loop. The loop splits each text at
 * commas into phrases and fetches each phrase's MP3 bytes from a text-to-speech call. It caches
 * them under AutoPlayVoice by phrase name, then hands the cached files to the player together.
 * Play may be called from any thread, and the first call starts the loop, which never exits.
 */
using Newtonsoft.Json;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.RMS.Common;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace DALLALIN.POS.EMenu.Business.Infrastructure
{
    public class PlayVoiceUtils
    {
        /// <summary>
        /// Shared between callers of Play and the loop; NeedPlayCount reports texts not yet taken
        /// from it.
        /// </summary>
        private static ConcurrentQueue<string> ttsTxt = new();
        private static readonly object locker = new();
        private static bool _isStarted = false;
        /// <summary>
        /// Removed from the text because each phrase becomes a file name.
        /// </summary>
        private static readonly string[] filterStrings = ["\\", "/", ":", "*", "?", "\"", "<", ">", "|"];

        public static int NeedPlayCount()
        {
            return ttsTxt.Count;
        }
        public static void Play(string txt)
        {
            ttsTxt.Enqueue(txt);
            // Checked again under the lock so that concurrent first calls start only one loop.
            if (!_isStarted)
            {
                lock (locker)
                {
                    if (!_isStarted)
                    {
                        _isStarted = true;
                        Task.Factory.StartNew(StartPlay);
                    }
                }
            }
        }

        private static async Task StartPlay()
        {
            while (true)
            {
                try
                {
                    if (ttsTxt.TryDequeue(out string txt))
                    {
                        foreach (var filter in filterStrings)
                        {
                            txt = txt.Replace(filter, "");
                        }
                        if (string.IsNullOrWhiteSpace(txt))
                        {
                            await Task.Delay(100);
                            continue;
                        }
                        // For example, "table 5,order ready" gives two phrases, each with its own
                        // cached file; the empty pieces from ",," are dropped.
                        var txts = txt.Split([','], StringSplitOptions.RemoveEmptyEntries);
                        foreach (var phrase in txts)
                        {
                            try
                            {
                                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoPlayVoice", $"{phrase}.mp3");
                                // A phrase already cached skips the speech call.
                                if (File.Exists(path))
                                {
                                    continue;
                                }
                                var clipJson = await new CommonOnlineApi().CreateTTS(phrase);
                                if (string.IsNullOrWhiteSpace(clipJson))
                                {
                                    await Task.Delay(100);
                                    continue;
                                }
                                // Json.NET turns the reply into the file's bytes.
                                var data = JsonConvert.DeserializeObject<byte[]>(clipJson);

                                if (!Directory.Exists(Path.GetDirectoryName(path)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                                }
                                await File.WriteAllBytesAsync(path, data);
                            }
                            catch {
                            }
                        }
                        // Only phrases that now have a file are played, so a phrase whose fetch
                        // failed is left out without notice.
                        List<string> paths = [];
                        foreach (var phrase in txts)
                        {
                            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoPlayVoice", $"{phrase}.mp3");
                            if (File.Exists(path))
                            {
                                paths.Add(path);
                            }
                        }
                        await SoundPlayUtil.PlayMP3(paths);
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Error(ex, "获取tts合成错误");
                }
                // This pause keeps the loop from spinning while the queue is empty.
                await Task.Delay(100);
            }
        }
    }
}
