namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    ///  Holds arguments of media device error event.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDeviceErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Unique identifier of the device for which error has occurred.
        /// </summary>
        public string DeviceId { get; set; } = String.Empty;

        /// <summary>
        /// Human-readable name of the device for which error has occurred.
        /// </summary>
        public string DeviceName { get; set; } = string.Empty;

        /// <summary>
        /// Type of the device for which error has occurred.
        /// </summary>
        public MediaDeviceType DeviceType { get; set; }

        /// <summary>
        /// Type of the error
        /// </summary>
        public MediaDeviceErrorType DeviceError { get; set; }

        /// <summary>
        /// Initializes a new instance of the MediaDeviceErrorEventArgs class.
        /// </summary>
        public MediaDeviceErrorEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the MediaDeviceErrorEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public MediaDeviceErrorEventArgs(MediaDeviceErrorEventArgs original)
        {
            // A null original keeps the initializers' empty strings for DeviceId and DeviceName,
            // so the strings are never null after this constructor runs.
            if (original == null)
            {
                return;
            }

            this.DeviceType = original.DeviceType;
            // Null becomes empty here as well. That keeps DeviceId and DeviceName non-null in
            // copies, even if a setter assigned null to the original.
            this.DeviceId = original.DeviceId ?? String.Empty;
            this.DeviceName = original.DeviceName ?? String.Empty;
            this.DeviceError = original.DeviceError;
        }
    }
}
