using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Configuration
{
	/// <summary>
	/// Provides the configuration of a <see cref="Interfaces.IVideoWindowService"/>.
	/// </summary>
	public interface IVideoWindowServiceConfiguration
	{
		/// <summary>
		/// Native window used as parent for the video windows.
		/// </summary>
		HWNDWrapper ParentWindow { get; }
	}
}
