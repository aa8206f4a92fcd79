/*
 * Base for the oauth protocol, where subclasses supply the OAuth type and how contents are
 * extracted. Validate checks scheme, then host, then the first path segment against OAuthType,
 * stopping at the first mismatch, and finally defers to ValidateContents. No security context is
 * required.
 */
using System;
using SeldaNix.Common.App.Utilities;
using SeldaNix.ProtocolHandler.DTOs;

namespace SeldaNix.ProtocolHandler.Requests
{
	public abstract class OAuthProtocolRequest : ProtocolRequest
	{
		protected OAuthProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		protected OAuthProtocolRequest( Uri uri ) : base( uri )
		{
		}

		/// <summary>
		/// Return an URI string without its query contents for secure display purposes
		/// </summary>
		public override string ObfuscatedUri { get { return GetObfuscatedString( Uri ); } }
		public override ProtocolSecurity ProtocolSecurity { get { return ProtocolSecurity.None; } }
		public override string ProtocolName { get { return "oauth"; } }
		public abstract OAuthType OAuthType { get; }

		#region Validation
		/// <summary>
		/// seldador:oauth/{oauthtype}/{contents}
		/// </summary>
		public override bool Validate()
		{
			// ValidationError is reset first because the final result is read from it, not from
			// the return value of ValidateContents.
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

				if( uri.Segments.Length < 2 )
				{
					ValidationError = ProtocolValidationError.Malformed;
					return false;
				}

				if( !uri.Segments[ 1 ].TrimEnd( '/' ).Equals( OAuthType.ToString(), StringComparison.OrdinalIgnoreCase ) )
				{
					ValidationError = ProtocolValidationError.NotSupported;
					return false;
				}
				// The return value is ignored, because failure is reported only through
				// ValidationError. An override that just returns true, as Slack's does, leaves it
				// at None.
				ValidateContents();
			}
			catch
			{
				ValidationError = ProtocolValidationError.Exception;
			}

			return ValidationError == ProtocolValidationError.None;
		}
		protected override bool ValidateContents()
		{
			if( string.IsNullOrWhiteSpace( Contents ) )
			{
				ValidationError = ProtocolValidationError.Malformed;
			}

			return ValidationError == ProtocolValidationError.None;
		}
		#endregion Validation

		public static string GetObfuscatedString( Uri uri )
		{
			if( uri == null )
			{
				return string.Empty;
			}

			// The query is replaced by "?<query>", and "<securitycontext>" is appended when a
			// nonce is found.
			var builder = uri.GetLeftPart( UriPartial.Path );
			if( !string.IsNullOrWhiteSpace( uri.Query ) )
			{
				builder += "?<query>";
			}

			var hasNonce = ProtocolNonceUtils.HasNonce( uri );
			if( hasNonce )
			{
				builder += "<securitycontext>";
			}

			return builder;
		}
	}
}
