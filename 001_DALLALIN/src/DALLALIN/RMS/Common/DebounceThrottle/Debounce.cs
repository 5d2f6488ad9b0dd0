/*
 * Delays an action until calls stop arriving for the configured interval, so only the last call in
 * a burst runs. Execute and ExecuteAsync replace the same cancellation source under the base lock,
 * so a sync call also cancels a pending async one, and the reverse.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DALLALIN.RMS.Common.DebounceThrottle
{
    public class Debounce : RateLimitBase
    {
        private System.Threading.Timer _timer;
        public Debounce(int delayMilliseconds) 
            : base(delayMilliseconds) { }

        public override void Execute(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            lock (_lockObject)
            {
                // Disposing the old timer stops a callback that has not fired yet, and cancelling
                // the token stops one that is already queued.
                _timer?.Dispose();
                _cancellationTokenSource?.Cancel();

                _cancellationTokenSource = new CancellationTokenSource();
                var token = _cancellationTokenSource.Token;
                _timer = new System.Threading.Timer(_ =>
                {
                    if (!token.IsCancellationRequested)
                    {
                        action();
                    }
                }, null, _delayMilliseconds, Timeout.Infinite);
            }
        }

        public override async Task ExecuteAsync(Func<Task> asyncAction)
        {
            if (asyncAction == null)
                throw new ArgumentNullException(nameof(asyncAction));

            CancellationToken token;
            lock (_lockObject)
            {
                _cancellationTokenSource?.Cancel();
                _cancellationTokenSource = new CancellationTokenSource();
                token = _cancellationTokenSource.Token;
            }

            try
            {
                // A newer call cancels this token, which makes Task.Delay throw; the catch below
                // swallows that, so the superseded caller's task completes without running its
                // action.
                await Task.Delay(_delayMilliseconds, token);
                
                if (!token.IsCancellationRequested)
                {
                    await asyncAction();
                }
            }
            catch (TaskCanceledException)
            {
                // 防抖动被取消，这是正常行为
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
