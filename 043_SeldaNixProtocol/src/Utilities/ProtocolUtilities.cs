/*
 * Extension methods that append a time-limited nonce to a protocol URI string through
 * ProtocolNonceUtils.AddNonce.
 */
using SeldaNix.Common.App.Utilities;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Managers;
using SeldaNix.Protocol.Parsers;
using System;

namespace SeldaNix.Protocol.Utilities
{
    public static class ProtocolUtilities
    {
        /// <summary>
        /// Timeout used by the single-argument overload when the caller gives none.
        /// </summary>
        public const int DefaultTimeOutInSeconds = 20;

        /// <summary>
        /// Adds protocol security to the protocol uri with a 20s time out.
        /// </summary>
        public static string AddSecurityContext(this string baseUri)
        {
            return AddSecurityContext(baseUri, DefaultTimeOutInSeconds);
        }

        public static string AddSecurityContext(this string baseUri, int timeOutInSeconds)
        {
            // Blank input gives an empty string. Any other input must parse as a Uri, because a
            // parse failure throws to the caller.
            return string.IsNullOrWhiteSpace(baseUri) ? string.Empty : ProtocolNonceUtils.AddNonce(new Uri(baseUri), timeOutInSeconds).ToString();
        }
    }
}
