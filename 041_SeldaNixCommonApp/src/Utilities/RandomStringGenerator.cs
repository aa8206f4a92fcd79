/*
 * Builds random strings from a fixed set of letters, digits and symbols. Each character's index
 * comes from NextRandom, which draws from a cryptographic random number generator and uses
 * rejection sampling to return a value in [min, max), with max excluded.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace SeldaNix.Common.App.Utilities
{
    public static class RandomStringGenerator
    {
        private const string AvailableCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789`~!@#$%^&*()-_=+[{]}\\|;:,<.>/?";
        private static readonly RandomNumberGenerator RNG = RandomNumberGenerator.Create();

        public static string GenerateRandomString(int length)
        {
            if (length <= 0)
            {
                return string.Empty;
            }

            // Repeat supplies the character set once per position, and each position draws its own
            // index.
            return new string(Enumerable.Repeat(AvailableCharacters, length)
                                        .Select(s => s[NextRandom(0, s.Length)])
                                        .ToArray());
        }

        public static string GenerateRandomStringWithRandomLength(int min, int max)
        {
            // Because NextRandom excludes max, lengths run from min to max - 1. min equal to max
            // gives exactly min, and min above max throws.
            return GenerateRandomString(NextRandom(min, max));
        }

        private static int NextRandom(int min, int max)
        {
            if (min > max)
            {
                throw new ArgumentOutOfRangeException(nameof(min));
            }

            // The difference is taken as a long so extremes don't overflow, e.g. int.MinValue to
            // int.MaxValue gives a range of 4294967295.
            uint range = (uint)((long)max - min);
            if (range == 0)
            {
                return min;
            }

            // limit is the largest multiple of range within uint, and redrawing values at or above
            // it removes modulo bias. For a range of 3, uint.MaxValue divides evenly, so limit is
            // 4294967295 and only that single value is redrawn.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            do
            {
                RNG.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);

            return (int)(min + (long)(value % range));
        }
    }
}
