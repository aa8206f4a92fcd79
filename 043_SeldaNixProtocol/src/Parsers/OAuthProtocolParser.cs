using System;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling all oauth related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://protocol/provider/<OAuthCode>#<SecurityContext> or seldador://protocol/provider/#<SecurityContext> or seldador://protocol/provider/
    /// </remarks>
    public abstract class OAuthProtocolParser : ProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="OAuthProtocolParser"/> with given absolute uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="OAuthProtocolParser"/>.</param>
        protected OAuthProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="OAuthProtocolParser"/> with given absolute Uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="OAuthProtocolParser"/>.</param>
        protected OAuthProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ObfuscatedUri => GetObfuscatedString(Uri);

        /// <inheritdoc />
        public override ProtocolSecurity ProtocolSecurity => ProtocolSecurity.None;

        /// <inheritdoc />
        public sealed override string ProtocolName => "oauth";

        /// <summary>
        /// The oauth provider for protocol.
        /// </summary>
        public abstract OAuthType OAuthType { get; }

        /// <inheritdoc />
        public override bool Validate()
        {
            // The error is reset first so a reused parser never reports a result from an earlier
            // call.
            ValidationError = ProtocolValidationError.None;

            try
            {
                // Validate schema. At any given time, we can get an request whose scheme is not matched.
                // Valid scheme is all the way up at the base class level, so just re-use it here!! 
                if (!Uri.Scheme.Equals(ProtocolScheme, StringComparison.OrdinalIgnoreCase))
                {
                    ValidationError = ProtocolValidationError.InvalidScheme;
                    // The checks return at the first failure, so only one error is reported and
                    // later checks can rely on earlier ones.
                    return false;
                }

                // prelim validation based on our understanding about incoming uri. Valid protocol match is all the way upto far 
                // along ProtocolName at the base class level, so just re-use it here!! It is safe now to compare the protocolName - host name 
                // from incoming uri
                if (!Uri.Host.Equals(ProtocolName, StringComparison.OrdinalIgnoreCase))
                {
                    ValidationError = ProtocolValidationError.UnexpectedProtocol;
                    return false;
                }

                // Again prelim validation based on our understanding of oauth's structure. Now this follows the format
                // entire_uri_except_the_query_ie_?something = seldador://protocol/oauth_provider_name/something. If this oauth_provider_name
                // is anything other than known providers, then we throw it
                if (Uri.Segments.Length < 2)
                {
                    // Segments is "/" for an empty path, so fewer than two segments means there is
                    // no provider segment to compare.
                    ValidationError = ProtocolValidationError.Malformed;
                    return false;
                }

                // Validate whether the oauth type defined by protocol is present in the segment and also should not be something else.
                // Example: seldador://oauth/o365OR
                // Example: seldador://oauth/googleOR
                // But seldador://oauth/o3650R should result in ProtocolResult.NotSupported.
                // Example: seldador://oauth/google0R should result in ProtocolResult.NotSupported.
                if (!Uri.Segments[1].TrimEnd('/').Equals(OAuthType.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    // The whole segment must equal the enum name, ignoring case, so a provider
                    // name with extra characters is rejected.
                    ValidationError = ProtocolValidationError.NotSupported;
                    return false;
                }

                // Validate the rest.
                // These derived oauth classes, may have there own variances to validate contents.
                if (!ValidateContents())
                {
                    return false;
                }
            }
            catch
            {
                // Any exception, including one from reading Contents, is reported as Exception
                // instead of propagating.
                ValidationError = ProtocolValidationError.Exception;
            }

            return ValidationError == ProtocolValidationError.None;
        }

        /// <inheritdoc />
        protected override bool ValidateContents()
        {
            if (string.IsNullOrWhiteSpace(Contents))
            {
                // Only emptiness is checked; whatever code a derived parser extracts is accepted
                // as is.
                ValidationError = ProtocolValidationError.Malformed;
            }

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

            // The path only names the provider, so it is kept; the query holding the code is
            // masked.
            var obfuscatedString = uri.GetLeftPart(UriPartial.Path);

            if (!string.IsNullOrWhiteSpace(uri.Query))
            {
                obfuscatedString += "?<query>";
            }

            if (Common.App.Utilities.ProtocolNonceUtils.HasNonce(uri))
            {
                obfuscatedString += "<securitycontext>";
            }

            return obfuscatedString;
        }
    }
}
