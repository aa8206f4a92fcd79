using SeldaNix.Common.App.Utilities;
using SeldaNix.ProtocolHandler.DTOs;
using System;

namespace SeldaNix.ProtocolHandler.Requests
{
    /// <summary>
    /// Base for requests that carry an OAuth code in the path. A nonce is always required.
    /// </summary>
    public abstract class OAuthCodeProtocolRequest : ProtocolRequest
    {
        /// <summary>
        /// Initialize a new instance of OAuthCodeProtocolRequest from the given target uri string.
        /// </summary>
        /// <param name="uriString">Target uri string.</param>
        protected OAuthCodeProtocolRequest(string uriString) : this(new Uri(uriString))
        {
            // do nothing, let this.Uri handle the initialization...
        }

        /// <summary>
        /// Initialize a new instance of OAuthCodeProtocolRequest from the given target uri.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        protected OAuthCodeProtocolRequest(Uri uri) : base(uri)
        {
            // do nothing, let the base initialize this object...
        }

        /// <summary>
        /// Exposes the obfuscated target uri.
        /// </summary>
        public override string ObfuscatedUri
        {
            get
            {
                // The whole path is replaced by a placeholder, so the code never reaches logs.
                return GetObfuscatedString(Uri);
            }
        }

        /// <summary>
        /// Protocol security specified.
        /// </summary>
        public override ProtocolSecurity ProtocolSecurity
        {
            get
            {
                return ProtocolSecurity.Required;
            }
        }
        #region Validations

        /// <summary>
        /// Validates that the security context is valid.
        /// </summary>
        /// <returns>True if the security context is valid, else false.</returns>
        protected override bool ValidateContents()
        {
            try
            {
                // Empty or whitespace-only contents count as malformed. ValidationError is not
                // reset here; Validate resets it before calling this.
                if (string.IsNullOrWhiteSpace(Contents))
                {
                    ValidationError = ProtocolValidationError.Malformed;
                }
            }
            catch
            {
                // An exception while computing Contents is reported as Malformed here rather than
                // reaching Validate's Exception branch.
                ValidationError = ProtocolValidationError.Malformed;
            }

            return (ValidationError == ProtocolValidationError.None);
        }
        #endregion // Validation
        /// <summary>
        /// Returns obfuscated string for the passed uri.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        /// <returns>Obfuscated string for the passed uri.</returns>
        public static string GetObfuscatedString(Uri uri)
        {
            if (uri == null)
            {
                return string.Empty;
            }
            string obfuscatedString = $"{uri.GetLeftPart(UriPartial.Authority)}/<contents>";
            if (ProtocolNonceUtils.HasNonce(uri))
            {
                obfuscatedString += "?<securitycontext>";
            }
            return obfuscatedString;
        }
    }
}
