using System;
using System.Threading;

namespace Evvetia.Common.Helper
{
    /// <summary>
    /// Wakes a waiting worker loop. Set releases one wait; a Set with nobody waiting releases the next
    /// wait at once.
    /// </summary>
    public class EventHandleLock
    {
        private readonly AutoResetEvent _event = new AutoResetEvent(false);
        private int _waiting;

        /// <summary>
        /// True while a thread is inside WaitEvent.
        /// </summary>
        public bool IsLock => Volatile.Read(ref _waiting) > 0;

        public void Set()
        {
            _event.Set();
        }

        /// <summary>Waits until Set.</summary>
        public bool WaitEvent()
        {
            return WaitEvent(Timeout.Infinite);
        }

        /// <summary>Waits until Set or the timeout; false on timeout.</summary>
        public bool WaitEvent(TimeSpan timeout)
        {
            return WaitEvent((int)Math.Min(int.MaxValue, Math.Max(-1, timeout.TotalMilliseconds)));
        }

        /// <summary>Waits until Set or the timeout in milliseconds; false on timeout.</summary>
        public bool WaitEvent(int millisecondsTimeout)
        {
            Interlocked.Increment(ref _waiting);
            try
            {
                return _event.WaitOne(millisecondsTimeout);
            }
            finally
            {
                Interlocked.Decrement(ref _waiting);
            }
        }
    }
}
