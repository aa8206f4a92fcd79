/*
 * Defines two protobuf message classes: one carries the settings for a content share, and the
 * other identifies a share participant. Each class keeps its fields in private backing fields that
 * start at proto3 defaults (the None enum value, an empty string, false, or a null sub-message).
 * WriteTo emits only non-default fields, CalculateSize counts only those, and MergeFrom(other)
 * copies only those. Parsing runs through the static Parser, which builds an empty instance and
 * fills it from a CodedInputStream by dispatching on wire tags. Tags the class does not recognize
 * are kept in _unknownFields and written back out, and Clone, Equals and GetHashCode take them
 * into account.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {

#region Messages
/// <summary>
///* ContentShareInfo
///Description: Information identifying the content or presentation share.
///This will provide the sharing mode and participant/sharer
///info as well as the device considerations DN is this user
///particpating in the audio sharing call, etc.
/// </summary>
public sealed partial class ContentShareInfo : pb::IMessage<ContentShareInfo> {
  /// <summary>
  /// The factory lambda gives the parser a fresh, empty instance for every parse, so state from one
  /// parse never leaks into the next.
  /// </summary>
  private static readonly pb::MessageParser<ContentShareInfo> _parser = new pb::MessageParser<ContentShareInfo>(() => new ContentShareInfo());
  /// <summary>
  /// Stays null until an unrecognized tag is read or merged in, and every member that uses it
  /// checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ContentShareInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 7 must match this message's position in the reflection descriptor's message list; if
    // that order changes, Descriptor would describe a different message.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[7]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ContentShareInfo() {
    // The call does nothing unless another part of this partial class implements OnConstruction,
    // and it also runs for copies because the copy constructor chains to this one.
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ContentShareInfo(ContentShareInfo other) : this() {
    // Enum, bool and string values are assigned directly because they are values or immutable, so
    // the copy can share them safely.
    shareType_ = other.shareType_;
    // Nested messages are deep-cloned so that changing a sub-message on the copy cannot change the
    // original, and a null sub-message stays null.
    AppSharing = other.appSharing_ != null ? other.AppSharing.Clone() : null;
    WinSharing = other.winSharing_ != null ? other.WinSharing.Clone() : null;
    DeviceSharing = other.deviceSharing_ != null ? other.DeviceSharing.Clone() : null;
    audioSharingEnabled_ = other.audioSharingEnabled_;
    AudioShareSettings = other.audioShareSettings_ != null ? other.AudioShareSettings.Clone() : null;
    monitorDeviceName_ = other.monitorDeviceName_;
    SharingGeometry = other.sharingGeometry_ != null ? other.SharingGeometry.Clone() : null;
    // The unknown fields are cloned as well, so a copy serializes to the same bytes as its source.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ContentShareInfo Clone() {
    return new ContentShareInfo(this);
  }

  /// <summary>The content sharing type.</summary>
  public const int ShareTypeFieldNumber = 1;
  /// <summary>
  /// None is the default and counts as unset: WriteTo, CalculateSize, GetHashCode and MergeFrom all
  /// skip it.
  /// </summary>
  private global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType shareType_ = global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType ShareType {
    get { return shareType_; }
    set {
      shareType_ = value;
    }
  }

  /// <summary>Configuration for application content sharing.</summary>
  public const int AppSharingFieldNumber = 2;
  /// <summary>
  /// Null means absent; MergeFrom creates an instance on demand, so callers can leave this unset.
  /// </summary>
  private global::SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings appSharing_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings AppSharing {
    get { return appSharing_; }
    set {
      appSharing_ = value;
    }
  }

  /// <summary>Configuration for window content sharing.</summary>
  public const int WinSharingFieldNumber = 3;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings winSharing_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings WinSharing {
    get { return winSharing_; }
    set {
      winSharing_ = value;
    }
  }

  /// <summary>Configuration for device content sharing.</summary>
  public const int DeviceSharingFieldNumber = 4;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings deviceSharing_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings DeviceSharing {
    get { return deviceSharing_; }
    set {
      deviceSharing_ = value;
    }
  }

  /// <summary>
  ///* Audio Sharing Settings
  ///
  ///Indicates if audio sharing is enabled - if so, then the settings
  ///must be applied before starting the content share session
  /// </summary>
  public const int AudioSharingEnabledFieldNumber = 5;
  private bool audioSharingEnabled_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool AudioSharingEnabled {
    get { return audioSharingEnabled_; }
    set {
      audioSharingEnabled_ = value;
    }
  }

  /// <summary>
  /// If audio sharing is enabled the device settings need to be setup
  ///before CUI initiated the session - this is the container that
  ///will contain those settings
  /// </summary>
  public const int AudioShareSettingsFieldNumber = 6;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings audioShareSettings_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings AudioShareSettings {
    get { return audioShareSettings_; }
    set {
      audioShareSettings_ = value;
    }
  }

  /// <summary>
  ///* MonitorDeviceName
  ///Used only on Windows platform
  ///Optional- if provided the CUI will attempt to start the sharing
  ///session for the monitor device with the name provided
  ///Otherwise the monitor that the CUI is on will be used
  ///For Full Desktop window share it will always be the
  ///desktop whose sharing started unless this parameter is set
  ///and it matches one of the monitor names
  /// </summary>
  public const int MonitorDeviceNameFieldNumber = 7;
  /// <summary>
  /// Starts as an empty string rather than null, so the Length checks elsewhere never see a null.
  /// </summary>
  private string monitorDeviceName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string MonitorDeviceName {
    get { return monitorDeviceName_; }
    set {
      // Null is rejected with an exception; use an empty string to clear the field, since empty is
      // treated as unset and is not serialized.
      monitorDeviceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Configuration for content share geometry.</summary>
  public const int SharingGeometryFieldNumber = 8;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry sharingGeometry_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry SharingGeometry {
    get { return sharingGeometry_; }
    set {
      sharingGeometry_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // A non-ContentShareInfo argument becomes null through the as cast, so the typed overload
    // returns false.
    return Equals(other as ContentShareInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ContentShareInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ShareType != other.ShareType) return false;
    // object.Equals handles the null cases: two nulls are equal, and a null never equals a set
    // sub-message.
    if (!object.Equals(AppSharing, other.AppSharing)) return false;
    if (!object.Equals(WinSharing, other.WinSharing)) return false;
    if (!object.Equals(DeviceSharing, other.DeviceSharing)) return false;
    if (AudioSharingEnabled != other.AudioSharingEnabled) return false;
    if (!object.Equals(AudioShareSettings, other.AudioShareSettings)) return false;
    if (MonitorDeviceName != other.MonitorDeviceName) return false;
    if (!object.Equals(SharingGeometry, other.SharingGeometry)) return false;
    // Unknown fields take part in equality, so two messages with the same known fields but
    // different unknown data are not equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // The hash starts at 1 and XORs in each field that differs from its default, which keeps unset
    // fields out of the result.
    int hash = 1;
    if (ShareType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType.None) hash ^= ShareType.GetHashCode();
    if (appSharing_ != null) hash ^= AppSharing.GetHashCode();
    if (winSharing_ != null) hash ^= WinSharing.GetHashCode();
    if (deviceSharing_ != null) hash ^= DeviceSharing.GetHashCode();
    if (AudioSharingEnabled != false) hash ^= AudioSharingEnabled.GetHashCode();
    if (audioShareSettings_ != null) hash ^= AudioShareSettings.GetHashCode();
    if (MonitorDeviceName.Length != 0) hash ^= MonitorDeviceName.GetHashCode();
    if (sharingGeometry_ != null) hash ^= SharingGeometry.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Produces JSON text for logging and debugging, not the binary wire form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ShareType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType.None) {
      // Tag 8 is (field 1 << 3) | wire type 0, the varint type used for the enum.
      output.WriteRawTag(8);
      output.WriteEnum((int) ShareType);
    }
    if (appSharing_ != null) {
      // Tag 18 is (2 << 3) | 2, the length-delimited type; WriteMessage writes the sub-message's
      // length and then its bytes.
      output.WriteRawTag(18);
      output.WriteMessage(AppSharing);
    }
    if (winSharing_ != null) {
      output.WriteRawTag(26);
      output.WriteMessage(WinSharing);
    }
    if (deviceSharing_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(DeviceSharing);
    }
    if (AudioSharingEnabled != false) {
      // Tag 40 is (5 << 3) | 0; it is written only when the value is true, because false is the
      // default.
      output.WriteRawTag(40);
      output.WriteBool(AudioSharingEnabled);
    }
    if (audioShareSettings_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(AudioShareSettings);
    }
    if (MonitorDeviceName.Length != 0) {
      // Tag 58 is (7 << 3) | 2; the string is written as a length prefix followed by its UTF-8
      // bytes.
      output.WriteRawTag(58);
      output.WriteString(MonitorDeviceName);
    }
    if (sharingGeometry_ != null) {
      // Tag 66 is (8 << 3) | 2 for the geometry sub-message.
      output.WriteRawTag(66);
      output.WriteMessage(SharingGeometry);
    }
    if (_unknownFields != null) {
      // Unknown fields are written after all known fields, so a message passes through this code
      // without losing data it does not understand.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    // The result must equal the number of bytes WriteTo produces, and both use the same conditions
    // for skipping default values.
    int size = 0;
    if (ShareType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType.None) {
      // Each "1 +" is the single tag byte; all eight field numbers are at most 15, so every tag
      // fits in one varint byte.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ShareType);
    }
    if (appSharing_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AppSharing);
    }
    if (winSharing_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(WinSharing);
    }
    if (deviceSharing_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceSharing);
    }
    if (AudioSharingEnabled != false) {
      // One tag byte plus one byte for the encoded bool value.
      size += 1 + 1;
    }
    if (audioShareSettings_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AudioShareSettings);
    }
    if (MonitorDeviceName.Length != 0) {
      // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so a name like "ABC" adds
      // 1 + (1 + 3) = 5 bytes.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MonitorDeviceName);
    }
    if (sharingGeometry_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(SharingGeometry);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ContentShareInfo other) {
    // Merging a null message is a no-op.
    if (other == null) {
      return;
    }
    // Scalars are copied only when set in other, so a merge can never reset a field to its
    // default; for example, if this has some ShareType and other has None, this keeps its value.
    if (other.ShareType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType.None) {
      ShareType = other.ShareType;
    }
    if (other.appSharing_ != null) {
      // An empty target is created first, so the nested MergeFrom can combine field by field
      // instead of replacing the whole sub-message.
      if (appSharing_ == null) {
        appSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings();
      }
      AppSharing.MergeFrom(other.AppSharing);
    }
    if (other.winSharing_ != null) {
      if (winSharing_ == null) {
        winSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings();
      }
      WinSharing.MergeFrom(other.WinSharing);
    }
    if (other.deviceSharing_ != null) {
      if (deviceSharing_ == null) {
        deviceSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings();
      }
      DeviceSharing.MergeFrom(other.DeviceSharing);
    }
    if (other.AudioSharingEnabled != false) {
      AudioSharingEnabled = other.AudioSharingEnabled;
    }
    if (other.audioShareSettings_ != null) {
      if (audioShareSettings_ == null) {
        audioShareSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings();
      }
      AudioShareSettings.MergeFrom(other.AudioShareSettings);
    }
    if (other.MonitorDeviceName.Length != 0) {
      // A non-empty name in other replaces this one; an empty name in other leaves this one
      // unchanged.
      MonitorDeviceName = other.MonitorDeviceName;
    }
    if (other.sharingGeometry_ != null) {
      if (sharingGeometry_ == null) {
        sharingGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry();
      }
      SharingGeometry.MergeFrom(other.SharingGeometry);
    }
    // The two unknown field sets are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; within a message the fields
    // can arrive in any order and can repeat.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag without a case, including a known field number sent with a different wire
          // type, is saved as an unknown field instead of causing an error.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // The integer is cast straight to the enum, so values the enum does not name are kept as
          // their number rather than rejected.
          shareType_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareType) input.ReadEnum();
          break;
        }
        case 18: {
          // An existing instance is reused, so if the same sub-message field appears more than
          // once, the later data merges into the earlier.
          if (appSharing_ == null) {
            appSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ApplicationSharingSettings();
          }
          input.ReadMessage(appSharing_);
          break;
        }
        case 26: {
          if (winSharing_ == null) {
            winSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.WindowSharingSettings();
          }
          input.ReadMessage(winSharing_);
          break;
        }
        case 34: {
          if (deviceSharing_ == null) {
            deviceSharing_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.DeviceSharingSettings();
          }
          input.ReadMessage(deviceSharing_);
          break;
        }
        case 40: {
          // A later occurrence of the field overwrites an earlier one.
          AudioSharingEnabled = input.ReadBool();
          break;
        }
        case 50: {
          if (audioShareSettings_ == null) {
            audioShareSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.AudioContentShareSettings();
          }
          input.ReadMessage(audioShareSettings_);
          break;
        }
        case 58: {
          // Assigning through the property runs the null check from the setter.
          MonitorDeviceName = input.ReadString();
          break;
        }
        case 66: {
          if (sharingGeometry_ == null) {
            sharingGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareGeometry();
          }
          input.ReadMessage(sharingGeometry_);
          break;
        }
      }
    }
  }

}

/// <summary>
///* ContentShareParticipantInfo
///Description: Information identify the content share participant.
/// </summary>
public sealed partial class ContentShareParticipantInfo : pb::IMessage<ContentShareParticipantInfo> {
  /// <summary>
  /// ContentShareParticipantInfo follows the same pattern with two fields, an enum type and a
  /// string id, and gets a fresh instance for each parse.
  /// </summary>
  private static readonly pb::MessageParser<ContentShareParticipantInfo> _parser = new pb::MessageParser<ContentShareParticipantInfo>(() => new ContentShareParticipantInfo());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<ContentShareParticipantInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 8 must match this message's position in the reflection descriptor's message list, just
    // after ContentShareInfo.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[8]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ContentShareParticipantInfo() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ContentShareParticipantInfo(ContentShareParticipantInfo other) : this() {
    // Both fields are an enum and an immutable string, so a shallow copy of the fields already
    // gives an independent message.
    participantType_ = other.participantType_;
    participantId_ = other.participantId_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public ContentShareParticipantInfo Clone() {
    return new ContentShareParticipantInfo(this);
  }

  /// <summary>The type of participant.</summary>
  public const int ParticipantTypeFieldNumber = 1;
  /// <summary>
  /// None is the default and counts as unset, so it is never written and never overrides another
  /// value in MergeFrom.
  /// </summary>
  private global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType participantType_ = global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType ParticipantType {
    get { return participantType_; }
    set {
      participantType_ = value;
    }
  }

  /// <summary>* For USER participant type this is the userId.</summary>
  public const int ParticipantIdFieldNumber = 2;
  private string participantId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string ParticipantId {
    get { return participantId_; }
    set {
      // Null is rejected with an exception; an empty string is the unset value and is skipped when
      // writing.
      participantId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as ContentShareParticipantInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(ContentShareParticipantInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ParticipantType != other.ParticipantType) return false;
    // String comparison here is ordinal and by value.
    if (ParticipantId != other.ParticipantId) return false;
    // Unknown fields must match as well for the two messages to be equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Fields at their defaults are left out of the hash, so an unset participant hashes to 1 when
    // there are no unknown fields.
    if (ParticipantType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType.None) hash ^= ParticipantType.GetHashCode();
    if (ParticipantId.Length != 0) hash ^= ParticipantId.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ParticipantType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType.None) {
      // Tag 8 is (field 1 << 3) | varint wire type 0.
      output.WriteRawTag(8);
      output.WriteEnum((int) ParticipantType);
    }
    if (ParticipantId.Length != 0) {
      // Tag 18 is (field 2 << 3) | length-delimited wire type 2.
      output.WriteRawTag(18);
      output.WriteString(ParticipantId);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (ParticipantType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType.None) {
      // The size uses one tag byte plus the enum's varint size; small values take a single byte,
      // so such a type costs 2 bytes in total.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ParticipantType);
    }
    if (ParticipantId.Length != 0) {
      // For example, an id of 5 ASCII characters costs 1 tag byte + 1 length byte + 5 bytes = 7
      // bytes.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ParticipantId);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(ContentShareParticipantInfo other) {
    if (other == null) {
      return;
    }
    // Only values that are set in other overwrite this message, so None and empty strings never
    // clear existing data.
    if (other.ParticipantType != global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType.None) {
      ParticipantType = other.ParticipantType;
    }
    if (other.ParticipantId.Length != 0) {
      ParticipantId = other.ParticipantId;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognized tags are kept so that re-serializing this message keeps the data.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // The enum value is cast without range checks, so a number this code does not know
          // survives a round trip.
          participantType_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.ContentShareParticipantType) input.ReadEnum();
          break;
        }
        case 18: {
          // A later occurrence of the id on the wire replaces an earlier one.
          ParticipantId = input.ReadString();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
