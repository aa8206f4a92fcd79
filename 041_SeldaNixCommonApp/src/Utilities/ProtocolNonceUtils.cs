/*
 * NonceSecretGenerator builds a secret from the MAC address of the first network interface that is
 * up, plus the URI's scheme, host and path. ProtocolNonceUtils passes that secret and a timeout to
 * NonceUtils and appends the resulting nonce as the "dx" query parameter. Later calls read,
 * validate or strip that parameter. Validation rebuilds the secret from the URI being checked, so
 * it must yield the same secret as when the nonce was added. The default timeout and the secret
 * generator are static and shared by every later call.
 */
using System;
using System.Web;

namespace SeldaNix.Common.App.Utilities
{
    public class NonceSecretGenerator : INonceSecretGenerator
    {
        public string GenerateSecret()
        {
            // Same as passing no URI: the secret ends in the fixed suffix instead of a URI part.
            return GenerateSecret(null);
        }

        public string GenerateSecret(Uri baseUri)
        {
            string macAddress = SystemUtils.GetMacAddress();

            if (baseUri != null)
            {
                // Host and LocalPath leave out the port, query and fragment, so the secret is the
                // same before and after dx is appended, which lets ValidateNonce rebuild it from
                // the returned URI.
                string host = baseUri.Scheme + Uri.SchemeDelimiter + baseUri.Host + baseUri.LocalPath;

                return $"{macAddress}-{host}";
            }
            else
            {
                return $"{macAddress}-XXXX";
            }
        }
    }
    public static class ProtocolNonceUtils
    {
        /// <summary>
        /// Used by every AddNonce call that gives no timeout; it changes only through
        /// SetDefaultNonceTimeOut.
        /// </summary>
        public static int DefaultNonceTimeOutSeconds { get; private set; } = MinimumNonceTimeOutSeconds;

        public const int MinimumNonceTimeOutSeconds = 1;

        /// <summary>
        /// The value that will be used to identify the nonce in a query by. 
        /// </summary>
        public const string NonceQueryParameterKey = "dx";

        /// <summary>
        /// AddNonce and ValidateNonce both use this generator, so replacing it between the two
        /// calls changes the secret a nonce is checked against.
        /// </summary>
        private static INonceSecretGenerator SecretGenerator { get; set; } = new NonceSecretGenerator();

        /// <summary>
        /// Sets the default nonce timeout. Values below MinimumNonceTimeOutSeconds are raised to it.
        /// </summary>
        public static void SetDefaultNonceTimeOut(int nonceTimeOutInSeconds)
        {
            DefaultNonceTimeOutSeconds = nonceTimeOutInSeconds < MinimumNonceTimeOutSeconds ?
                MinimumNonceTimeOutSeconds : nonceTimeOutInSeconds;
        }

        public static void SetSecretGenerator(INonceSecretGenerator generator)
        {
            // Passing null restores the built-in generator.
            SecretGenerator = generator ?? new NonceSecretGenerator();
        }

        public static Uri AddNonce(this Uri baseUri)
        {
            return AddNonce(baseUri, DefaultNonceTimeOutSeconds);
        }

        public static Uri AddNonce(this Uri baseUri, int nonceTimeOutSeconds)
        {
            if (baseUri == null)
            {
                return null;
            }

            // Same clamp as SetDefaultNonceTimeOut, e.g. 0 or -5 becomes 1.
            nonceTimeOutSeconds = nonceTimeOutSeconds < MinimumNonceTimeOutSeconds ?
                MinimumNonceTimeOutSeconds : nonceTimeOutSeconds;
            UriBuilder uriBuilder = new UriBuilder(baseUri);
            string nonce = NonceUtils.GenerateNonce(SecretGenerator.GenerateSecret(baseUri), nonceTimeOutSeconds);
            string query = $"{NonceQueryParameterKey}={nonce}";

            // UriBuilder.Query keeps its leading '?', so a length above 1 means a query exists.
            // The '?' is cut before reassigning because the setter adds its own. An existing dx is
            // kept, e.g. "?a=1" becomes "a=1&dx=<nonce>".
            if (uriBuilder.Query.Length > 1)
            {
                uriBuilder.Query = uriBuilder.Query.Substring(1) + "&" + query;
            }
            else
            {
                uriBuilder.Query = query;
            }
            return uriBuilder.Uri;
        }

        public static bool HasNonce(this Uri uri)
        {
            return !string.IsNullOrEmpty(GetNonce(uri));
        }

        public static string GetNonceQueryParam(this Uri uri)
        {
            string nonce = GetNonce(uri);

            if (string.IsNullOrEmpty(nonce))
            {
                return string.Empty;
            }
            return $"{NonceQueryParameterKey}={nonce}";
        }

        public static string GetNonce(this Uri uri)
        {
            try
            {
                if (uri != null)
                {
                    // ParseQueryString decodes the value, and when dx appears more than once the
                    // indexer returns all its values joined by commas.
                    return HttpUtility.ParseQueryString(uri.Query)[NonceQueryParameterKey] ?? string.Empty;
                }
            }
            catch
            { }
            // A null URI and a parse failure both give an empty string, which HasNonce and
            // GetNonceQueryParam treat as no nonce.
            return string.Empty;
        }

        public static bool ValidateNonce(this Uri uri)
        {
            bool res = false;
            try
            {
                string nonce = GetNonce(uri);
                if (!string.IsNullOrEmpty(nonce))
                {
                    // The secret comes from the URI being checked, so a different scheme, host or
                    // path gives a different secret; any exception leaves the result false.
                    res = NonceUtils.CheckNonce(SecretGenerator.GenerateSecret(uri), nonce);
                }
            }
            catch
            { }

            return res;
        }

        public static Uri RemoveNonce(this Uri uri)
        {
            if (uri == null)
            {
                return null;
            }
            try
            {
                if (uri.HasNonce())
                {
                    var newQuery = HttpUtility.ParseQueryString(uri.Query);

                    newQuery.Remove(NonceQueryParameterKey);

                    // GetLeftPart with UriPartial.Path drops the query and the fragment, so a
                    // fragment is lost when the nonce is removed.
                    string partialUri = uri.GetLeftPart(UriPartial.Path);

                    // The remaining parameters are re-encoded by the collection's ToString, and no
                    // '?' is added when dx was the only parameter.
                    return new Uri(newQuery.Count > 0 ? $"{partialUri}?{newQuery}" : partialUri);
                }
            }
            catch
            { }

            // Without a nonce, or after a failure, this returns a new Uri built from the input
            // rather than the same instance.
            return new UriBuilder(uri).Uri;
        }
    }
}
