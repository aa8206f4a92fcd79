using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Interfaces
{
	/// <summary>
	/// Encapsulates basic information about a Window object with an embedded media stream view object.
	/// </summary>
	public interface IVideoWindowInfo
	{
		/// <summary>
		/// Unique window id.
		/// </summary>
		string ViewID { get; }

		/// <summary>
		/// Unique key related to the instance of <see cref="IMediaClient"/> owning
		/// the IMediaStream object in MediaClient.Module.
		/// </summary>
		StreamKey StreamKey { get; }

		/// <summary>
		/// Original native geometry information about the owned native media stream view object.
		/// </summary>
		VideoViewGeometry VideoViewGeometry { get; }
	}
}
