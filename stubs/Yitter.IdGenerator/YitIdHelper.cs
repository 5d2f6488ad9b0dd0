// Stand-in for the Yitter.IdGenerator package, which the NuGet registry here does not serve.
// Only the members that the project calls: a snowflake id generator
// (milliseconds since a base time | worker id | sequence within the millisecond).
namespace Yitter.IdGenerator
{
    /// <summary>
    /// Issues snowflake-style ids under one lock. Each id is the milliseconds since BaseTime,
    /// shifted past the worker-id and sequence bits. With the 6/6 defaults and worker 1, an id is
    /// tick &lt;&lt; 12 | 1 &lt;&lt; 6 | sequence. After 63 ids in the same millisecond, the call
    /// spins until the clock moves on.
    /// </summary>
    public class IdGeneratorOptions
    {
        public IdGeneratorOptions(ushort workerId)
        {
            WorkerId = workerId;
        }

        public ushort WorkerId { get; set; }

        public byte WorkerIdBitLength { get; set; } = 6;

        public byte SeqBitLength { get; set; } = 6;

        public DateTime BaseTime { get; set; } = new DateTime(2020, 2, 20, 2, 20, 2, 20, DateTimeKind.Utc);
    }

    public static class YitIdHelper
    {
        private static readonly object Locker = new object();
        private static IdGeneratorOptions _options = new IdGeneratorOptions(1);
        private static long _lastTick;
        private static long _sequence;

        public static void SetIdGenerator(IdGeneratorOptions options)
        {
            if (options.WorkerId >= 1 << options.WorkerIdBitLength)
            {
                throw new ArgumentException("WorkerId out of range");
            }
            lock (Locker)
            {
                _options = options;
            }
        }

        public static long NextId()
        {
            lock (Locker)
            {
                var maxSeq = (1L << _options.SeqBitLength) - 1;
                var tick = CurrentTick();
                if (tick < _lastTick) tick = _lastTick;
                if (tick == _lastTick)
                {
                    if (++_sequence > maxSeq)
                    {
                        while ((tick = CurrentTick()) <= _lastTick) Thread.Sleep(0);
                        _sequence = 0;
                    }
                }
                else
                {
                    _sequence = 0;
                }
                _lastTick = tick;
                return tick << (_options.WorkerIdBitLength + _options.SeqBitLength)
                    | (long)_options.WorkerId << _options.SeqBitLength
                    | _sequence;
            }
        }

        private static long CurrentTick() => (long)(DateTime.UtcNow - _options.BaseTime).TotalMilliseconds;
    }
}
