/*
 * Gives scheduled jobs a shared run gate. Run returns at once while an earlier call is still in
 * progress, and calls Execute only when at least Interval seconds have passed since the last run
 * finished. Subclasses supply Execute and may override Stop. LastRunTime starts at
 * DateTime.MinValue, so the first Run that is not blocked by the in-progress flag executes.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace DALLALIN.POS.EMenu.Business.Tasks
{
    public abstract class BaseJob : IJob
    {
        protected DateTime LastRunTime = DateTime.MinValue;
        /// <summary>
        /// 间隔，单位秒
        /// </summary>
        public int Interval { get; set; }
        private bool IsRunning = false;

        /// <summary>
        /// 判断是否需要运行
        /// </summary>
        /// <returns></returns>
        private bool NeedRun()
        {
            // Elapsed seconds since the last finished run, e.g. with Interval 60 a run that ended
            // 59.5 s ago gives 59.5 and is skipped.
            var totalSeconds = (DateTime.Now - LastRunTime).TotalSeconds;
            if (totalSeconds >= Interval)
            {
                return true;
            }
            return false;
        }

        public async Task Run()
        {
            if (IsRunning)
            {
                return;
            }
            // The flag is set before awaiting, so overlapping calls from the poller return
            // immediately while Execute is still pending.
            IsRunning = true;
            try
            {
                if (NeedRun())
                {
                    try
                    {
                        await Execute();
                    }
                    finally
                    {
                        // Set in finally, so a failing Execute still waits a full Interval before
                        // being tried again.
                        LastRunTime = DateTime.Now;
                    }
                }
            }
            finally
            {
                IsRunning = false;
            }
        }

        public abstract Task Execute();

        public virtual void Stop()
        {
            //do nothing
        }
    }
}
