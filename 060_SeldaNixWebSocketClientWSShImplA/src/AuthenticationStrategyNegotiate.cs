using System;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.WebSocket.Client.WSShImpl.AuthenticationStrategy
{
    /// <summary>
    /// SSPI strategy with the Negotiate package (Kerberos, or NTLM where Kerberos cannot be used).
    /// </summary>
    sealed class AuthenticationStrategyNegotiate : AuthenticationStrategySspi
    {
        internal AuthenticationStrategyNegotiate(Uri proxyUri, ILogger logger)
            : base("Negotiate", proxyUri, logger)
        {
            // Upper case: proxy tokens are matched against the upper-cased scheme name.
            challengeMethod = "NEGOTIATE";
        }
    }
}
