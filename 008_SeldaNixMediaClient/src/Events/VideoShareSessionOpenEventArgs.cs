namespace SeldaNix.MediaClient.Events
{
    using SeldaNix.MediaClient.DTOs;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds arguments of video share session open event
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class VideoShareSessionOpenEventArgs : VideoShareSessionBaseEventArgs
    {
        /// <summary>
        /// Uri of the HDS stream.
        /// </summary>
        public Uri HdsUrl { get; set; }

        /// <summary>
        /// Uri of the HLS stream.
        /// </summary>
        public Uri HlsUrl { get; set; }

        /// <summary>
        /// Id of the content being shared.
        /// </summary>
        public Int32 ContentId { get; set; }

        /// <summary>
        /// Information of the video files being shared.
        /// </summary>
        public List<VideoFileInfo> VideoFiles { get; set; }
        
        /// <summary>
        /// Sharing call GUID as serialized under the "callGuid" property.
        /// </summary>
        [JsonProperty(PropertyName = "callGuid")]
        public string CallGuidInternal { get; set; }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionOpenEventArgs class.
        /// </summary>
        public VideoShareSessionOpenEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VideoShareSessionOpenEventArgs class.
        /// </summary>
        /// <param name="original">Copy constructor argument</param>
        public VideoShareSessionOpenEventArgs(VideoShareSessionOpenEventArgs original) : base(original)
        {
            // The base constructor has already copied CallGuid and Caller, or returned early on
            // null, and this repeats that null guard for the fields added here.
            if (original == null)
            {
                return;
            }

            this.HdsUrl = original.HdsUrl;
            this.HlsUrl = original.HlsUrl;
            this.ContentId = original.ContentId;
            
            // A null VideoFiles stays null rather than becoming an empty list.
            if (original.VideoFiles != null)
            {
                // The copy gets a new list, so adding to or removing from it leaves the original's
                // list unchanged. The VideoFileInfo items themselves are shared.
                this.VideoFiles = new List<VideoFileInfo>();
                foreach (VideoFileInfo videoFileInfo in original.VideoFiles)
                {
                    this.VideoFiles.Add(videoFileInfo);
                }
            }

            // This is serialized as "callGuid", the same camel-case name the inherited CallGuid
            // gets, so the two properties collide in JSON. Null becomes empty, as in the base
            // class.
            this.CallGuidInternal = original.CallGuidInternal ?? String.Empty;
        }
    }
}
