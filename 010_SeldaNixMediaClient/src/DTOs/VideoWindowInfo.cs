namespace SeldaNix.MediaClient.DTOs
{
    using Interfaces;

    /// <summary>
    /// Video window container implementation.
    /// </summary>
    public class VideoWindowInfo : IVideoWindowInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VideoWindowInfo" /> class.
        /// </summary>
        /// <param name="viewID"> The view ID. </param>
        public VideoWindowInfo(string viewID)
            : this(viewID, StreamKey.Invalid)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoWindowInfo" /> class.
        /// </summary>
        /// <param name="viewID"> The view ID. </param>
        /// <param name="streamKey"> The stream key. </param>
        public VideoWindowInfo(string viewID, StreamKey streamKey)
            : this(viewID, streamKey, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoWindowInfo" /> class.
        /// </summary>
        /// <param name="viewID"> The view ID. </param>
        /// <param name="streamKey"> The stream key. </param>
        /// <param name="videoViewGeometry"> The video view geometry. </param>
        public VideoWindowInfo(string viewID, StreamKey streamKey, VideoViewGeometry videoViewGeometry)
        {
            // No argument is validated, but GetHashCode dereferences ViewID, so a null view ID
            // fails when the instance is hashed.
            this.ViewID = viewID;
            this.StreamKey = streamKey;
            this.VideoViewGeometry = videoViewGeometry;
        }

        /// <summary>
        /// This property implementation is required for IVideoWindowInfo.
        /// </summary>
        public string ViewID { get; }

        /// <summary>
        /// This property implementation is required for IVideoWindowInfo.
        /// </summary>
        public StreamKey StreamKey { get; }

        /// <summary>
        /// This property implementation is required for IVideoWindowInfo.
        /// </summary>
        public VideoViewGeometry VideoViewGeometry { get; }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashing uses only ViewID, to match Equals. Two windows with the same view but
            // different stream keys or geometry collide and compare equal.
            return this.ViewID.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Any IVideoWindowInfo implementation with the same ViewID compares equal, not only
            // VideoWindowInfo, so equality is not limited to this type.
            var other = obj as IVideoWindowInfo;

            if (other == null)
            {
                return false;
            }

            return this.ViewID == other.ViewID;
        }

        /// <summary>
        /// A null ViewID gives an empty string here instead of null.
        /// </summary>
        public override string ToString()
        {
            return this.ViewID ?? "";
        }
    }
}
