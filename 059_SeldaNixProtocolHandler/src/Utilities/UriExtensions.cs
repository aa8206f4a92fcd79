/*
 * Maps a uri to an OAuthType by requiring the host "oauth" and matching its first path segment,
 * ignoring case, against four provider names.
 */
using SeldaNix.ProtocolHandler.DTOs;
using System;

namespace SeldaNix.ProtocolHandler.Utilities
{
    public static class UriExtensions
    {
        /// <summary>
        /// Returns OAuthType from uri.
        /// </summary>
        /// <param name="uri">Uri to parse from.</param>
        /// <returns>Supported OAuth type.</returns>
        public static OAuthType GetOAuthType(this Uri uri)
        {
            if (uri == null || !uri.Host.Equals("oauth", StringComparison.OrdinalIgnoreCase) || uri.Segments.Length < 2)
            {
                return OAuthType.None;
            }
            // TrimEnd drops the slash that a non-final segment keeps, so "google/" and "google"
            // both match.
            if (uri.Segments[1].TrimEnd('/').Equals("sso", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.Sso;
            }
            if (uri.Segments[1].TrimEnd('/').Equals("google", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.Google;
            }
            if (uri.Segments[1].TrimEnd('/').Equals("o365", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.O365;
            }
            if (uri.Segments[1].TrimEnd('/').Equals("slack", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.Slack;
            }
            // Any other provider name also yields None.
            return OAuthType.None;
        }
    }
}
