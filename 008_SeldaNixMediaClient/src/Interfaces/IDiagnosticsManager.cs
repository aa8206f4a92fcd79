using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Public interface for the diagnostics manager.
    /// </summary>
    public interface IDiagnosticsManager
    {
        /// <summary>
        /// Gets a value indicating whether the diagnostics manager has been initialized.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the diagnostics manager is initialized; otherwise, <c>false</c>.
        /// </value>
        bool IsInitialized { get; }

        /// <summary>
        /// Event raised when a meeting media event occurs.
        /// </summary>
        event EventHandler<MediaSessionStatisticsEventArgs> MediaSessionStatsReceived;

        /// <summary>
        /// Requests the media session statistics for the local and remote streams.
        /// </summary>
        /// <returns>The media session statistics task.</returns>
        Task RequestMediaSessionStatisticsAsync();

        /// <summary>
        /// Requests the media session statistics for the local stream.
        /// </summary>
        /// <returns>The media session statistics task.</returns>
        Task RequestLocalMediaSessionStatisticsAsync();

        /// <summary>
        /// Requests the media session statistics for the remote streams.
        /// </summary>
        /// <returns>The media session statistics task.</returns>
        Task RequestRemoteMediaSessionStatisticsAsync();

        /// <summary>
        /// Requests the media session statistics for the specified streams.
        /// </summary>
        /// <param name="filter">The media session statistics filter.</param>
        /// <returns>The media session statistics task.</returns>
        Task RequestMediaSessionStatisticsAsync(MediaSessionStatsFilter filter);

        /// <summary>
        /// Requests the media session statistics for the specified streams.
        /// </summary>
        /// <param name="request">The media session statistics request.</param>
        /// <returns>The media session statistics task.</returns>
        Task RequestMediaSessionStatisticsAsync(MediaSessionStatsRequest request);
    }

}
