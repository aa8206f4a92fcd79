/*
 * Holds the chosen audio input, audio output and video input device keys and copies and compares
 * them by value. The copy constructor, Equals, GetHashCode and ToString read members of each key
 * directly, so they expect all three keys to be set. DeepCopy clones every key through the copy
 * constructor, while ShallowCopy shares the key objects.
 */
using System;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.CamelCaseNamingStrategy))]
    public sealed class MediaDeviceSelection : IEquatable<MediaDeviceSelection>
    {
        #region Public Properties

        public MediaDeviceKey AudioIn { get; set; }

        public MediaDeviceKey AudioOut { get; set; }

        public MediaDeviceKey VideoIn { get; set; }

        #endregion

        #region Construction and Destruction

        public MediaDeviceSelection()
        {
        }

        /// <summary>
        /// Every non-null argument is deep-copied through DeepCopy; a null argument leaves its key null.
        /// </summary>
        [JsonConstructor]
        public MediaDeviceSelection(MediaDeviceKey audioIn, MediaDeviceKey audioOut, MediaDeviceKey videoIn)
        {
            AudioIn = audioIn?.DeepCopy();
            AudioOut = audioOut?.DeepCopy();
            VideoIn = videoIn?.DeepCopy();
        }

        #endregion

        #region Public Methods

        public MediaDeviceSelection(MediaDeviceSelection original)
        {
            if (original == null)
                return;

            // Each key of the original must be non-null here, because DeepCopy is called on it
            // without a check.
            AudioIn = original.AudioIn.DeepCopy();
            AudioOut = original.AudioOut.DeepCopy();
            VideoIn = original.VideoIn.DeepCopy();
        }

        public MediaDeviceSelection ShallowCopy()
        {
            // MemberwiseClone copies references, so the clone and the original share the same
            // three MediaDeviceKey objects.
            return MemberwiseClone() as MediaDeviceSelection;
        }

        public MediaDeviceSelection DeepCopy()
        {
            return new MediaDeviceSelection(this);
        }

        public bool Equals(MediaDeviceSelection other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The comparison runs MediaDeviceKey.Equals on the other instance's keys, so equality
            // rests on how that type defines it.
            if (!other.AudioIn.Equals(AudioIn))
                return false;

            if (!other.AudioOut.Equals(AudioOut))
                return false;

            if (!other.VideoIn.Equals(VideoIn))
                return false;

            return true;
        }

        public static bool operator ==(MediaDeviceSelection left, MediaDeviceSelection right)
        {
            if (ReferenceEquals(left, right))
                return true;

            var leftObj = left as object;
            return leftObj != null && left.Equals(right);
        }

        public static bool operator !=(MediaDeviceSelection left, MediaDeviceSelection right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so the GetType check is the same as testing for
            // MediaDeviceSelection before the cast.
            return obj.GetType() == GetType() && Equals((MediaDeviceSelection)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The seed is multiplied by 401 before each key's hash is XORed in. The order
                // therefore counts, and swapping AudioIn and AudioOut usually changes the result.
                var hash = 64817;
                hash = (hash * 401) ^ AudioIn.GetHashCode();
                hash = (hash * 401) ^ AudioOut.GetHashCode();
                hash = (hash * 401) ^ VideoIn.GetHashCode();
                return hash;
            }
        }

        public override string ToString()
        {
            // Each key's DeviceName appears inside brackets after its role.
            return
                $"AudioIn[{AudioIn.DeviceName}], AudioOut[{AudioOut.DeviceName}], VideoIn[{VideoIn.DeviceName}]";
        }

        #endregion
    }
}
