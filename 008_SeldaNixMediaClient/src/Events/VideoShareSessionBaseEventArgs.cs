namespace SeldaNix.MediaClient.Events
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;

    /// <summary>
    /// Holds arguments of video share session event
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoShareSessionBaseEventArgs : EventArgs
    {
        /// <summary>
        /// Sharing call GUID.
        /// </summary>
        public string CallGuid { get; set; }

        /// <summary>
        /// Endpoint that connects to the sharing call.
        /// </summary>
        public string Caller { get; set; }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionBaseEventArgs class.
        /// </summary>
        public VideoShareSessionBaseEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionBaseEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoShareSessionBaseEventArgs(VideoShareSessionBaseEventArgs original)
        {
            // A null original leaves both strings null. A non-null original that holds nulls
            // yields empty strings instead, so null and empty both end up as empty in a copy.
            if (original == null)
            {
                return;
            }

            // Strings are immutable, so sharing the reference is enough for an independent copy.
            this.CallGuid = original.CallGuid ?? String.Empty;
            this.Caller = original.Caller ?? String.Empty;
        }
    }

    /// <summary>
    /// Holds arguments of video share session close event
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoShareSessionCloseEventArgs : VideoShareSessionBaseEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the VideoShareSessionCloseEventArgs class.
        /// </summary>
        public VideoShareSessionCloseEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionCloseEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoShareSessionCloseEventArgs(VideoShareSessionCloseEventArgs original) : base(original)
        {
        }
    }
}
