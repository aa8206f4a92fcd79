using SeldaNix.ProtocolHandler.DTOs;
using System;

namespace SeldaNix.ProtocolHandler.Requests
{
	/// <summary>
	/// contents for seldador://meeting/
	/// </summary>
	public class MeetingProtocolRequest : ProtocolRequest
	{
		#region Constructors
		public MeetingProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public MeetingProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ObfuscatedUri { get { return GetObfuscatedString( Uri ); } }
		public override ProtocolSecurity ProtocolSecurity { get { return ProtocolSecurity.Optional; } }
		public override string ProtocolName { get { return "meeting"; } }
		protected override string GetContents()
		{
			try
			{
				var uri = Uri;
				var encodedContents = ( uri.Segments.Length == 2 ) ? uri.Segments[ 1 ].TrimEnd( '/' ).ToLowerInvariant() : string.Empty;
				if( !string.IsNullOrWhiteSpace( encodedContents ) )
				{
					var contentBytes = Windows.Common.Base32.Crockford.Decode( encodedContents );
					if( contentBytes != null && contentBytes.Length > 0 )
					{
						var contentString = System.Text.Encoding.UTF8.GetString( contentBytes );
						// JObject.Parse throws on text that is not a JSON object, and the catch
						// below turns that into an empty result.
						if( !string.IsNullOrEmpty( contentString ) && Newtonsoft.Json.Linq.JObject.Parse( contentString ) != null )
						{
							return contentString;
						}
					}
				}
			}
			catch
			{
			}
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

		public static new string GetObfuscatedString( Uri uri )
		{
			if( uri == null )
			{
				return string.Empty;
			}

			// The path, which carries the encoded payload, is dropped, so only scheme and host
			// remain.
			var builder = uri.GetLeftPart( UriPartial.Authority );
			if( !string.IsNullOrWhiteSpace( uri.Query ) )
			{
				builder += "/<contents>";
			}

			var hasNonce = Common.App.Utilities.ProtocolNonceUtils.HasNonce( uri );
			if( hasNonce )
			{
				builder += "?<securitycontext>";
			}

			return builder;
		}
	}
}
