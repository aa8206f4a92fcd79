using System.Threading.Tasks;
using SeldaNix.MediaClient;
using SeldaNix.MediaClient.DTOs;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Definition of functions that are available from the audio service in MCService
    /// </summary>
    public interface IAudioSystemManager
    {
        /// <summary>
        /// Enables or disables debugging mode for the Audio System Interface for engineering purposes
        /// </summary>
        /// <param name="enable">True to enable debugging mode. False to turn it off</param>
        /// <returns></returns>
        Task SetAudioDebuggingModeAsync(bool enable);

        /// <summary>
        /// Enables audio data dump to disk.
        /// audio_data dump folder: Logs/audio_capture
        /// 
        /// NOTE: this method just enables audio system to know the dump flag. The audio data transfer and dump will only be enabled
        /// when audio capture mode is selected ProcessedMicrophone or VideoStream
        /// </summary>
        /// <param name="enable">True to enable audio data dump to disk. False to disable.</param>
        /// <returns></returns>
        Task SetAudioStateDumpingModeAsync(bool enable);

        /// <summary>
        /// Sets the audio capture mode for when Video Client needs the Hardware or MC to send audio samples. 
        /// 
        /// Values must be VideoStream or DucatoStream
        /// </summary>
        /// <param name="audioCaptureMode">Determines the soure and format of the audio intended for sharing to remote clients</param>
        /// <returns></returns>
        Task SetAudioCaptureModeAsync(AudioCaptureMode audioCaptureMode);

        /// <summary>
        /// Start the audio playback from settings.
        /// </summary>
        /// <param name="settings">Audio file playback settings.</param>
        /// <returns>True or false indicating whether audio file playback started successfully.</returns>
        Task<bool> StartAudioFilePlaybackAsync(AudioFilePlaybackSettings settings);

        /// <summary>
        /// Stop audio file playback.
        /// </summary>
        /// <returns></returns>
        Task StopAudioFilePlaybackAsync();
    }
}
