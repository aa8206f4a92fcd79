using System;
using SeldaNix.ProtocolHandler.DTOs;

namespace SeldaNix.ProtocolHandler.Requests
{
	/// <summary>
	/// normal protocol request as defined in the interface doc, anything not specified is common100 behavior
	/// </summary>
	public class GoogleCalendarProtocolRequest : ProtocolRequest
	{
		#region Constructors
		public GoogleCalendarProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public GoogleCalendarProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ObfuscatedUri { get { return GetObfuscatedString( Uri ); } }
		public override ProtocolSecurity ProtocolSecurity { get { return ProtocolSecurity.Required; } }
		public override string ProtocolName { get { return "google_calendar_extension_detection"; } }
		protected override string GetContents()
		{
			try
			{
				var queryString = Uri.Query;
				if( !string.IsNullOrWhiteSpace( queryString ) )
				{
					// ParseQueryString decodes the query, and ToString on its result re-encodes
					// the remaining pairs, so "?a=1&dx=z" with a nonce yields "a=1".
					var parameters = System.Web.HttpUtility.ParseQueryString( queryString );
					if( Common.App.Utilities.ProtocolNonceUtils.HasNonce( Uri ) )
					{
						// hide the dx parameter in the output, since we don't want to analyze that value
						parameters.Remove( "dx" );
					}
					return parameters.ToString();
				}
			}
			catch
			{
			}

			// An empty query or any parse failure gives an empty string, which ValidateContents
			// then reports as Malformed.
			return string.Empty;
		}
		protected override bool ValidateContents()
		{
			try
			{
				if( string.IsNullOrWhiteSpace( Contents ) )
				{
					ValidationError = ProtocolValidationError.Malformed;
				}
			}
			catch
			{
				ValidationError = ProtocolValidationError.Malformed;
			}

			return ValidationError == ProtocolValidationError.None;
		}

		/// <summary>
		/// The new modifier hides the inherited static method. Scheme, host and path are kept, so
		/// ".../x?y=1" becomes ".../x?&lt;query&gt;", with "&lt;securitycontext&gt;" appended when
		/// a nonce is found.
		/// </summary>
		public static new string GetObfuscatedString( Uri uri )
		{
			if( uri == null )
			{
				return string.Empty;
			}

			var builder = uri.GetLeftPart( UriPartial.Path );
			if( !string.IsNullOrWhiteSpace( uri.Query ) )
			{
				builder += "?<query>";
			}

			var hasNonce = Common.App.Utilities.ProtocolNonceUtils.HasNonce( uri );
			if( hasNonce )
			{
				builder += "<securitycontext>";
			}

			return builder;
		}
	}
}
