#region Using Directives

using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{
    /// <summary>
    /// Media device attach result arguments.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDeviceAttachedEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets/sets the media device type.
        /// </summary>
        public MediaDeviceType DeviceType { get; set; }

        /// <summary>
        /// Gets/sets the device identifier.
        /// </summary>
        public string DeviceId { get; set; } = string.Empty;

        /// <summary>
        /// Gets/sets the device name.
        /// </summary>
        public string DeviceName { get; set; } = string.Empty;

        /// <summary>
        /// Gets/sets the device attach result.
        /// </summary>
        public MediaDeviceAttachResultType DeviceAttachResult { get; set; }

        /// <summary>
        /// Gets/sets the device attach error.
        /// </summary>
        public MediaDeviceErrorType DeviceAttachError { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MediaDeviceAttachedEventArgs()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <remarks>
        /// Note that null arguments result in default values.
        /// </remarks>
        /// <param name="original">original data</param>
        public MediaDeviceAttachedEventArgs(MediaDeviceAttachedEventArgs original)
        {
            // A null original leaves DeviceType, DeviceAttachResult and DeviceAttachError at their
            // enum defaults and both strings at string.Empty, the same state the default
            // constructor gives.
            if (original == null)
            {
                return;
            }

            DeviceType = original.DeviceType;
            // The null fallback keeps the rule that DeviceId and DeviceName are never null after
            // copying, even when the original's setters were handed null.
            DeviceId = original.DeviceId ?? string.Empty;
            DeviceName = original.DeviceName ?? string.Empty;
            // Enum values copy by value, so the copy shares no state with the original.
            DeviceAttachResult = original.DeviceAttachResult;
            DeviceAttachError = original.DeviceAttachError;
        }
        #endregion
    }
}
