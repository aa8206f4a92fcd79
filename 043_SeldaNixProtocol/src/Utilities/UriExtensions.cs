/*
 * Reads the OAuth provider from a URI whose host is "oauth" in any case, using the first path
 * segment after the host.
 */
using SeldaNix.Logging;
using SeldaNix.Protocol.DTOs;
using System;

namespace SeldaNix.Protocol.Utilities
{
    public static class UriExtensions
    {
        public static OAuthType GetOAuthType(this Uri uri)
        {
            // A null URI, any host other than oauth, or no path segment after the host all give
            // None.
            if (uri == null
                || !uri.Host.Equals("oauth", StringComparison.OrdinalIgnoreCase)
                || uri.Segments.Length < 2)
            {
                return OAuthType.None;
            }

            if (uri.Segments[1].TrimEnd('/')
                .Equals("sso", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.Sso;
            }
            else if (uri.Segments[1].TrimEnd('/')
                .Equals("google", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.Google;
            }
            else if (uri.Segments[1].TrimEnd('/')
                .Equals("o365", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.O365;
            }
            else if (uri.Segments[1].TrimEnd('/')
                .Equals("slack", StringComparison.OrdinalIgnoreCase))
            {
                return OAuthType.Slack;
            }
            // A path segment that names no known provider also gives None.
            return OAuthType.None;
        }
    }
}
