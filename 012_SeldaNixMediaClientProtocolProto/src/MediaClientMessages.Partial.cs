/*
 * Defines seven request messages for a media-client protocol, each implementing the
 * Google.Protobuf IMessage contract by hand: parse, copy, compare, hash, size and write. Three of
 * them (create, initialize, reset one stream) carry a single embedded message at field number 1,
 * and the other four carry no declared fields. Data enters through each class's static Parser,
 * which builds an empty instance and fills it with MergeFrom(CodedInputStream). It leaves through
 * WriteTo, whose byte count CalculateSize must predict exactly. In every class, fields the schema
 * does not declare go into _unknownFields, so they survive a read, a copy and a write unchanged.
 */
using Google.Protobuf;
namespace SeldaNix.MediaClient.Protocol.Protobuf
{


/// <summary>
/// Request holding one optional MediaClientSettings message; a null settings reference means the
/// field is absent and is neither written nor counted in the size.
/// </summary>
public sealed class CreateMediaClientRequest : Google.Protobuf.IMessage<CreateMediaClientRequest>
{

  /// <summary>
  /// Holds wire fields with tags this class does not recognise. It stays null until one is read or
  /// merged in, and every method here treats null as an empty set.
  /// </summary>
  private Google.Protobuf.UnknownFieldSet _unknownFields;

