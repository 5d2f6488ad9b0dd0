/*
 * Runs an action at most once per interval. A call made after the interval has passed runs at
 * once, while calls inside the interval leave one delayed run that fires when the interval ends
 * with the action supplied most recently. Execute and ExecuteAsync share the last-run time and the
 * waiting flag, and every state change happens under the base lock.
 */
using System;
using System.Threading.Tasks;

namespace DALLALIN.RMS.Common.DebounceThrottle
{
    public class Throttle : RateLimitBase
    {
        /// <summary>
        /// Starts at MinValue so the very first call always counts as past the interval and runs
        /// immediately.
        /// </summary>
        private DateTime _lastExecution = DateTime.MinValue;
        private bool _isWaiting;
        private Action _pendingAction;
        private Func<Task> _pendingAsyncAction;
        public Throttle(int delayMilliseconds) 
            : base(delayMilliseconds) { }

        public override void Execute(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            lock (_lockObject)
            {
                var now = DateTime.Now;
                var timeSinceLastExecution = (now - _lastExecution).TotalMilliseconds;

                if (timeSinceLastExecution >= _delayMilliseconds)
                {
                    _lastExecution = now;
                    action();
                }
                else if (!_isWaiting)
                {
                    _isWaiting = true;
                    _pendingAction = action;
                    
                    // Waits only for the rest of the interval: with a 300 ms delay and a last run
                    // 100 ms ago, the pending action fires after 200 ms.
                    Task.Delay(_delayMilliseconds - (int)timeSinceLastExecution)
                        .ContinueWith(_ =>
                        {
                            lock (_lockObject)
                            {
                                _isWaiting = false;
                                if (_pendingAction != null)
                                {
                                    _lastExecution = DateTime.Now;
                                    // The pending action runs while the lock is held, so a
                                    // concurrent Execute blocks until it returns.
                                    _pendingAction();
                                    _pendingAction = null;
                                }
                            }
                        });
                }
                else
                {
                    // A run is already scheduled, so this call only replaces the action that run
                    // will use; earlier actions from the same window are dropped.
                    _pendingAction = action;
                }
            }
        }

        public override async Task ExecuteAsync(Func<Task> asyncAction)
        {
            if (asyncAction == null)
                throw new ArgumentNullException(nameof(asyncAction));

            lock (_lockObject)
            {
                var now = DateTime.Now;
                var timeSinceLastExecution = (now - _lastExecution).TotalMilliseconds;

                if (timeSinceLastExecution >= _delayMilliseconds)
                {
                    _lastExecution = now;
                    // This call is not awaited, so the returned task completes without waiting for
                    // the action, and ExecuteAsyncAction logs any failure instead of throwing it
                    // to the caller.
                    ExecuteAsyncAction(asyncAction);
                    return;
                }
                else if (!_isWaiting)
                {
                    _isWaiting = true;
                     _pendingAsyncAction = asyncAction;
                    _ = DelayAndExecuteAsync(timeSinceLastExecution);
                }
                else
                {
                    _pendingAsyncAction = asyncAction;
                }
            }
            await Task.CompletedTask;
        }

        private async Task DelayAndExecuteAsync(double timeSinceLastExecution)
        {
            await Task.Delay(_delayMilliseconds - (int)timeSinceLastExecution);

            lock (_lockObject)
            {
                _isWaiting = false;
                if (_pendingAsyncAction != null)
                {
                    _lastExecution = DateTime.Now;
                    ExecuteAsyncAction(_pendingAsyncAction);
                    _pendingAsyncAction = null;
                }
            }
        }

        private async Task ExecuteAsyncAction(Func<Task> action)
        {
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                Log.LogUtil.Error($"Error in throttled action: {ex.Message}");
            }
        }
    }
}
