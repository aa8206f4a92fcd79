using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client's audio conference manager, through the media facade.
    /// </summary>
    internal sealed class AudioConferenceManager : MediaFacadeHost, IAudioConferenceManager
    {
        public event EventHandler<AudioConferenceEventArgs> AudioConferenceEvent;

        public AudioConferenceManager(IMediaFacade mediaFacade) : base(mediaFacade)
        {
            // Re-raised with this manager as sender rather than the facade's event source.
            mediaFacade.MediaEventSource.AudioConferenceEvent += (s, e) => AudioConferenceEvent?.Invoke(this, e);
        }

        public Task<bool> SelectAudioConferenceAsync(AudioConferenceRequest request)
        {
            // The facade's task is returned without being awaited.
            AssertMediaFacade();
            return MediaFacade.SelectAudioConferenceAsync(request);
        }
    }
}
