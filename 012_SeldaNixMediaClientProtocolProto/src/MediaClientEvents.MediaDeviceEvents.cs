/*
 * Five protocol buffer message types carry media device event payloads: degradation strings, a
 * device attach outcome, a device error, a device collection with error text, and a message with
 * no declared fields. Each type fills itself tag by tag in MergeFrom(CodedInputStream) and writes
 * itself with WriteTo, whose byte count CalculateSize must match. Each also supports Clone and
 * field-wise Equals with a matching GetHashCode. Scalar fields holding their default (None, NotSet
 * or an empty string) are left off the wire, out of the hash and out of merges, so an unset field
 * and one set to its default look the same. Tags a type does not handle are kept in _unknownFields
 * and written back after the known fields.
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
/// Holds one repeated string field; the list is created with the object and never replaced, so it
/// is never null and an empty message simply has zero entries.
/// </summary>
public sealed class MediaDegradationEventArgs : pb::IMessage<MediaDegradationEventArgs> {
  /// <summary>
  /// Shared parser that builds a fresh instance and fills it through MergeFrom(CodedInputStream);
  /// the same parser object is handed out by the Parser property on every call.
  /// </summary>
  private static readonly pb::MessageParser<MediaDegradationEventArgs> _parser = new pb::MessageParser<MediaDegradationEventArgs>(() => new MediaDegradationEventArgs());
  /// <summary>
  /// Fields read with tags this type does not handle; stays null until one is seen, and each method
  /// below treats null as having none.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<MediaDegradationEventArgs> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Picks the descriptor by position in the shared file descriptor's message list, so this index
    // must stay in line with the order of messages there.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[16]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDegradationEventArgs() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDegradationEventArgs(MediaDegradationEventArgs other) : this() {
    // Clones the list so a later Add or Clear on the copy leaves the source untouched; strings are
    // immutable, so sharing the elements themselves is enough.
    degradations_ = other.degradations_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDegradationEventArgs Clone() {
    // Clone goes through the copy constructor, so a field added to the class must also be copied
    // there or clones will silently lose it.
    return new MediaDegradationEventArgs(this);
  }

  /// <summary>Field number for the "degradations" field.</summary>
  public const int DegradationsFieldNumber = 1;
  /// <summary>
  /// Codec for field 1 with the length-delimited wire type: tag 10 is (1 &lt;&lt; 3) | 2, and each
  /// string goes out as its own tagged entry.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_degradations_codec
      = pb::FieldCodec.ForString(10);
  /// <summary>
  /// Readonly and exposed only through a getter, so callers edit the live list in place rather than
  /// swapping in another one.
  /// </summary>
  private readonly pbc::RepeatedField<string> degradations_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<string> Degradations {
    get { return degradations_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // An object of another type becomes null through 'as' and so compares unequal.
    return Equals(other as MediaDegradationEventArgs);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(MediaDegradationEventArgs other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // List equality compares count and elements in order, so ["a","b"] and ["b","a"] are not
    // equal.
    if(!degradations_.Equals(other.degradations_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    // Starts at 1 and XORs in each part; parts that Equals treats as equal add the same value, so
    // equal messages hash alike.
    int hash = 1;
    hash ^= degradations_.GetHashCode();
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
    // Writes one tag-10 entry per string in list order; an empty list writes nothing at all.
    degradations_.WriteTo(output, _repeated_degradations_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    // Must add up to exactly the bytes WriteTo emits. For ["ab"] it is 1 tag byte + 1 length byte
    // + 2 data bytes = 4.
    size += degradations_.CalculateSize(_repeated_degradations_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(MediaDegradationEventArgs other) {
    // A null source is ignored rather than raising an error.
    if (other == null) {
      return;
    }
    // Appends the other list rather than replacing this one, so merging ["a"] into ["a"] gives
    // ["a","a"]; duplicates are kept.
    degradations_.Add(other.degradations_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop; a tag seen more than once is
    // handled each time it appears.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any other tag, including field 1 sent with a different wire type, is stored as an
        // unknown field instead of failing the parse.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Adds to the end of the list, so repeated occurrences build up in the order they arrive
          // on the wire.
          degradations_.AddEntriesFrom(input, _repeated_degradations_codec);
          break;
        }
      }
    }
  }
}

/// <summary>
/// Reports a device attach as device type, id, name, attach result and attach error in fields 1 to
/// 5. The enums default to None or NotSet and the strings to empty, and those defaults count as
/// absent in every method below.
/// </summary>
public sealed class MediaDeviceAttachedEventArgs : pb::IMessage<MediaDeviceAttachedEventArgs> {
  private static readonly pb::MessageParser<MediaDeviceAttachedEventArgs> _parser = new pb::MessageParser<MediaDeviceAttachedEventArgs>(() => new MediaDeviceAttachedEventArgs());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<MediaDeviceAttachedEventArgs> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[17]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceAttachedEventArgs() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceAttachedEventArgs(MediaDeviceAttachedEventArgs other) : this() {
    // Enums are values and strings are immutable, so plain assignment gives an independent copy.
    deviceType_ = other.deviceType_;
    deviceId_ = other.deviceId_;
    deviceName_ = other.deviceName_;
    deviceAttachResult_ = other.deviceAttachResult_;
    deviceAttachError_ = other.deviceAttachError_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceAttachedEventArgs Clone() {
    return new MediaDeviceAttachedEventArgs(this);
  }

  /// <summary>Field number for the "deviceType" field.</summary>
  public const int DeviceTypeFieldNumber = 1;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType deviceType_ = global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType DeviceType {
    get { return deviceType_; }
    set {
      deviceType_ = value;
    }
  }

  /// <summary>Field number for the "deviceId" field.</summary>
  public const int DeviceIdFieldNumber = 2;
  /// <summary>
  /// Strings start empty rather than null, which lets every Length check below skip a null test.
  /// </summary>
  private string deviceId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string DeviceId {
    get { return deviceId_; }
    set {
      // Rejects null with an exception, so DeviceId is never null; assign an empty string to clear
      // it.
      deviceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "deviceName" field.</summary>
  public const int DeviceNameFieldNumber = 3;
  private string deviceName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string DeviceName {
    get { return deviceName_; }
    set {
      deviceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "deviceAttachResult" field.</summary>
  public const int DeviceAttachResultFieldNumber = 4;
  /// <summary>
  /// NotSet is the default, so an event whose result is NotSet sends no field 4 at all.
  /// </summary>
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType deviceAttachResult_ = global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType.NotSet;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType DeviceAttachResult {
    get { return deviceAttachResult_; }
    set {
      deviceAttachResult_ = value;
    }
  }

  /// <summary>Field number for the "deviceAttachError" field.</summary>
  public const int DeviceAttachErrorFieldNumber = 5;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType deviceAttachError_ = global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType DeviceAttachError {
    get { return deviceAttachError_; }
    set {
      deviceAttachError_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as MediaDeviceAttachedEventArgs);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(MediaDeviceAttachedEventArgs other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares every declared field, defaults included; string != compares content, not
    // references.
    if (DeviceType != other.DeviceType) return false;
    if (DeviceId != other.DeviceId) return false;
    if (DeviceName != other.DeviceName) return false;
    if (DeviceAttachResult != other.DeviceAttachResult) return false;
    if (DeviceAttachError != other.DeviceAttachError) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Only non-default values are mixed in, which matches the wire rule and still keeps equal
    // messages hashing alike, since a default field compares equal to the same default.
    if (DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) hash ^= DeviceType.GetHashCode();
    if (DeviceId.Length != 0) hash ^= DeviceId.GetHashCode();
    if (DeviceName.Length != 0) hash ^= DeviceName.GetHashCode();
    if (DeviceAttachResult != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType.NotSet) hash ^= DeviceAttachResult.GetHashCode();
    if (DeviceAttachError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) hash ^= DeviceAttachError.GetHashCode();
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
    // Each tag is (field number << 3) | wire type: 8 is field 1 as a varint, 18 and 26 are fields
    // 2 and 3 length-delimited, 32 and 40 are fields 4 and 5 as varints. Fields go out in
    // field-number order.
    if (DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) {
      output.WriteRawTag(8);
      // The enum goes out as its int value in varint form, so a number with no named member still
      // round-trips.
      output.WriteEnum((int) DeviceType);
    }
    if (DeviceId.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(DeviceId);
    }
    if (DeviceName.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(DeviceName);
    }
    if (DeviceAttachResult != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType.NotSet) {
      output.WriteRawTag(32);
      output.WriteEnum((int) DeviceAttachResult);
    }
    if (DeviceAttachError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) {
      output.WriteRawTag(40);
      output.WriteEnum((int) DeviceAttachError);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) {
      // The leading 1 is the tag byte, which is enough because each field number here is below 16.
      // An enum whose int value is 2 costs 1 + 1 = 2 bytes; DeviceId "abc" costs 1 tag + 1 length
      // + 3 = 5.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DeviceType);
    }
    if (DeviceId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceId);
    }
    if (DeviceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceName);
    }
    if (DeviceAttachResult != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType.NotSet) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DeviceAttachResult);
    }
    if (DeviceAttachError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DeviceAttachError);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(MediaDeviceAttachedEventArgs other) {
    if (other == null) {
      return;
    }
    // Only non-default values are copied, so a merge cannot reset a field: an empty DeviceId in
    // other leaves this DeviceId as it was.
    if (other.DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) {
      DeviceType = other.DeviceType;
    }
    if (other.DeviceId.Length != 0) {
      DeviceId = other.DeviceId;
    }
    if (other.DeviceName.Length != 0) {
      DeviceName = other.DeviceName;
    }
    if (other.DeviceAttachResult != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType.NotSet) {
      DeviceAttachResult = other.DeviceAttachResult;
    }
    if (other.DeviceAttachError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) {
      DeviceAttachError = other.DeviceAttachError;
    }
    // Unknown fields from both sides are combined rather than one replacing the other.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          // The read int is cast straight into the backing field, so a value the enum does not
          // name is stored as-is rather than rejected.
          deviceType_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType) input.ReadEnum();
          break;
        }
        case 18: {
          // Strings go through the property and pass its null check; a later repeat of the tag
          // overwrites the earlier value.
          DeviceId = input.ReadString();
          break;
        }
        case 26: {
          DeviceName = input.ReadString();
          break;
        }
        case 32: {
          deviceAttachResult_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceAttachResultType) input.ReadEnum();
          break;
        }
        case 40: {
          deviceAttachError_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType) input.ReadEnum();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Reports a device error with the same type, id and name fields as the attach event, plus the
/// error as field 4; with no attach result here, its error enum uses tag 32 where the attach event
/// uses 40.
/// </summary>
public sealed class MediaDeviceErrorEventArgs : pb::IMessage<MediaDeviceErrorEventArgs> {
  private static readonly pb::MessageParser<MediaDeviceErrorEventArgs> _parser = new pb::MessageParser<MediaDeviceErrorEventArgs>(() => new MediaDeviceErrorEventArgs());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<MediaDeviceErrorEventArgs> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[18]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceErrorEventArgs() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceErrorEventArgs(MediaDeviceErrorEventArgs other) : this() {
    deviceType_ = other.deviceType_;
    deviceId_ = other.deviceId_;
    deviceName_ = other.deviceName_;
    deviceError_ = other.deviceError_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceErrorEventArgs Clone() {
    return new MediaDeviceErrorEventArgs(this);
  }

  /// <summary>Field number for the "deviceType" field.</summary>
  public const int DeviceTypeFieldNumber = 1;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType deviceType_ = global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType DeviceType {
    get { return deviceType_; }
    set {
      deviceType_ = value;
    }
  }

  /// <summary>Field number for the "deviceId" field.</summary>
  public const int DeviceIdFieldNumber = 2;
  private string deviceId_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string DeviceId {
    get { return deviceId_; }
    set {
      // Same null rule as the other string setters: null throws, an empty string clears the field.
      deviceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "deviceName" field.</summary>
  public const int DeviceNameFieldNumber = 3;
  private string deviceName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string DeviceName {
    get { return deviceName_; }
    set {
      deviceName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "deviceError" field.</summary>
  public const int DeviceErrorFieldNumber = 4;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType deviceError_ = global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType DeviceError {
    get { return deviceError_; }
    set {
      deviceError_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as MediaDeviceErrorEventArgs);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(MediaDeviceErrorEventArgs other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (DeviceType != other.DeviceType) return false;
    if (DeviceId != other.DeviceId) return false;
    if (DeviceName != other.DeviceName) return false;
    if (DeviceError != other.DeviceError) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) hash ^= DeviceType.GetHashCode();
    if (DeviceId.Length != 0) hash ^= DeviceId.GetHashCode();
    if (DeviceName.Length != 0) hash ^= DeviceName.GetHashCode();
    if (DeviceError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) hash ^= DeviceError.GetHashCode();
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
    if (DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) {
      output.WriteRawTag(8);
      output.WriteEnum((int) DeviceType);
    }
    if (DeviceId.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(DeviceId);
    }
    if (DeviceName.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(DeviceName);
    }
    // DeviceError is field 4 with the varint wire type, hence tag 32 = (4 << 3) | 0.
    if (DeviceError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) {
      output.WriteRawTag(32);
      output.WriteEnum((int) DeviceError);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DeviceType);
    }
    if (DeviceId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceId);
    }
    if (DeviceName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceName);
    }
    if (DeviceError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) {
      // Enum size is the varint length of its int value; values from 0 to 127 take a single byte,
      // giving 2 bytes with the tag.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DeviceError);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(MediaDeviceErrorEventArgs other) {
    if (other == null) {
      return;
    }
    if (other.DeviceType != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType.None) {
      DeviceType = other.DeviceType;
    }
    if (other.DeviceId.Length != 0) {
      DeviceId = other.DeviceId;
    }
    if (other.DeviceName.Length != 0) {
      DeviceName = other.DeviceName;
    }
    // As in the attach event, a None error in other leaves the current error in place.
    if (other.DeviceError != global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType.None) {
      DeviceError = other.DeviceError;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 8: {
          deviceType_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceType) input.ReadEnum();
          break;
        }
        case 18: {
          DeviceId = input.ReadString();
          break;
        }
        case 26: {
          DeviceName = input.ReadString();
          break;
        }
        case 32: {
          // Cast into the backing field without a check; an unnamed value is kept as its number.
          deviceError_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceErrorType) input.ReadEnum();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Carries an optional MediaDeviceCollection sub-message as field 1 and an error string as field 2.
/// Devices has no default instance: null means absent, and a collection that is present but empty
/// is still written.
/// </summary>
public sealed class MediaDeviceEventArgs : pb::IMessage<MediaDeviceEventArgs> {
  private static readonly pb::MessageParser<MediaDeviceEventArgs> _parser = new pb::MessageParser<MediaDeviceEventArgs>(() => new MediaDeviceEventArgs());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<MediaDeviceEventArgs> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[19]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceEventArgs() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceEventArgs(MediaDeviceEventArgs other) : this() {
    // Deep-copies the sub-message when present so the clone does not share the collection; null
    // stays null.
    devices_ = other.devices_ != null ? other.devices_.Clone() : null;
    error_ = other.error_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaDeviceEventArgs Clone() {
    return new MediaDeviceEventArgs(this);
  }

  /// <summary>Field number for the "devices" field.</summary>
  public const int DevicesFieldNumber = 1;
  /// <summary>
  /// Null until set or read; the setter accepts null, which removes the field.
  /// </summary>
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceCollection devices_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceCollection Devices {
    get { return devices_; }
    set {
      devices_ = value;
    }
  }

  /// <summary>Field number for the "error" field.</summary>
  public const int ErrorFieldNumber = 2;
  private string error_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string Error {
    get { return error_; }
    set {
      error_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as MediaDeviceEventArgs);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(MediaDeviceEventArgs other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals counts two nulls as equal and otherwise defers to the collection's own Equals.
    if (!object.Equals(Devices, other.Devices)) return false;
    if (Error != other.Error) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // A null collection adds nothing, matching WriteTo, which leaves it out.
    if (devices_ != null) hash ^= Devices.GetHashCode();
    if (Error.Length != 0) hash ^= Error.GetHashCode();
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
    if (devices_ != null) {
      // Tag 10 is field 1, length-delimited; WriteMessage writes the collection's size before its
      // bytes.
      output.WriteRawTag(10);
      output.WriteMessage(Devices);
    }
    if (Error.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Error);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (devices_ != null) {
      // ComputeMessageSize includes the length prefix: a collection of 3 bytes adds 1 tag byte + 1
      // length byte + 3 = 5.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Devices);
    }
    if (Error.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Error);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(MediaDeviceEventArgs other) {
    if (other == null) {
      return;
    }
    // Creates an empty collection if needed, then merges other's into it instead of taking other's
    // instance, so the two messages never share one object.
    if (other.devices_ != null) {
      if (devices_ == null) {
        devices_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceCollection();
      }
      Devices.MergeFrom(other.Devices);
    }
    if (other.Error.Length != 0) {
      Error = other.Error;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // A second tag-10 entry merges into the collection already read instead of starting
          // over, following the protobuf rule for a singular message field seen twice.
          if (devices_ == null) {
            devices_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaDeviceCollection();
          }
          input.ReadMessage(devices_);
          break;
        }
        case 18: {
          // A repeated tag 18 keeps the last string read.
          Error = input.ReadString();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Declares no fields, so its whole content is whatever unknown fields it was parsed with; a new
/// instance serializes to zero bytes.
/// </summary>
public sealed class MediaFailedEventArgs : pb::IMessage<MediaFailedEventArgs> {
  private static readonly pb::MessageParser<MediaFailedEventArgs> _parser = new pb::MessageParser<MediaFailedEventArgs>(() => new MediaFailedEventArgs());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<MediaFailedEventArgs> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[20]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaFailedEventArgs() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaFailedEventArgs(MediaFailedEventArgs other) : this() {
    // Unknown fields are the only state there is to copy.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public MediaFailedEventArgs Clone() {
    return new MediaFailedEventArgs(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as MediaFailedEventArgs);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(MediaFailedEventArgs other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Two instances are equal when neither holds unknown fields or both hold equal ones.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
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
    // Writes back the bytes of the tags it was parsed with, so fields this type does not declare
    // survive a read followed by a write.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(MediaFailedEventArgs other) {
    if (other == null) {
      return;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Every tag lands here, since no field is declared; nothing read is discarded.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }
}

#endregion
}

#endregion Designer generated code
