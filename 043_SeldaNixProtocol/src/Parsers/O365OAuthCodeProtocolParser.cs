using System;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Common.App.Utilities;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling o365 oauth' relay protocol.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://o365_oauthcode/<OAuthCode>#<SecurityContext>
    /// where OAuthCode is url encoded.
    /// </remarks>
    public sealed class O365OAuthCodeProtocolParser : OAuthCodeProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="O365OAuthCodeProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="O365OAuthCodeProtocolParser"/>.</param>
        public O365OAuthCodeProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="O365OAuthCodeProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="O365OAuthCodeProtocolParser"/>.</param>
        public O365OAuthCodeProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ProtocolName => "o365_oauthcode";

        /// <inheritdoc />
        protected override string GetContents()
        {
            try
            {
                // if an uri is like this: seldador://o365_oauthcode/xOACDE=?#dx=abcde, then getting rid of '#dx=abcde' to get an oauth code out of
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
