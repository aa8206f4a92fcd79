#pragma warning disable 1570
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SeldaNix.MediaClient.DTOs.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The available media devices imported from the client application.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class MediaDeviceCollection
    {
        /// <summary>
        /// All the available audio input media devices.
        /// </summary>
        public MediaDeviceSet AudioIn
        {
            get
            {
                return audioIn;
            }

            set
            {
                // A null assignment empties the current set in place instead of storing null, so
                // the getter never returns null and callers can enumerate without checks.
                if (value == null)
                {
                    audioIn.Clear();
                    return;
                }

                audioIn = value;
            }
        }

        /// <summary>
        /// All the available audio output media devices.
        /// </summary>
        public MediaDeviceSet AudioOut
        {
            get
            {
                return audioOut;
            }

            set
            {
                // A null assignment clears the existing set rather than storing null, so the set
                // stays non-null for pairing and serialization.
                if (value == null)
                {
                    audioOut.Clear();
                    return;
                }

                audioOut = value;
            }
        }

        /// <summary>
        /// All the available video input media devices.
        /// </summary>
        public MediaDeviceSet VideoIn
        {
            get
            {
                return videoIn;
            }

            set
            {
                // A null assignment clears the existing set rather than storing null, so the set
                // stays non-null for pairing and serialization.
                if (value == null)
                {
                    videoIn.Clear();
                    return;
                }

                videoIn = value;
            }
        }



        /// <summary>
        /// Field initializers run before either constructor body, so all three sets exist even when
        /// the copy constructor returns early on a null original.
        /// </summary>
        private MediaDeviceSet audioOut = new MediaDeviceSet();
        private MediaDeviceSet audioIn = new MediaDeviceSet();
        private MediaDeviceSet videoIn = new MediaDeviceSet();


        /// <summary>
        /// Creates an instance of <see cref="MediaDeviceCollection"/>
        /// </summary>
        public MediaDeviceCollection()
        {

        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="original"></param>
        public MediaDeviceCollection(MediaDeviceCollection original)
        {
            // A null original yields an instance with three empty sets instead of throwing.
            if (original == null)
            {
                return;
            }

            // Each set is copied through DeepCopy, so later selection or pairing changes on the
            // copy do not reach the original's sets.
            AudioIn = original.AudioIn.DeepCopy();
            AudioOut = original.AudioOut.DeepCopy();
            VideoIn = original.VideoIn.DeepCopy();
        }


        /// <summary>
        /// Gets the default device of the given <see cref="MediaDeviceType"/>.
        /// If no default device found, returns null.
        /// </summary>
        /// <param name="type">The <see cref="MediaDeviceType"/> of the device</param>
        /// <returns>The default device of the given type, or null.</returns>
        public MediaDevice GetDefaultDevice(MediaDeviceType type)
        {
            // Each type is routed to its own set-specific default lookup; an unrecognized type
            // falls through to null.
            switch (type)
            {
                case MediaDeviceType.AudioIn:
                    return audioIn.GetDefaultAudioInDevice();

                case MediaDeviceType.AudioOut:
                    return audioOut.GetDefaultAudioOutDevice();

                case MediaDeviceType.VideoIn:
                    return videoIn.GetDefaultVideoDevice();
            }

            return null;
        }


        /// <summary>
        /// Gets the selected device of the given <see cref="MediaDeviceType"/>.
        /// If no selected device found, returns null.
        /// </summary>
        /// <param name="type">The <see cref="MediaDeviceType"/> of the device</param>
        /// <returns>The selected device of the given type, or null.</returns>
        public MediaDevice GetSelectedDevice(MediaDeviceType type)
        {
            switch (type)
            {
                case MediaDeviceType.AudioIn:
                    return audioIn.GetSelectedDevice(type);

                case MediaDeviceType.AudioOut:
                    return audioOut.GetSelectedDevice(type);

                case MediaDeviceType.VideoIn:
                    return videoIn.GetSelectedDevice(type);
            }
            return null;
        }


        /// <summary>
        /// Set the selected device of the devicetype in the given mediaDevice.
        /// </summary>
        /// <param name="mediaDevice">The media device that needs to be set</param>
        public void SetSelectedDevice(MediaDevice mediaDevice)
        {
            // Validation happens before the switch, so an invalid type throws here rather than
            // silently selecting nothing.
            if (mediaDevice == null)
            {
                throw new ArgumentNullException("mediaDevice");
            }

            if (!mediaDevice.DeviceType.IsValid())
            {
                throw new ArgumentException("Invalid Media Device Type");
            }

            switch (mediaDevice.DeviceType)
            {
                case MediaDeviceType.AudioIn:
                    audioIn.SetSelectedDevice(mediaDevice);
                    break;
                case MediaDeviceType.AudioOut:
                    audioOut.SetSelectedDevice(mediaDevice);
                    break;
                case MediaDeviceType.VideoIn:
                    videoIn.SetSelectedDevice(mediaDevice);
                    break;
            }
        }


        /// <summary>
        /// Applies paired device logic between all the Microphone <see cref="MediaDeviceType.AudioIn"/> and Speaker <see cref="MediaDeviceType.AudioOut"/> devices.
        /// All the Virtual, Default and Unknown devices are excluded from paired device logic.
        /// </summary>
        public void ApplyPairedDevices()
        {
            // Microphones are paired before speakers and cameras; camera pairing does not read
            // microphone pairings, so this order only decides the order entries are added.
            AssociatePairedDevicesWithMicrophones();
            AssociatePairedDevicesWithSpeakers();

            AssociatePairedDeviceWithCamera();
        }


        /// <summary>
        /// Returns the paired device of the given <see cref="MediaDevice"/>. If there is no paired device then returns null. 
        /// </summary>
        /// <remarks>
        /// For mic/speaker devices, the paired device will be found in the opposite <see cref="MediaDeviceSet"/> of the same device type only.
        /// </remarks>
        /// <param name="mediaDevice">The <see cref="MediaDevice"/> of which the affiliated devices will be searched for</param>
        /// <returns>Returns the paired device of the given <see cref="MediaDevice"/>. If there is no paired device then returns null. </returns>
        public MediaDevice GetPairedDevice(MediaDevice mediaDevice)
        {
            if (mediaDevice == null)
            {
                return null;
            }

            // Pairing must already have run, since a device with no PairedDevices entries returns
            // null even if a matching hardware id exists in the opposite set.
            if (mediaDevice.PairedDevices == null || mediaDevice.PairedDevices.Count == 0)
            {
                return null;
            }

            switch (mediaDevice.DeviceType)
            {
                case MediaDeviceType.AudioIn:
                    // Only the opposite audio set is searched, by exact, case-sensitive HardwareId
                    // equality; cameras and other types never yield a paired device here.
                    return AudioOut?.FirstOrDefault(d => d.HardwareId == mediaDevice.HardwareId);

                case MediaDeviceType.AudioOut:
                    return AudioIn?.FirstOrDefault(d => d.HardwareId == mediaDevice.HardwareId);

                default:
                    return null;
            }
        }


        /// <summary>
        /// Creates and returns a shallow copy.
        /// </summary>
        /// <returns></returns>
        public MediaDeviceCollection ShallowCopy()
        {
            // The three set references are shared with the original, so changes to a set through
            // either instance show in both.
            return (MediaDeviceCollection)this.MemberwiseClone();
        }

        /// <summary>
        /// Creates and returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public MediaDeviceCollection DeepCopy()
        {
            return new MediaDeviceCollection(this);
        }

        /// <summary>
        /// Serialization always writes three sets, never null, even if a field was set to null by
        /// other means.
        /// </summary>
        [OnSerializing]
        private void OnSerializingMethod(StreamingContext context)
        {
            if (AudioOut == null)
            {
                AudioOut = new MediaDeviceSet();
            }

            if (AudioIn == null)
            {
                AudioIn = new MediaDeviceSet();
            }

            if (VideoIn == null)
            {
                VideoIn = new MediaDeviceSet();
            }
        }


        /// <summary>
        /// Missing sets are restored before pairing, because the pairing loops enumerate all three
        /// sets and would throw on null.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            if (AudioOut == null)
            {
                AudioOut = new MediaDeviceSet();
            }

            if (AudioIn == null)
            {
                AudioIn = new MediaDeviceSet();
            }

            if (VideoIn == null)
            {
                VideoIn = new MediaDeviceSet();
            }

            // Pairing is recomputed from the deserialized devices. PairedDevices is a HashSet and
            // PairedMediaDevice compares by value, so entries already present are not duplicated.
            ApplyPairedDevices();
        }


        /// <summary>
        /// Returns normalized audio hardware id (e.g. "6&2c1caaa6&0")
        /// </summary>
        /// <param name="hardwareId">hardware id (e.g. "\\?\usb#vid_046d&pid_0990&mi_03#7&2c1caaa6&0&0000#{e6327cad-dcec-4949-ae8a-991e976a79d2}\global")</param>
        /// <returns></returns>
        private static string GetNormalizedAudioInId(string hardwareId)
        {
            // Audio ids are split on backslash, so for the documented example segment 1 is "?" and
            // segment 2 holds the vid/pid part.
            const char separator = '\\';

            return GetNormalizedId(separator, hardwareId);
        }


        /// <summary>
        /// Returns normalized video hardware id (e.g. "usb-0d0a0053a2dc46d-1100460d-2bf70f2e")
        /// </summary>
        /// <param name="hardwareId">hardware id (e.g. "\\\\?\\usb#vid_0609&pid_035d&mi_00#6&1c071071&2&0000#{65e8773d-8f56-11d0-a3b9-00a0c9223196}\g10")</param>
        /// <returns></returns>
        private static string GetNormalizedVideoInId(string hardwareId)
        {
            // Video ids are split on '#', so for the documented example segment 1 is "usb" and
            // segment 2 is "vid_0609&pid_035d&mi_00".
            const char separator = '#';

            return GetNormalizedId(separator, hardwareId);
        }


        /// <summary>
        /// Returns normalized id for either audio or video
        /// (e.g. video "usb-0d0a0053a2dc46d-1100460d-2bf70f2e", audio "6&2c1caaa6&0")
        /// </summary>
        /// <param name="separator">Char separator</param>
        /// <param name="hardwareId">Hardware id</param>
        /// <returns></returns>
        private static string GetNormalizedId(char separator, string hardwareId)
        {
            // Any failure, such as a null id or fewer than three segments making segments[2] throw,
            // is swallowed and reported as an empty string.
            try
            {
                var segments = hardwareId.ToLowerInvariant().Split(separator);
                // Segments 1 and 2 are used; segment 0 and everything after segment 2 are ignored.
                var segment1 = segments[1];
                var segment2 = segments[2];

                if (string.IsNullOrEmpty(segment1) || string.IsNullOrEmpty(segment2))
                {
                    return string.Empty;
                }

                string[] buffer1 = segment1.Split('&');
                string[] buffer2 = segment2.Split('&');

                // Both segments must contain an '&' to produce the four-part "a-b-c-d" id;
                // otherwise the result is empty.
                if (buffer1.Length > 1 && buffer2.Length > 1)
                {
                    return $"{buffer1[0]}-{buffer1[1]}-{buffer2[0]}-{buffer2[1]}";
                }
            }
            catch
            {
            }

            return string.Empty;
        }


        private void AssociatePairedDevicesWithSpeakers()
        {
            // find pair devices using jack status and hardware id
            foreach (var o in AudioOut)
            {
                // Virtual, Default and Unknown speakers get no pairing; microphones of those kinds
                // can still be matched as the partner.
                if (o == null || IsExcludedFromPairing(o.ConnectionType))
                {
                    // no device or excluded device
                    continue;
                }

                foreach (var i in AudioIn)
                {
                    // A match needs an equal jack status and a hardware id equal ignoring case;
                    // only the first matching microphone is recorded.
                    if (i == null ||
                        string.IsNullOrEmpty(i.HardwareId) ||
                        o.IsJackAvailable != i.IsJackAvailable ||
                        string.Compare(o.HardwareId, i.HardwareId, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        // no hw id, hw id or jack status mis match
                        continue;
                    }


                    // PairedDevices may arrive null, for example after deserialization, so it is
                    // created on first use.
                    if (o.PairedDevices == null)
                    {
                        o.PairedDevices = new HashSet<PairedMediaDevice>();
                    }

                    o.PairedDevices.Add(new PairedMediaDevice { HardwareId = i.HardwareId, DeviceId = i.DeviceId, DeviceType = i.DeviceType });

                    // no need to continue
                    break;
                }
            }
        }

        private void AssociatePairedDevicesWithMicrophones()
        {
            foreach (var i in AudioIn)
            {
                if (i == null || IsExcludedFromPairing(i.ConnectionType))
                {
                    // no device or excluded device
                    continue;
                }

                // find pair devices using jack status and hardware id
                foreach (var o in AudioOut)
                {
                    // The same rules as the speaker pass apply from the microphone side, so a
                    // matched pair ends up holding entries pointing at each other.
                    if (o == null ||
                        string.IsNullOrEmpty(o.HardwareId) ||
                        i.IsJackAvailable != o.IsJackAvailable ||
                        string.Compare(i.HardwareId, o.HardwareId, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        // no hw id, hw id or jack status mis match
                        continue;
                    }

                    if (i.PairedDevices == null)
                    {
                        i.PairedDevices = new HashSet<PairedMediaDevice>();
                    }

                    i.PairedDevices.Add(new PairedMediaDevice { HardwareId = o.HardwareId, DeviceId = o.DeviceId, DeviceType = o.DeviceType });

                    // no need to continue
                    break;
                }

                // Camera matching runs even when no speaker matched, because it is independent of
                // the audio pairing above.
                var normalizedInHwId = GetNormalizedAudioInId(i.HardwareId);

                // if we cant normalize id dont bother
                if (string.IsNullOrEmpty(normalizedInHwId))
                {
                    continue;
                }

                foreach (var v in VideoIn)
                {
                    if (v == null || string.IsNullOrEmpty(v.DeviceId))
                    {
                        // no device id
                        continue;
                    }

                    // The microphone's HardwareId is compared with the camera's DeviceId, not its
                    // HardwareId, after each is normalized with its own separator.
                    if (string.Compare(normalizedInHwId, GetNormalizedVideoInId(v.DeviceId), StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        // normalized hw id's don't match
                        continue;
                    }

                    if (i.PairedDevices == null)
                    {
                        i.PairedDevices = new HashSet<PairedMediaDevice>();
                    }

                    i.PairedDevices.Add(new PairedMediaDevice { HardwareId = v.HardwareId, DeviceId = v.DeviceId, DeviceType = v.DeviceType });

                    // no need to continue
                    break;
                }
            }
        }

        private void AssociatePairedDeviceWithCamera()
        {
            foreach (var v in VideoIn)
            {
                if (v == null)
                {
                    // no device
                    continue;
                }

                // A null or malformed DeviceId just gives an empty id here; the pair is then
                // skipped in the loop below because at least one side is empty.
                var normalizedInHwId = GetNormalizedVideoInId(v.DeviceId);

                foreach (var i in AudioIn)
                {
                    if (i == null || string.IsNullOrEmpty(i.HardwareId))
                    {
                        // no hw id
                        continue;
                    }

                    var normalizedOutHwId = GetNormalizedAudioInId(i.HardwareId);

                    // Skipping only when both ids are empty still lets a case with one empty side
                    // reach the compare, where it fails as a mismatch.
                    if (string.IsNullOrEmpty(normalizedInHwId) && string.IsNullOrEmpty(normalizedOutHwId))
                    {
                        // both normalizations failed, keep going
                        continue;
                    }

                    if (string.Compare(normalizedInHwId, normalizedOutHwId, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        // normalized hw id's don't match
                        continue;
                    }

                    if (v.PairedDevices == null)
                    {
                        v.PairedDevices = new HashSet<PairedMediaDevice>();
                    }

                    v.PairedDevices.Add(new PairedMediaDevice { HardwareId = i.HardwareId, DeviceId = i.DeviceId, DeviceType = i.DeviceType });
                    break;
                }
            }
        }

        /// <summary>
        /// Virtual, Default and Unknown connection types are the ones left out of pairing.
        /// </summary>
        private static bool IsExcludedFromPairing(MediaDeviceConnectionType connectionType)
        {
            return connectionType == MediaDeviceConnectionType.Virtual ||
                   connectionType == MediaDeviceConnectionType.None ||
                   connectionType == MediaDeviceConnectionType.Unknown;
        }
    }


    /// <summary>
    /// A value object that represents a paired media device.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class PairedMediaDevice : IEquatable<PairedMediaDevice>
    {
        /// <summary>
        /// Gets the device identifier
        /// </summary>
        [JsonProperty(Order = 1)]
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets the device type
        /// </summary>
        [JsonProperty(Order = 2)]
        public MediaDeviceType DeviceType { get; set; }

        /// <summary>
        /// Gets the hardware identifier
        /// </summary>
        [JsonProperty(Order = 3)]
        public string HardwareId { get; set; }

        /// <summary>
        /// Default no-arg constructor
        /// </summary>
        public PairedMediaDevice()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="deviceId">Device identifier</param>
        /// <param name="deviceType">Device type</param>
        /// <param name="hardwareId">Hardware identifier</param>
        [JsonConstructor]
        public PairedMediaDevice(string deviceId, MediaDeviceType deviceType, string hardwareId)
        {
            // Null ids are stored as empty strings, so equality and hashing treat a null and an
            // empty id the same for instances built here.
            DeviceId = deviceId ?? string.Empty;
            DeviceType = deviceType;
            HardwareId = hardwareId ?? string.Empty;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="original">Original instance</param>
        public PairedMediaDevice(PairedMediaDevice original)
        {
            if (ReferenceEquals(original, null))
            {
                // A null original leaves every property at its default value: null strings and the
                // default DeviceType.
                return;
            }

            DeviceId = original.DeviceId ?? string.Empty;
            DeviceType = original.DeviceType;
            HardwareId = original.HardwareId ?? string.Empty;
        }

        /// <summary>
        /// Make a new instance containing the same values as this one
        /// </summary>
        /// <returns>The new instance</returns>
        public PairedMediaDevice ShallowCopy()
        {
            return MemberwiseClone() as PairedMediaDevice;
        }

        /// <summary>
        /// Make a deep copy of this instance so that they are independent of each other
        /// </summary>
        /// <returns>The new instance</returns>
        public PairedMediaDevice DeepCopy()
        {
            return new PairedMediaDevice(this);
        }

        /// <summary>
        /// Overridden == operator
        /// </summary>
        /// <param name="left">Left hand side</param>
        /// <param name="right">Right hand side</param>
        /// <returns>True if equal, false otherwise</returns>
        public static bool operator ==(PairedMediaDevice left, PairedMediaDevice right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (ReferenceEquals(left, null))
            {
                return false;
            }

            return left.Equals(right);
        }

        /// <summary>
        /// Overridden != operator
        /// </summary>
        /// <param name="left">Left hand side</param>
        /// <param name="right">Right hand side</param>
        /// <returns>True if not equal, false otherwise</returns>
        public static bool operator !=(PairedMediaDevice left, PairedMediaDevice right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Implement Equals
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(PairedMediaDevice other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // An exact type check keeps equality symmetric; with a sealed class it only fails on
            // null.
            return other.GetType() == GetType() && IsEqual(other);
        }

        /// <summary>
        /// Override object equals
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj.GetType() == GetType() && IsEqual((PairedMediaDevice)obj);
        }

        /// <summary>
        /// Override hash code
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = 64817; //Prime
                // Each property is mixed into the hash, and the fields match those compared by
                // IsEqual, so equal instances always hash equally, as HashSet requires.
                hashCode = (hashCode * 397) ^ (DeviceId != null ? DeviceId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (HardwareId != null ? HardwareId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ DeviceType.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Implements equality
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        private bool IsEqual(PairedMediaDevice other)
        {
            // String comparison is ordinal and case-sensitive, unlike the case-insensitive
            // hardware-id matching used for pairing.
            return string.Equals(this.DeviceId, other.DeviceId) &&
                   string.Equals(this.HardwareId, other.HardwareId) &&
                   this.DeviceType == other.DeviceType;
        }
    }
}
