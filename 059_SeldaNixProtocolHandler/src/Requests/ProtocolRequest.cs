using SeldaNix.Common.App.Utilities;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ProtocolHandler.DTOs;
using System;

namespace SeldaNix.ProtocolHandler.Requests
{
    /// <summary>
    /// Abstract request class. Overwrite the methods to implement your own request handler.
    /// </summary>
    public abstract class ProtocolRequest
    {
        /// <summary>
        /// Validate compares this against the URI scheme ignoring case.
        /// </summary>
        protected const string ProtocolScheme = "seldador";
        string contents;

        // ILogger implementation...
        private readonly ILogger logger = new LazyLogger<ProtocolRequest>();

        /// <summary>
        /// Initialize a new instance of ProtocolRequest from the given uri string.
        /// </summary>
        /// <param name="uriString">Target uri string.</param>
        protected ProtocolRequest(string uriString) : this(new Uri(uriString))
        {
        }

        /// <summary>
        /// Initialize a new instance of ProtocolRequest from a desired uri.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        protected ProtocolRequest(Uri uri)
        {
            // A null URI is rejected at once, so every member below can rely on Uri being set.
            Uri = uri ?? throw new ArgumentNullException(nameof(uri), "The URI argument is required!");
            logger.Trace($"Forwarding new [{this.GetType().Name}] instance from the uri constructor...");
        }

        /// <summary>
        /// Exposes the target uri.
        /// </summary>
        public Uri Uri { get; }

        /// <summary>
        /// Exposes the target uri in an obfuscated format. 
        /// The default keeps only scheme and host plus a nonce marker, so subclasses whose path or
        /// query carries private data should override this.
        /// </summary>
        public virtual string ObfuscatedUri { get { return GetObfuscatedString(Uri); } }	// removes the uri contents for secure logging (should be overriden when creating a new protocol implementation)

        /// <summary>
        /// Indicates what type of security context is required for this ProtocolRequest.
        /// Implement this property accordingly.
        /// </summary>
        public abstract ProtocolSecurity ProtocolSecurity { get; } // defines the security mechanism... None, Optional (everything has an option to use a nonce), Required (all will require a nonce)

        /// <summary>
        /// Validate requires Uri.Host to equal this name, ignoring case.
        /// </summary>
        public abstract string ProtocolName { get; }	// seldador://{protocolname}

        /// <summary>
        /// Exposes the request contents...
        /// Contents is computed once and cached; an empty string is cached as well, so GetContents
        /// is never called again for this instance.
        /// </summary>
        public virtual string Contents { get { return contents ?? (contents = GetContents()); } } // can be a string or json

        /// <summary>
        /// Exposes the security context...
        /// </summary>
        public string SecurityContext { get { return GetSecurityContext(); } }

        /// <summary>
        /// Returns the request contents. Implement it to return a valid string with the request contents...
        /// </summary>
        /// <returns>Request contents.</returns>
        protected abstract string GetContents();

        /// <summary>
        /// Gets the security context...
        /// </summary>
        /// <returns>The security context of this request.</returns>
        protected string GetSecurityContext()
        {
            // The nonce is read from the URI on every access; it is not cached like Contents.
            return ProtocolNonceUtils.GetNonce(this.Uri);
        }

        /// <summary>
        /// Holds the ProtocolValidationError, if any, found during the validation process.
        /// </summary>
        public ProtocolValidationError ValidationError { get; protected set; }

        #region Validation
        /// <summary>
        /// Validates the request contents only.
        /// </summary>
        protected abstract bool ValidateContents();

        public static string GetObfuscatedString(Uri uri)
        {
            if (uri == null)
            {
                return string.Empty;
            }

            var hasNonce = ProtocolNonceUtils.HasNonce(uri);
            var builder = uri.GetLeftPart(UriPartial.Authority);
            if (hasNonce)
            {
                builder += "?<securitycontext>";
            }

            return builder;
        }

        /// <summary>
        /// Validates the received request.
        /// Note: if we ever have to support responses to become "complex", we can strip off the querystring here to allowing creating Uri & Request-Path objects @ a SimpleProtocolRequest level
        /// </summary>
        /// <returns>True if the request is valid, else false.</returns>
        public virtual bool Validate()
        {
            // Resetting first keeps an error from an earlier Validate call from leaking into this
            // one.
            ValidationError = ProtocolValidationError.None;

            try
            {
                var uri = Uri;

                // The scheme is checked before the host, so a foreign scheme reports InvalidScheme
                // even when the host also differs.
                if (!uri.Scheme.Equals(ProtocolScheme, StringComparison.OrdinalIgnoreCase))
                {
                    ValidationError = ProtocolValidationError.InvalidScheme;
                    return false;
                }

                if (!uri.Host.Equals(ProtocolName, StringComparison.OrdinalIgnoreCase))
                {
                    ValidationError = ProtocolValidationError.UnexpectedProtocol;
                    return false;
                }

                // contents validation is protocol specific
                // Note: original callbacks always called ValidateContents(), so I wouldn't validate the contents in between other validation tasks above or below (unless you handle it) 
                ValidateContents();
            }
            catch
            {
                // Any exception, including one thrown while computing Contents, is reported as
                // Exception instead of escaping to the caller.
                ValidationError = ProtocolValidationError.Exception;
            }

            // The result comes only from ValidationError, and ValidateContents' return value is
            // ignored. An override must set ValidationError to fail.
            return ValidationError == ProtocolValidationError.None;
        }
        #endregion // Validation

        #region Security Context

        /// <summary>
        /// This only reports that a nonce is present; ValidateSecurityContext checks it.
        /// </summary>
        public bool HasSecurityContext()
        {
            return ProtocolNonceUtils.HasNonce(Uri);
        }

        /// <summary>
        /// Validates the request security context only.
        /// Nonce validation only, migrated from platforms
        /// </summary>
        public bool ValidateSecurityContext()
        {
            // Only the nonce is checked here; this is separate from Validate and the caller has to
            // invoke both.
            return ProtocolNonceUtils.ValidateNonce(Uri);
        }
        #endregion // Security Context
    }
}
