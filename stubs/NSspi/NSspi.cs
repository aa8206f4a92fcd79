// Stand-in for NSspi (Windows SSPI): a plain client side of a two-leg handshake. Tokens carry the
// package, user and target name in plain text; nothing is signed or checked by a security authority.
using System;
using System.Text;

namespace NSspi
{
    /// <summary>The outcome of one step of a security context.</summary>
    public enum SecurityStatus
    {
        OK = 0,
        ContinueNeeded = 0x00090312,
        InvalidToken = unchecked((int)0x80090308),
        OutOfSequence = unchecked((int)0x80090310),
    }
}

namespace NSspi.Credentials
{
    /// <summary>Credentials of a security package.</summary>
    public abstract class Credential
    {
        protected Credential(string packageName)
        {
            PackageName = packageName ?? throw new ArgumentNullException(nameof(packageName));
        }

        public string PackageName { get; }

        public abstract string PrincipleName { get; }
    }

    /// <summary>The logged-on user's credentials, used by a client.</summary>
    public class ClientCurrentCredential : Credential
    {
        public ClientCurrentCredential(string packageName)
            : base(packageName)
        {
        }

        public override string PrincipleName => Environment.UserName;
    }
}

namespace NSspi.Contexts
{
    using NSspi.Credentials;

    [Flags]
    public enum ContextAttrib
    {
        Zero = 0,
    }

    /// <summary>
    /// Client side of a security context: the first Init (no server token) gives the opening token and
    /// ContinueNeeded; the next, with the server's token, gives the answer token and OK.
    /// </summary>
    public class ClientContext
    {
        private readonly Credential credential;
        private readonly string serverPrinc;
        private int step;

        public ClientContext(Credential cred, string serverPrinc, ContextAttrib requestedAttribs)
        {
            credential = cred ?? throw new ArgumentNullException(nameof(cred));
            this.serverPrinc = serverPrinc ?? string.Empty;
        }

        public SecurityStatus Init(byte[] serverToken, out byte[] outToken)
        {
            outToken = null;
            if (step == 0 && serverToken == null)
            {
                step = 1;
                outToken = Encoding.UTF8.GetBytes($"{credential.PackageName}:{credential.PrincipleName}:{serverPrinc}");
                return SecurityStatus.ContinueNeeded;
            }

            if (step != 1)
            {
                return SecurityStatus.OutOfSequence;
            }

            if (serverToken == null || serverToken.Length == 0)
            {
                return SecurityStatus.InvalidToken;
            }

            step = 2;
            outToken = Encoding.UTF8.GetBytes($"{credential.PackageName}:{Convert.ToBase64String(serverToken)}");
            return SecurityStatus.OK;
        }
    }
}
