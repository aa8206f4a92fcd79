/*
 * Data types for the media devices and displays that the media engine reports, together with small
 * value types for naming a device, a screen rectangle and a participant's display name.
 * MediaDevice holds one device's identity and state flags. MediaDeviceSet gathers devices in a
 * Collection and answers per-type questions, such as which device is the default or the selected
 * one, and it changes selection by rewriting the IsSelected flags of the devices it holds.
 * MediaDeviceKey, DesktopRect and VisualParticipantName compare by value rather than by reference.
 * Copies are made through copy constructors or MemberwiseClone, and the set of paired devices is
 * rebuilt element by element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// An audio or video device as the media engine reports it in its device list.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class MediaDevice
    {
        #region Properties

        public MediaDeviceType DeviceType { get; set; }

        public string DeviceId { get; set; } = string.Empty;

        public string DeviceName { get; set; } = string.Empty;

        public string DeviceFriendlyName { get; set; } = string.Empty;

        public string DeviceDescription { get; set; } = string.Empty;

        public string DeviceKey { get; set; } = string.Empty;

        public string DeviceSource { get; set; } = string.Empty;

        public string HardwareId { get; set; } = string.Empty;

        public AudioDeviceRoleType AudioDeviceRole { get; set; }

        public MediaDeviceConnectionType ConnectionType { get; set; }

        public bool IsBlacklisted { get; set; }

        public bool IsBuiltIn { get; set; }

        public bool IsDefault { get; set; }

        public bool IsJackAvailable { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Starts as an empty set, so code that reads a new device can enumerate it without a null
        /// check.
        /// </summary>
        public HashSet<PairedMediaDevice> PairedDevices { get; set; } = new HashSet<PairedMediaDevice>();

        #endregion

        #region Constructors

        public MediaDevice()
        {
        }

        /// <summary>
        /// A null original leaves every string empty and PairedDevices as the empty set from its
        /// initializer.
        /// </summary>
        public MediaDevice(MediaDevice original)
        {
            if (original == null)
            {
                return;
            }

            DeviceType = original.DeviceType;
            DeviceId = original.DeviceId;
            DeviceName = original.DeviceName;
            DeviceFriendlyName = original.DeviceFriendlyName;
            DeviceDescription = original.DeviceDescription;
            DeviceKey = original.DeviceKey;
            DeviceSource = original.DeviceSource;
            HardwareId = original.HardwareId;
            AudioDeviceRole = original.AudioDeviceRole;
            ConnectionType = original.ConnectionType;
            IsBlacklisted = original.IsBlacklisted;
            IsBuiltIn = original.IsBuiltIn;
            IsDefault = original.IsDefault;
            IsJackAvailable = original.IsJackAvailable;
            IsSelected = original.IsSelected;
            // A null set in the original becomes an empty set in the copy, and each paired device
            // is copied through its own DeepCopy. The new HashSet uses the default equality
            // comparer for PairedMediaDevice, not whatever comparer the original set was built
            // with, so entries that compare equal under that default collapse into one.
            PairedDevices = original.PairedDevices == null
                ? new HashSet<PairedMediaDevice>()
                : new HashSet<PairedMediaDevice>(original.PairedDevices.Select(p => p.DeepCopy()));
        }

        #endregion

        #region Methods

        /// <summary>
        /// MemberwiseClone copies field by field, so the clone shares the same PairedDevices
        /// HashSet with the original, and adding to or removing from it through either object
        /// changes both.
        /// </summary>
        public MediaDevice ShallowCopy() => (MediaDevice)MemberwiseClone();

        public MediaDevice DeepCopy() => new MediaDevice(this);

        /// <summary>
        /// Yields text like "AudioIn [id] name" from the three fields as they stand, even when some
        /// are empty.
        /// </summary>
        public override string ToString() => $"{DeviceType} [{DeviceId}] {DeviceName}";

        #endregion
    }

    /// <summary>
    /// The devices of one type; at most one of them is selected.
    /// </summary>
    [Serializable]
    public class MediaDeviceSet : Collection<MediaDevice>
    {
        public MediaDeviceSet()
        {
        }

        /// <summary>
        /// A null sequence gives an empty set; null items inside a sequence are added as they are,
        /// since Collection&lt;T&gt; accepts them.
        /// </summary>
        public MediaDeviceSet(IEnumerable<MediaDevice> devices)
        {
            foreach (var device in devices ?? Enumerable.Empty<MediaDevice>())
            {
                Add(device);
            }
        }

        public MediaDevice GetDefaultAudioInDevice() => GetDefaultDevice(MediaDeviceType.AudioIn);

        public MediaDevice GetDefaultAudioOutDevice() => GetDefaultDevice(MediaDeviceType.AudioOut);

        public MediaDevice GetDefaultVideoDevice() => GetDefaultDevice(MediaDeviceType.VideoIn);

        /// <summary>
        /// The device marked default, else the first device of the type.
        /// </summary>
        private MediaDevice GetDefaultDevice(MediaDeviceType type)
        {
            // Null entries and devices of other types are dropped, and the filtered list keeps the
            // collection's order.
            var devices = this.Where(d => d != null && d.DeviceType == type).ToList();
            // With [A: AudioIn, not default], [B: AudioOut, default] and [C: AudioIn, default],
            // asking for AudioIn returns C. If C were not default, A would be returned. With no
            // AudioIn device at all, both lookups give null.
            return devices.FirstOrDefault(d => d.IsDefault) ?? devices.FirstOrDefault();
        }

        /// <summary>
        /// Returns the first selected device of the type in collection order, or null when none is
        /// selected or the set is empty.
        /// </summary>
        public MediaDevice GetSelectedDevice(MediaDeviceType type)
        {
            return this.FirstOrDefault(d => d != null && d.DeviceType == type && d.IsSelected);
        }

        /// <summary>
        /// Marks the device with the given id selected and every other device of its type not selected.
        /// </summary>
        public void SetSelectedDevice(MediaDevice mediaDevice)
        {
            if (mediaDevice == null)
            {
                throw new ArgumentNullException(nameof(mediaDevice));
            }

            // Only devices of the argument's type are touched, and devices of other types keep
            // their IsSelected flags.
            foreach (var device in this.Where(d => d != null && d.DeviceType == mediaDevice.DeviceType))
            {
                // The comparison is on DeviceId alone and is ordinal, so it is case-sensitive. An
                // id that matches nothing clears selection for the whole type, and two devices
                // sharing the id both end up selected. The object passed in is changed only if it
                // is itself one of the set's items.
                device.IsSelected = string.Equals(device.DeviceId, mediaDevice.DeviceId, StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// A null entry stays null in the copy, and every other device is copied through
        /// MediaDevice.DeepCopy.
        /// </summary>
        public MediaDeviceSet DeepCopy() => new MediaDeviceSet(this.Select(d => d?.DeepCopy()));
    }

    /// <summary>
    /// Names one device: its type, id and name.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class MediaDeviceKey : IEquatable<MediaDeviceKey>
    {
        public MediaDeviceType DeviceType { get; set; }

        public string DeviceId { get; set; } = string.Empty;

        public string DeviceName { get; set; } = string.Empty;

        public MediaDeviceKey()
        {
        }

        /// <summary>
        /// Json.NET builds keys through this constructor, so a deviceId or deviceName that is null
        /// or missing in the JSON is stored as an empty string.
        /// </summary>
        [JsonConstructor]
        public MediaDeviceKey(MediaDeviceType deviceType, string deviceId, string deviceName)
        {
            DeviceType = deviceType;
            DeviceId = deviceId ?? string.Empty;
            DeviceName = deviceName ?? string.Empty;
        }

        public MediaDeviceKey(MediaDeviceKey original)
        {
            if (original == null)
            {
                return;
            }

            DeviceType = original.DeviceType;
            DeviceId = original.DeviceId;
            DeviceName = original.DeviceName;
        }

        public MediaDeviceKey DeepCopy() => new MediaDeviceKey(this);

        /// <summary>
        /// Compares type, id and name with ordinal string equality. The class does not overload ==,
        /// so == between two keys still compares references.
        /// </summary>
        public bool Equals(MediaDeviceKey other)
        {
            return !ReferenceEquals(other, null) && DeviceType == other.DeviceType && DeviceId == other.DeviceId && DeviceName == other.DeviceName;
        }

        public override bool Equals(object obj) => Equals(obj as MediaDeviceKey);

        public override int GetHashCode()
        {
            unchecked
            {
                // DeviceName is left out of the hash, which keeps it consistent with Equals: keys
                // that differ only by name share a hash and are then told apart by Equals. For
                // example, an enum value of 2 contributes 794 before the XOR with the id's hash.
                return ((int)DeviceType * 397) ^ (DeviceId ?? string.Empty).GetHashCode();
            }
        }

        public override string ToString() => $"{DeviceType} [{DeviceId}] {DeviceName}";
    }

    /// <summary>
    /// The displays of the desktop, as the media engine lists them.
    /// </summary>
    [Serializable]
    public class DisplayDeviceSet : Collection<DisplayDevice>
    {
    }

    /// <summary>
    /// A screen rectangle in desktop coordinates.
    /// </summary>
    [Serializable]
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public sealed class DesktopRect : IEquatable<DesktopRect>
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        /// <summary>
        /// MemberwiseClone is enough for a full copy here, because all four fields are ints.
        /// </summary>
        public DesktopRect DeepCopy() => (DesktopRect)MemberwiseClone();

        public bool Equals(DesktopRect other)
        {
            // Two rectangles are equal only when all four edges match exactly.
            return !ReferenceEquals(other, null) && Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        }

        public override bool Equals(object obj) => Equals(obj as DesktopRect);

        /// <summary>
        /// Each edge is shifted into its own byte position before the XOR. For example, (1, 2, 3,
        /// 4) gives 1 ^ 512 ^ 196608 ^ 67108864 = 67305985. Larger values overlap and lose their
        /// high bits, which only weakens the spread of hashes and never breaks equality.
        /// </summary>
        public override int GetHashCode() => Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24);

        /// <summary>
        /// Two null references are equal, a null reference is never equal to an instance, and
        /// otherwise the comparison goes to Equals.
        /// </summary>
        public static bool operator ==(DesktopRect left, DesktopRect right) => ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);

        public static bool operator !=(DesktopRect left, DesktopRect right) => !(left == right);

        public override string ToString() => $"({Left}, {Top}, {Right}, {Bottom})";
    }
}

namespace SeldaNix.MediaClient.DTOs
{
    /// <summary>
    /// The name under which a participant is shown.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(Converters.VisualParticipantNameConverter))]
    public sealed class VisualParticipantName : IEquatable<VisualParticipantName>
    {
        private readonly string name;

        public VisualParticipantName(string name)
        {
            // Null is stored as an empty string, so GetHashCode and ToString never see null.
            this.name = name ?? string.Empty;
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of the stored names.
        /// </summary>
        public bool Equals(VisualParticipantName other) => !ReferenceEquals(other, null) && name == other.name;

        public override bool Equals(object obj) => Equals(obj as VisualParticipantName);

        public override int GetHashCode() => name.GetHashCode();

        public override string ToString() => name;

        /// <summary>
        /// The tag shown beside the name (the participant name control's ExternalTag). The name's
        /// wire form is one string, which carries no tag, so it stays empty.
        /// </summary>
        public string ExternalTag { get; } = string.Empty;
    }
}
