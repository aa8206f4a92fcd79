/*
 * Appends a nonce to a URI string via ProtocolNonceUtils.AddNonce, passing a timeout in seconds
 * that defaults to 20.
 */
using System;
using SeldaNix.Common.App.Utilities;

namespace SeldaNix.Detector.Utilities {
    internal static class ProtocolUtilities {
        private const int DefaultTimeOutInSeconds = 20;
        public static string AddSecurityContext(string baseUri) {
            return AddSecurityContext(baseUri, DefaultTimeOutInSeconds);
        }

        public static string AddSecurityContext(string baseUri, int timeOutInSeconds) {
            // Null or whitespace input returns an empty string, while malformed text makes new Uri
            // throw UriFormatException.
            if (!string.IsNullOrWhiteSpace(baseUri)) {
                return ProtocolNonceUtils.AddNonce(new Uri(baseUri), timeOutInSeconds).ToString();
            }
            return string.Empty;
        }
    }
}
