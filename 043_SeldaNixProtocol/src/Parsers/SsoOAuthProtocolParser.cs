using System;
using System.Web;
using SeldaNix.Protocol.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for handling sso oauth related protocols.
    /// </summary>
    /// <remarks>
    /// Expected Uri format: seldador://protocol/oauth/type/?parameters#<SecurityContext>
    /// </remarks>
    public sealed class SsoOAuthProtocolParser : OAuthProtocolParser
    {
        /// <summary>
        /// Initializes an instance of <see cref="SsoOAuthProtocolParser"/> for given uri string.
        /// </summary>
        /// <param name="uriString">The uri string to initialize <see cref="SsoOAuthProtocolParser"/>.</param>
        public SsoOAuthProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="SsoOAuthProtocolParser"/> for given uri.
        /// </summary>
        /// <param name="uri">The Uri to initialize <see cref="SsoOAuthProtocolParser"/>.</param>
        public SsoOAuthProtocolParser(Uri uri) : base(uri)
        {
        }

        /// <inheritdoc />
        protected override string GetContents()
        {
            try
            {
                var query = Uri.Query;

                // Do not do fancy things like parsing, if there are no params.
                if (!string.IsNullOrWhiteSpace(query))
                {
                    var queryParams = HttpUtility.ParseQueryString(query);
                    if (Common.App.Utilities.ProtocolNonceUtils.HasNonce(Uri))
                    {
                        // "dx" is taken out so the nonce never ends up in the JSON contents.
                        queryParams.Remove("dx");
                    }

                    // A query holding only the nonce leaves nothing, so contents stay empty.
                    if (queryParams.Count > 0)
                    {
                        var jContent = new JObject();
                        foreach (string key in queryParams)
                        {
                            // A repeated key arrives from the collection as its values joined by
                            // commas, one JSON string per key.
                            jContent[key] = queryParams[key];
                        }

                        return JsonConvert.SerializeObject(jContent);
                    }
                }
            }
            catch
            {
                // Nothing more to do here; an unreadable query results in empty contents.
            }

            return string.Empty;
        }

        /// <inheritdoc />
        public override OAuthType OAuthType => OAuthType.Sso;
    }
}
