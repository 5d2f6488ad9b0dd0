/*
 * Contract for running either a synchronous action or an awaitable asynchronous one.
 */
using System;
using System.Threading.Tasks;

namespace DALLALIN.RMS.Common.DebounceThrottle;

public interface IDebounceThrottle
{
    void Execute(Action action);
    Task ExecuteAsync(Func<Task> asyncAction);
}
