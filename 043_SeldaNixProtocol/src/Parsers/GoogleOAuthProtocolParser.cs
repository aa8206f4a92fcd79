using System;
using System.Web;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling all google oauth related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://oauth/google/?<OAuthCode>[&state=...]#<SecurityContext> where OAuthCode and state
    ///                       are URL encoded.
    /// </remarks>
    public sealed class GoogleOAuthProtocolParser : OAuthProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="GoogleOAuthProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="GoogleOAuthProtocolParser"/>.</param>
        public GoogleOAuthProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="GoogleOAuthProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="GoogleOAuthProtocolParser"/>.</param>
        public GoogleOAuthProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        protected override string GetContents()
        {
            try
            {
                // Read the oauth code out of the query parameters.
                return HttpUtility.ParseQueryString(Uri.Query)["code"] ?? string.Empty;
            }
            catch
            {
                // Nothing more to do here; an unreadable query results in empty contents.
            }

            // Empty contents here make ValidateContents report Malformed.
            return string.Empty;
        }

        /// <inheritdoc />
        public override OAuthType OAuthType => OAuthType.Google;
    }
}
