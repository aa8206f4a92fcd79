using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Provides a way to manage video effects.
    /// </summary>
    public interface IVideoEffectsManager
    {
        /// <summary>
        /// Occurs when the video effects server has reported a change.
        /// </summary>
        event EventHandler<VideoEffectsEventArgs> VideoEffectsEvent;

        /// <summary>
        /// Gets whether the video effects manager has been initialized.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Initializes the video effects manager asynchronously.
        /// </summary>
        /// <param name="settings">The video effects settings object.</param>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> InitializeAsync(VideoEffectsSettings settings);

        /// <summary>
        /// Deinitializes the video effects manager asynchronously.
        /// </summary>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> DeinitializeAsync();

        /// <summary>
        /// Enables video effects asynchrnously.
        /// </summary>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> EnableAsync();

        /// <summary>
        /// Disables the video effects asynchronously.
        /// </summary>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> DisableAsync();

        /// <summary>
        /// Gets the video effect type asynchronously.
        /// </summary>
        /// <returns>A Task (effect type).</returns>
        Task<VideoEffectType> GetEffectTypeAsync();

        /// <summary>
        /// Sets the video blur effect asynchronously.
        /// </summary>
        /// <param name="settings">The video blur effect settings.</param>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> SetBlurEffectAsync(VideoBlurEffectSettings settings);

        /// <summary>
        /// Sets the background effect asynchronously.
        /// </summary>
        /// <param name="settings">The video background effect settings.</param>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> SetBackgroundEffectAsync(VideoBackgroundEffectSettings settings);

        /// <summary>
        /// Enables or disables the person framing feature asynchronously.
        /// </summary>
        /// <param name="enable">Enable or disable the person framing.</param>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> EnablePersonFramingAsync(bool enable);

        /// <summary>
        /// Sets the light effect asynchronously.
        /// </summary>
        /// <param name="settings">The video light effect settings.</param>
        /// <returns>A Task (true: successful, false: otherwise).</returns>
        Task<bool> SetLightingEffectAsync(VideoLightingEffectSettings settings);
    }
}
