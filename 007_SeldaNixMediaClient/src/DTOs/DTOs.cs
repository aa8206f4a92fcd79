/*
 * Carries media device data as JSON-mapped objects: an attach event payload and a holder that
 * wraps a MediaDeviceCollection and delegates default and selected device lookups to it. The
 * holder's copy methods replace the shared collection reference with the collection's own copy,
 * and its serialization hooks swap a null collection for a new empty one.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.DTOs
{
    public class MediaDeviceAttachedEventData
    {
        [JsonProperty("deviceType")]
        public MediaDeviceType DeviceType { get; set; }
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; } = string.Empty;
        [JsonProperty("deviceName")]
        public string DeviceName { get; set; } = string.Empty;
        [JsonProperty("deviceAttachResult")]
        public MediaDeviceAttachResult DeviceAttachResult { get; set; }
        [JsonProperty("deviceAttachError")]
        public MediaDeviceError DeviceAttachError { get; set; }
    }

    public class MediaDeviceData
    {
        [JsonProperty("mediaDeviceCollection")]
        public MediaDeviceCollection MediaDeviceCollection { get; set; }

        /// <summary>
        /// The null-conditional call yields null instead of throwing while no collection is set.
        /// </summary>
        public MediaDevice GetDefaultDevice(MediaDeviceType type)
            => MediaDeviceCollection?.GetDefaultDevice(type);

        public MediaDevice GetSelectedDevice(MediaDeviceType type)
            => MediaDeviceCollection?.GetSelectedDevice(type);
        /// <summary>
        /// The null-collection check runs before argument validation, so while no collection is set
        /// even a null or None-type device returns quietly.
        /// </summary>
        public void SetSelectedDevice(MediaDevice mediaDevice)
        {
            // lets not throw an exception by default here as the MediaDeviceCollection may be set at a later time
            if (MediaDeviceCollection == null)
                return;

            if (mediaDevice == null)
                throw new ArgumentNullException(nameof(mediaDevice));

            if (mediaDevice.DeviceType == MediaDeviceType.None)
                throw new ArgumentException("Invalid Device Type");

            MediaDeviceCollection.SetSelectedDevice(mediaDevice);
        }

        public MediaDeviceData ShallowCopy()
        {
            // MemberwiseClone alone would leave both objects sharing one collection, so the next
            // step swaps in the collection's own shallow copy.
            var copy = (MediaDeviceData)MemberwiseClone();
            if (MediaDeviceCollection != null)
            {
                copy.MediaDeviceCollection = MediaDeviceCollection.ShallowCopy();
            }
            return copy;
        }

        public MediaDeviceData DeepCopy()
        {
            // Same pattern as ShallowCopy, but the collection is replaced with its DeepCopy.
            var copy = (MediaDeviceData)MemberwiseClone();
            if (MediaDeviceCollection != null)
            {
                copy.MediaDeviceCollection = MediaDeviceCollection?.DeepCopy();
            }
            return copy;
        }

        /// <summary>
        /// Fills a null collection before writing, so the property is never serialized as null.
        /// </summary>
        [OnSerializing]
        private void OnSerializingMethod(StreamingContext context)
        {
            if (MediaDeviceCollection == null)
            {
                MediaDeviceCollection = new MediaDeviceCollection();
            }
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // A payload without the collection ends up with an empty one, so later lookups reach a
            // real collection.
            if (MediaDeviceCollection == null)
            {
                MediaDeviceCollection = new MediaDeviceCollection();
            }
        }

    }
}
