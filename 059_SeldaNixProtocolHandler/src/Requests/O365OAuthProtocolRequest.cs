using SeldaNix.ProtocolHandler.DTOs;
using System;
using System.Web;

namespace SeldaNix.ProtocolHandler.Requests
{
    /// <summary>
    /// O365 OAuth request whose contents are the value of the "code" query parameter.
    /// </summary>
    public sealed class O365OAuthProtocolRequest : OAuthProtocolRequest
    {
        /// <summary>
        /// Initialize a new instance of O365OAuthProtocolRequest from the given target uri string.
        /// </summary>
        /// <param name="uriString">Target uri string.</param>
        public O365OAuthProtocolRequest(string uriString) : this(new Uri(uriString))
        {
            // do nothing, let this.Uri handle the initialization...
        }

        /// <summary>
        /// Initialize a new instance of O365OAuthProtocolRequest from the given target uri.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        public O365OAuthProtocolRequest(Uri uri) : base(uri)
        {
            // do nothing, let the base initialize this object...
        }

        /// <summary>
        /// Decodes and returns the OAuth code from the given query string.
        /// </summary>
        /// <returns>OAuth code.</returns>
        protected override string GetContents()
        {
            try
            {
                // A missing code, or any parse failure, yields an empty string, never null.
                // Contents caches that empty value.
                return (HttpUtility.ParseQueryString(Uri.Query)["code"] ?? string.Empty);
            }
            catch
            {
                // do nothing - swallow any error
            }
            return string.Empty;
        }

        /// <summary>
        /// OAuth provider type.
        /// </summary>
        public override OAuthType OAuthType
        {
            get
            {
                return OAuthType.O365;
            }
        }
    }
}
