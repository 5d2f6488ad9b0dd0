/*
 * Builds Polly async policies for retrying an operation. By default, both factories retry every
 * exception except MessageException and OperationCanceledException; a caller-supplied predicate
 * replaces that rule. CreateRetryPolicy puts an overall pessimistic timeout around fixed-interval
 * retries. CreateRetryFallbackPolicy puts an optional fallback around exponential-backoff retries
 * that each run under their own timeout.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Polly.Timeout;
using Polly.Wrap;
using DALLALIN.RMS.Common.Exceptions;

namespace DALLALIN.RMS.Common.Policy;

/// <summary>
/// In CreateRetryPolicy the timeout wraps the retries, so 30 s bounds every attempt and every 3 s
/// wait; with retryCount 3 there are at most four attempts, and when the timeout fires the caller
/// gets TimeoutRejectedException. In CreateRetryFallbackPolicy the timeout is innermost, so it
/// limits each attempt separately. Its TimeoutRejectedException is not excluded, so it is retried.
/// Waits are 2^n seconds: 2, 4 and 8 for the default three retries. With no fallbackAction a NoOp
/// stands outermost and the last failure is rethrown. With one, the final handled exception runs
/// onFallback, then fallbackAction, and the call completes without throwing.
/// </summary>
public static class PolicyFactory
{
    /// <summary>
    /// 重试策略（固定间隔+超时）
    /// 重试次数：3
    /// 每次重试时间间隔：3秒
    /// 超时时间：30秒
    /// </summary>
    /// <param name="retryCount"></param>
    /// <param name="timeoutSeconds"></param>
    /// <param name="exceptionPredicate"></param>
    /// <returns></returns>
    public static AsyncPolicyWrap CreateRetryPolicy(int retryCount = 3, int timeoutSeconds = 30, Func<Exception, bool> exceptionPredicate = null)
    {
        // 创建超时策略
        var timeoutPolicy = Polly.Policy.TimeoutAsync(TimeSpan.FromSeconds(timeoutSeconds), TimeoutStrategy.Pessimistic);

        // 创建重试策略
        var retryPolicy = Polly.Policy
            .Handle<Exception>(exceptionPredicate ?? (ex => !(ex is MessageException) && !(ex is OperationCanceledException)))  // 自定义异常条件
            .WaitAndRetryAsync(
                retryCount: retryCount,                           // 重试次数
                sleepDurationProvider: retryAttempt =>
                    TimeSpan.FromMilliseconds(3000) // 固定间隔3秒
            );
        // 组合策略：超时 + 重试
        // 策略顺序：超时包裹重试（超时应总效时间 超时后取消包括重试）
        return Polly.Policy.WrapAsync(timeoutPolicy, retryPolicy);
    }

    /// <summary>
    /// 重试策略（指数退避+超时+失败回退）
    /// 重试次数：3
    /// 每次重试时间间隔：2的n次方秒后
    /// 超时时间：30秒
    /// </summary>
    /// <param name="retryCount"></param>
    /// <param name="timeoutSeconds"></param>
    /// <param name="onRetry">onRetry: (exception, delay, attemptCount, context) => Console.WriteLine($"第{attemptCount}次重试，等待{delay.TotalMilliseconds}ms");</param>
    /// <param name="onFallback">onFallback: (exception, context) => Console.WriteLine($"触发降级: {exception.Message}");</param>
    /// <param name="fallbackAction">continuation async (cancellationToken) => { await Task.Delay(1000, cancellationToken); Console.WriteLine("等待 1 秒后继续重试..."); });</param>
    /// <param name="exceptionPredicate"></param>
    /// <returns></returns>
    public static AsyncPolicyWrap CreateRetryFallbackPolicy(
        int retryCount = 3,
        int timeoutSeconds = 30,
        Action<Exception, TimeSpan, int, Context> onRetry = null,
        Action<Exception, Context> onFallback = null,
        Func<Context, CancellationToken, Task> fallbackAction = null,
        Func<Exception, bool> exceptionPredicate = null)
    {
        // 超时策略（最内层）
        var timeoutPolicy = Polly.Policy.TimeoutAsync(TimeSpan.FromSeconds(timeoutSeconds), TimeoutStrategy.Pessimistic);

        // 重试策略
        var retryPolicy = Polly.Policy
            .Handle<Exception>(exceptionPredicate ?? (ex => !(ex is MessageException) && !(ex is OperationCanceledException)))
            .WaitAndRetryAsync(
                retryCount: retryCount,
                sleepDurationProvider: retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                onRetry: onRetry ?? ((_, _, _, _) => { }) // 重试时回调（可选）
            );

        // 降级策略（回退）
        AsyncPolicy fallbackPolicy = fallbackAction == null ? Polly.Policy.NoOpAsync() :
            Polly.Policy
                .Handle<Exception>(exceptionPredicate ?? (ex => !(ex is MessageException) && !(ex is OperationCanceledException)))
                .FallbackAsync(
                    fallbackAction: fallbackAction,
                    onFallbackAsync: async (exception, context) =>
                    {
                        // 触发降级时的额外操作
                        onFallback?.Invoke(exception, context);
                        // onFallback has already run synchronously; this await only lets the
                        // lambda match the async signature.
                        await Task.CompletedTask;
                    }
                );

        // 组合策略：降级（最外层）→ 重试 → 超时
        return Polly.Policy.WrapAsync(fallbackPolicy, retryPolicy, timeoutPolicy);
    }

    private static bool IsFailedResult<T>(T result)
    {
        if (result is IResult apiResult)
        {
            return !apiResult.IsSuccess;
        }

        return result is HttpResponseMessage response && !response.IsSuccessStatusCode;
    }
}
