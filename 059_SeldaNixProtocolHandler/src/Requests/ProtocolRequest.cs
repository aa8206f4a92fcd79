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
        // ILogger implementation...
        private readonly ILogger logger = new LazyLogger<ProtocolRequest>();

        /// <summary>
        /// Initialize a new instance of ProtocolRequest from the given uri string.
        /// </summary>
        /// <param name="uriString">Target uri string.</param>
        protected ProtocolRequest(string uriString)
        {
            Uri uri;
            if (!Uri.TryCreate(uriString, UriKind.Absolute, out uri))
            {
                throw new ArgumentException($"The desired uri string is not valid [{uriString}].", "uri");
            }
            Uri = uri;
            InitializeProperties();
            logger.Trace($"Forwarding new [{this.GetType().Name}] instance from the uri string constructor...");
        }

        /// <summary>
        /// Initialize a new instance of ProtocolRequest from a desired uri.
        /// </summary>
        /// <param name="uri">Target uri.</param>
        protected ProtocolRequest(Uri uri)
        {
            this.Uri = (uri ?? throw new ArgumentNullException("uri", "The desired uri is not valid"));
            InitializeProperties();
            logger.Trace($"Forwarding new [{this.GetType().Name}] instance from the uri constructor...");
        }

        /// <summary>
        /// Initialize all the properties that should be initialized only once.
        /// </summary>
        private void InitializeProperties()
        {
            Contents = GetContents();
            SecurityContext = GetSecurityContext();
        }

        /// <summary>
        /// Exposes the target uri.
        /// </summary>
        public Uri Uri { get; private set; }

        /// <summary>
        /// Exposes the target uri in an obfuscated format. 
        /// </summary>
        public abstract string ObfuscatedUri { get; }

        /// <summary>
        /// Exposes the request contents...
        /// </summary>
        public string Contents { get; private set; }

        /// <summary>
        /// Exposes the security context...
        /// </summary>
        public string SecurityContext { get; private set; }

        /// <summary>
        /// Indicates what type of security context is required for this ProtocolRequest.
        /// Implement this property accordingly.
        /// </summary>
        public abstract ProtocolSecurity ProtocolSecurity { get; }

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
            return ProtocolNonceUtils.GetNonce(this.Uri);
        }

        /// <summary>
        /// Holds the ProtocolValidationError, if any, found during the validation process.
        /// </summary>
        public ProtocolValidationError ValidationError = ProtocolValidationError.None;
    
        #region Validation
        /// <summary>
        /// Validates the received request.
        /// Use this implementation as reference only.
        /// </summary>
        /// <returns>True if the request is valid, else false.</returns>
        public virtual bool Validate()
        {
            return ValidateContents();
        }

        /// <summary>
        /// Validates the request contents only.
        /// </summary>
        /// <returns></returns>
        protected virtual bool ValidateContents()
        {
            return true;
        }

        /// <summary>
        /// Validates the request security context only.
        /// </summary>
        /// <returns></returns>
        public virtual bool ValidateSecurityContext()
        {
            return (ProtocolSecurity == ProtocolSecurity.None || !ProtocolNonceUtils.HasNonce(this.Uri));
        }
        #endregion // Validation
    }
}