  // used for deserialization
  private static readonly Google.Protobuf.MessageParser<CreateMediaClientRequest> _parser = new Google.Protobuf.MessageParser<CreateMediaClientRequest>(() => new CreateMediaClientRequest());
  /// <summary>
  /// Parser.ParseFrom calls the factory given to _parser for a fresh empty instance and then feeds
  /// the bytes through MergeFrom(CodedInputStream), so parsing and merging share one code path.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<CreateMediaClientRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Picks entry 7 of the message list in the file's reflection descriptor. The index must stay
    // in step with that list, or reflection and JSON formatting would describe a different
    // message.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientMessagesReflection.Descriptor.MessageTypes[7]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    // The explicit interface member simply forwards to the static Descriptor, so reflection
    // through IMessage and direct static access see the same descriptor.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CreateMediaClientRequest() {

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CreateMediaClientRequest(CreateMediaClientRequest other) : this() {
    // Deep copy: the nested settings are cloned rather than shared, so later changes to the copy's
    // settings leave the source untouched; a null source field stays null.
    mediaClientSettings_ = other.mediaClientSettings_ != null ? other.mediaClientSettings_.Clone() : null;
    // The unknown fields are copied as well, so a clone written back out produces the same bytes
    // as the original.
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CreateMediaClientRequest Clone() {
    // Clone goes through the copy constructor, so any field added to the class must also be copied
    // there or clones will silently lose it.
    return new CreateMediaClientRequest(this);
  }

  /// <summary>Field number for the "MediaClientSettings" field.</summary>
  public const int MediaClientSettingsFieldNumber = 1;
  /// <summary>
  /// Backing field for field number 1; a null value means the field is not present.
  /// </summary>
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientSettings mediaClientSettings_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientSettings MediaClientSettings {
    get { return mediaClientSettings_; }
    set {
      // The setter stores the reference as given, with no copy and no null check, so the caller
      // and this message share the same settings object afterwards.
      mediaClientSettings_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as-cast turns a different type into null, which the typed overload then reports as not
    // equal.
    return Equals(other as CreateMediaClientRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(CreateMediaClientRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // The reference check is a shortcut only; the field comparison below would also return true
    // for the same instance.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals treats two nulls as equal and one null as unequal, and otherwise defers to the
    // settings type's own Equals, giving value equality field by field.
    if (!object.Equals(MediaClientSettings, other.MediaClientSettings)) return false;
    // Unknown fields take part in equality, so two messages with the same settings but different
    // unrecognised data compare as unequal.
    return object.Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // The hash starts at 1 and XORs in each present part, so a message with no settings and no
    // unknown fields always hashes to 1, matching how Equals treats such messages as equal.
    int hash = 1;
    if (mediaClientSettings_ != null) hash ^= MediaClientSettings.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text through the descriptor, meant for logs and debugging rather than as a
    // wire format.
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    if (mediaClientSettings_ != null) {
      // Tag 10 is field number 1 shifted left by three bits, plus wire type 2 for a
      // length-delimited value: (1 << 3) | 2 = 10.
      output.WriteRawTag(10);
      // WriteMessage writes the nested message's length as a varint and then its bytes, taking the
      // length from that message's CalculateSize.
      output.WriteMessage(MediaClientSettings);
    }
    if (_unknownFields != null) {
      // Unknown fields are written after the known field, so a round trip keeps them but may move
      // them behind field 1.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (mediaClientSettings_ != null) {
      // The leading 1 is the one-byte tag 10; ComputeMessageSize adds the varint length prefix to
      // the body size. For a 5-byte settings body: 1 + (1 + 5) = 7 bytes.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(MediaClientSettings);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(CreateMediaClientRequest other) {
    // A null source leaves this message unchanged instead of throwing.
    if (other == null) {;
      return;
    }
    if (other.mediaClientSettings_ != null) {
      // An empty settings instance is created first so that the merge below can fold values into
      // it; an existing instance is merged into, not replaced.
      if (mediaClientSettings_ == null) {
        mediaClientSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientSettings();
      }
      // The nested MergeFrom applies protobuf merge rules, so scalars set in the source overwrite
      // and nested content combines, rather than copying the object wholesale.
      MediaClientSettings.MergeFrom(other.MediaClientSettings);
    }
    // UnknownFieldSet.MergeFrom returns the combined set, which may be a new object, so its result
    // must be assigned back.
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or at the current length limit of a nested read,
    // which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag other than 10 is stored, together with its value, in the unknown set rather
          // than dropped.
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          if (mediaClientSettings_ == null) {
            mediaClientSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientSettings();
          }
          // ReadMessage reads the length prefix and merges the body into the existing instance. If
          // field 1 appears twice in the input, both occurrences are merged into one settings
          // object.
          input.ReadMessage(mediaClientSettings_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Request with no declared fields; its whole content on the wire is whatever unknown fields it
/// carries, so a plain instance serialises to zero bytes.
/// </summary>
public sealed class DestroyMediaClientRequest : Google.Protobuf.IMessage<DestroyMediaClientRequest>
{

  private Google.Protobuf.UnknownFieldSet _unknownFields;

  // used for deserialization
  private static readonly Google.Protobuf.MessageParser<DestroyMediaClientRequest> _parser = new Google.Protobuf.MessageParser<DestroyMediaClientRequest>(() => new DestroyMediaClientRequest());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<DestroyMediaClientRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Uses entry 8 of the descriptor's message list; the index must match that list's order.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientMessagesReflection.Descriptor.MessageTypes[8]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DestroyMediaClientRequest() {

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DestroyMediaClientRequest(DestroyMediaClientRequest other) : this() {
    // Only the unknown fields need copying, because the class declares no other state.
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DestroyMediaClientRequest Clone() {
    return new DestroyMediaClientRequest(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as DestroyMediaClientRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(DestroyMediaClientRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // With no declared fields, equality rests entirely on the unknown sets: two plain instances
    // are equal, since both sets are null.
    return object.Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Every instance without unknown fields hashes to 1.
    int hash = 1;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    // Nothing is written unless unknown fields were read or merged in earlier.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Returns 0 for a plain instance; the result must match the bytes WriteTo emits.
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(DestroyMediaClientRequest other) {
    if (other == null) {;
      return;
    }
    // Merging combines only the unknown sets, the single piece of state this class holds.
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // With no known tags, every field on the wire ends up in the unknown set and is
          // preserved for re-serialisation.
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }

}

/// <summary>
/// Request holding one optional MediaClientInitializationSettings message at field number 1,
/// handled the same way as the settings in the create request.
/// </summary>
public sealed class InitializeMediaClientRequest : Google.Protobuf.IMessage<InitializeMediaClientRequest>
{

  private Google.Protobuf.UnknownFieldSet _unknownFields;

  // used for deserialization
  private static readonly Google.Protobuf.MessageParser<InitializeMediaClientRequest> _parser = new Google.Protobuf.MessageParser<InitializeMediaClientRequest>(() => new InitializeMediaClientRequest());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<InitializeMediaClientRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Uses entry 9 of the descriptor's message list; the index must match that list's order.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientMessagesReflection.Descriptor.MessageTypes[9]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InitializeMediaClientRequest() {

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InitializeMediaClientRequest(InitializeMediaClientRequest other) : this() {
    // The nested initialization settings are cloned, so the copy and the source never share that
    // object.
    mediaClientInitializationSettings_ = other.mediaClientInitializationSettings_ != null ? other.mediaClientInitializationSettings_.Clone() : null;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InitializeMediaClientRequest Clone() {
    return new InitializeMediaClientRequest(this);
  }

  /// <summary>Field number for the "MediaClientInitializationSettings" field.</summary>
  public const int MediaClientInitializationSettingsFieldNumber = 1;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings mediaClientInitializationSettings_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings MediaClientInitializationSettings {
    get { return mediaClientInitializationSettings_; }
    set {
      // Stores the reference directly; assigning null clears the field so that it is no longer
      // serialised.
      mediaClientInitializationSettings_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as InitializeMediaClientRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(InitializeMediaClientRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the nested settings by value through their own Equals; a missing field equals only
    // another missing field.
    if (!object.Equals(MediaClientInitializationSettings, other.MediaClientInitializationSettings)) return false;
    return object.Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // The nested hash is XORed in only when present, keeping the hash consistent with Equals.
    if (mediaClientInitializationSettings_ != null) hash ^= MediaClientInitializationSettings.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    if (mediaClientInitializationSettings_ != null) {
      // The same tag 10 as in the create request: field 1, length-delimited.
      output.WriteRawTag(10);
      output.WriteMessage(MediaClientInitializationSettings);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (mediaClientInitializationSettings_ != null) {
      // One tag byte plus the length-prefixed body; a 200-byte body needs a two-byte varint
      // prefix, giving 1 + 2 + 200 = 203.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(MediaClientInitializationSettings);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(InitializeMediaClientRequest other) {
    if (other == null) {;
      return;
    }
    if (other.mediaClientInitializationSettings_ != null) {
      // Creating the instance only when the source has the field keeps an absent field absent
      // after merging.
      if (mediaClientInitializationSettings_ == null) {
        mediaClientInitializationSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings();
      }
      MediaClientInitializationSettings.MergeFrom(other.MediaClientInitializationSettings);
    }
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // The target instance is created lazily, so that ReadMessage has an object to fill.
          if (mediaClientInitializationSettings_ == null) {
            mediaClientInitializationSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings();
          }
          // Repeated occurrences of field 1 merge into the same object rather than replacing one
          // another.
          input.ReadMessage(mediaClientInitializationSettings_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Request with no declared fields; like the destroy request, it carries only unknown fields, if
/// any.
/// </summary>
public sealed class DeinitializeMediaClientRequest : Google.Protobuf.IMessage<DeinitializeMediaClientRequest>
{

  private Google.Protobuf.UnknownFieldSet _unknownFields;

  // used for deserialization
  private static readonly Google.Protobuf.MessageParser<DeinitializeMediaClientRequest> _parser = new Google.Protobuf.MessageParser<DeinitializeMediaClientRequest>(() => new DeinitializeMediaClientRequest());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<DeinitializeMediaClientRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Uses entry 10 of the descriptor's message list; the index must match that list's order.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientMessagesReflection.Descriptor.MessageTypes[10]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DeinitializeMediaClientRequest() {

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DeinitializeMediaClientRequest(DeinitializeMediaClientRequest other) : this() {
    // Copies only the unknown set, because this class has no other state.
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public DeinitializeMediaClientRequest Clone() {
    return new DeinitializeMediaClientRequest(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as DeinitializeMediaClientRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(DeinitializeMediaClientRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Equality depends only on the unknown sets, so plain instances are equal to one another.
    return object.Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Fixed at 1 unless unknown fields are present.
    int hash = 1;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // A plain instance has size 0, so writing it produces no bytes.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(DeinitializeMediaClientRequest other) {
    if (other == null) {;
      return;
    }
    // The returned set must be stored back, because the merge may produce a new object.
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Every tag is kept as an unknown field, since the class declares none.
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }

}

/// <summary>
/// Request with no declared fields; as with the other empty requests, only unknown fields reach the
/// wire.
/// </summary>
public sealed class RequestMediaSessionStatisticsRequest : Google.Protobuf.IMessage<RequestMediaSessionStatisticsRequest>
{

  private Google.Protobuf.UnknownFieldSet _unknownFields;

  // used for deserialization
  private static readonly Google.Protobuf.MessageParser<RequestMediaSessionStatisticsRequest> _parser = new Google.Protobuf.MessageParser<RequestMediaSessionStatisticsRequest>(() => new RequestMediaSessionStatisticsRequest());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<RequestMediaSessionStatisticsRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Uses entry 11 of the descriptor's message list; the index must match that list's order.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientMessagesReflection.Descriptor.MessageTypes[11]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RequestMediaSessionStatisticsRequest() {

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RequestMediaSessionStatisticsRequest(RequestMediaSessionStatisticsRequest other) : this() {
    // Copying the unknown set is the entire deep copy for this class.
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public RequestMediaSessionStatisticsRequest Clone() {
    return new RequestMediaSessionStatisticsRequest(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as RequestMediaSessionStatisticsRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(RequestMediaSessionStatisticsRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Unknown data alone decides equality here.
    return object.Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    if (_unknownFields != null) {
      // Writes only previously captured unknown fields and nothing else.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(RequestMediaSessionStatisticsRequest other) {
    if (other == null) {;
      return;
    }
    // A null source returns early above; otherwise only the unknown sets are combined.
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // All incoming fields are preserved in the unknown set for later re-serialisation.
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }

}

/// <summary>
/// Request holding one optional MediaStreamKey message at field number 1, which selects the stream
/// concerned; null means no key is present.
/// </summary>
public sealed class ResetMediaStreamRequest : Google.Protobuf.IMessage<ResetMediaStreamRequest>
 {

  private Google.Protobuf.UnknownFieldSet _unknownFields;

  // used for deserialization
  private static readonly Google.Protobuf.MessageParser<ResetMediaStreamRequest> _parser = new Google.Protobuf.MessageParser<ResetMediaStreamRequest>(() => new ResetMediaStreamRequest());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<ResetMediaStreamRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Uses entry 12 of the descriptor's message list; the index must match that list's order.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientMessagesReflection.Descriptor.MessageTypes[12]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ResetMediaStreamRequest() {

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ResetMediaStreamRequest(ResetMediaStreamRequest other) : this() {
    // The key is cloned so that the copy can be changed without affecting the source's key.
    streamKey_ = other.streamKey_ != null ? other.streamKey_.Clone() : null;
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ResetMediaStreamRequest Clone() {
    return new ResetMediaStreamRequest(this);
  }

  /// <summary>Field number for the "StreamKey" field.</summary>
  public const int StreamKeyFieldNumber = 1;
  private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey streamKey_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey StreamKey {
    get { return streamKey_; }
    set {
      // No copy is made, so later changes to the assigned key object show through this property.
      streamKey_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as ResetMediaStreamRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ResetMediaStreamRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The key is compared by value through MediaStreamKey's own Equals, with null equal only to
    // null.
    if (!object.Equals(StreamKey, other.StreamKey)) return false;
    return object.Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    // The key's hash is mixed in only when present, keeping the hash consistent with Equals.
    if (streamKey_ != null) hash ^= StreamKey.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    if (streamKey_ != null) {
      // Tag 10 again encodes field 1 with the length-delimited wire type.
      output.WriteRawTag(10);
      output.WriteMessage(StreamKey);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (streamKey_ != null) {
      // The size is 1 tag byte plus the key's length-prefixed body, and must agree with what
      // WriteTo emits.
      size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(StreamKey);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ResetMediaStreamRequest other) {
    if (other == null) {;
      return;
    }
    if (other.streamKey_ != null) {
      // An empty key is created so that the source key's values can be merged into it instead of
      // replacing the reference.
      if (streamKey_ == null) {
        streamKey_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey();
      }
      StreamKey.MergeFrom(other.StreamKey);
    }
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // The key object is created only when field 1 actually appears, so a message without it
          // keeps a null key.
          if (streamKey_ == null) {
            streamKey_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey();
          }
          // If field 1 occurs more than once, later occurrences merge into the key already read.
          input.ReadMessage(streamKey_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Request with no declared fields; it serialises only whatever unknown fields it holds.
/// </summary>
public sealed class ResetAllMediaStreamsRequest : Google.Protobuf.IMessage<ResetAllMediaStreamsRequest>
 {

  private Google.Protobuf.UnknownFieldSet _unknownFields;

  // used for deserialization
  private static readonly Google.Protobuf.MessageParser<ResetAllMediaStreamsRequest> _parser = new Google.Protobuf.MessageParser<ResetAllMediaStreamsRequest>(() => new ResetAllMediaStreamsRequest());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.MessageParser<ResetAllMediaStreamsRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
    // Uses entry 13 of the descriptor's message list; the index must match that list's order.
    get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientMessagesReflection.Descriptor.MessageTypes[13]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ResetAllMediaStreamsRequest() {

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ResetAllMediaStreamsRequest(ResetAllMediaStreamsRequest other) : this() {
    // Only unknown fields exist to be copied.
    _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public ResetAllMediaStreamsRequest Clone() {
    return new ResetAllMediaStreamsRequest(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as ResetAllMediaStreamsRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(ResetAllMediaStreamsRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Plain instances compare equal, because both unknown sets are null.
    return object.Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    // Returns 1 for every instance without unknown fields.
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(Google.Protobuf.CodedOutputStream output) {
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (_unknownFields != null) {
      // Zero for a plain instance, which is consistent with WriteTo writing nothing.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(ResetAllMediaStreamsRequest other) {
    if (other == null) {;
      return;
    }
    // The merge result is assigned back, because UnknownFieldSet.MergeFrom may return a new set.
    _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(Google.Protobuf.CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Every field read goes to the unknown set, because this class recognises no tags.
          _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
      }
    }
  }

}

}
