namespace SeldaNix.MediaClient.DTOs
{
    using System;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Defines the <see cref="MediaFrameSourceInfo"/>
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaFrameSourceInfo: ICopyable<MediaFrameSourceInfo>, IEquatable<MediaFrameSourceInfo>, IMediaFrameSourceInfo
    {
        /// <summary>
        /// Gets the StreamKey
        /// </summary>
        public StreamKey StreamKey
        {
            get;
            // The setters are private so that, after construction, values change only through the
            // internal Update methods, which report whether anything changed.
            private set;
        }

        /// <summary>
        /// Gets the ContributingSource
        /// </summary>
        public CSRCKey ContributingSource
        {
            get;
            private set;
        } = CSRCKey.Invalid;

        /// <summary>
        /// Gets the StreamCategory
        /// </summary>
        public StreamCategory StreamCategory
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the MediaStreamKey
        /// </summary>
        public MediaStreamKey MediaStreamKey
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the MediaStreamType
        /// </summary>
        public MediaStreamType MediaStreamType
        {
            get
            {
                return this.MediaStreamKey.StreamType;
            }
        }

        /// <summary>
        /// Gets the MediaStreamIndex
        /// </summary>
        public int MediaStreamIndex
        {
            get
            {
                return this.MediaStreamKey.StreamIndex;
            }
        }

        /// <summary>
        /// Gets the SourceKind
        /// </summary>
        public string SourceKind
        {
            get;
        }

        /// <summary>
        /// Gets the StreamState
        /// </summary>
        public MediaStreamState StreamState
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the VideoFrameFormat
        /// </summary>
        public VideoFrameFormat VideoFrameFormat
        {
            get;
        } = VideoFrameFormat.MakeEmpty();

        /// <summary>
        /// Gets or sets the UserData
        /// </summary>
        public object UserData
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFrameSourceInfo"/> class.
        /// </summary>
        /// <param name="streamKey">The <see cref="StreamKey"/></param>
        /// <param name="streamInfo">The <see cref="IMediaStreamInfo"/></param>
        public MediaFrameSourceInfo(StreamKey streamKey, IMediaStreamInfo streamInfo)
        {
            if (streamInfo == null) { throw new ArgumentNullException(nameof(streamInfo), "StreamInfo argument is required!"); }

            this.StreamKey = streamKey;
            this.MediaStreamKey = streamInfo.MediaStreamKey;
            // ContributingSource starts as CSRCKey.Invalid but is always overwritten here from the
            // stream info.
            this.ContributingSource = streamInfo.ContributingSource;
            this.SourceKind = streamInfo.MediaStreamSourceKind ?? string.Empty;
            this.StreamState = streamInfo.StreamState;
            // The frame format is deep-copied so that the Update calls, which change it in place,
            // never touch the source object.
            this.VideoFrameFormat = streamInfo.VideoFrameFormat != null ? streamInfo.VideoFrameFormat.DeepCopy() : VideoFrameFormat.MakeEmpty();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaFrameSourceInfo"/> class.
        /// </summary>
        /// <param name="original">The <see cref="IMediaFrameSourceInfo"/></param>
        public MediaFrameSourceInfo(IMediaFrameSourceInfo original)
        {
            if (original == null) { return; }
            this.StreamKey = original.StreamKey;
            this.StreamCategory = original.StreamCategory;
            this.MediaStreamKey = original.MediaStreamKey;
            this.ContributingSource = original.ContributingSource;
            this.SourceKind = original.SourceKind ?? string.Empty;
            this.StreamState = original.StreamState;
            this.VideoFrameFormat = original.VideoFrameFormat != null ? original.VideoFrameFormat.DeepCopy() : VideoFrameFormat.MakeEmpty();
            this.UserData = original.UserData;
        }


        /// <summary>
        /// The DeepCopy
        /// </summary>
        /// <returns>The <see cref="MediaFrameSourceInfo"/></returns>
        public MediaFrameSourceInfo DeepCopy()
        {
            return new MediaFrameSourceInfo(this);
        }

        /// <summary>
        /// The Update
        /// </summary>
        /// <param name="value">The <see cref="MediaStreamKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        internal bool Update(MediaStreamKey value)
        {
            if (this.MediaStreamKey == value) { return false; }
            this.MediaStreamKey = value;
            return true;
        }

        /// <summary>
        /// The Update
        /// </summary>
        /// <param name="value">The <see cref="MediaStreamState"/></param>
        /// <returns>The <see cref="bool"/></returns>
        internal bool Update(MediaStreamState value)
        {
            if (this.StreamState == value) { return false; }
            this.StreamState = value;
            return true;
        }

        /// <summary>
        /// The Update
        /// </summary>
        /// <param name="value">The <see cref="VideoFrameFormat"/></param>
        /// <returns>The <see cref="bool"/></returns>
        internal bool Update(VideoFrameFormat value)
        {
            if(value == null)
            {
                // A null format is treated as 0x0; it reports a change only when the current size
                // is not already 0x0.
                if(this.VideoFrameFormat.Width == 0 && this.VideoFrameFormat.Height == 0)
                {
                    return false;
                }

                // The existing format object is changed in place instead of being replaced, so
                // anyone holding a reference to it sees the new size.
                this.VideoFrameFormat.Update( 0, 0 );
                return true;
            }
            else if(!value.IsValid())
            {
                if(this.VideoFrameFormat.Width == 0 && this.VideoFrameFormat.Height == 0)
                {
                    return false;
                }

                this.VideoFrameFormat.Update( 0, 0 );
                return true;
            }
            else if(this.VideoFrameFormat == value)
            {
                return false;
            }
            else
            {
                // The result comes from VideoFrameFormat.Update, so it is whatever that method
                // reports.
                return this.VideoFrameFormat.Update( value );
            }
        } // method

        /// <summary>
        /// The Update
        /// </summary>
        /// <param name="value">The <see cref="CSRCKey"/></param>
        /// <returns>The <see cref="bool"/></returns>
        internal bool Update(CSRCKey value)
        {
            if(this.ContributingSource == value) 
            { 
                return false; 
            }

            // A new key is stored rather than the argument itself; since CSRCKey is a struct, the
            // value is copied either way.
            this.ContributingSource = new CSRCKey( value );
            return true;
        }

        /// <summary>
        /// The Update
        /// </summary>
        /// <param name="streamInfo">The <see cref="IMediaStreamInfo"/></param>
        /// <returns>The <see cref="bool"/></returns>
        internal bool Update(IMediaStreamInfo streamInfo)
        {
            // Info for a different StreamKey is ignored and reports no change.
            if (streamInfo == null || this.StreamKey != streamInfo.StreamKey) { return false; }

            // Each part is updated into its own variable so that every Update runs; a chained ||
            // would stop at the first change and skip the rest.
            bool b1 = this.Update(streamInfo.MediaStreamKey);
            bool b2 = this.Update(streamInfo.StreamState);
            bool b3 = this.Update(streamInfo.VideoFrameFormat);
            bool b4 = this.Update(streamInfo.ContributingSource);
            return b1 || b2 || b3 || b4;
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) { return true; }
            var other = obj as MediaFrameSourceInfo;
            return !ReferenceEquals(other, null) && Equals(other);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="MediaFrameSourceInfo"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(MediaFrameSourceInfo other)
        {
            if (ReferenceEquals(other, null)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            if (!this.StreamKey.Equals(other.StreamKey)) { return false; }
            if (!this.MediaStreamKey.Equals(other.MediaStreamKey)) { return false; }
            if (!this.ContributingSource.Equals(other.ContributingSource)) { return false; }
            // SourceKind is compared ignoring case, unlike the other fields, which use their own
            // Equals.
            if(string.Compare(this.SourceKind, other.SourceKind, StringComparison.OrdinalIgnoreCase) != 0) { return false; }
            if (!this.StreamState.Equals(other.StreamState)) { return false; }
            if (!this.VideoFrameFormat.Equals(other.VideoFrameFormat)) { return false; }
            return true;
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="MediaFrameSourceInfo"/></param>
        /// <param name="right">The <see cref="MediaFrameSourceInfo"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(MediaFrameSourceInfo left, MediaFrameSourceInfo right)
        {
            if (ReferenceEquals(left, right)) { return true; }
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            // Only StreamKey goes into the hash; equal objects always share a StreamKey, so
            // hashing stays consistent with Equals while the mutable fields change.
            return this.StreamKey.GetHashCode();
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="MediaFrameSourceInfo"/></param>
        /// <param name="right">The <see cref="MediaFrameSourceInfo"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(MediaFrameSourceInfo left, MediaFrameSourceInfo right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            // Only the StreamKey is printed, so two sources with the same key but different state
            // print the same text.
            return string.Format("{0}", this.StreamKey);
        }
    }
}
