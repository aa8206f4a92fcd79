using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// Contains a list of flags that represent possible causes for user experience degradation.
    /// </summary>
    [System.Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDegradationSettings : IEquatable<MediaDegradationSettings>, ICopyable<MediaDegradationSettings>
    {
        /// <summary>
        /// Flag that represents local echo detection
        /// </summary>
        public bool LocalEchoProbable { get; set; } = true;

        /// <summary>
        /// Flag that represents user speaking while muted
        /// </summary>
        public bool SpeakingWhileMuted { get; set; } = true;

        /// <summary>
        /// Flag that represents Internet Speech detected on Rx Audio
        /// </summary>
        public bool ChoppyRxClientAudio { get; set; } = true;

        /// <summary>
        /// Flag that represents Internet Speech detected on Tx Audio
        /// </summary>
        public bool ChoppyTxClientAudio { get; set; } = true;

        /// <summary>
        /// Flag that represents system CPU overload
        /// </summary>
        public bool ExcessiveSystemCpuLoad { get; set; } = true;

        /// <summary>
        /// Flag that represents a bandwidth insufficiency for receiving 
        /// video from remote participant because of user's low internet connection.
        /// </summary>
        public bool VideoInboundBandwidthIsInsufficient { get; set; } = true;

        /// <summary>
        /// Flag that represents a bandwidth insufficiency for sending 
        /// video to remote participant because of user's low internet connection.
        /// </summary>
        public bool VideoOutboundBandwidthIsInsufficient { get; set; } = true;

        public MediaDegradationSettings()
        {
        }

        /// <summary>
        /// A null original leaves every flag at its default of true, giving the same state as the
        /// parameterless constructor.
        /// </summary>
        public MediaDegradationSettings(MediaDegradationSettings original)
        {
            if (original == null)
            {
                return;
            }

            // Every flag must be copied here; a flag added to the class but not copied silently
            // keeps its default of true in copies.
            LocalEchoProbable = original.LocalEchoProbable;
            SpeakingWhileMuted = original.SpeakingWhileMuted;
            ChoppyRxClientAudio = original.ChoppyRxClientAudio;
            ChoppyTxClientAudio = original.ChoppyTxClientAudio;
            ExcessiveSystemCpuLoad = original.ExcessiveSystemCpuLoad;
            VideoInboundBandwidthIsInsufficient = original.VideoInboundBandwidthIsInsufficient;
            VideoOutboundBandwidthIsInsufficient = original.VideoOutboundBandwidthIsInsufficient;
        }

        /// <summary>
        /// All members are bools, so copying them through the copy constructor fully separates the
        /// copy from this instance.
        /// </summary>
        public MediaDegradationSettings DeepCopy()
        {
            return new MediaDegradationSettings(this);
        }

        /// <summary>
        /// Each new flag must be added here and in GetHashCode together, or equal objects may hash
        /// differently.
        /// </summary>
        public bool Equals(MediaDegradationSettings other)
        {
            if (other == null)
            {
                return false;
            }

            // Shortcut only; the field comparison below would give the same answer.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return LocalEchoProbable == other.LocalEchoProbable &&
                   SpeakingWhileMuted == other.SpeakingWhileMuted &&
                   ChoppyRxClientAudio == other.ChoppyRxClientAudio &&
                   ChoppyTxClientAudio == other.ChoppyTxClientAudio &&
                   ExcessiveSystemCpuLoad == other.ExcessiveSystemCpuLoad &&
                   VideoInboundBandwidthIsInsufficient == other.VideoInboundBandwidthIsInsufficient &&
                   VideoOutboundBandwidthIsInsufficient == other.VideoOutboundBandwidthIsInsufficient;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MediaDegradationSettings);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies by 397 before mixing in the next flag, so the same set of
                // true values in different positions hashes differently. Overflow wraps because of
                // unchecked.
                var hashCode = LocalEchoProbable.GetHashCode();
                hashCode = (hashCode * 397) ^ SpeakingWhileMuted.GetHashCode();
                hashCode = (hashCode * 397) ^ ChoppyRxClientAudio.GetHashCode();
                hashCode = (hashCode * 397) ^ ChoppyTxClientAudio.GetHashCode();
                hashCode = (hashCode * 397) ^ ExcessiveSystemCpuLoad.GetHashCode();
                hashCode = (hashCode * 397) ^ VideoInboundBandwidthIsInsufficient.GetHashCode();
                hashCode = (hashCode * 397) ^ VideoOutboundBandwidthIsInsufficient.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Two nulls are caught by the reference check; if only left is null, the null-conditional
        /// yields null, which is not true, so the result is false.
        /// </summary>
        public static bool operator ==(MediaDegradationSettings left, MediaDegradationSettings right)
        {
            if (ReferenceEquals(left, right))
                return true;

            return left?.Equals(right) == true;
        }

        public static bool operator !=(MediaDegradationSettings left, MediaDegradationSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Lists every flag by name, for example "LocalEchoProbable = True, SpeakingWhileMuted =
        /// False, ...".
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(LocalEchoProbable)} = {LocalEchoProbable}, " +
                   $"{nameof(SpeakingWhileMuted)} = {SpeakingWhileMuted}, " +
                   $"{nameof(ChoppyRxClientAudio)} = {ChoppyRxClientAudio}, " + 
                   $"{nameof(ChoppyTxClientAudio)} = {ChoppyTxClientAudio}, " +
                   $"{nameof(ExcessiveSystemCpuLoad)} = {ExcessiveSystemCpuLoad}, " +
                   $"{nameof(VideoInboundBandwidthIsInsufficient)} = {VideoInboundBandwidthIsInsufficient}, " +
                   $"{nameof(VideoOutboundBandwidthIsInsufficient)} = {VideoOutboundBandwidthIsInsufficient}";
        }
    }
}
