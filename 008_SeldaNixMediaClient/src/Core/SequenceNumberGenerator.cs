/*
 * Hands out increasing uint numbers under one lock. There is a default counter plus a separate
 * counter for each key, keys are case-insensitive, and every keyed counter starts at 1.
 */
using System.Collections.Generic;

namespace SeldaNix.MediaClient.Core
{
    public class SequenceNumberGenerator
    {
        private readonly object objectLocker = new object();

        private readonly Dictionary<string, uint> sequenceNumberCache = new Dictionary<string, uint>();
        private uint defaultCounter;

        public uint GetNext()
        {
            lock (objectLocker)
            {
                // Past uint.MaxValue the counter wraps to 0 instead of throwing.
                unchecked
                {
                    return ++defaultCounter;
                }
            }
        }

        public uint GetNext(string key)
        {
            lock (objectLocker)
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    // A null or blank key uses the default counter; the thread already holds the
                    // lock, so taking it again here is allowed.
                    return GetNext();
                }

                var keyInternal = key.ToUpperInvariant();

                uint next = 1;
                if (sequenceNumberCache.ContainsKey(keyInternal))
                {
                    next = sequenceNumberCache[keyInternal] + 1;
                }

                sequenceNumberCache[keyInternal] = next;

                return next;
            }
        }
    }
}
