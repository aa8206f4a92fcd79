using System;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling all OAuthCode specific related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://o365_oauthcode?<OAuthCode>#<SecurityContext> or
    /// seldador://google_oauthcode?<OAuthCode>#<SecurityContext>
    /// where OAuthCode is url encoded.
    /// </remarks>
    public abstract class OAuthCodeProtocolParser : ProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="OAuthCodeProtocolParser"/> with given absolute Uri.
        /// </summary>
        /// <param name="uriString">The full uri to initialize <see cref="OAuthCodeProtocolParser"/>.</param>
        protected OAuthCodeProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="OAuthCodeProtocolParser"/> with given absolute Uri.
        /// </summary>
        /// <param name="uri">The absolute Uri to initialize <see cref="OAuthCodeProtocolParser"/>.</param>
        protected OAuthCodeProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ObfuscatedUri => GetObfuscatedString(Uri);

        /// <inheritdoc />
        public override ProtocolSecurity ProtocolSecurity => ProtocolSecurity.Required;

        /// <inheritdoc />
        protected override bool ValidateContents()
        {
            try
            {
                // Only emptiness is checked here; any non-blank path or query passes, and the
                // security context is checked separately.
                if (string.IsNullOrWhiteSpace(Contents))
                {
                    ValidationError = ProtocolValidationError.Malformed;
                }
            }
            catch
            {
                ValidationError = ProtocolValidationError.Malformed;
            }

            // ValidationError starts as None from Validate, so this is true unless this method or
            // an earlier step set an error.
            return ValidationError == ProtocolValidationError.None;
        }

        /// <summary>
        /// Returns an obfuscated string out of given <see cref="Uri"/>.
        /// </summary>
        /// <param name="uri">An instance of <see cref="Uri"/> to check.</param>
        /// <returns>An obfuscated string of given <see cref="Uri"/> if valid else an empty string.</returns>
        public static string GetObfuscatedString(Uri uri)
        {
            if (uri == null)
            {
                return string.Empty;
            }

            // Only scheme and host stay visible; the path carrying the oauth code is always
            // replaced by a fixed placeholder.
            var obfuscatedString = uri.GetLeftPart(UriPartial.Authority) + "/<contents>";

            if (Common.App.Utilities.ProtocolNonceUtils.HasNonce(uri))
            {
                // This only signals that a nonce was present; its value never reaches the log
                // string.
                obfuscatedString += "?<securitycontext>";
            }

            return obfuscatedString;
        }
    }
}
