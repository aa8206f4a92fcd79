using System;
using SeldaNix.Common.App.Utilities;

namespace SeldaNix.ProtocolHandler.Requests
{
	/// <summary>
	/// contents for seldador://google_oauthcode/
	/// </summary>
	public sealed class GoogleOAuthCodeProtocolRequest : OAuthCodeProtocolRequest
	{
		#region Constructors
		public GoogleOAuthCodeProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public GoogleOAuthCodeProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ProtocolName { get { return "google_oauthcode"; } }
		protected override string GetContents()
		{
			try
			{
				// Note: not including the concept of a fragment component because google doesn't use it for the implicit -or- the authorization code grant
				var contents = ProtocolNonceUtils.RemoveNonce( Uri ).PathAndQuery.TrimStart( '/' );
				// Empty contents after removing the nonce fall through to the empty string return
				// below.
				if( !string.IsNullOrWhiteSpace( contents ) )
				{
					return contents;
				}
			}
			catch
			{
			}

			return string.Empty;
		}
	}
}
