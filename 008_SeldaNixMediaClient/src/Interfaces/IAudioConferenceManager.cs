using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Public interface for the audio conference manager.
    /// </summary>
    public interface IAudioConferenceManager
    {
        /// <summary>
        /// Events associated with the audio conference manager will be routed through this.
        /// </summary>
        event EventHandler<AudioConferenceEventArgs> AudioConferenceEvent;

        /// <summary>
        /// Select which audio conference to use.
        /// </summary>
        /// <param name="request">The desired audio conference, including any configuration parameter required for the type specified.</param>
        /// <returns>The success or failure of selecting the audio conference</returns>
        Task<bool> SelectAudioConferenceAsync(AudioConferenceRequest request);
    }
}
