/*
 * Defines five protobuf messages for a media client: two capability descriptions and three
 * lifecycle event payloads (initializing, initialized, state changed). Each class has the same
 * parts: a static parser and descriptor, private backing fields behind properties, a deep-copy
 * constructor, value equality, and paired WriteTo/CalculateSize methods whose byte counts must
 * agree exactly. Parsing runs through MergeFrom(CodedInputStream), which reads tags until the
 * input ends and keeps any unrecognized field in _unknownFields so it is written back out
 * unchanged. The messages nest: MediaClientInitializedEventArgs holds a MediaClientCapabilities,
 * which holds a MediaSessionCapabilities, so cloning, merging, hashing and parsing all recurse
 * down that chain.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {
  /// <summary>
  /// Capabilities of the media client to host a media session.
  /// </summary>
  public sealed class MediaSessionCapabilities : pb::IMessage<MediaSessionCapabilities> {
    /// <summary>
    /// The factory lambda gives the parser a fresh empty instance for every parse, which it then
    /// fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<MediaSessionCapabilities> _parser = new pb::MessageParser<MediaSessionCapabilities>(() => new MediaSessionCapabilities());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MediaSessionCapabilities> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 11 picks this message's entry from the file descriptor's message list, which follows
      // declaration order in the schema, so the index must stay in step with the message's
      // position there.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Stays null until an unrecognized field is read or merged in, which is why every method below
    /// null-checks it before use.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaSessionCapabilities() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaSessionCapabilities(MediaSessionCapabilities other) : this() {
      // Cloning the map here means that adding or removing entries on the copy leaves the
      // original's map untouched.
      requiredAttributes_ = other.requiredAttributes_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaSessionCapabilities Clone() {
      return new MediaSessionCapabilities(this);
    }

    /// <summary>Field number for the "required_attributes" field.</summary>
    public const int RequiredAttributesFieldNumber = 1;
    /// <summary>
    /// Each map entry goes on the wire as a nested message under tag 10 (field 1,
    /// length-delimited), with the key under tag 8 ((1&lt;&lt;3)|0, varint) and the value under tag
    /// 18 ((2&lt;&lt;3)|2). For example, entry 5 to "ab" becomes 0A 06 08 05 12 02 61 62, which is
    /// eight bytes.
    /// </summary>
    private static readonly pbc::MapField<int, string>.Codec _map_requiredAttributes_codec
        = new pbc::MapField<int, string>.Codec(pb::FieldCodec.ForInt32(8), pb::FieldCodec.ForString(18), 10);
    /// <summary>
    /// Readonly and never null, with no setter: callers change the map in place through the
    /// property, and an empty map simply writes nothing.
    /// </summary>
    private readonly pbc::MapField<int, string> requiredAttributes_ = new pbc::MapField<int, string>();

    /// <summary>
    /// A collection of the required attributes for starting a session.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::MapField<int, string> RequiredAttributes {
      get { return requiredAttributes_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MediaSessionCapabilities);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MediaSessionCapabilities other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // MapField equality compares the entries by key and value, so two separately built maps with
      // the same contents count as equal.
      if (!RequiredAttributes.Equals(other.RequiredAttributes)) return false;
      // Unknown fields take part in equality, so two messages with the same known data but
      // different unrecognized bytes are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Starts from 1 and XORs in the same parts that Equals compares, so any two equal messages
      // yield the same hash.
      hash ^= RequiredAttributes.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Unknown fields are written after the known ones, so bytes the parser did not recognize
      // survive a read-then-write round trip.
      requiredAttributes_.WriteTo(output, _map_requiredAttributes_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // Has to add up exactly what WriteTo emits. With the single entry from the codec example,
      // this returns 8.
      size += requiredAttributes_.CalculateSize(_map_requiredAttributes_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(MediaSessionCapabilities other) {
      if (other == null) {
        return;
      }
      // Copies the other message's entries into this map rather than swapping the map instance,
      // which keeps the readonly field in place.
      requiredAttributes_.Add(other.requiredAttributes_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the length limit when this message is
      // nested in another, and that ends the loop. Each tag is the field number shifted left by 3,
      // ORed with the wire type.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below, including field 1 sent with the wrong wire type (say, tag
            // 8), is kept as an unknown field rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Each occurrence of tag 10 carries a single entry, so a map with several entries
            // arrives as repeated tag-10 records that are added one at a time.
            requiredAttributes_.AddEntriesFrom(input, _map_requiredAttributes_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A message that contains the combined capabilities of the media client,
  /// including extended capabilities in other domains.
  /// </summary>
  public sealed class MediaClientCapabilities : pb::IMessage<MediaClientCapabilities> {
    private static readonly pb::MessageParser<MediaClientCapabilities> _parser = new pb::MessageParser<MediaClientCapabilities>(() => new MediaClientCapabilities());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MediaClientCapabilities> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 12 must match this message's position in the file descriptor's message list.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientCapabilities() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientCapabilities(MediaClientCapabilities other) : this() {
      // Both nested messages are cloned instead of shared, and an absent one stays null in the
      // copy.
      MediaSessionCapabilities = other.mediaSessionCapabilities_ != null ? other.MediaSessionCapabilities.Clone() : null;
      collaborationCapabilities_ = other.collaborationCapabilities_ != null ? other.collaborationCapabilities_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientCapabilities Clone() {
      return new MediaClientCapabilities(this);
    }

    /// <summary>Field number for the "media_session_capabilities" field.</summary>
    public const int MediaSessionCapabilitiesFieldNumber = 1;
    /// <summary>
    /// A null value means the field is absent: WriteTo skips it, and the hash ignores it.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionCapabilities mediaSessionCapabilities_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionCapabilities MediaSessionCapabilities {
      get { return mediaSessionCapabilities_; }
      set {
        // The setter stores the reference as given, without copying, so an instance assigned to
        // two parents is shared by both of them.
        mediaSessionCapabilities_ = value;
      }
    }

    /// <summary>Field number for the "collaboration_capabilities" field.</summary>
    public const int CollaborationCapabilitiesFieldNumber = 2;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationCapabilities collaborationCapabilities_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationCapabilities CollaborationCapabilities {
      get { return collaborationCapabilities_; }
      set {
        collaborationCapabilities_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MediaClientCapabilities);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MediaClientCapabilities other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a single null as unequal; otherwise it calls
      // the nested message's own Equals, which recurses.
      if (!object.Equals(MediaSessionCapabilities, other.MediaSessionCapabilities)) return false;
      if (!object.Equals(CollaborationCapabilities, other.CollaborationCapabilities)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Absent fields add nothing to the hash, which matches how Equals treats two nulls as equal.
      if (mediaSessionCapabilities_ != null) hash ^= MediaSessionCapabilities.GetHashCode();
      if (collaborationCapabilities_ != null) hash ^= CollaborationCapabilities.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (mediaSessionCapabilities_ != null) {
        // Tag 10 is (1<<3)|2, field 1 as length-delimited; WriteMessage writes the nested size as
        // a varint and then its body.
        output.WriteRawTag(10);
        output.WriteMessage(MediaSessionCapabilities);
      }
      if (collaborationCapabilities_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(CollaborationCapabilities);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (mediaSessionCapabilities_ != null) {
        // One byte goes to the tag, and ComputeMessageSize counts the length prefix plus the body.
        // With the eight-byte MediaSessionCapabilities from the codec example, this adds 1 + (1 +
        // 8) = 10.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MediaSessionCapabilities);
      }
      if (collaborationCapabilities_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CollaborationCapabilities);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(MediaClientCapabilities other) {
      if (other == null) {
        return;
      }
      // A local instance is created only when the other message has the field, so merging from a
      // message without it leaves this field null. Otherwise, the nested contents are merged field
      // by field rather than replaced.
      if (other.mediaSessionCapabilities_ != null) {
        if (mediaSessionCapabilities_ == null) {
          mediaSessionCapabilities_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionCapabilities();
        }
        MediaSessionCapabilities.MergeFrom(other.MediaSessionCapabilities);
      }
      if (other.collaborationCapabilities_ != null) {
        if (collaborationCapabilities_ == null) {
          collaborationCapabilities_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationCapabilities();
        }
        CollaborationCapabilities.MergeFrom(other.CollaborationCapabilities);
      }
      // Unknown fields from both messages are combined, so neither side's unrecognized data is
      // lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If tag 10 shows up more than once, later occurrences merge into the same instance
            // instead of replacing it, following protobuf rules for singular message fields.
            if (mediaSessionCapabilities_ == null) {
              mediaSessionCapabilities_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionCapabilities();
            }
            // ReadMessage reads the length prefix, limits the stream to that many bytes, and hands
            // off to the nested message's MergeFrom, whose loop stops at that limit.
            input.ReadMessage(mediaSessionCapabilities_);
            break;
          }
          case 18: {
            if (collaborationCapabilities_ == null) {
              collaborationCapabilities_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.CollaborationCapabilities();
            }
            input.ReadMessage(collaborationCapabilities_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Emitted whenever the media client has finished initializing.
  /// </summary>
  public sealed class MediaClientInitializedEventArgs : pb::IMessage<MediaClientInitializedEventArgs> {
    private static readonly pb::MessageParser<MediaClientInitializedEventArgs> _parser = new pb::MessageParser<MediaClientInitializedEventArgs>(() => new MediaClientInitializedEventArgs());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MediaClientInitializedEventArgs> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 13 must match this message's position in the file descriptor's message list.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientInitializedEventArgs() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientInitializedEventArgs(MediaClientInitializedEventArgs other) : this() {
      // Result is copied through its own Clone, so changing the copy's Result leaves the
      // original's alone.
      Result = other.result_ != null ? other.Result.Clone() : null;
      mediaClientCapabilities_ = other.mediaClientCapabilities_ != null ? other.mediaClientCapabilities_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientInitializedEventArgs Clone() {
      return new MediaClientInitializedEventArgs(this);
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 1;
    /// <summary>
    /// A null value means no result was set, and the field is then omitted from the wire and from
    /// the hash.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.Result result_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.Result Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    /// <summary>Field number for the "media_client_capabilities" field.</summary>
    public const int MediaClientCapabilitiesFieldNumber = 2;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientCapabilities mediaClientCapabilities_;
    /// <summary>
    /// The capabilities of the media client, the range of values is determined upon
    /// a successful initialization.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientCapabilities MediaClientCapabilities {
      get { return mediaClientCapabilities_; }
      set {
        mediaClientCapabilities_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MediaClientInitializedEventArgs);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MediaClientInitializedEventArgs other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Both nested messages are compared by value through their own Equals, with null on both
      // sides counted as equal.
      if (!object.Equals(Result, other.Result)) return false;
      if (!object.Equals(MediaClientCapabilities, other.MediaClientCapabilities)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Only the fields that are present feed the hash, the same way absent fields are skipped in
      // WriteTo.
      if (result_ != null) hash ^= Result.GetHashCode();
      if (mediaClientCapabilities_ != null) hash ^= MediaClientCapabilities.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (result_ != null) {
        // Tag 10 marks field 1 (Result) as length-delimited, and tag 18 below marks field 2 (the
        // capabilities) the same way.
        output.WriteRawTag(10);
        output.WriteMessage(Result);
      }
      if (mediaClientCapabilities_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(MediaClientCapabilities);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (result_ != null) {
        // Like the other message fields, this costs one tag byte plus the length-prefixed nested
        // size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (mediaClientCapabilities_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MediaClientCapabilities);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(MediaClientInitializedEventArgs other) {
      if (other == null) {
        return;
      }
      // Merging only creates a local Result when the source has one, then merges into it field by
      // field.
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.Result();
        }
        Result.MergeFrom(other.Result);
      }
      if (other.mediaClientCapabilities_ != null) {
        if (mediaClientCapabilities_ == null) {
          mediaClientCapabilities_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientCapabilities();
        }
        MediaClientCapabilities.MergeFrom(other.MediaClientCapabilities);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Repeated Result records in the stream all merge into one instance instead of
            // replacing it.
            if (result_ == null) {
              result_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.Result();
            }
            input.ReadMessage(result_);
            break;
          }
          case 18: {
            if (mediaClientCapabilities_ == null) {
              mediaClientCapabilities_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientCapabilities();
            }
            input.ReadMessage(mediaClientCapabilities_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Emitted whenever the media client begins to initialize.
  /// </summary>
  public sealed class MediaClientInitializingEventArgs : pb::IMessage<MediaClientInitializingEventArgs> {
    private static readonly pb::MessageParser<MediaClientInitializingEventArgs> _parser = new pb::MessageParser<MediaClientInitializingEventArgs>(() => new MediaClientInitializingEventArgs());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MediaClientInitializingEventArgs> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 14 must match this message's position in the file descriptor's message list.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientInitializingEventArgs() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientInitializingEventArgs(MediaClientInitializingEventArgs other) : this() {
      // The settings are deep-copied, or left null when the source has none.
      settings_ = other.settings_ != null ? other.settings_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientInitializingEventArgs Clone() {
      return new MediaClientInitializingEventArgs(this);
    }

    /// <summary>Field number for the "settings" field.</summary>
    public const int SettingsFieldNumber = 1;
    /// <summary>
    /// A null value means no settings were sent. The property hands out this same instance, so
    /// changes made through it alter this message.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings settings_;
    /// <summary>
    /// Details about the initialization settings that triggered the
    /// initialization process.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings Settings {
      get { return settings_; }
      set {
        settings_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MediaClientInitializingEventArgs);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MediaClientInitializingEventArgs other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Settings are compared by value using object.Equals, which also covers the case where one
      // or both sides are null.
      if (!object.Equals(Settings, other.Settings)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (settings_ != null) hash ^= Settings.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (settings_ != null) {
        // Tag 10 marks field 1 as length-delimited, which is the only known field here.
        output.WriteRawTag(10);
        output.WriteMessage(Settings);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (settings_ != null) {
        // The tag costs one byte, followed by the nested settings' length prefix and body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Settings);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(MediaClientInitializingEventArgs other) {
      if (other == null) {
        return;
      }
      // A local settings instance is created only when the source has one, and the source's
      // settings are merged into it.
      if (other.settings_ != null) {
        if (settings_ == null) {
          settings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings();
        }
        Settings.MergeFrom(other.Settings);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Later tag-10 records merge into the settings already read instead of replacing them.
            if (settings_ == null) {
              settings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientInitializationSettings();
            }
            input.ReadMessage(settings_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Emitted whenever the media client transitions between states.
  /// </summary>
  public sealed class MediaClientStateChangedEventArgs : pb::IMessage<MediaClientStateChangedEventArgs> {
    private static readonly pb::MessageParser<MediaClientStateChangedEventArgs> _parser = new pb::MessageParser<MediaClientStateChangedEventArgs>(() => new MediaClientStateChangedEventArgs());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<MediaClientStateChangedEventArgs> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Index 15 must match this message's position in the file descriptor's message list.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEventsReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientStateChangedEventArgs() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientStateChangedEventArgs(MediaClientStateChangedEventArgs other) : this() {
      // Enum fields are plain values, so assigning them is enough for an independent copy.
      oldValue_ = other.oldValue_;
      newValue_ = other.newValue_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public MediaClientStateChangedEventArgs Clone() {
      return new MediaClientStateChangedEventArgs(this);
    }

    /// <summary>Field number for the "old_value" field.</summary>
    public const int OldValueFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default value, and it never goes on the wire, so a zero state cannot be
    /// told apart from one that was never set.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientState oldValue_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientState OldValue {
      get { return oldValue_; }
      set {
        oldValue_ = value;
      }
    }

    /// <summary>Field number for the "new_value" field.</summary>
    public const int NewValueFieldNumber = 2;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientState newValue_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientState NewValue {
      get { return newValue_; }
      set {
        newValue_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as MediaClientStateChangedEventArgs);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(MediaClientStateChangedEventArgs other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Enums are compared directly, so a field explicitly set to zero equals a field that was
      // never set.
      if (OldValue != other.OldValue) return false;
      if (NewValue != other.NewValue) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Zero values are skipped here, mirroring WriteTo, so a zero field and an absent field hash
      // the same.
      if (OldValue != 0) hash ^= OldValue.GetHashCode();
      if (NewValue != 0) hash ^= NewValue.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (OldValue != 0) {
        // Tag 8 is (1<<3)|0, marking field 1 as a varint, and WriteEnum writes the numeric value
        // in that form.
        output.WriteRawTag(8);
        output.WriteEnum((int) OldValue);
      }
      if (NewValue != 0) {
        // Tag 16 is (2<<3)|0, marking field 2 as a varint.
        output.WriteRawTag(16);
        output.WriteEnum((int) NewValue);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (OldValue != 0) {
        // Costs one tag byte plus the varint size of the value. For OldValue 1 and NewValue 2, the
        // total is 2 + 2 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) OldValue);
      }
      if (NewValue != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) NewValue);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(MediaClientStateChangedEventArgs other) {
      if (other == null) {
        return;
      }
      // A zero in the source never overwrites this message, so a merge cannot reset a state back
      // to zero.
      if (other.OldValue != 0) {
        OldValue = other.OldValue;
      }
      if (other.NewValue != 0) {
        NewValue = other.NewValue;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The cast keeps any number, including values with no named MediaClientState member,
            // since C# enums can hold any int. If the field appears more than once, the last value
            // wins.
            oldValue_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientState) input.ReadEnum();
            break;
          }
          case 16: {
            // The new state is decoded the same way as the old one, and again the last occurrence
            // in the stream wins.
            newValue_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientState) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
