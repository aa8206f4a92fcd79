/*
 * Holds one device record as a protobuf message: three enum values, several identifier strings,
 * five flags, an int-keyed map of PairedMediaDevice entries and a source string. Bytes come in
 * through Parser or MergeFrom(CodedInputStream), which switches on each wire tag and keeps
 * unrecognized fields in _unknownFields. They go out through CalculateSize and WriteTo, which emit
 * only non-default fields in field-number order and then the unknown fields. The copy constructor,
 * Equals, GetHashCode, WriteTo, CalculateSize and both MergeFrom overloads each list every field,
 * so a new field has to be added to all of them.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace SeldaNix.MediaClient.Protocol.Protobuf {
    /// <summary>
    /// Implementing IMessage&lt;MediaDevice&gt; lets the protobuf runtime parse, serialize, merge
    /// and format it. Instances are mutable and every setter replaces its field in place.
    /// </summary>
    public sealed class MediaDevice : Google.Protobuf.IMessage<MediaDevice> {
        /// <summary>
        /// Collects fields read from input whose tags match no case in MergeFrom(CodedInputStream).
        /// It stays null until one arrives, and it is written back after the known fields so that
        /// data survives a read-write round trip.
        /// </summary>
        private Google.Protobuf.UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<MediaDevice> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
            // 27 is this message's position in the reflection descriptor's list of message types.
            // It has to stay in step with the schema order, or reflection and the JSON text from
            // ToString would describe a different message.
            get { return MediaClientModelsReflection.Descriptor.MessageTypes[27]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDevice() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDevice(MediaDevice other) : this() {
          audioDeviceRoleType_ = other.audioDeviceRoleType_;
          mediaDeviceConnectionType_ = other.mediaDeviceConnectionType_;
          deviceDescription_ = other.deviceDescription_;
          deviceFriendlyName_ = other.deviceFriendlyName_;
          deviceId_ = other.deviceId_;
          deviceKey_ = other.deviceKey_;
          deviceName_ = other.deviceName_;
          mediaDeviceType_ = other.mediaDeviceType_;
          hardwareId_ = other.hardwareId_;
          isBlacklisted_ = other.isBlacklisted_;
          isBuiltIn_ = other.isBuiltIn_;
          isDefault_ = other.isDefault_;
          isJackAvailable_ = other.isJackAvailable_;
          isSelected_ = other.isSelected_;
          pairedMediaDevices_ = other.pairedMediaDevices_.Clone();
          deviceSource_ = other.deviceSource_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDevice Clone() {
          // Delegates to the copy constructor, so the clone's paired-device map is independent of
          // this one.
          return new MediaDevice(this);
        }//End Clone()

        /// <summary>
        /// The factory gives the parser a fresh, all-default instance for each message it reads.
        /// </summary>
        private readonly static pb::MessageParser<MediaDevice> _parser = new pb::MessageParser<MediaDevice>(() => new MediaDevice());

        /// <summary>
        /// Each field-number constant matches the wire tags used below, where tag = field number ×
        /// 8 + wire type. Field 1 as a varint (wire type 0) gives tag 8.
        /// </summary>
        public const int AudioDeviceRoleTypeFieldNumber = 1;
        /// <summary>
        /// An enum field starts at 0. Every method here treats 0 as unset and does not write it.
        /// </summary>
        private AudioDeviceRoleType audioDeviceRoleType_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public AudioDeviceRoleType AudioDeviceRoleType {
          get { return audioDeviceRoleType_; }
          set {
            audioDeviceRoleType_ = value;
          }
        }

        public const int MediaDeviceConnectionTypeFieldNumber = 2;
        private MediaDeviceConnectionType mediaDeviceConnectionType_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDeviceConnectionType MediaDeviceConnectionType {
          get { return mediaDeviceConnectionType_; }
          set {
            mediaDeviceConnectionType_ = value;
          }
        }

        public const int DeviceDescriptionFieldNumber = 3;
        /// <summary>
        /// String fields start as "" rather than null. The Length checks in GetHashCode, WriteTo,
        /// CalculateSize and MergeFrom depend on them never being null.
        /// </summary>
        private string deviceDescription_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceDescription {
          get { return deviceDescription_; }
          set {
            // CheckNotNull throws ArgumentNullException for null, which keeps the never-null rule
            // for this string. The other string setters do the same.
            deviceDescription_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        public const int DeviceFriendlyNameFieldNumber = 4;
        private string deviceFriendlyName_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceFriendlyName {
          get { return deviceFriendlyName_; }
          set {
            deviceFriendlyName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        public const int DeviceIdFieldNumber = 5;
        private string deviceId_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceId {
          get { return deviceId_; }
          set {
            deviceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        public const int DeviceKeyFieldNumber = 6;
        private string deviceKey_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceKey {
          get { return deviceKey_; }
          set {
            deviceKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        public const int DeviceNameFieldNumber = 7;
        private string deviceName_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceName {
          get { return deviceName_; }
          set {
            deviceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        public const int MediaDeviceTypeFieldNumber = 8;
        private MediaDeviceType mediaDeviceType_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public MediaDeviceType MediaDeviceType {
          get { return mediaDeviceType_; }
          set {
            mediaDeviceType_ = value;
          }
        }

        public const int HardwareIdFieldNumber = 9;
        private string hardwareId_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string HardwareId {
          get { return hardwareId_; }
          set {
            hardwareId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        public const int IsBlacklistedFieldNumber = 10;
        /// <summary>
        /// Flags default to false, and false is never written or merged, so an absent flag and an
        /// explicit false look the same.
        /// </summary>
        private bool isBlacklisted_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsBlacklisted {
          get { return isBlacklisted_; }
          set {
            isBlacklisted_ = value;
          }
        }

        public const int IsBuiltInFieldNumber = 11;
        private bool isBuiltIn_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsBuiltIn {
          get { return isBuiltIn_; }
          set {
            isBuiltIn_ = value;
          }
        }

        public const int IsDefaultFieldNumber = 12;
        private bool isDefault_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsDefault {
          get { return isDefault_; }
          set {
            isDefault_ = value;
          }
        }

        public const int IsJackAvailableFieldNumber = 13;
        private bool isJackAvailable_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsJackAvailable {
          get { return isJackAvailable_; }
          set {
            isJackAvailable_ = value;
          }
        }

        public const int IsSelectedFieldNumber = 14;
        private bool isSelected_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsSelected {
          get { return isSelected_; }
          set {
            isSelected_ = value;
          }
        }

        public const int PairedMediaDevicesFieldNumber = 15;
        /// <summary>
        /// The key codec uses tag 8 (field 1, varint) and the value codec uses tag 18 (field 2,
        /// length-delimited, read with PairedMediaDevice.Parser). 122 = 15 × 8 + 2 is the outer tag
        /// put before each entry, so every map entry is its own length-delimited record.
        /// </summary>
        private static readonly pbc::MapField<int, PairedMediaDevice>.Codec _map_pairedMediaDevices_codec
            = new pbc::MapField<int, PairedMediaDevice>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForMessage(18, global::SeldaNix.MediaClient.Protocol.Protobuf.PairedMediaDevice.Parser), 122);
        /// <summary>
        /// The field is readonly and exposed only through a getter, so callers can change the map's
        /// contents but cannot replace the map.
        /// </summary>
        private readonly pbc::MapField<int, PairedMediaDevice> pairedMediaDevices_ = new pbc::MapField<int, PairedMediaDevice>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::MapField<int, PairedMediaDevice> PairedMediaDevices {
          get { return pairedMediaDevices_; }
        }

        /// <summary>
        /// Field 16 is the first one whose tag no longer fits in one byte: 16 × 8 + 2 = 130, which
        /// as a varint is the bytes 130 then 1.
        /// </summary>
        public const int DeviceSourceFieldNumber = 16;
        private string deviceSource_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string DeviceSource {
          get { return deviceSource_; }
          set {
            deviceSource_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          // `as` gives null for any other type, and the typed Equals then returns false.
          return Equals(other as MediaDevice);
        }//End Equals

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(MediaDevice other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (AudioDeviceRoleType != other.AudioDeviceRoleType) return false;
          if (MediaDeviceConnectionType != other.MediaDeviceConnectionType) return false;
          if (DeviceDescription != other.DeviceDescription) return false;
          if (DeviceFriendlyName != other.DeviceFriendlyName) return false;
          if (DeviceId != other.DeviceId) return false;
          if (DeviceKey != other.DeviceKey) return false;
          if (DeviceName != other.DeviceName) return false;
          if (MediaDeviceType != other.MediaDeviceType) return false;
          if (HardwareId != other.HardwareId) return false;
          if (IsBlacklisted != other.IsBlacklisted) return false;
          if (IsBuiltIn != other.IsBuiltIn) return false;
          if (IsDefault != other.IsDefault) return false;
          if (IsJackAvailable != other.IsJackAvailable) return false;
          if (IsSelected != other.IsSelected) return false;
          if (!PairedMediaDevices.Equals(other.PairedMediaDevices)) return false;
          if (DeviceSource != other.DeviceSource) return false;
          return Equals(_unknownFields, other._unknownFields);
        }//End Equals

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Fields are XORed into a seed of 1. Default values are skipped, which matches WriteTo's
          // omission of them. The map's hash is always mixed in, even when the map is empty.
          int hash = 1;
          if (AudioDeviceRoleType != 0) hash ^= AudioDeviceRoleType.GetHashCode();
          if (MediaDeviceConnectionType != 0) hash ^= MediaDeviceConnectionType.GetHashCode();
          if (DeviceDescription.Length != 0) hash ^= DeviceDescription.GetHashCode();
          if (DeviceFriendlyName.Length != 0) hash ^= DeviceFriendlyName.GetHashCode();
          if (DeviceId.Length != 0) hash ^= DeviceId.GetHashCode();
          if (DeviceKey.Length != 0) hash ^= DeviceKey.GetHashCode();
          if (DeviceName.Length != 0) hash ^= DeviceName.GetHashCode();
          if (MediaDeviceType != 0) hash ^= MediaDeviceType.GetHashCode();
          if (HardwareId.Length != 0) hash ^= HardwareId.GetHashCode();
          if (IsBlacklisted != false) hash ^= IsBlacklisted.GetHashCode();
          if (IsBuiltIn != false) hash ^= IsBuiltIn.GetHashCode();
          if (IsDefault != false) hash ^= IsDefault.GetHashCode();
          if (IsJackAvailable != false) hash ^= IsJackAvailable.GetHashCode();
          if (IsSelected != false) hash ^= IsSelected.GetHashCode();
          hash ^= PairedMediaDevices.GetHashCode();
          if (DeviceSource.Length != 0) hash ^= DeviceSource.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }//End GetHashCode()

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          // Renders the message as JSON text through the descriptor, for logs and debugging rather
          // than for transport.
          return pb::JsonFormatter.ToDiagnosticString((pb::IMessage)this);
        }//End ToString

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (AudioDeviceRoleType != 0) {
            output.WriteRawTag(8);
            output.WriteEnum((int) AudioDeviceRoleType);
          }
          if (MediaDeviceConnectionType != 0) {
            output.WriteRawTag(16);
            output.WriteEnum((int) MediaDeviceConnectionType);
          }
          if (DeviceDescription.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(DeviceDescription);
          }
          if (DeviceFriendlyName.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(DeviceFriendlyName);
          }
          if (DeviceId.Length != 0) {
            output.WriteRawTag(42);
            output.WriteString(DeviceId);
          }
          if (DeviceKey.Length != 0) {
            output.WriteRawTag(50);
            output.WriteString(DeviceKey);
          }
          if (DeviceName.Length != 0) {
            output.WriteRawTag(58);
            output.WriteString(DeviceName);
          }
          if (MediaDeviceType != 0) {
            output.WriteRawTag(64);
            output.WriteEnum((int) MediaDeviceType);
          }
          if (HardwareId.Length != 0) {
            output.WriteRawTag(74);
            output.WriteString(HardwareId);
          }
          if (IsBlacklisted != false) {
            output.WriteRawTag(80);
            output.WriteBool(IsBlacklisted);
          }
          if (IsBuiltIn != false) {
            output.WriteRawTag(88);
            output.WriteBool(IsBuiltIn);
          }
          if (IsDefault != false) {
            output.WriteRawTag(96);
            output.WriteBool(IsDefault);
          }
          if (IsJackAvailable != false) {
            output.WriteRawTag(104);
            output.WriteBool(IsJackAvailable);
          }
          if (IsSelected != false) {
            output.WriteRawTag(112);
            output.WriteBool(IsSelected);
          }
          // One length-delimited record is written per entry under tag 122. An empty map writes
          // nothing.
          pairedMediaDevices_.WriteTo(output, _map_pairedMediaDevices_codec);
          if (DeviceSource.Length != 0) {
            // The two-byte varint form of tag 130 for field 16.
            output.WriteRawTag(130, 1);
            output.WriteString(DeviceSource);
          }
          // Unknown fields go last, so re-serializing a parsed message keeps data this class does
          // not recognize.
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }//End WriteTo()

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (AudioDeviceRoleType != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) AudioDeviceRoleType);
          }
          if (MediaDeviceConnectionType != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) MediaDeviceConnectionType);
          }
          if (DeviceDescription.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceDescription);
          }
          if (DeviceFriendlyName.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceFriendlyName);
          }
          if (DeviceId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceId);
          }
          if (DeviceKey.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceKey);
          }
          if (DeviceName.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceName);
          }
          if (MediaDeviceType != 0) {
            size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) MediaDeviceType);
          }
          if (HardwareId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(HardwareId);
          }
          if (IsBlacklisted != false) {
            // One tag byte plus a one-byte varint holding the true value.
            size += 1 + 1;
          }
          if (IsBuiltIn != false) {
            size += 1 + 1;
          }
          if (IsDefault != false) {
            size += 1 + 1;
          }
          if (IsJackAvailable != false) {
            size += 1 + 1;
          }
          if (IsSelected != false) {
            size += 1 + 1;
          }
          size += pairedMediaDevices_.CalculateSize(_map_pairedMediaDevices_codec);
          if (DeviceSource.Length != 0) {
            // 2 covers the two-byte tag of field 16.
            size += 2 + pb::CodedOutputStream.ComputeStringSize(DeviceSource);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }//End CalculateSize()

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(MediaDevice other) {
          if (other == null) {
            return;
          }
          if (other.AudioDeviceRoleType != 0) {
            AudioDeviceRoleType = other.AudioDeviceRoleType;
          }
          if (other.MediaDeviceConnectionType != 0) {
            MediaDeviceConnectionType = other.MediaDeviceConnectionType;
          }
          if (other.DeviceDescription.Length != 0) {
            DeviceDescription = other.DeviceDescription;
          }
          if (other.DeviceFriendlyName.Length != 0) {
            DeviceFriendlyName = other.DeviceFriendlyName;
          }
          if (other.DeviceId.Length != 0) {
            DeviceId = other.DeviceId;
          }
          if (other.DeviceKey.Length != 0) {
            DeviceKey = other.DeviceKey;
          }
          if (other.DeviceName.Length != 0) {
            DeviceName = other.DeviceName;
          }
          if (other.MediaDeviceType != 0) {
            MediaDeviceType = other.MediaDeviceType;
          }
          if (other.HardwareId.Length != 0) {
            HardwareId = other.HardwareId;
          }
          if (other.IsBlacklisted != false) {
            IsBlacklisted = other.IsBlacklisted;
          }
          if (other.IsBuiltIn != false) {
            IsBuiltIn = other.IsBuiltIn;
          }
          if (other.IsDefault != false) {
            IsDefault = other.IsDefault;
          }
          if (other.IsJackAvailable != false) {
            IsJackAvailable = other.IsJackAvailable;
          }
          if (other.IsSelected != false) {
            IsSelected = other.IsSelected;
          }
          // Adds other's paired-device entries into this map.
          pairedMediaDevices_.Add(other.pairedMediaDevices_);
          if (other.DeviceSource.Length != 0) {
            DeviceSource = other.DeviceSource;
          }
          // Keeps the unknown fields of both messages.
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }//End MergeFrom()

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // A tag that matches no case is stored rather than dropped. This includes a known
                // field number arriving with an unexpected wire type, because each case matches
                // the whole tag.
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                // The cast has no range check, so a numeric value the enum does not define is kept
                // and written back unchanged.
                audioDeviceRoleType_ = (AudioDeviceRoleType) input.ReadEnum();
                break;
              }
              case 16: {
                mediaDeviceConnectionType_ = (MediaDeviceConnectionType) input.ReadEnum();
                break;
              }
              case 26: {
                DeviceDescription = input.ReadString();
                break;
              }
              case 34: {
                DeviceFriendlyName = input.ReadString();
                break;
              }
              case 42: {
                DeviceId = input.ReadString();
                break;
              }
              case 50: {
                DeviceKey = input.ReadString();
                break;
              }
              case 58: {
                DeviceName = input.ReadString();
                break;
              }
              case 64: {
                mediaDeviceType_ = (MediaDeviceType) input.ReadEnum();
                break;
              }
              case 74: {
                HardwareId = input.ReadString();
                break;
              }
              case 80: {
                IsBlacklisted = input.ReadBool();
                break;
              }
              case 88: {
                IsBuiltIn = input.ReadBool();
                break;
              }
              case 96: {
                IsDefault = input.ReadBool();
                break;
              }
              case 104: {
                IsJackAvailable = input.ReadBool();
                break;
              }
              case 112: {
                IsSelected = input.ReadBool();
                break;
              }
              case 122: {
                // Each occurrence of tag 122 carries one map entry, which is decoded with the
                // paired-device codec.
                pairedMediaDevices_.AddEntriesFrom(input, _map_pairedMediaDevices_codec);
                break;
              }
              case 130: {
                // 130 is the decoded tag value for field 16. ReadTag has already consumed both of
                // its bytes.
                DeviceSource = input.ReadString();
                break;
              }
            }
          }
        }//End MergeFrom
    }//End MediaDevice Class
}//End SeldaNix.MediaClient.Protocol.Protobuf
