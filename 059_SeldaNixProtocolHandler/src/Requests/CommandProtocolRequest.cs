using System;

namespace SeldaNix.ProtocolHandler.Requests
{
	/// <summary>
	/// normal protocol request as defined in the interface doc, anything not specified is common100 behavior
	/// </summary>
	public class CommandProtocolRequest : SimpleProtocolRequest
	{
		#region Constructors
		public CommandProtocolRequest( string uriString ) : this( new Uri( uriString ) )
		{
		}
		public CommandProtocolRequest( Uri uri ) : base( uri )
		{
		}
		#endregion Constructors

		public override string ProtocolName { get { return "command"; } }
		public override string[] WhiteList { get { return ContentsWhiteList; } }
		/// <summary>
		/// Command contents must be one of these values; SimpleProtocolRequest checks against this
		/// list.
		/// </summary>
		static readonly string[] ContentsWhiteList = new[]
		{
			"showpreferences",
			"closeapp",
			"launchonly",
			"get_user_details",
			"gotoguestjoinpage"
		};
	}
}
