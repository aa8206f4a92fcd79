using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Server.Interfaces
{
    /// <summary>
    /// Media Client Server Plugin.
    /// </summary>
    public interface IMediaClientServerPlugin
    {
        /// <summary>
        /// Gets the parent window.
        /// </summary>
        /// <value>The parent window.</value>
        HWNDWrapper ParentWindow { get; }

        /// <summary>
        /// Adorns the content share settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>ContentShareSettings.</returns>
        ContentShareSettings AdornContentShareSettings(ContentShareSettings settings);
    }
}
