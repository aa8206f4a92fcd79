using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.Managers.WeatherPersonMode;
using SeldaNix.MediaClient.DTOs;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace SeldaNix.AppUI.Interfaces.WeatherPersonMode
{
    /// <summary>
    /// A manager that handles managing the weather person mode, changes to Dalradex video effects and broadcasting those changes.
    /// </summary>
    public interface IWeatherPersonModeManager
    {
        /// <summary>
        /// Indicates whether the WeatherPersonMode is enabled or not.
        /// </summary>
        bool IsWeatherPersonModeEnabled { get; set; }

        /// <summary>
        /// Indicates whether the WeatherPersonModePopUp is enabled or not. This pop is the one that is triggered when a user clicks "Get Started" button
        /// </summary>
        bool IsWarningPopUpVisible { get; set; }

        /// <summary>
        /// Indicates whether the WeatherPersonMode Setting pop up is Visible or not.
        /// </summary>
        bool IsWeatherPersonModeVisible { get; set; }

        /// <summary>
        /// Indicates whether the weatherperson view content share has started or not
        /// </summary>
        bool IsContentSharingStarted{ get; set; }

        /// <summary>
        /// Indicates whether the weatherperson view content share reflection has started or not
        /// </summary>
        bool IsContentShareReflectionStarted { get; set; }

        /// <summary>
        /// Indicates the size of the receiving video content size
        /// </summary>
        Size ContentSize { get; set; }

        /// <summary>
        /// Gets the DalradexVideoEffectsInstallationSettings instance associated with this instance.
        /// </summary>
        DalradexVideoEffectsInstallationSettings DalradexVideoEffectsInstallationSettings { get; set; }

        /// <summary>
        /// Indicates whether the Dalradex Video Effects Are installed or not
        /// </summary>
        bool IsDalradexVideoEffectsInstalled { get; set; }

        /// <summary>
        /// Indicates whether the participant is remotely muted or not
        /// </summary>
        bool IsVideoRemotelyMuted { get; set; }

        /// <summary>
        /// Indicates whether the weatherperson view content share is enabled or not
        /// </summary>
        bool IsWeatherPersonModeReceivingEnabled { get; set; }

        /// <summary>
        /// Event raised when the weather person mode is enabled.
        /// </summary>
        event EventHandler WeatherPersonModeEnableEvent;

        /// <summary>
        /// Event raised when the weather person mode settings pop up is visible or not.
        /// </summary>
        event EventHandler WeatherPersonModeVisibleEvent;

        /// <summary>
        /// Event raised when the weather person mode pop up is visible or not.
        /// </summary>
        event EventHandler WeatherPersonModePopUpEvent;

        /// <summary>
        /// Event raised when the weather person mode's content share reflection has started or not
        /// </summary>
        event EventHandler ContentShareReflectionStartedEvent;

        /// <summary>
        ///  Event raised when the weather person mode's content size of the receiving video has changed
        /// </summary>
        event EventHandler ContentShareSizeChangedEvent;

        /// <summary>
        ///  Event raised when the dalradex video effects has been successfully installed
        /// </summary>
        event EventHandler DalradexVideoEffectsInstalledEvent;

        /// <summary>
        ///  Event raised when the WeatherPerson Mode Sharing is Started 
        /// </summary>
        event EventHandler WeatherpersonShareStartedEvent;

        /// <summary>
        ///  Event raised when the WeatherPerson Mode Sharing is Stopped 
        /// </summary>
        event EventHandler WeatherpersonShareStoppedEvent;

        /// <summary>
        ///  Event raised when the WeatherPerson Mode SelfView is resized
        /// </summary>
        event EventHandler WeatherpersonSelfViewResizeEvent;

        /// <summary>
        ///  Event raised when the WeatherPerson Mode SelfView is moved
        /// </summary>
        event EventHandler WeatherpersonSelfViewMoveEvent;

        /// <summary>
        ///  Event raised when the WeatherPerson Mode is Remotely MUTED
        /// </summary>
        event EventHandler VideoRemoteMuteEvent;

        /// <summary>
        ///  Event raised when the WeatherPerson Mode is enabled for receiving and not for the sharing
        /// </summary>
        event EventHandler WeatherPersonModeReceivingEnableEvent;

        /// <summary>
        /// Starts the content share reflection.
        /// </summary>
        /// <returns> A task started by starting the content share reflection</returns>
        Task StartContentShareReflectionAsync();

        /// <summary>
        /// Stops the content share reflection.
        /// </summary>
        /// <returns>A task started by stopping the content share reflection</returns>
        Task StopContentShareReflectionAsync();

        /// <summary>
        /// Starts the foreground compositor
        /// </summary>
        /// <param name="videoCompositionMode">Configures the mode of video composition, Background subtraction or off.</param>
        /// <param name="videoCompositionSettings">Video Composition settings for local user's webcam.</param>
        /// <returns>A task started by starting the composition</returns>
        Task StartVideoCompositionAsync(VideoCompositionMode videoCompositionMode,  VideoCompositionSettings videoCompositionSettings);

        /// <summary>
        /// Stops the foreground compositor
        /// </summary>
        /// <returns>A Task started by stopping the composition</returns>
        Task StopVideoCompositionAsync();

        /// <summary>
        /// Update the foreground compositor settings
        /// </summary>
        /// <param name="videoCompositionSettings">Video Composition settings for local user's webcam.</param>
        /// <returns>A Task started by updating the WP settings</returns>
        Task UpdateVideoCompositionSettingsAsync(VideoCompositionSettings videoCompositionSettings);

        /// <summary>
        /// Verifies if virtual background installation is required and opens the prompt to initiate installation.
        /// </summary>
        /// <param name="getOwner">Get the owning window.</param>
        /// <param name="isPerUserInstallation">True if per user installation.</param>
        /// <returns>Task.</returns>
        Task InstallVirtualBackgroundIfRequired(Func<Window> getOwner, bool isPerUserInstallation);

        /// <summary>
        /// Update the weatherperson composition data based on user action in changing the layout modes
        /// </summary>
        /// <param name="type">Type of data change</param>
        void FinishCompositionDataUpdate(CompositionDataUpdateType type);
    }
}
