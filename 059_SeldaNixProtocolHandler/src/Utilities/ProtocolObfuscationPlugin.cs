/*
 * Turns protocol-request URIs into redacted strings by reading the URI host and handing the URI to
 * the static helper of the matching request type, while other input is returned unchanged. The
 * array overload runs the single-value method on each element in order. Hosts with no dedicated
 * helper have their nonce removed and, if one was present, a placeholder appended. The "oauth"
 * host is further split by OAuth type. Any exception during parsing or redaction is caught, and
 * the original value is returned.
 */
using System;
using System.Collections.Generic;
using SeldaNix.Common.App.Utilities;
using SeldaNix.ProtocolHandler.DTOs;
using SeldaNix.ProtocolHandler.Managers;
using SeldaNix.ProtocolHandler.Requests;

namespace SeldaNix.ProtocolHandler.Utilities
{
    public class ProtocolObfuscationPlugin : IObfuscationPlugin
    {
        /// <summary>
        /// Obfuscate sensitive value according to its own rules.
        /// </summary>
        /// <param name="value">Value to obfuscate.</param>
        /// <returns>Obfuscated value.</returns>
        public string ObfuscateSensitiveValues(string value)
        {
            // Null, empty and whitespace-only input is returned as given, so null stays null.
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            try
            {
                // Only values the manager recognizes as protocol requests are parsed. Anything
                // else skips the try body and falls through to the final return.
                if (ProtocolHandlerManager.IsProtocolRequest(value))
                {
                    Uri uri = new Uri(value);
                    // The host is lower-cased before comparison, so "OAUTH" and "oauth" take the
                    // same branch.
                    string protocol = uri.Host.ToLowerInvariant();
                    // These three OAuth-code hosts all share one helper.
                    if (protocol.Equals("access_token"))
                    {
                        return OAuthCodeProtocolRequest.GetObfuscatedString(uri);
                    }
                    if (protocol.Equals("google_oauthcode"))
                    {
                        return OAuthCodeProtocolRequest.GetObfuscatedString(uri);
                    }
                    if (protocol.Equals("o365_oauthcode"))
                    {
                        return OAuthCodeProtocolRequest.GetObfuscatedString(uri);
                    }
                    if (protocol.Equals("oauth"))
                    {
                        return GetOAuthProtocolObfuscatedString(uri);
                    }
                    if (protocol.Equals("google_calendar_extension_detection"))
                    {
                        return GoogleCalendarProtocolRequest.GetObfuscatedString(uri);
                    }
                    if (protocol.Equals("meeting"))
                    {
                        return MeetingProtocolRequest.GetObfuscatedString(uri);
                    }
                    // The "layout" and "command" hosts share the simple helper.
                    if (protocol.Equals("layout"))
                    {
                        return SimpleProtocolRequest.GetObfuscatedString(uri);
                    }
                    if (protocol.Equals("command"))
                    {
                        return SimpleProtocolRequest.GetObfuscatedString(uri);
                    }

                    // Any host not matched above falls back to nonce stripping.
                    return GetUnknownProtocolObfuscatedString(uri);
                }
            }
            catch
            {
                /* swallow any error */
            }
            // This is reached when the value is not a protocol request or when the try body threw.
            // In both cases the input comes back unchanged.
            return value;
        }

        /// <summary>
        /// Obfuscate array of sensitive values.
        /// </summary>
        /// <param name="value">Array of sensitive values to obfuscate.</param>
        /// <returns>Array of obfuscated values.</returns>
        public string[] ObfuscateSensitiveValues(string[] value)
        {
            if (value == null || value.Length == 0)
            {
                // A null or empty array yields a new empty array rather than null.
                return new string[0];
            }

            // The output keeps the input's length and order, and null elements map to null.
            List<string> retVal = new List<string>();

            // obfuscate each value...
            foreach (string aValue in value)
            {
                string tmp = this.ObfuscateSensitiveValues(aValue);
                retVal.Add(tmp);
            }

            return retVal.ToArray();
        }

        /// <summary>
        /// Returns obfuscated string for unknown protocol.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        /// <returns>Obfuscated string for the passed uri.</returns>
        private string GetUnknownProtocolObfuscatedString(Uri uri)
        {
            // Nonce presence is checked on the original URI, because the URI returned by
            // RemoveNonce may no longer carry it. With a nonce, the result is the stripped URI
            // followed by "?<securitycontext>".
            bool hasNonce = ProtocolNonceUtils.HasNonce(uri);
            Uri uriWithoutNonce = ProtocolNonceUtils.RemoveNonce(uri);
            if (!hasNonce)
            {
                return uriWithoutNonce.ToString();
            }
            return $"{uriWithoutNonce}?<securitycontext>";
        }

        /// <summary>
        /// Returns obfuscated string for OAuth protocol.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        /// <returns>Obfuscated string for the passed uri.</returns>
        private string GetOAuthProtocolObfuscatedString(Uri uri)
        {
            // Sso, Google, O365, None and any unlisted value use the generic OAuth helper. Only
            // Slack uses its own helper.
            switch (uri.GetOAuthType())
            {
                case OAuthType.Sso:
                case OAuthType.Google:
                case OAuthType.O365:
                case OAuthType.None:
                default:
                    return OAuthProtocolRequest.GetObfuscatedString(uri);
                case OAuthType.Slack:
                    return SlackOAuthProtocolRequest.GetObfuscatedString(uri);
            }
        }
    }
}
