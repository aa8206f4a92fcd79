using System;
using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;

namespace SeldaNix.MediaFacade.Events {
    [Serializable]
    [JsonObject(NamingStrategyType = typeof (Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class MediaStreamDetachEventArgs : EventArgs {

        /// <summary>
        /// Gets the <see cref="MediaStreamKey" /> of the stream to detach.
        /// </summary>
        /// <value>
        /// A <see cref="MediaStreamKey" /> of the target media stream.
        /// </value>
        public MediaStreamKey MediaStreamKey { get; }

        /// <summary>
        /// Gets or sets the last video frame of this stream.
        /// </summary>
        /// <value>
        /// The last <see cref="VideoFrameData" /> of the stream, or <c>null</c>.
        /// </value>
        public VideoFrameData LastFrame { get; set; }

        /// <summary>
        /// Used when there is no last frame; LastFrame stays null.
        /// </summary>
        public MediaStreamDetachEventArgs(MediaStreamKey mediaStreamKey) :
            this(mediaStreamKey, null) {
        }

        /// <summary>
        /// Newtonsoft uses this constructor for deserialization, matching the parameters to the
        /// camelCase JSON names.
        /// </summary>
        [JsonConstructor]
        public MediaStreamDetachEventArgs(MediaStreamKey mediaStreamKey, VideoFrameData lastFrame) {
            // The key is not validated here, unlike in MediaStreamEventSourceBase.
            MediaStreamKey = mediaStreamKey;
            // The frame is copied so that the event does not share frame data with the caller;
            // null stays null.
            LastFrame = lastFrame != null ? new VideoFrameData(lastFrame) : null;
        }

        public MediaStreamDetachEventArgs(MediaStreamDetachEventArgs original)
        {
            // A null original leaves a default key and a null LastFrame instead of throwing.
            if (original == null)
            {
                return;
            }

            MediaStreamKey = original.MediaStreamKey;
            LastFrame = original.LastFrame != null ? new VideoFrameData(original.LastFrame) : null;
        }
    }
}
