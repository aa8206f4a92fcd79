using System;
using SeldaNix.Protocol.DTOs;

namespace SeldaNix.Protocol.Parsers
{
    /// <summary>
    /// Defines the contract for any protocol parser class. This contract uses Parser abstraction pattern
    /// through which Protocol contracts are handled as a different assembly. All the contract related features can be used
    /// directly by using extension and dependency must be reversed.
    /// </summary>
    public abstract class ProtocolParser
    {
        /// <summary>
        /// The protocol type for seldanix. Currently we are using 'seldador' as an identity so that already running system 
        /// can respond to other instances of seldanix systems.
        /// </summary>
        protected const string ProtocolScheme = "seldador";

        /// <summary>
        /// Gets the <see cref="ProtocolScheme"/> to use this protocol
        /// </summary>
        public abstract ProtocolSecurity ProtocolSecurity { get; }

        /// <summary>
        /// Cached on first read of Contents; the null check means GetContents runs only once per
        /// parser, as long as it never returns null.
        /// </summary>
        string contents;

        /// <summary>
        /// Returns the contents in the uri which may or may not have a context in it.
        /// </summary>
        /// <remarks>
        /// It is expected that all the concrete classes should override this method and give their own behavior.
        /// </remarks>
        /// <returns></returns>
        protected abstract string GetContents();

        /// <summary>
        /// Validates the contents according to uri.
        /// </summary>
        /// <remarks>
        /// It is expected that all the concrete classes should override this method and give their own validation behavior.
        /// </remarks>
        /// <returns>True if contents are valid else false.</returns>
        protected abstract bool ValidateContents();

        /// <summary>
        /// Gets the <see cref="System.Uri"/> passed to the Protocol parser
        /// </summary>
        public Uri Uri { get; }

        /// <summary>
        /// Gets the processing uri that does not have any sensitive information in it.
        /// </summary>
        /// <remarks>
        /// This can be used for logging purpose. 
        /// </remarks>
        public virtual string ObfuscatedUri => GetObfuscatedString(Uri);

        /// <summary>
        /// Gets the protocol contents caught as part of Uri. This may or may not have security context embedded in it for resolving meaningfully.
        /// Security is decided by checking security context value.
        /// </summary>
        public virtual string Contents => contents ?? (contents = GetContents());

        /// <summary>
        /// Returns the <see cref="ProtocolScheme"/> name to support this protocol
        /// </summary>
        public abstract string ProtocolName { get; }

        /// <summary>
        /// Gets the latest <see cref="ProtocolValidationError"/> which represent <see cref="Validate"/> or <see cref="ValidateContents"/> with it's latest results.
        /// </summary>
        public ProtocolValidationError ValidationError { get; protected set; }

        /// <summary>
        /// Initializes an instance of <see cref="ProtocolParser"/> with given uri string.
        /// </summary>
        /// <param name="uriString">The uri string.</param>
        protected ProtocolParser(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initializes an instance of <see cref="ProtocolParser"/> for given Uri.
        /// </summary>
        /// <param name="uri">The Uri.</param>
        protected ProtocolParser(Uri uri)
        {
            // A null uri fails here, so every member can use Uri without a null check.
            Uri = uri ?? throw new ArgumentNullException(nameof(uri), "The URI argument is required!");
        }

        /// <summary>
        /// Returns an obfuscated string out of given <see cref="Uri"/>.
        /// </summary>
        /// <param name="uri">An instance of <see cref="Uri"/> to check.</param>
        /// <returns>An obfuscated string of given <see cref="Uri"/> if valid else an empty string.</returns>
        public static string GetObfuscatedString(Uri uri)
        {
            // nothing to check if uri is null.
            if (uri == null)
            {
                return string.Empty;
            }

            var hasSecurityContext = Common.App.Utilities.ProtocolNonceUtils.HasNonce(uri);

            // Only scheme and host are kept, so payloads in path, query or fragment never reach
            // the log.
            var obfuscatedString = uri.GetLeftPart(UriPartial.Authority);

            if (hasSecurityContext)
            {
                obfuscatedString += "?<securitycontext>";
            }

            // the stuff we left out is '/....' portion of the Uri.
            return obfuscatedString;
        }

        /// <summary>
        /// Validates the scheme and protocol name of the uri, then its contents.
        /// </summary>
        /// <returns>A value of <see langword="true"/> if given uri is valid, else <see langword="false"/>.</returns>
        /// <remarks>
        /// The outcome is also available through <see cref="ValidationError"/>.
        /// </remarks>
        public virtual bool Validate()
        {
            // The error is reset first so a reused parser never reports a result from an earlier
            // call.
            ValidationError = ProtocolValidationError.None;

            try
            {
                // Validate schema. At any given time, we can get an request whose scheme is not matched.
                if (!Uri.Scheme.Equals(ProtocolScheme, StringComparison.OrdinalIgnoreCase))
                {
                    ValidationError = ProtocolValidationError.InvalidScheme;
                    // Scheme and host are checked before contents, so GetContents never runs for
                    // another scheme or protocol.
                    return false;
                }

                // prelim validation based on our understanding about incoming uri. Now this parser will share protocol definition for any given project'
                // concrete implementation. It may be a generic protocol such as 'commands' or very protocol specific such as 'captions'. This means parser derived
                // classes must hook up this base validation to see if it is running something meaningful. After that, by hooking up into the base
                // it may or may not do further validations e.g. prelim one for protocol specific part..
                if (!Uri.Host.Equals(ProtocolName, StringComparison.OrdinalIgnoreCase))
                {
                    ValidationError = ProtocolValidationError.UnexpectedProtocol;
                    return false;
                }

                // Every protocol implementation supplies its own contents validation.
                if (!ValidateContents())
                {
                    return false;
                }
            }
            catch
            {
                // Any exception, including one from reading Contents, is reported as Exception
                // instead of propagating.
                ValidationError = ProtocolValidationError.Exception;
            }

            return ValidationError == ProtocolValidationError.None;
        }

        /// <summary>
        /// Checks if an instance of <see cref="Uri"/> has a security context or not.
        /// </summary>
        /// <returns>A value of <see langword="true"/> if given uri has security context else <see langword="false"/>.</returns>
        public bool HasSecurityContext()
        {
            return Common.App.Utilities.ProtocolNonceUtils.HasNonce(Uri);
        }

        /// <summary>
        /// Checks if the security context of the <see cref="Uri"/> is valid.
        /// </summary>
        /// <returns>A value of <see langword="true"/> if given uri is valid with nonce already handled in uri, else <see langword="false"/>.</returns>
        public bool ValidateSecurityContext()
        {
            // This result is separate from Validate, so a link can pass Validate and still fail
            // its security context.
            return Common.App.Utilities.ProtocolNonceUtils.ValidateNonce(Uri);
        }
    }
}
