/*
 * Keeps a static list of jobs and drives it from one background thread that, once a second, starts
 * Run on every job without waiting for it to finish. Start fills the list and starts the thread,
 * only on its first call. The list holds a config-cache refresh job, every 90 seconds in cloud
 * mode or 60 otherwise. Stop calls each job's Stop and sets a flag that the loop checks after each
 * pass. GetJob finds a job by the full name of its runtime type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DALLALIN.RMS.Common;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace DALLALIN.POS.EMenu.Business.Tasks
{
    /// <summary>
    /// 后台服务。所有的后台服务添加到此类中，每一秒轮询一次。
    /// </summary>
    public class JobManager
    {
        private static List<BaseJob> _jobs = new List<BaseJob>();
        private static bool _isStart = false;

        /// <summary>
        /// 启动一个线程处理定时任务
        /// </summary>
        private static Thread _thread = null;

        /// <summary>
        /// 是否停止轮询
        /// </summary>
        private static bool _isStop = false;

        private static void InitTask()
        {
            _jobs.Clear();
            // Clearing first keeps the list from holding duplicate jobs if this is reached again.
            AddJob(new RefreshConfigCacheDataJob(), BusinessConsts.UseCloud ? 90 : 60);
        }

        public static async Task Start()
        {
            // _isStart is only set after the thread is started, and nothing resets it, so later
            // calls do nothing.
            if (_isStart)
            {
                return;
            }

            InitTask();

            StartTask();

            _isStart = true;
            await Task.CompletedTask;
        }

        private static void StartTask()
        {
            // Only one polling thread is ever created.
            if (_thread == null)
            {
                _thread = new Thread(() =>
                {
                    while (true)
                    {
                        foreach (var job in _jobs)
                        {
                            try
                            {
                                // Not awaited: the loop only starts each job. Exceptions thrown
                                // after the first await are logged when the job's task fails.
                                job.Run().ContinueWith(t => LogUtil.Error("执行job错误", t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);
                            }
                            catch (Exception ex)
                            {
                                // Catches anything thrown while starting the job's task, so one
                                // job cannot end the loop for the others.
                                LogUtil.Error("执行job错误", ex);
                            }
                        }
                        // Stop is noticed only after the current pass has started every job; the
                        // loop then exits without sleeping.
                        if (_isStop)
                        {
                            break;
                        }

                        // Jobs are polled once a second; the actual interval is decided by each
                        // job's Interval.
                        Thread.Sleep(1000);
                    }
                });
                _thread.Start();
            }
        }

        public static void Stop()
        {
            _jobs.ForEach(job =>
            {
                job?.Stop();
            });
            _isStop = true;
        }

        private static void AddJob(IJob job, int interval)
        {
            job.Interval = interval;
            // Interval is written through the interface before the job is stored for polling.
            _jobs.Add(job as BaseJob);
        }

        /// <summary>
        /// 获取Job
        /// </summary>
        /// <returns></returns>
        public static BaseJob GetJob(Type type)
        {
            if (type == null)
            {
                return null;
            }
            // Matches on the exact full type name, so asking for a base type does not return its
            // subclasses; null input or no match gives null.
            return _jobs.Find(t => t.GetType().FullName == type.FullName);
        }

        /// <summary>
        /// 获取Job
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static BaseJob GetJob<T>()
        {
            // Returns null when no job of exactly type T is registered.
            return _jobs.Find(t => typeof(T).FullName == t.GetType().FullName);
        }
    }
}
