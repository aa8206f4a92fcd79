using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// States associated with a VideoCapture object.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum VideoCaptureState
    {
        /// <summary>
        /// Default eunimeration to indicate unknown state
        /// </summary>
        Unknown,

        /// <summary>
        /// Specifies that the device has started capturing. If StartAyncCalled was called,
        /// indicates that StartAsync succeeded
        /// </summary>
        Started,

        /// <summary>
        /// Specifies that the device has stopped capturing. If StopAsync was called, indicates
        /// that StopAsync succeeded
        /// </summary>
        Stopped,

        /// <summary>
        /// Indicates that the device has filed to do an operation. The subscriber to the state
        /// change event can see the last reported error by inspecting the Error property of 
        /// the result
        /// </summary>
        Failed
    }
}
