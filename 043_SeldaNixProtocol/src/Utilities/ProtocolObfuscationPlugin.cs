using SeldaNix.Common.App.Utilities;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Protocol.Managers;
using SeldaNix.Protocol.Parsers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.Protocol.Utilities
{
    public class ProtocolObfuscationPlugin : IObfuscationPlugin
    {
        public string ObfuscateSensitiveValues(string value)
        {
            // Null, empty and whitespace-only values are returned exactly as given.
            if ( string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            try
            {
                if (ProtocolHandlerManager.IsProtocolRequest(value))
                {
                    var uri = new Uri(value);
                    var protocol = uri.Host.ToLowerInvariant();
                    // Hosts are compared after ToLowerInvariant, so "ACCESS_TOKEN" matches. The
                    // three oauth-code hosts share one masking routine, and layout and command
                    // share another.
                    if (protocol.Equals("access_token"))
                    {
                        return OAuthCodeProtocolParser.GetObfuscatedString(uri);
                    }
                    else if (protocol.Equals("google_oauthcode"))
                    {
                        return OAuthCodeProtocolParser.GetObfuscatedString(uri);
                    }
                    else if (protocol.Equals("o365_oauthcode"))
                    {
                        return OAuthCodeProtocolParser.GetObfuscatedString(uri);
                    }
                    else if (protocol.Equals("oauth"))
                    {
                        return GetOAuthProtocolObfuscatedString(uri);
                    }
                    else if (protocol.Equals("google_calendar_extension_detection"))
                    {
                        return GoogleCalendarProtocolParser.GetObfuscatedString(uri);
                    }
                    else if (protocol.Equals("meeting"))
                    {
                        return MeetingProtocolParser.GetObfuscatedString(uri);
                    }
                    else if (protocol.Equals("layout"))
                    {
                        return SimpleProtocolParser.GetObfuscatedString(uri);
                    }
                    else if (protocol.Equals("command"))
                    {
                        return SimpleProtocolParser.GetObfuscatedString(uri);
                    }
                    else
                    {
                        return GetUnknownProtocolObfuscatedString(uri);
                    }
                }
            }
            catch { }
            return value;
        }

        /// <summary>
        /// Maps each element in order through the string overload, so the result has the same
        /// length. Null or empty input gives an empty array rather than null.
        /// </summary>
        public string[] ObfuscateSensitiveValues(string[] value)
        {
            if (value == null || value.Length == 0)
            {
                return new string[] { };
            }
            var result = new List<string>();
            foreach (var item in value)
            {
                var obfuscatedValue = this.ObfuscateSensitiveValues(item);
                result.Add(obfuscatedValue);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Hosts with no dedicated parser have their nonce stripped. If a nonce was present,
        /// "?&lt;securitycontext&gt;" is appended as a marker in its place.
        /// </summary>
        private string GetUnknownProtocolObfuscatedString(Uri uri)
        {
            var hasNonce = ProtocolNonceUtils.HasNonce(uri);
            var noNonceUri = ProtocolNonceUtils.RemoveNonce(uri);
            return hasNonce ? $"{noNonceUri}?<securitycontext>" : noNonceUri.ToString();
        }

        /// <summary>
        /// Slack is the only provider with its own masking. Every other type, including an
        /// unrecognized or missing one, goes through OAuthProtocolParser.
        /// </summary>
        private string GetOAuthProtocolObfuscatedString(Uri uri)
        {
            var oAuthType = uri.GetOAuthType();
            switch (oAuthType)
            {
                case OAuthType.Sso:
                case OAuthType.Google:
                case OAuthType.O365:
                // Oauth links with an unknown or missing type are masked as the known ones.
                case OAuthType.None:
                default:
                    {
                        return OAuthProtocolParser.GetObfuscatedString(uri);
                    }
                case OAuthType.Slack:
                    {
                        return SlackOAuthProtocolParser.GetObfuscatedString(uri);
                    }
            }
        }
    }
}
