using System;
using System.Collections.Concurrent;

namespace ePOS.Api.Infrastructure
{
    /// <summary>
    /// Failed sign-ins per key (user name or client address): from the 3rd failure each attempt is
    /// delayed (500 ms more per failure, at most 5 s), after 10 failures the key is locked for 15 minutes.
    /// A success clears the key.
    /// </summary>
    public static class LoginThrottle
    {
        private const int DelayFrom = 3, DelayStepMs = 500, DelayMaxMs = 5000, LockAfter = 10;
        private static readonly TimeSpan LockTime = TimeSpan.FromMinutes(15);

        private class Entry
        {
            public int Failures;
            public DateTime LockedUntil;
        }

        public struct Gate
        {
            public bool Locked;
            public int DelayMs;
        }

        private static readonly ConcurrentDictionary<string, Entry> _entries = new ConcurrentDictionary<string, Entry>();

        public static Gate Check(string key)
        {
            if (!_entries.TryGetValue(key, out Entry e))
                return new Gate();
            lock (e)
            {
                if (e.LockedUntil > DateTime.UtcNow)
                    return new Gate { Locked = true };
                return new Gate { DelayMs = e.Failures < DelayFrom ? 0 : Math.Min(DelayMaxMs, (e.Failures - DelayFrom + 1) * DelayStepMs) };
            }
        }

        public static void RecordFailure(string key)
        {
            Entry e = _entries.GetOrAdd(key, k => new Entry());
            lock (e)
            {
                e.Failures++;
                if (e.Failures >= LockAfter)
                {
                    e.LockedUntil = DateTime.UtcNow + LockTime;
                    e.Failures = 0;
                }
            }
        }

        public static void RecordSuccess(string key)
        {
            _entries.TryRemove(key, out Entry _);
        }
    }
}
