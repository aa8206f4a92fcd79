/*
 * Extracts the access_token payload. The URI's single path segment is lowercased and Crockford
 * Base32-decoded, and it must yield UTF-8 text that parses as a JSON object; that text becomes the
 * contents. A missing or extra segment, failed decoding or non-object JSON produces an empty
 * string.
 */
using SeldaNix.Windows.Common.Base32;
using System;
using System.Text;

namespace SeldaNix.ProtocolHandler.Requests
{
	public sealed class SsoOAuthCodeProtocolRequest : OAuthCodeProtocolRequest
	{
		#region Constructors
		public SsoOAuthCodeProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public SsoOAuthCodeProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ProtocolName { get { return "access_token"; } }
		protected override string GetContents()
		{
			try
			{
				var uri = Uri;
				var encodedContents = ( uri.Segments.Length == 2 ) ? uri.Segments[ 1 ].TrimEnd( '/' ).ToLowerInvariant() : string.Empty;
				if( !string.IsNullOrWhiteSpace( encodedContents ) )
				{
					var contentBytes = Crockford.Decode( encodedContents );
					if( contentBytes != null && contentBytes.Length > 0 )
					{
						var contentString = Encoding.UTF8.GetString( contentBytes );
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
			// Exceptions from decoding or JSON parsing also end here.
			return string.Empty;
		}
	}
}
