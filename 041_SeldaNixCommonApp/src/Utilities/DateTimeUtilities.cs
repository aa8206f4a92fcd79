/*
 * Returns the current Unix time as whole seconds in a string, dropping the fraction; 1.9 seconds
 * after the epoch gives "1".
 */
using System;

namespace SeldaNix.Common.App.Utilities
{
    public static class DateTimeUtilities
    {
        private const string StartOfEpochTime = @"1970-01-01T00:00:00Z";

        public static string GenerateTimestamp()
        {
            DateTimeOffset startOfEpoch = DateTimeOffset.Parse(StartOfEpochTime);
            return ((long)(DateTimeOffset.Now - startOfEpoch).TotalSeconds).ToString();
        }
    }
}
