using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Token/token holder status.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter), true)]
    public enum CollaborationTokenStatus
    {
        /// <summary>
        /// Exactly what it says on the tin
        /// </summary>
        None,

        /// <summary>
        /// This token has been granted
        /// </summary>
        Granted,

        /// <summary>
        /// This token has been prevented from being granted
        /// </summary>
        Denied,

        /// <summary>
        /// Previously granted token has been released because application requested to
        /// </summary>
        Released,

        /// <summary>
        /// Previously granted token has been forcibly taken back. It could be because another client request to acquire the token
        /// </summary>
        Revoked,

        /// <summary>
        /// Outstanding request has been cancelled
        /// </summary>
        Cancelled,

        /// <summary>
        /// Something went wrong.  Please check the Message field in InvokeDTO
        /// </summary>
        Failure = 99,
        /// <summary>
        /// The request got no answer in time or was cancelled
        /// </summary>
        EmptyResult = 100,
        /// <summary>
        /// The native side refused the request parameters
        /// </summary>
        NullParameter = 101
    }
}
