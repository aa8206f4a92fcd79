using System.Collections.Generic;

namespace SeldaNix.Common.App.Utilities
{
    /// <summary>
    /// Thread-safe counters: one unkeyed counter, plus one counter per key, with keys compared
    /// case-insensitively.
    /// </summary>
    public class SequenceNumberGenerator
    {
        private readonly Dictionary<string, uint> sequenceNumberCache;

        private readonly object objectLocker = new object();

        private uint defaultCounter;

        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceNumberGenerator"/> class. 
        /// </summary>
        public SequenceNumberGenerator()
        {
            this.sequenceNumberCache = new Dictionary<string, uint>();
        }

        /// <summary>
        /// Returns next sequence
        /// </summary>
        /// <returns>Next sequence </returns>
        public uint GetNext()
        {
            uint nextValue;

            lock (objectLocker)
            {
                // The first value returned is 1.
                nextValue = ++defaultCounter;
            }

            return nextValue;
        }

        /// <summary>
        /// The Sequence number generator.
        /// </summary>
        /// <param name="key">The property to generate seq</param>
        /// <returns>The unique sequence number for the specigfied key. </returns>
        public uint GetNext(string key)
        {
            lock (objectLocker)
            {
                // A null or empty key uses the shared unkeyed counter. The lock is re-entrant, so
                // calling GetNext while holding it is allowed.
                if (string.IsNullOrEmpty(key))
                {
                    return this.GetNext();
                }

                // Upper-casing makes "abc" and "ABC" share one counter.
                string cacheKeyStr = key.ToUpperInvariant();

                // A key seen for the first time starts at 1.
                uint sequence = 1;
                if (this.sequenceNumberCache.ContainsKey(cacheKeyStr))
                {
                    sequence = this.sequenceNumberCache[cacheKeyStr] + 1;
                }

                this.sequenceNumberCache[cacheKeyStr] = sequence;
                return sequence;
            }
        }
    }
}
