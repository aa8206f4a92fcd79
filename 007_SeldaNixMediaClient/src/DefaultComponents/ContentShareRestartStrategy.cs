using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Strategy.Interfaces;

namespace SeldaNix.MediaClient.DefaultComponents
{
    /// <summary>
    /// The content share manager's default restart strategy after a display change: a window share
    /// goes on with the same window; any other share gets no restart settings.
    /// </summary>
    public sealed class ContentShareRestartStrategy : IContentShareRestartStrategy
    {
        /// <summary>
        /// Returns the settings to use after the check, given the current ones.
        /// </summary>
        public Task<ContentShareSettings> RunRestartCheckAsync(ContentShareSettings contentShareSettings)
        {
            return Task.FromResult(contentShareSettings?.WinSharing != null ? contentShareSettings : null);
        }
    }
}
