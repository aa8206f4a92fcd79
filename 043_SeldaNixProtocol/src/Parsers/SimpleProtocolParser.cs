using System;
using System.Linq;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling all simple protocols.
    /// In fact, this particular class is made to handle all simple protocols whose structure is like following:
    /// seldador://protocol/content or seldador://protocol/content/#<SecurityContext>
    /// </summary>
    /// <remarks>
    /// All simple protocols uses whitelist to check if given string is supported or not.
    /// </remarks>
    public abstract class SimpleProtocolParser : ProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="SimpleProtocolParser"/> with given absolute uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="SimpleProtocolParser"/>.</param>
        protected SimpleProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="SimpleProtocolParser"/> with given absolute Uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="SimpleProtocolParser"/>.</param>
        protected SimpleProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ObfuscatedUri => GetObfuscatedString(Uri);

        /// <inheritdoc />
        public override ProtocolSecurity ProtocolSecurity => ProtocolSecurity.Required;

        /// <summary>
        /// Returns an array of contents uri' whitelist
        /// </summary>
        public abstract string[] WhiteList {get;}

        /// <inheritdoc />
        protected override string GetContents()
        {
            // uri should have 2 segments (e.g. seldador://layout/signin/), rest is malformed.
            if (Uri.Segments.Length != 2)
            {
                return string.Empty;
            }

            return Uri.Segments[1].TrimEnd('/').ToLowerInvariant();
        }

        /// <inheritdoc />
        protected override bool ValidateContents()
        {
            if (!string.IsNullOrWhiteSpace(Contents))
            {
                // The whitelist entries are all lowercase, so the match depends on lowercasing
                // both here and in GetContents.
                if (!WhiteList.Contains(Contents.ToLowerInvariant()))
                {
                    ValidationError = ProtocolValidationError.NotSupported;
                }
            }
            else
            {
                // Empty contents come from a wrong segment count, so a bad shape is Malformed
                // while a well-formed unknown value is NotSupported.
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

            var obfuscatedString = uri.GetLeftPart(UriPartial.Path);

            if (Common.App.Utilities.ProtocolNonceUtils.HasNonce(uri))
            {
                obfuscatedString += "?<securitycontext>";
            }

            return obfuscatedString;
        }
    }
}
