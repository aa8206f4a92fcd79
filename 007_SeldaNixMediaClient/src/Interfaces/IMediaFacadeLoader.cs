using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Creates the media facade from client settings.
    /// </summary>
    public interface IMediaFacadeLoader
    {
        /// <summary>
        /// Loads the Media Facade.
        /// </summary>
        /// <returns>An instance of the media facade</returns>
        IMediaFacade Load(MediaClientSettings settings);
    }
}
