/*
 * Forwards audio debugging, state dumping, capture mode and file playback requests to the media
 * facade held by the MediaFacadeHost base. Each method first runs AssertMediaFacade. A call after
 * this manager is disposed (which clears the facade reference) or after the facade is closed
 * therefore throws ComponentDependencyException before anything reaches the facade.
 */
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client's audio system manager: audio debugging, capture mode and file playback,
    /// through the media facade.
    /// </summary>
    internal sealed class AudioSystemManager : MediaFacadeHost, IAudioSystemManager
    {
        public AudioSystemManager(IMediaFacade mediaFacade) : base(mediaFacade)
        {
        }

        public Task SetAudioDebuggingModeAsync(bool enable)
        {
            AssertMediaFacade();
            return MediaFacade.SetAudioDebuggingModeAsync(enable);
        }

        public Task SetAudioStateDumpingModeAsync(bool enable)
        {
            AssertMediaFacade();
            return MediaFacade.SetAudioStateDumpingModeAsync(enable);
        }

        public Task SetAudioCaptureModeAsync(AudioCaptureMode audioCaptureMode)
        {
            AssertMediaFacade();
            return MediaFacade.SetAudioCaptureModeAsync(audioCaptureMode);
        }

        public async Task<bool> StartAudioFilePlaybackAsync(AudioFilePlaybackSettings settings)
        {
            AssertMediaFacade();
            // Any failure from the facade propagates as an exception. The method returns true only
            // after the facade call has completed, so it never yields false.
            await MediaFacade.StartAudioFilePlaybackAsync(settings).ConfigureAwait(false);
            return true;
        }

        public Task StopAudioFilePlaybackAsync()
        {
            AssertMediaFacade();
            return MediaFacade.StopAudioFilePlaybackAsync();
        }
    }
}
