using System;
using SeldaNix.Common.App.Utilities;
using SeldaNix.ProtocolHandler.DTOs;

namespace SeldaNix.ProtocolHandler.Requests
{
	public abstract class ProtocolRequest
	{
		protected const string ProtocolScheme = "seldador";
		string contents;

		protected ProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		protected ProtocolRequest( Uri uri )
		{
			// A null URI is rejected at once, so every member below can rely on Uri being set.
			Uri = uri ?? throw new ArgumentNullException( nameof( uri ), "The URI argument is required!" );
		}

		public Uri Uri { get; }
		/// <summary>
		/// The default keeps only scheme and host plus a nonce marker, so subclasses whose path or
		/// query carries private data should override this.
		/// </summary>
		public virtual string ObfuscatedUri { get { return GetObfuscatedString( Uri ); } }	// removes the uri contents for secure logging (should be overriden when creating a new protocol implementation)
		public abstract ProtocolSecurity ProtocolSecurity { get; } // defines the security mechanism... None, Optional (everything has an option to use a nonce), Required (all will require a nonce)
		public abstract string ProtocolName { get; }	// seldador://{protocolname}
		/// <summary>
		/// Contents is computed once and cached; an empty string is cached as well, so GetContents
		/// is never called again for this instance.
		/// </summary>
		public virtual string Contents { get { return contents ?? ( contents = GetContents() ); } } // can be a string or json

		protected abstract string GetContents();
		public ProtocolValidationError ValidationError { get; protected set; }

		#region Validation
		protected abstract bool ValidateContents();

		public static string GetObfuscatedString( Uri uri )
		{
			if( uri == null )
			{
				return string.Empty;
			}

			var hasNonce = ProtocolNonceUtils.HasNonce( uri );
			var builder = uri.GetLeftPart( UriPartial.Authority );
			if( hasNonce )
			{
				builder += "?<securitycontext>";
			}

			return builder;
		}

		/// <summary>
		/// Note: if we ever have to support responses to become "complex", we can strip off the querystring here to allowing creating Uri & Request-Path objects @ a SimpleProtocolRequest level
		/// </summary>
		public virtual bool Validate()
		{
			ValidationError = ProtocolValidationError.None;

			try
			{
				var uri = Uri;

				if( !uri.Scheme.Equals( ProtocolScheme, StringComparison.OrdinalIgnoreCase ) )
				{
					ValidationError = ProtocolValidationError.InvalidScheme;
					return false;
				}

				if( !uri.Host.Equals( ProtocolName, StringComparison.OrdinalIgnoreCase ) )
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

			return ValidationError == ProtocolValidationError.None;
		}
		#endregion /Validation

		#region Security Context

		public bool HasSecurityContext()
		{
			return ProtocolNonceUtils.HasNonce( Uri );
		}

		/// <summary>
		/// Nonce validation only, migrated from platforms
		/// </summary>
		public bool ValidateSecurityContext()
		{
			// Only the nonce is checked here; this is separate from Validate and the caller has to
			// invoke both.
			return ProtocolNonceUtils.ValidateNonce( Uri );
		}
		#endregion Security Context
	}
}
