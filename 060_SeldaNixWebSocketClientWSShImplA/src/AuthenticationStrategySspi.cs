/*
 * Authenticates to an HTTP proxy through SSPI by trading security tokens in proxy headers. The
 * constructor builds a service principal name from the proxy URI. Try then creates a client
 * context with the current user's credentials. It sends the context's base64 token in
 * Proxy-Authorization and feeds each Proxy-Authenticate token back into the context until the
 * handshake stops. Subclasses supply the package name and set challengeMethod. challengeMethod
 * prefixes outgoing headers and must match the scheme of incoming ones. An instance makes one
 * attempt only, tracked through IsTried.
 */
using System;
using System.Net;
using System.Security.Principal;
using System.IO;
using System.Net.Sockets;
using SeldaNix.Logging.Interfaces;
using NSspi.Contexts;
using NSspi.Credentials;
using NSspi;
using WebSocketSharp;

namespace SeldaNix.WebSocket.Client.WSShImpl.AuthenticationStrategy
{
    abstract class AuthenticationStrategySspi : AuthenticationStrategyBase
    {
        /// <summary>
        /// Stays empty when CreateSpn cannot build a name, and is then passed to the context as it
        /// is.
        /// </summary>
        private readonly string _spn = string.Empty;

        readonly string _packageName;

        /// <summary>
        /// GetServerToken compares this against the upper-cased scheme of the proxy's header, so a
        /// value holding lower-case letters never matches and Try returns FailedReset on the first
        /// challenge.
        /// </summary>
        protected string challengeMethod;

        internal AuthenticationStrategySspi(string packageName, Uri proxyUri, ILogger logger)
            : base(proxyUri, logger)
        {
            _spn = CreateSpn(proxyUri, logger);
            this.logger.Info("SPN name: " + _spn);
            _packageName = packageName;
            this.logger.Info("Created");
        }

