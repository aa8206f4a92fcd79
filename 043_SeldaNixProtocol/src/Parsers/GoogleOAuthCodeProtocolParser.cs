using System;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Common.App.Utilities;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling google oauth's relay protocol.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://google_oauthcode/<OAuthCode>#<SecurityContext>
    /// where OAuthCode is url encoded.
    /// </remarks>
    public sealed class GoogleOAuthCodeProtocolParser : OAuthCodeProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="GoogleOAuthCodeProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="GoogleOAuthCodeProtocolParser"/>.</param>
        public GoogleOAuthCodeProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="GoogleOAuthCodeProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="GoogleOAuthCodeProtocolParser"/>.</param>
        public GoogleOAuthCodeProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ProtocolName => "google_oauthcode";

        /// <inheritdoc />
        protected override string GetContents()
        {
            try
            {
                // if an uri is like this: seldador://google_oauthcode/xOACDE=?#dx=abcde, then getting rid of '#dx=abcde' to get an oauth code out of
                // it
                var oauthCode = ProtocolNonceUtils.RemoveNonce(Uri)
                                                   .PathAndQuery
                                                   .TrimStart('/');

                // Validate the contents to be non-empty.
                if (!string.IsNullOrWhiteSpace(oauthCode))
                {
                    return oauthCode;
                }
            }
            catch
            {
                // do nothing
            }

            // Empty contents make ValidateContents report Malformed.
            return string.Empty;
        }
    }
}
