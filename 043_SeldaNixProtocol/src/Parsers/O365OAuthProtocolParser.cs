using System;
using System.Web;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling all o365relay related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://oauth/o365/?<OAuthCode>[&state=...]#<SecurityContext> where OAuthCode and state 
    ///                       both are url encoded.
    /// </remarks>
    public sealed class O365OAuthProtocolParser : OAuthProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="O365OAuthProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="O365OAuthProtocolParser"/>.</param>
        public O365OAuthProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="O365OAuthProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="O365OAuthProtocolParser"/>.</param>
        public O365OAuthProtocolParser(Uri uri) : base(uri)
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
        public override OAuthType OAuthType => OAuthType.O365;
    }
}
