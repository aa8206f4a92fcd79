namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Process-wide source of object IDs. All callers share one generator, so IDs are unique across
    /// types until the counter wraps.
    /// </summary>
    public static class ObjectIDGenerator
    {
        private static readonly SequenceNumberGenerator SequenceNumberGenerator = new SequenceNumberGenerator();

        /// <summary>
        /// Get next object ID for the default counter.
        /// </summary>
        /// <returns></returns>
        public static uint GetNext()
        {
            return SequenceNumberGenerator.GetNext();
        }

        /// <summary>
        /// Get next object ID for the specific key.  The different keys will get different counters.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static uint GetNext(string key)
        {
            // Keys are compared without regard to case, so "Audio" and "AUDIO" share one counter.
            // A null or blank key uses the default counter.
            return SequenceNumberGenerator.GetNext(key);
        }
    }
}
