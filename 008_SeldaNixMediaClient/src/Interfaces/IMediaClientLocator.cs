using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Common interface for reference to one (in process) MediaClient. This is the locator since we support
    /// out of process MC Service Implementations
    /// </summary>
    public interface IMediaClientLocator
    {
        /// <summary>
        /// Get a valid IMediaClient reference or throw
        /// </summary>
        /// <returns></returns>
        IMediaClientProxy GetMediaClient();
    }
}
