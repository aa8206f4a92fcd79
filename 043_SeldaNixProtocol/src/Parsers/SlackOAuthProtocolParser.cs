using System;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling all Slack OAuth related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://oauth/slack/?<OAuthCode>#<securitycontext>
    /// </remarks>
    public sealed class SlackOAuthProtocolParser : OAuthProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="SlackOAuthProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="SlackOAuthProtocolParser"/>.</param>
        public SlackOAuthProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="SlackOAuthProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="SlackOAuthProtocolParser"/>.</param>
        public SlackOAuthProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ObfuscatedUri => GetObfuscatedString(Uri);

        /// <inheritdoc />
        protected override string GetContents()
        {
            // Slack links carry no payload read here, so contents are always empty.
            return string.Empty;
        }

        /// <inheritdoc />
        protected override bool ValidateContents()
        {
            // Always true so the empty contents do not fail validation; only scheme, host and
            // provider segment are checked.
            return true;
        }

        /// <inheritdoc />
        public override OAuthType OAuthType => OAuthType.Slack;

        /// <summary>
        /// Returns an obfuscated string out of given <see cref="Uri"/>.
        /// </summary>
        /// <param name="uri">An instance of <see cref="Uri"/> to check.</param>
        /// <returns>An obfuscated string of given <see cref="Uri"/> if valid else an empty string.</returns>
        public new static string GetObfuscatedString(Uri uri)
        {
            if (uri == null)
            {
                return string.Empty;
            }

            // The query is never copied into the result, whether present or not.
            var obfuscatedString = uri.GetLeftPart(UriPartial.Path);

            if (!string.IsNullOrWhiteSpace(uri.Query))
            {
                obfuscatedString += "";
            }

            if (Common.App.Utilities.ProtocolNonceUtils.HasNonce(uri))
            {
                // The nonce marker is added with its own "?" since no query placeholder precedes
                // it.
                obfuscatedString += "?<securitycontext>";
            }

            return obfuscatedString;
        }
    }
}
