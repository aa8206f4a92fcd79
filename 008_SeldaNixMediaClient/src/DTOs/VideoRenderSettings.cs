namespace SeldaNix.MediaClient.DTOs
{
    using System;
    using System.ComponentModel;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Defines the <see cref="VideoRenderSettings"/>
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class VideoRenderSettings: IEquatable<VideoRenderSettings>, ICopyable<VideoRenderSettings>
    {
        /// <summary>
        /// Gets or sets Defines the DeliverFrameMode
        /// </summary>
        [DefaultValue(DeliverFrameMode.Default)]
        public DeliverFrameMode DeliverFrameMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CreateMode
        /// </summary>
        [DefaultValue(RenderCreateMode.Default)]
        public RenderCreateMode CreateMode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the DeviceMode
        /// </summary>
        [DefaultValue(RenderDeviceMode.Default)]
        public RenderDeviceMode DeviceMode
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoRenderSettings"/> class.
        /// </summary>
        public VideoRenderSettings()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoRenderSettings"/> class.
        /// </summary>
        /// <param name="createMode">The <see cref="RenderCreateMode"/></param>
        /// <param name="deviceMode">The <see cref="RenderDeviceMode"/></param>
        public VideoRenderSettings(RenderCreateMode createMode, RenderDeviceMode deviceMode)
            : this(createMode, deviceMode, DeliverFrameMode.Default)
        {
            // These assignments repeat what the chained constructor already set, so removing them
            // changes nothing.
            CreateMode = createMode;
            DeviceMode = deviceMode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoRenderSettings"/> class.
        /// </summary>
        /// <param name="createMode">The <see cref="RenderCreateMode"/></param>
        /// <param name="deviceMode">The <see cref="RenderDeviceMode"/></param>
        /// <param name="deliverFrameMode">The <see cref="DeliverFrameMode"/></param>
        [JsonConstructor]
        public VideoRenderSettings(RenderCreateMode createMode, RenderDeviceMode deviceMode, DeliverFrameMode deliverFrameMode)
        {
            // Json.NET calls this constructor when it reads the JSON, matching the camelCase names
            // createMode, deviceMode and deliverFrameMode to the parameters.
            DeliverFrameMode = deliverFrameMode;
            CreateMode = createMode;
            DeviceMode = deviceMode;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="VideoRenderSettings"/> class.
        /// </summary>
        /// <param name="original">The <see cref="VideoRenderSettings"/></param>
        public VideoRenderSettings(VideoRenderSettings original)
        {
            // A null source leaves every property at its enum default instead of throwing, so
            // DeepCopy of a copy never fails.
            if (original == null) { return; }
            this.DeliverFrameMode = original.DeliverFrameMode;
            CreateMode = original.CreateMode;
            DeviceMode = original.DeviceMode;
        }

        /// <summary>
        /// The DeepCopy
        /// </summary>
        /// <returns>The <see cref="VideoRenderSettings"/></returns>
        public VideoRenderSettings DeepCopy()
        {
            return new VideoRenderSettings(this);
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="other">The <see cref="VideoRenderSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public bool Equals(VideoRenderSettings other)
        {
            // Equality covers all three modes, so two settings that differ only in
            // DeliverFrameMode are not equal.
            if (ReferenceEquals(other, null)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }

            if (this.DeliverFrameMode != other.DeliverFrameMode) { return false; }
            if (CreateMode != other.CreateMode) { return false; }
            return DeviceMode == other.DeviceMode;
        }

        /// <summary>
        /// The Equals
        /// </summary>
        /// <param name="obj">The <see cref="object"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as VideoRenderSettings);
        }

        /// <summary>
        /// The GetHashCode
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // CreateMode is multiplied by 397 so that swapping CreateMode and DeviceMode
                // values changes the hash, for example 1*397^2 = 399 but 2*397^1 = 795; DeviceMode
                // and DeliverFrameMode are only XORed, so swapping those two values gives the same
                // hash.
                return ((int)CreateMode * 397) ^ (int)DeviceMode ^ (int)this.DeliverFrameMode;
            }            
        }

        /// <summary>
        /// The ==
        /// </summary>
        /// <param name="left">The <see cref="VideoRenderSettings"/></param>
        /// <param name="right">The <see cref="VideoRenderSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator ==(VideoRenderSettings left, VideoRenderSettings right)
        {
            // The reference check first makes two nulls equal; after it, a null left side means
            // the pair differ.
            if (ReferenceEquals(left, right)) { return true; }
            return !ReferenceEquals(left, null) && left.Equals(right);
        }

        /// <summary>
        /// The !=
        /// </summary>
        /// <param name="left">The <see cref="VideoRenderSettings"/></param>
        /// <param name="right">The <see cref="VideoRenderSettings"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public static bool operator !=(VideoRenderSettings left, VideoRenderSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// The ToString
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public override string ToString()
        {
            return $"{nameof(CreateMode)} = {CreateMode}, {nameof(DeviceMode)} = {DeviceMode}, {nameof(DeliverFrameMode)} = {this.DeliverFrameMode}";
        }
    }
}
