using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs.Rdc
{
    /// <summary>
    /// Control grant statuses associated with each participant. When a participant requests to
    /// control a shared device, host can grant or deny the control.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum ControlGrantStatusType
    {
        /// <summary>
        /// Participant granted control of the shared device
        /// </summary>
        Granted,

        /// <summary>
        /// Participant denied control of the shared device
        /// </summary>
        Denied
    }
}
