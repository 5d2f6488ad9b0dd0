/*
 * Checks PolicyFactory's retry policies by counting attempts inside the delegates. A transient
 * IOException is retried once, and the second call's result is returned. A policy with a fallback
 * runs it once its retries are spent. A MessageException is not retried, and each retry waits for
 * the policies' own delay.
 */
using DALLALIN.RMS.Common;
using DALLALIN.RMS.Common.Policy;

namespace DALLALIN.Tests.Common;

// C14 retry policies (PolicyFactory): the waits are the policies' own (3 s, then 2 s)
public class PolicyTests
{
    [Fact]
    public async Task C14_RetriesThenFallsBack()
    {
        var attempts = 0;
        var reply = await PolicyFactory.CreateRetryPolicy(retryCount: 1).ExecuteAsync(async () =>
        {
            // Only the first attempt throws, so one retry is enough and attempts ends at 2.
            if (attempts++ == 0) throw new IOException("server busy");
            return "ok";
        });
        Assert.Equal(("ok", 2), (reply, attempts));

        attempts = 0;
        var fellBack = false;
        var policy = PolicyFactory.CreateRetryFallbackPolicy(retryCount: 1, fallbackAction: async (_, _) => fellBack = true);
        // Both attempts throw, and the fallback absorbs the exception: the await completes and
        // fellBack is set.
        await policy.ExecuteAsync(async () => { attempts++; throw new IOException("server down"); });
        Assert.Equal((true, 2), (fellBack, attempts));
    }

    [Fact]
    public async Task RetryPolicies_DoNotRetryAMessageException()
    {
        var attempts = 0;
        // Even with the default retry count the exception comes straight out after one attempt.
        await Assert.ThrowsAsync<MessageException>(() => PolicyFactory.CreateRetryPolicy().ExecuteAsync(async () =>
        {
            attempts++;
            throw new MessageException("密码错误");
        }));
        Assert.Equal(1, attempts);

        attempts = 0;
        // The fallback policy also lets a MessageException through after one attempt, instead of
        // absorbing it.
        await Assert.ThrowsAsync<MessageException>(() => PolicyFactory.CreateRetryFallbackPolicy(retryCount: 1).ExecuteAsync(async () =>
        {
            attempts++;
            throw new MessageException("密码错误");
        }));
        Assert.Equal(1, attempts);
    }
}
