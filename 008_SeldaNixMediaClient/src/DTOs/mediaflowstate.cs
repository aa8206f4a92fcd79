using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Linq;
namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Represents the flow state of the media stream to and from the client.
    /// </summary>
    /// <remarks>
    /// This type is serializable.
    /// The property names are changed per the naming convention defined by the Media team's REST design.
    /// </remarks>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaFlowState : IEquatable<MediaFlowState>, ICopyable<MediaFlowState>
    {
        /// <summary>
        /// Creates a new empty <see cref="MediaFlowState"/> instance.
        /// </summary>
        /// <remarks>
        /// This default constructor exists to support the use of JSON serialization using only public properties.
        /// </remarks>
        public MediaFlowState()
        {
            // See remarks above.
        }

        /// <summary>
        /// Creates a new <see cref="MediaFlowState"/> instance as a copy of the provided instance.
        /// </summary>
        /// <param name="original">The original instance to copy from.</param>
        public MediaFlowState(MediaFlowState original)
        {
            // A null original leaves the defaults in place: remote audio, remote video and content
            // on, outgoing audio and video unmuted, auxiliary audio off.
            if (original == null) return;

            // Every property is copied here. A new property must also be added here, in Equals,
            // GetHashCode and ToString, or copies and comparisons will silently ignore it.
            OutgoingAudioMuted = original.OutgoingAudioMuted;
            OutgoingVideoMuted = original.OutgoingVideoMuted;
            RemoteAudioEnabled = original.RemoteAudioEnabled;
            RemoteVideoEnabled = original.RemoteVideoEnabled;
            ContentStreamEnabled = original.ContentStreamEnabled;
            AuxiliaryAudioSendEnabled = original.AuxiliaryAudioSendEnabled;            
        }

        #region ICopyable Implementation
        /// <inheritdoc />
        public MediaFlowState DeepCopy()
        {
            // All members are bools, so the copy constructor already gives a fully independent
            // copy.
            return new MediaFlowState(this);
        }

        #endregion ICopyable Implementation

        /// <summary>
        /// Whether or not the user's outgoing audio is muted.
        /// </summary>
        public bool OutgoingAudioMuted { get; set; }

        /// <summary>
        /// Whether or not the user's outgoing video is muted.
        /// </summary>
        public bool OutgoingVideoMuted { get; set; }      

        /// <summary>
        /// Whether or not the user should be receiving remote audio.
        /// </summary>
        public bool RemoteAudioEnabled { get; set; } = true;

        /// <summary>
        /// Whether or not the user should be receiving remote video.
        /// </summary>
        public bool RemoteVideoEnabled { get; set; } = true;

        /// <summary>
        /// Whether or not the user should be receiving a content flow.
        /// </summary>
        public bool ContentStreamEnabled { get; set; } = true;

        /// <summary>
        /// Whether or not auxiliary audio (for desktop streams) is sent by the user.
        /// </summary>
        public bool AuxiliaryAudioSendEnabled { get; set; } = false;

        #region IEquatable Implementation

        /// <inheritdoc />
        public bool Equals(MediaFlowState other)
        {
            // A null argument is never equal. This also covers Equals(object) when the argument is
            // not a MediaFlowState.
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;

            // Value equality over all six flags. It must use the same set of properties as
            // GetHashCode so that equal instances hash alike.
            return
                OutgoingAudioMuted == other.OutgoingAudioMuted &&
                OutgoingVideoMuted == other.OutgoingVideoMuted &&
                RemoteAudioEnabled == other.RemoteAudioEnabled &&
                RemoteVideoEnabled == other.RemoteVideoEnabled &&
                ContentStreamEnabled == other.ContentStreamEnabled &&
                AuxiliaryAudioSendEnabled == other.AuxiliaryAudioSendEnabled;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as MediaFlowState);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Overflow from the repeated multiplication is allowed to wrap instead of throwing.
            unchecked
            {
                // Boolean.GetHashCode gives 1 for true and 0 for false. Multiplying by 397 before
                // each XOR makes the position of a flag matter. For example, with only
                // OutgoingAudioMuted true the hash becomes 1, then 397 after the second flag, then
                // 397*397 = 157609.
                var hashCode = OutgoingAudioMuted.GetHashCode();
                hashCode = (hashCode * 397) ^ OutgoingVideoMuted.GetHashCode();
                hashCode = (hashCode * 397) ^ RemoteAudioEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ RemoteVideoEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ ContentStreamEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ AuxiliaryAudioSendEnabled.GetHashCode();
                return hashCode;
            }
        }

        /// <inheritdoc />
        public static bool operator ==(MediaFlowState left, MediaFlowState right)
        {
            // Two nulls compare equal here. This check also skips the field comparison when both
            // sides are the same instance.
            if (ReferenceEquals(left, right)) return true;
            // Only the left side can be null at this point, and the right side is not, so the
            // result is false. A null right side is handled inside Equals.
            if (ReferenceEquals(left, null)) return false;
            return left.Equals(right);
        }

        /// <inheritdoc />
        public static bool operator !=(MediaFlowState left, MediaFlowState right)
        {
            return !(left == right);
        }
        #endregion IEquatable Implementation

        #region Object Overrides

        /// <inheritdoc />
        public override string ToString()
        {
            return $"{nameof(OutgoingAudioMuted)} = {OutgoingAudioMuted}, {nameof(OutgoingVideoMuted)} = {OutgoingVideoMuted}, " +                   
                   $"{nameof(RemoteAudioEnabled)} = {RemoteAudioEnabled}, {nameof(RemoteVideoEnabled)} = {RemoteVideoEnabled}, " +
                   $"{nameof(ContentStreamEnabled)} = {ContentStreamEnabled}, {nameof(AuxiliaryAudioSendEnabled)} = {AuxiliaryAudioSendEnabled}";
        }
        #endregion Object Overrides

    }

}
