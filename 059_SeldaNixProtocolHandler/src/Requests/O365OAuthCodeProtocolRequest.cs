using System;
using SeldaNix.Common.App.Utilities;

namespace SeldaNix.ProtocolHandler.Requests
{
	/// <summary>
	/// with implicit auth (in comparison to authorization code grant), the o365 response includes part of the
	/// query component and unlike google, part of the fragment component
	/// contents for seldador://o365_oauthcode/
	/// </summary>
	public sealed class O365OAuthCodeProtocolRequest : OAuthCodeProtocolRequest
	{
		#region Constructors
		public O365OAuthCodeProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public O365OAuthCodeProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ProtocolName { get { return "o365_oauthcode"; } }
		protected override string GetContents()
		{
			try
			{
				// Note: Not including the fragment component here, because android doesn't appear to include it (processing it on its own maybe?)
				var contents = ProtocolNonceUtils.RemoveNonce( Uri ).PathAndQuery.TrimStart( '/' );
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
