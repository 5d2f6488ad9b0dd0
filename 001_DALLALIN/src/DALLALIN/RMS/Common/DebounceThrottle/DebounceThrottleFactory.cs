/*
 * Returns a debounce or throttle limiter behind the common interface; both constructors reject a
 * delay of zero or less.
 */
namespace DALLALIN.RMS.Common.DebounceThrottle
{
    public class DebounceThrottleFactory
    {
        public static IDebounceThrottle CreateDebounce(int delayMilliseconds)
            => new Debounce(delayMilliseconds);
            
        public static IDebounceThrottle CreateThrottle(int delayMilliseconds)
            => new Throttle(delayMilliseconds);
    }
}
