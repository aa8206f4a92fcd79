using System;
using System.Web;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling google calendar extension detection protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://google_calendar_extension_detection?extensionVersion=<version>#<securitycontext>
    /// </remarks>
    public class GoogleCalendarProtocolParser : ProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="GoogleCalendarProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="GoogleCalendarProtocolParser"/>.</param>
        public GoogleCalendarProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="GoogleCalendarProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="GoogleCalendarProtocolParser"/>.</param>
        public GoogleCalendarProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ObfuscatedUri => GetObfuscatedString(Uri);

        /// <inheritdoc />
        public override ProtocolSecurity ProtocolSecurity => ProtocolSecurity.Required;

        /// <inheritdoc />
        public override string ProtocolName => "google_calendar_extension_detection";

        /// <inheritdoc />
        protected override string GetContents()
        {
            try
            {
                var query = Uri.Query;
                // A missing query gives empty contents, which ValidateContents reports as
                // Malformed.
                if (!string.IsNullOrWhiteSpace(query))
                {
                    var queryParams = HttpUtility.ParseQueryString(query);
                    if (Common.App.Utilities.ProtocolNonceUtils.HasNonce(Uri))
                    {
                        // The nonce parameter is removed so it does not appear in the contents.
                        queryParams.Remove("dx");
                    }

                    // The remaining parameters are re-encoded as a query string, e.g.
                    // "extensionVersion=1", without the leading "?".
                    return queryParams.ToString();
                }
            }
            catch
            {
            }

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
                // Contents read through the lazy property can throw, and that is reported as
                // Malformed here.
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

            if (!string.IsNullOrWhiteSpace(uri.Query))
            {
                // The nonce marker follows with no separator, e.g.
                // "...detection?<query><securitycontext>".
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
