/*
 * Keeps the UI's user-scoped settings in the standard .NET application settings store. Each
 * property reads and writes the base indexer under its own name, and its DefaultSettingValue gives
 * the value used when nothing is saved yet. Values set here persist only once Save is called on
 * the instance.
 */
using System.Configuration;

namespace SeldaNix.AppUI.Properties
{
    /// <summary>
    /// The UI's user settings: which first-use hints still pulse.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks the one shared instance for synchronized access and returns that same
        /// object, so the cast back to Settings holds.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShareAudioPulseAnimationEnabled
        {
            // The indexer returns object; the settings store converts the default string "True" to
            // a bool, so the cast is valid.
            get => (bool)this[nameof(ShareAudioPulseAnimationEnabled)];
            set => this[nameof(ShareAudioPulseAnimationEnabled)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShareVideoPulseAnimationEnabled
        {
            get => (bool)this[nameof(ShareVideoPulseAnimationEnabled)];
            set => this[nameof(ShareVideoPulseAnimationEnabled)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SelectWeatherPersonModeAnimationEnabled
        {
            get => (bool)this[nameof(SelectWeatherPersonModeAnimationEnabled)];
            set => this[nameof(SelectWeatherPersonModeAnimationEnabled)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool FirstTimeUserToolTipAnimationEnabled
        {
            get => (bool)this[nameof(FirstTimeUserToolTipAnimationEnabled)];
            set => this[nameof(FirstTimeUserToolTipAnimationEnabled)] = value;
        }

        /// <summary>
        /// Whether the computer's sound is shared with the content (the selector's last choice).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ShareComputerSound
        {
            // Unlike the animation flags, this one starts as false until a choice is stored.
            get => (bool)this[nameof(ShareComputerSound)];
            set => this[nameof(ShareComputerSound)] = value;
        }
    }
}
