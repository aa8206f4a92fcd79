using System;
using System.Text;
using SeldaNix.Protocol.DTOs;
using SeldaNix.Windows.Common.Base32;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling sso login relay protocol.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://access_token/base32encode(<json>)#<secrurityContext>
    /// </remarks>
    public sealed class SsoOAuthCodeProtocolParser : OAuthCodeProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="SsoOAuthCodeProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="SsoOAuthCodeProtocolParser"/>.</param>
        public SsoOAuthCodeProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="SsoOAuthCodeProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="SsoOAuthCodeProtocolParser"/>.</param>
        public SsoOAuthCodeProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        public override string ProtocolName => "access_token";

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
    }
}
