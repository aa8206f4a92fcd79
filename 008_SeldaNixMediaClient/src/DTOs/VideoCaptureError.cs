using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Describes different errors that can occur during video capture.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoCaptureError
    {
        /// <summary>
        /// Nothing wrong has happend
        /// </summary>
        None,

        /// <summary>
        /// An unknown error has occurred
        /// </summary>
        Unknown,

        /// <summary>
        ///The device is unavailable for video capture. As an example, camera may be in use by a different process or system is busy.
        /// Use GetVideoCaptureDevicesAsync to get list of available devices.
        /// </summary>
        NotAvailable,

        /// <summary>
        /// An internal error has occured in the framework that prevents from starting
        /// </summary>
        StartError,

        /// <summary>
        /// An internal error has occured in the framework that prevents the device from operating
        /// </summary>
        InternalError
    }
}
