using System;
using System.Web;

namespace SeldaNix.ProtocolHandler.Requests
{
	public sealed class GoogleOAuthProtocolRequest : OAuthProtocolRequest
	{
		#region Constructors
		public GoogleOAuthProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public GoogleOAuthProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		protected override string GetContents()
		{
			try
			{
				// Only the code value is taken; a missing parameter yields empty contents, which
				// the base validation reports as Malformed.
				var queryCodeValue = HttpUtility.ParseQueryString( Uri.Query )[ "code" ];
				return queryCodeValue ?? string.Empty;
			}
			catch
			{
			}

			return string.Empty;
		}
		public override DTOs.OAuthType OAuthType { get { return DTOs.OAuthType.Google; } }
	}

	public sealed class SlackOAuthProtocolRequest : OAuthProtocolRequest
	{
		#region Constructors
		public SlackOAuthProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public SlackOAuthProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ObfuscatedUri { get { return GetObfuscatedString( Uri ); } }
		/// <summary>
		/// Slack carries no contents, and ValidateContents below always passes, so validation
		/// depends only on scheme, host and OAuth type.
		/// </summary>
		protected override string GetContents()
		{
			return string.Empty;
		}
		protected override bool ValidateContents()
		{
			return true;
		}
		public override DTOs.OAuthType OAuthType { get { return DTOs.OAuthType.Slack; } }

		public static new string GetObfuscatedString( Uri uri )
		{
			if( uri == null )
			{
				return string.Empty;
			}

			var builder = uri.GetLeftPart( UriPartial.Path );
			// The query is dropped from the logged string without any marker; the branch leaves
			// builder unchanged apart from turning a null into an empty string.
			if( !string.IsNullOrWhiteSpace( uri.Query ) )
			{
				// unlike other platforms, android has chosen to not block the permission requests w/ query strings
				// (after obfuscation); for now, just allow these, instead of rejecting all of oauth as a result of
				// this blacklisting (new oAuthTypes would be banned, as well)
				builder = builder ?? "";
			}

			var hasNonce = Common.App.Utilities.ProtocolNonceUtils.HasNonce( uri );
			if( hasNonce )
			{
				// With no query marker before it, the nonce marker starts its own query part here.
				builder += "?<securitycontext>";
			}

			return builder;
		}
	}

	public sealed class SsoOAuthProtocolRequest : OAuthProtocolRequest
	{
		#region Constructors
		public SsoOAuthProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public SsoOAuthProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		protected override string GetContents()
		{
			try
			{
				var queryString = Uri.Query;
				if( !string.IsNullOrWhiteSpace( queryString ) )
				{
					var parameters = HttpUtility.ParseQueryString( queryString );
					// The dx parameter is removed only when a nonce is present, so it is treated
					// as part of the security context and kept out of the contents.
					if( Common.App.Utilities.ProtocolNonceUtils.HasNonce( Uri ) )
					{
						// hide the dx parameter in the output, since we don't want sso to use that value
						parameters.Remove( "dx" );
					}

					// If dx was the only parameter, nothing remains and the contents are empty,
					// which the base validation reports as Malformed.
					if( parameters.Count > 0 )
					{
						// convert the name-value-pairs to a json object for output
						var jObject = new Newtonsoft.Json.Linq.JObject();
						foreach( var name in parameters.AllKeys )
						{
							// A key repeated in the query shows up as one comma-joined value.
							jObject[ name ] = parameters[ name ];
						}

						return Newtonsoft.Json.JsonConvert.SerializeObject( jObject );
					}
				}
			}
			catch
			{
			}

			return string.Empty;
		}
		public override DTOs.OAuthType OAuthType { get { return DTOs.OAuthType.Sso; } }
	}
}
