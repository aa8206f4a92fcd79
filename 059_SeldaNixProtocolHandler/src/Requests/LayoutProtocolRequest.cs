using System;

namespace SeldaNix.ProtocolHandler.Requests
{
	/// <summary>
	/// Normal protocol request as defined in the interface doc, anything not specified is common100 behavior
	/// </summary>
	public class LayoutProtocolRequest : SimpleProtocolRequest
	{
		#region Constructors
		public LayoutProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public LayoutProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ProtocolName { get { return "layout"; } }
		public override string[] WhiteList { get { return ContentsWhiteList; } }
		/// <summary>
		/// Layout contents must match one of these screen names; SimpleProtocolRequest checks
		/// against this list.
		/// </summary>
		static readonly string[] ContentsWhiteList = new[]
		{
			"signin",
			"guest",
			"dashboard",
			"guest_share_screen",
			"dashboard_share_screen"
		};
	}
}
