using SeldaNix.Common.App.Utilities;
using SeldaNix.ProtocolHandler.DTOs;
using System;
using System.Linq;

namespace SeldaNix.ProtocolHandler.Requests
{
    /// <summary>
    /// Request whose contents are a single path segment, checked against WhiteList.
    /// </summary>
    public abstract class SimpleProtocolRequest : ProtocolRequest
    {
        /// <summary>
        /// The white-list of supported commands.
        /// </summary>
        public abstract string[] WhiteList { get; }

        /// <summary>
        /// Initialize a new instance of SimpleProtocolRequest from the given target uri string.
        /// </summary>
        /// <param name="uriString">Target uri string.</param>
        protected SimpleProtocolRequest(string uriString) : this(new Uri(uriString))
        {
            // do nothing - let this.Uri handle the initialization
        }

        /// <summary>
        /// Initialize a new instance of SimpleProtocolRequest from the given target uri.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        protected SimpleProtocolRequest(Uri uri) : base(uri)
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
                return DTOs.ProtocolSecurity.Required;
            }
        }
        /// <summary>
        /// Gets the request contents.
        /// </summary>
        /// <returns>Request command.</returns>
        protected override string GetContents()
        {
            if (Uri.Segments.Length != 2)
            {
                return string.Empty;
            }
            // Trimming accepts a trailing slash. Lowercasing means WhiteList entries must be
            // lowercase, because Contains compares ordinally.
            return Uri.Segments[1].TrimEnd('/').ToLowerInvariant();
        }

        #region Validations

        /// <summary>
        /// Validates that the request command is valid.
        /// </summary>
        /// <returns>True if the request command is valid, else false.</returns>
        protected override bool ValidateContents()
        {
            if (!string.IsNullOrWhiteSpace(Contents))
            {
                if (!WhiteList.Contains(Contents.ToLowerInvariant()))
                {
                    ValidationError = ProtocolValidationError.NotSupported;
                }
            }
            else
            {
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
            string obfuscatedString = uri.GetLeftPart(UriPartial.Path);
            if (ProtocolNonceUtils.HasNonce(uri))
            {
                obfuscatedString += "?<securitycontext>";
            }
            return obfuscatedString;
        }
    }
}
