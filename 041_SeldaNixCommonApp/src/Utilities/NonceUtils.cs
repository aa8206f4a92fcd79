using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace SeldaNix.Common.App.Utilities
{
    /// <summary>
    /// Makes and checks time-limited nonces bound to a secret: "{expiry}-{salt}-{mac}", where expiry
    /// is in Unix seconds (UTC) and mac is the HMAC-SHA256 of "{expiry}-{salt}" keyed by the secret.
    /// All parts are hex digits, so the nonce travels in a query string unescaped.
    /// </summary>
    public static class NonceUtils
    {
        private static readonly RandomNumberGenerator RNG = RandomNumberGenerator.Create();

        public static string GenerateNonce(string secret, int timeOutSeconds)
        {
            long expiry = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + timeOutSeconds;
            byte[] salt = new byte[8];
            RNG.GetBytes(salt);
            string body = expiry.ToString("x", CultureInfo.InvariantCulture) + "-" + ToHex(salt);
            return body + "-" + Mac(secret, body);
        }

        /// <summary>
        /// True only when the nonce was made with the same secret and has not expired.
        /// </summary>
        public static bool CheckNonce(string secret, string nonce)
        {
            int last = nonce?.LastIndexOf('-') ?? -1;
            if (last <= 0)
            {
                return false;
            }

            string body = nonce.Substring(0, last);
            string expected = Mac(secret, body);
            string given = nonce.Substring(last + 1);
            int diff = expected.Length ^ given.Length;
            for (int i = 0; i < expected.Length && i < given.Length; i++)
            {
                diff |= expected[i] ^ given[i];
            }

            string expiryText = body.Split('-')[0];
            return diff == 0
                && long.TryParse(expiryText, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out long expiry)
                && DateTimeOffset.UtcNow.ToUnixTimeSeconds() <= expiry;
        }

        private static string Mac(string secret, string body)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret ?? string.Empty)))
            {
                return ToHex(hmac.ComputeHash(Encoding.UTF8.GetBytes(body)));
            }
        }

        private static string ToHex(byte[] bytes)
        {
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLowerInvariant();
        }
    }
}
