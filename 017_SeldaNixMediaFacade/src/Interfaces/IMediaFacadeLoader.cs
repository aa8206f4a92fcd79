using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaFacade.Interfaces
{
    /// <summary>
    /// Interface to load MediaFacade implementation.
    /// </summary>
    public interface IMediaFacadeLoader
    {
        /// <summary>
        /// Loads MediaFacade implementation based on the provided settings.
        /// </summary>
        /// <param name="settings">Media facade settings.</param>
        /// <returns>A MediaFacade object.</returns>
        Task<IMediaFacade> LoadAsync(MediaClientSettings settings);
    }
}
