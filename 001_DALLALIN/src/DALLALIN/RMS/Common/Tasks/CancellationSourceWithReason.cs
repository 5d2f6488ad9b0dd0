/*
 * A CancellationTokenSource that also records a text reason for a cancel or a scheduled cancel.
 * The reason can be read through CancellationReason, and WasCancelledByTimeout reports whether it
 * names a timeout.
 */
using System;
using System.Threading;

namespace DALLALIN.RMS.Common.Tasks
{
    /// <summary>
    /// 扩展的 CancellationTokenSource，包含取消原因
    /// </summary>
    public class CancellationSourceWithReason : CancellationTokenSource
    {
        /// <summary>
        /// 取消原因
        /// </summary>
        private string _cancellationReason;

        /// <summary>
        /// 获取取消原因
        /// </summary>
        public string CancellationReason => _cancellationReason;

        public CancellationSourceWithReason() : base()
        {
        }

        /// <summary>
        /// Schedules cancellation but sets no reason, so WasCancelledByTimeout returns false after
        /// this timer fires.
        /// </summary>
        public CancellationSourceWithReason(TimeSpan delay) : base(delay)
        {
        }

        /// <summary>
        /// 取消操作并设置取消原因
        /// </summary>
        /// <param name="reason">取消原因</param>
        public void Cancel(string? reason = null)
        {
            // The reason is stored before base.Cancel so callbacks that the cancel runs
            // synchronously already see it; a later call replaces it even if the source is already
            // cancelled.
            _cancellationReason = reason;
            base.Cancel();
        }

        /// <summary>
        /// 超时取消
        /// </summary>
        /// <param name="millisecondsDelay">延迟时间（毫秒）</param>
        /// <param name="timeoutReason">超时原因</param>
        public new void CancelAfter(int millisecondsDelay, string timeoutReason = "Timeout")
        {
            // The reason is set now, not when the timer fires, so CancellationReason reads the
            // timeout text before cancellation happens.
            _cancellationReason = timeoutReason;
            base.CancelAfter(millisecondsDelay);
        }

        /// <summary>
        /// 超时取消
        /// </summary>
        /// <param name="delay">延迟时间</param>
        /// <param name="timeoutReason">超时原因</param>
        public new void CancelAfter(TimeSpan delay, string timeoutReason = "Timeout")
        {
            _cancellationReason = timeoutReason;
            base.CancelAfter(delay);
        }

        /// <summary>
        /// 检查是否因超时而取消
        /// </summary>
        /// <returns>如果因超时取消返回 true</returns>
        public bool WasCancelledByTimeout()
        {
            // True for exactly "Timeout" or for any reason containing timeout in any case, e.g.
            // "Read TIMEOUT"; a null reason gives false.
            return _cancellationReason == "Timeout" || 
                   _cancellationReason?.Contains("timeout", StringComparison.OrdinalIgnoreCase) == true;
        }
    }
}
