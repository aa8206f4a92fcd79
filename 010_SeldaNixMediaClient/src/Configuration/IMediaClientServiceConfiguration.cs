using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Configuration
{
    /// <summary>
    /// Provides the configuration of a <see cref="Interfaces.IMediaClientService"/>.
    /// </summary>
    public interface IMediaClientServiceConfiguration
    {
		/// <summary>
		/// Settings used when the service creates its media client.
		/// </summary>
		MediaClientSettings MediaClientSettings { get; }
	}
}
