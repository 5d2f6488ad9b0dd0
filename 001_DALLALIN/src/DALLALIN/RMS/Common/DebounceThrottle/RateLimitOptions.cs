/*
 * Holds rate-limit settings with a 300 ms default delay, plus the shared base for Debounce and
 * Throttle, which checks the delay and owns the lock and the cancellation source that subclasses
 * swap under that lock.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DALLALIN.RMS.Common.DebounceThrottle
{
    public class RateLimitOptions
    {
        public int DelayMilliseconds { get; set; } = 300;
        public bool Immediate { get; set; }
        public int MaxWaitTime { get; set; }
    }

    public abstract class RateLimitBase : IDebounceThrottle
    {
        protected readonly int _delayMilliseconds;
        protected CancellationTokenSource _cancellationTokenSource;
        protected readonly object _lockObject = new object();

        protected RateLimitBase(int delayMilliseconds)
        {
            // A zero or negative delay throws here, so every subclass can assume a positive
            // interval.
            if (delayMilliseconds <= 0)
                throw new ArgumentException("Delay must be greater than 0", nameof(delayMilliseconds));

            _delayMilliseconds = delayMilliseconds;
        }

        public abstract void Execute(Action action);
        public abstract Task ExecuteAsync(Func<Task> asyncAction);

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancelling before disposing stops any delay or timer still waiting on the token,
                // so it never runs its action.
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