        public override AuthenticationStatus Try(ref TcpClient tcpClient, ref Stream stream, HttpRequest req, ref HttpResponse res)
        {
            logger.Info("Try negotiate");
            // A second call on the same instance returns FailedTryNext at once, so the caller can
            // move on to another strategy.
            if (IsTried)
            {
                logger.Warn("Already has been tried, leaving.");
                return AuthenticationStatus.FailedTryNext;
            }
            IsTried = true;
            ClientContext clientContext;
            byte[] clientBuffer;
            SecurityStatus status;
            string challenge;
            AuthenticationStatus ret;
            try
            {
                // When the previous response asked to close the connection, the old client is
                // released and a fresh connection is opened to the proxy's host and port. Both are
                // handed back through ref, so the caller continues on the new stream.
                if (res.HasConnectionClose)
                {
                    logger.Info("Server closed connection.");
                    ReleaseClientResources(ref tcpClient, ref stream);
                    tcpClient = new TcpClient(proxyUri.DnsSafeHost, proxyUri.Port);
                    stream = tcpClient.GetStream();
                }
                logger.Info("Starting negotiation");
                clientContext = new ClientContext(new ClientCurrentCredential(_packageName), _spn, ContextAttrib.Zero);
                // Init with no server input produces the first outgoing token.
                status = clientContext.Init(null, out clientBuffer);
                logger.Info(String.Format("Status: {0}", status));
                if (status != SecurityStatus.OK && status != SecurityStatus.ContinueNeeded)
                {
                    logger.Error(String.Format("Cannot continue negotiation, SecurityStatus: {0}", status));
                    ret = AuthenticationStatus.FailedTryNext;
                }
                else
                {
                    challenge = System.Convert.ToBase64String(clientBuffer);
                    // Later rounds of the exchange are written to this same stream, so the proxy
                    // is asked to keep the connection open.
                    req.Headers["Proxy-Connection"] = "keep-alive";
                    req.Headers["Proxy-Authorization"] = GetAuthHeader(challenge);
                    res = SendHttpRequest(req, stream);
                    // The loop needs both conditions: if the context reports OK while the proxy
                    // still answers 407, no further token is sent, and the check below reports
                    // failure.
                    while (status == SecurityStatus.ContinueNeeded && res.IsProxyAuthenticationRequired)
                    {
                        string serverToken = GetServerToken(res.Headers["Proxy-Authenticate"]);
                        if (string.IsNullOrEmpty(serverToken))
                        {
                            logger.Warn("Cannot get valid security token form server response, aborting");
                            // Unlike the other failures, a missing or mismatched token yields
                            // FailedReset.
                            return AuthenticationStatus.FailedReset;
                        }
                        logger.Trace("SERVER_TOKEN >" + serverToken + "<");
                        logger.Info("Generating challenge response...");
                        byte[] serverBuffer = System.Convert.FromBase64String(serverToken);
                        status = clientContext.Init(serverBuffer, out clientBuffer);
                        logger.Info(String.Format("Status: {0}", status));
                        if (status != SecurityStatus.OK && status != SecurityStatus.ContinueNeeded)
                        {
                            logger.Error(String.Format("Cannot continue negotiation, SecurityStatus: {0}", status));
                            return AuthenticationStatus.FailedTryNext;
                        }
                        challenge = System.Convert.ToBase64String(clientBuffer);
                        req.Headers["Proxy-Connection"] = "keep-alive";
                        req.Headers["Proxy-Authorization"] = GetAuthHeader(challenge);
                        res = SendHttpRequest(req, stream);
                    }

                    // The final response alone decides the result, whatever the last security
                    // status was.
                    if (res.IndicatesSuccess)
                    {
                        logger.Info("Negotiation completed successfully");
                        ret = AuthenticationStatus.Succsess;
                    }
                    else
                    {
                        logger.Error("Negotiation completed unsuccessfully");
                        ret = AuthenticationStatus.FailedTryNext;
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception in the exchange, such as invalid base64 or a socket error, is
                // logged and turned into FailedTryNext rather than thrown.
                logger.Error(String.Format("Negotiation completed unsuccessfully: {0}", e));
                ret = AuthenticationStatus.FailedTryNext;
            }

            return ret;
        }

        internal static string CreateSpn(Uri resource, ILogger logger)
        {
            try
            {
                logger.Info(String.Format("Creates SPN for: {0}", resource));
                if (resource.HostNameType == UriHostNameType.IPv6 || resource.HostNameType == UriHostNameType.IPv4)
                {
                    logger.Trace("URI cannot be converted to SPN, not supported...");
                    return string.Empty;
                }
                string authority = resource.Host;
                if (string.IsNullOrEmpty(authority))
                {
                    logger.Warn("Cannot get host for address");
                    return string.Empty;
                }
                if (authority.IndexOf('.') == -1)
                {
                    logger.Trace("Short name detected, request FQN");
                    authority = Dns.GetHostEntry(authority).HostName;
                    if (string.IsNullOrEmpty(authority))
                    {
                        logger.Warn("Cannot get FQN for address");
                        return string.Empty;
                    }
                }
                return "HTTP/" + authority;
            }
            catch (Exception e)
            {
                logger.Error(String.Format("Error during SPN geenration: {0}", e));
                return string.Empty;
            }
        }



        string GetAuthHeader(string challenge)
        {
            // With challengeMethod NEGOTIATE and challenge abc=, the header value is "NEGOTIATE
            // abc=".
            return challengeMethod + @" " + challenge;
        }

        string GetServerToken(string authHeader)
        {
            // Splits at the first space into at most two parts, so "NEGOTIATE abc=" gives scheme
            // and token. A header holding only a scheme gives one part and an empty result.
            string[] pair = authHeader.Trim().Split(new char[]{' '}, 2);
            if (pair.Length != 2)
            {
                return string.Empty;
            }
            if (pair[0].ToUpper() != challengeMethod)
            {
                return string.Empty;
            }
            return pair[1];
        }
    }
}
