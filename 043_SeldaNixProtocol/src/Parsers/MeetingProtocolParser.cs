using System;
using System.Text;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Windows.Common.Base32;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling meeting related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://meeting/base32encode(<json>)#<SecurityContext> where SecurityContext is optional.
    /// </remarks>
    public class MeetingProtocolParser : ProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="MeetingProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="MeetingProtocolParser"/>.</param>
        public MeetingProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="MeetingProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="MeetingProtocolParser"/>.</param>
        public MeetingProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ObfuscatedUri => GetObfuscatedString(Uri);

        /// <inheritdoc />
        public override ProtocolSecurity ProtocolSecurity => ProtocolSecurity.Optional;

        /// <inheritdoc />
        public override string ProtocolName => "meeting";

        /// <inheritdoc />
        protected override string GetContents()
        {
            try
            {
                // uri should have 2 segments (e.g. seldador://protocol/content/), rest is malformed.
                var value = Uri.Segments.Length == 2 ? Uri.Segments[1].TrimEnd('/').ToLowerInvariant() : string.Empty;

                // uri should be valid base32encoded
                if (!string.IsNullOrWhiteSpace(value))
                {
                    var bytes = Crockford.Decode(value);
                    if ((bytes != null) && (bytes.Length > 0))
                    { 
                        var json = Encoding.UTF8.GetString(bytes);

                        // let's make sure we can parse the decoded thingie as json here!
                        if (!string.IsNullOrEmpty(json) && (JObject.Parse(json) != null))
                        {
                            return json;
                        }
                    }
                }
            }
            catch
            {
                // Nom nom on exception, we do not want to mess-up with line break here.
            }

            // Every failure, whether segment count, decoding or JSON, yields empty contents, which
            // validation reports as Malformed.
            return string.Empty;
        }

        /// <inheritdoc />
        protected override bool ValidateContents()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(Contents))
                {
                    ValidationError = ProtocolValidationError.Malformed;
                }
            }
            catch
            {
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

            // The encoded payload in the path is left out; only scheme and host are kept.
            var obfuscatedString = uri.GetLeftPart(UriPartial.Authority);

            if (!string.IsNullOrWhiteSpace(uri.Query))
            {
                obfuscatedString += "/<contents>";
            }

            if (Common.App.Utilities.ProtocolNonceUtils.HasNonce(uri))
            {
                obfuscatedString += "?<securitycontext>";
            }

            return obfuscatedString;
        }
    }
}
