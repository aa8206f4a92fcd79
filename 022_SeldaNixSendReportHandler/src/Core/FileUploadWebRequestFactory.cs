/*
 * Builds a WebRequest set up for a PUT upload through the system proxy, using the current user's
 * default network credentials. The string overload parses the text into a Uri and passes it to the
 * Uri overload. Both overloads catch every exception, log it through the optional logger and
 * return instead of throwing. The string overload returns null on failure, and the Uri overload
 * returns whatever request existed when the failure happened, so callers must check the result.
 */
using System;
using System.Net;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.SendReportHandler.Core
{
    public static class FileUploadWebRequestFactory
    {
        public static WebRequest Create(string requestUriString, ILogger logger)
        {
            try
            {
                // The Uri overload catches all of its own exceptions, so the catches below only
                // see failures from parsing the string.
                return Create(new Uri(requestUriString), logger);
            }
            catch (ArgumentNullException ane)
            {
                logger?.Error($"Failed to create file upload web request - A null request uri was specified! - {ane.Message}");
            }
            catch (UriFormatException ufe)
            {
                logger?.Error($"Failed to create file upload web request - The request uri is not a valid URI. - {ufe.Message}");
            }
            catch (Exception ex)
            {
                logger?.Error($"Failed to create file upload web request - {ex.Message}");
            }

            // Reached only when the string could not be turned into a Uri.
            return null;
        }

        public static WebRequest Create(Uri requestUri, ILogger logger)
        {
            // Declared outside the try so that a request created before a later step throws is
            // still returned.
            WebRequest webRequest = null;
            try
            {
                webRequest = WebRequest.Create(requestUri);
                // The proxy comes from the system settings and authenticates with the credentials
                // of the current process's user.
                webRequest.Proxy = WebRequest.GetSystemWebProxy();
                webRequest.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                webRequest.Method = "PUT";
            }
            catch (ArgumentNullException ane)
            {
                logger?.Error($"Failed to create file upload web request - A null request uri was specified! - {ane.Message}");
            }
            catch (NotSupportedException nse)
            {
                logger?.Error($"Failed to create file upload web request - An invalid request uri was specified! - {nse.Message}");
            }
            catch (UriFormatException ufe)
            {
                logger?.Error($"Failed to create file upload web request - The request uri is not a valid URI. - {ufe.Message}");
            }
            catch (System.Security.SecurityException se)
            {
                logger?.Error($"Failed to create file upload web request - The caller does not have permission to connect to the requested URI or a URI that the request is redirected to! - {se.Message}");
            }
            catch (Exception ex)
            {
                // Catch-all so that no exception leaves the factory; the caller gets the request
                // as it stood, or null.
                logger?.Error($"Failed to create file upload web request - {ex.Message}");
            }

            return webRequest;
        }
    }
}
