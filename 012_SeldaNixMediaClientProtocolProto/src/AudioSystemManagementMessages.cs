/*
 * Defines five protobuf message classes for audio-system control requests: two hold a single bool,
 * one holds an AudioCaptureMode enum, one pairs a file path with a loop flag, and one wraps that
 * pair as a nested message. In each class, properties hold the field values, WriteTo and
 * CalculateSize encode them in proto3 wire format while skipping default values, and
 * MergeFrom(CodedInputStream) decodes tags back into the properties. Fields a class does not
 * recognise are kept in _unknownFields, so parsing and then writing a message keeps them. Each
 * Descriptor reads an entry of AudioSystemManagementMessagesReflection.Descriptor by position, so
 * class order and that list must agree.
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
  /// Request holding one bool. With Enable false it serializes to zero bytes, because proto3 does
  /// not write a default value, so on the wire false and absent look the same.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetAudioDebuggingModeRequest : pb::IMessage<SetAudioDebuggingModeRequest> {
    /// <summary>
    /// Shared parser whose factory makes an empty instance for MergeFrom(CodedInputStream) to fill;
    /// Parser.ParseFrom is the usual way to decode bytes into this type.
    /// </summary>
    private static readonly pb::MessageParser<SetAudioDebuggingModeRequest> _parser = new pb::MessageParser<SetAudioDebuggingModeRequest>(() => new SetAudioDebuggingModeRequest());
    /// <summary>
    /// Holds wire fields whose tags this class does not handle. It stays null until one arrives,
    /// and every method below treats null as an empty set.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetAudioDebuggingModeRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 ties this class to the first message type in the file descriptor; if the
      // descriptor's message order changed without this index, reflection and JSON formatting
      // would describe the wrong type.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.AudioSystemManagementMessagesReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioDebuggingModeRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioDebuggingModeRequest(SetAudioDebuggingModeRequest other) : this() {
      // A bool is a value type, so this is a full copy; the unknown-field set is cloned, so later
      // changes to the copy's unknown fields do not reach the source.
      enable_ = other.enable_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioDebuggingModeRequest Clone() {
      return new SetAudioDebuggingModeRequest(this);
    }

    /// <summary>
    /// Field number 1 with wire type 0 (varint) gives the tag 1 &lt;&lt; 3 | 0 = 8, used by WriteTo
    /// and MergeFrom below.
    /// </summary>
    public const int EnableFieldNumber = 1;
    private bool enable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Enable {
      get { return enable_; }
      set {
        enable_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed Equals returns false for null.
      return Equals(other as SetAudioDebuggingModeRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetAudioDebuggingModeRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A reference to itself is equal without comparing fields; otherwise both Enable and the
      // kept unknown fields must match, so two requests with the same Enable but different
      // unrecognised wire data compare unequal.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Enable != other.Enable) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, following WriteTo's skip rule; a message
      // with Enable false and no unknown fields hashes to 1.
      int hash = 1;
      if (Enable != false) hash ^= Enable.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Gives a JSON rendering meant for logs and debugging, not a wire encoding.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // A true value writes tag byte 8 and then value byte 1; false writes nothing.
      if (Enable != false) {
        output.WriteRawTag(8);
        output.WriteBool(Enable);
      }
      // Unknown fields are written after the known ones, so bytes that were parsed and then
      // written out again still carry them.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Enable != false) {
        // One byte for tag 8 plus one byte for the bool varint, so true costs 2 bytes. This total
        // must match what WriteTo writes, because callers use it to size buffers and length
        // prefixes.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetAudioDebuggingModeRequest other) {
      if (other == null) {
        return;
      }
      // Only a true value is copied, so a merge cannot turn Enable from true back to false, since
      // a default value counts as unset under proto3 merge rules.
      if (other.Enable != false) {
        Enable = other.Enable;
      }
      // Unknown fields from both messages are combined, not replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited nested message,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 8 is stored, not rejected, so input with extra fields from a
            // newer schema still parses.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // If tag 8 appears more than once, each read overwrites the last, so the final
            // occurrence wins.
            Enable = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same single-bool layout and encoding as SetAudioDebuggingModeRequest, but registered as
  /// message type 1. Because both write Enable under tag 8, bytes made for one parse cleanly as the
  /// other; only the chosen type tells them apart.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetAudioStateDumpingModeRequest : pb::IMessage<SetAudioStateDumpingModeRequest> {
    private static readonly pb::MessageParser<SetAudioStateDumpingModeRequest> _parser = new pb::MessageParser<SetAudioStateDumpingModeRequest>(() => new SetAudioStateDumpingModeRequest());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetAudioStateDumpingModeRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.AudioSystemManagementMessagesReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioStateDumpingModeRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioStateDumpingModeRequest(SetAudioStateDumpingModeRequest other) : this() {
      // Same copying as the debugging request: the bool by value, the unknown fields cloned.
      enable_ = other.enable_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioStateDumpingModeRequest Clone() {
      return new SetAudioStateDumpingModeRequest(this);
    }

    public const int EnableFieldNumber = 1;
    private bool enable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Enable {
      get { return enable_; }
      set {
        enable_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetAudioStateDumpingModeRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetAudioStateDumpingModeRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Enable != other.Enable) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only a true Enable changes the hash, so a default instance hashes to 1, like its sibling
      // type.
      if (Enable != false) hash ^= Enable.GetHashCode();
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
      // Encodes exactly as the other bool request: nothing for false, bytes 8 and 1 for true.
      if (Enable != false) {
        output.WriteRawTag(8);
        output.WriteBool(Enable);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Enable != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetAudioStateDumpingModeRequest other) {
      if (other == null) {
        return;
      }
      // Merging from a message whose Enable is false leaves this instance's Enable as it was; only
      // the unknown fields change.
      if (other.Enable != false) {
        Enable = other.Enable;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept so they are written out again later.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Enable = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Request holding one AudioCaptureMode enum. The enum travels as its integer value, and numbers
  /// with no declared name are kept as integers instead of being dropped.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetAudioCaptureModeRequest : pb::IMessage<SetAudioCaptureModeRequest> {
    private static readonly pb::MessageParser<SetAudioCaptureModeRequest> _parser = new pb::MessageParser<SetAudioCaptureModeRequest>(() => new SetAudioCaptureModeRequest());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetAudioCaptureModeRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 must match this message's position in the descriptor data.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.AudioSystemManagementMessagesReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioCaptureModeRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioCaptureModeRequest(SetAudioCaptureModeRequest other) : this() {
      // An enum is a value type, so a plain assignment copies it.
      audioCaptureMode_ = other.audioCaptureMode_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetAudioCaptureModeRequest Clone() {
      return new SetAudioCaptureModeRequest(this);
    }

    public const int AudioCaptureModeFieldNumber = 1;
    /// <summary>
    /// Left at the enum's zero value until set; the methods below treat AudioCaptureMode.Default as
    /// the unset value and skip it.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.AudioCaptureMode audioCaptureMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.AudioCaptureMode AudioCaptureMode {
      get { return audioCaptureMode_; }
      set {
        audioCaptureMode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetAudioCaptureModeRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetAudioCaptureModeRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the numeric enum values, so undeclared values are compared as plain integers.
      if (AudioCaptureMode != other.AudioCaptureMode) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A mode equal to Default adds nothing to the hash, keeping the hash consistent with Equals
      // and with WriteTo's skip rule.
      if (AudioCaptureMode != global::SeldaNix.MediaClient.Protocol.Protobuf.AudioCaptureMode.Default) hash ^= AudioCaptureMode.GetHashCode();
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
      // Only a mode other than Default is written: tag 8, then the enum's int as a varint, e.g. a
      // value of 2 becomes the bytes 8, 2.
      if (AudioCaptureMode != global::SeldaNix.MediaClient.Protocol.Protobuf.AudioCaptureMode.Default) {
        output.WriteRawTag(8);
        output.WriteEnum((int) AudioCaptureMode);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (AudioCaptureMode != global::SeldaNix.MediaClient.Protocol.Protobuf.AudioCaptureMode.Default) {
        // ComputeEnumSize gives the varint length of the int: 1 byte for 0 to 127, 2 bytes up to
        // 16383, and 10 bytes for a negative value, which is sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) AudioCaptureMode);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetAudioCaptureModeRequest other) {
      if (other == null) {
        return;
      }
      // A Default mode in other is treated as unset, so merging cannot reset a chosen mode back to
      // Default.
      if (other.AudioCaptureMode != global::SeldaNix.MediaClient.Protocol.Protobuf.AudioCaptureMode.Default) {
        AudioCaptureMode = other.AudioCaptureMode;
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
            // ReadEnum returns an int, and the cast does no range check, so an unknown number is
            // stored as it came.
            AudioCaptureMode = (global::SeldaNix.MediaClient.Protocol.Protobuf.AudioCaptureMode) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Pairs a file path string (field 1) with a loop flag (field 2). It is used on its own and also
  /// nested inside StartAudioFilePlaybackRequest.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class AudioFilePlaybackSettings : pb::IMessage<AudioFilePlaybackSettings> {
    private static readonly pb::MessageParser<AudioFilePlaybackSettings> _parser = new pb::MessageParser<AudioFilePlaybackSettings>(() => new AudioFilePlaybackSettings());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<AudioFilePlaybackSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.AudioSystemManagementMessagesReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AudioFilePlaybackSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AudioFilePlaybackSettings(AudioFilePlaybackSettings other) : this() {
      // Strings are immutable, so sharing the reference gives the copy its own value in effect.
      filePath_ = other.filePath_;
      loop_ = other.loop_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public AudioFilePlaybackSettings Clone() {
      return new AudioFilePlaybackSettings(this);
    }

    public const int FilePathFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string, not null, and the setter keeps it non-null, so the
    /// FilePath.Length checks below never see null.
    /// </summary>
    private string filePath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string FilePath {
      get { return filePath_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so to clear the path, assign an
        // empty string.
        filePath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field number 2 with wire type 0 gives tag 2 &lt;&lt; 3 | 0 = 16.
    /// </summary>
    public const int LoopFieldNumber = 2;
    private bool loop_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Loop {
      get { return loop_; }
      set {
        loop_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as AudioFilePlaybackSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(AudioFilePlaybackSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The string != operator compares by value, ordinally, so paths that differ only in letter
      // case make the messages unequal.
      if (FilePath != other.FilePath) return false;
      if (Loop != other.Loop) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // An empty path and a false loop flag add nothing, so a default instance hashes to 1.
      if (FilePath.Length != 0) hash ^= FilePath.GetHashCode();
      if (Loop != false) hash ^= Loop.GetHashCode();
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
      if (FilePath.Length != 0) {
        // Tag 10 is field 1 with wire type 2 (length-delimited): the string is written as a varint
        // byte count followed by its UTF-8 bytes.
        output.WriteRawTag(10);
        output.WriteString(FilePath);
      }
      if (Loop != false) {
        // Tag 16 marks field 2 as a varint, followed by the single byte 1 for true.
        output.WriteRawTag(16);
        output.WriteBool(Loop);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (FilePath.Length != 0) {
        // Example: FilePath "a.wav" is 5 UTF-8 bytes, so ComputeStringSize gives 1 length byte + 5
        // = 6, plus 1 tag byte = 7; with Loop true the message is 7 + 2 = 9 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FilePath);
      }
      if (Loop != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(AudioFilePlaybackSettings other) {
      if (other == null) {
        return;
      }
      // An empty path in other counts as unset and does not overwrite this one. Loop is copied
      // only when true, so a merge can add or replace values but never clear them.
      if (other.FilePath.Length != 0) {
        FilePath = other.FilePath;
      }
      if (other.Loop != false) {
        Loop = other.Loop;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags go into the unknown-field set, so a payload with extra fields
            // still loads its path and loop flag.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A repeated tag 10 replaces the path read earlier; strings are not concatenated.
            FilePath = input.ReadString();
            break;
          }
          case 16: {
            Loop = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps an AudioFilePlaybackSettings as the nested message in field 1. Presence is tracked by
  /// null here: an empty settings object is still written as a zero-length entry, while null writes
  /// nothing.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class StartAudioFilePlaybackRequest : pb::IMessage<StartAudioFilePlaybackRequest> {
    private static readonly pb::MessageParser<StartAudioFilePlaybackRequest> _parser = new pb::MessageParser<StartAudioFilePlaybackRequest>(() => new StartAudioFilePlaybackRequest());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<StartAudioFilePlaybackRequest> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.AudioSystemManagementMessagesReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public StartAudioFilePlaybackRequest() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public StartAudioFilePlaybackRequest(StartAudioFilePlaybackRequest other) : this() {
      // Clones the nested settings rather than sharing the reference, so editing the copy's
      // settings leaves the source unchanged.
      audioFilePlaybackSettings_ = other.audioFilePlaybackSettings_ != null ? other.audioFilePlaybackSettings_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public StartAudioFilePlaybackRequest Clone() {
      return new StartAudioFilePlaybackRequest(this);
    }

    public const int AudioFilePlaybackSettingsFieldNumber = 1;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.AudioFilePlaybackSettings audioFilePlaybackSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.AudioFilePlaybackSettings AudioFilePlaybackSettings {
      get { return audioFilePlaybackSettings_; }
      set {
        // The setter has no null check: null is allowed and means the field is absent.
        audioFilePlaybackSettings_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as StartAudioFilePlaybackRequest);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(StartAudioFilePlaybackRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side and otherwise calls the nested Equals, so the
      // settings are compared field by field, not by reference.
      if (!object.Equals(AudioFilePlaybackSettings, other.AudioFilePlaybackSettings)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // The nested hash is mixed in only when settings exist; null adds nothing.
      if (audioFilePlaybackSettings_ != null) hash ^= AudioFilePlaybackSettings.GetHashCode();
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
      if (audioFilePlaybackSettings_ != null) {
        output.WriteRawTag(10);
        // Tag 10 marks a length-delimited field; WriteMessage writes the nested size as a varint
        // prefix and then the nested bytes.
        output.WriteMessage(AudioFilePlaybackSettings);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (audioFilePlaybackSettings_ != null) {
        // ComputeMessageSize adds the length prefix to the nested CalculateSize, e.g. nested size
        // 9 gives 1 + 9 = 10, plus 1 tag byte = 11.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AudioFilePlaybackSettings);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(StartAudioFilePlaybackRequest other) {
      if (other == null) {
        return;
      }
      if (other.audioFilePlaybackSettings_ != null) {
        // The merge is deep: existing settings are updated field by field, not replaced, and a new
        // object is created only when other has settings and this one has none.
        if (audioFilePlaybackSettings_ == null) {
          audioFilePlaybackSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.AudioFilePlaybackSettings();
        }
        AudioFilePlaybackSettings.MergeFrom(other.AudioFilePlaybackSettings);
      }
      // Unknown fields are merged after the nested field, as in the other classes.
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
            // Creating the object only when it is absent means a second tag 10 in the same input
            // merges into the first settings instead of replacing them, as protobuf requires for
            // repeated nested messages.
            if (audioFilePlaybackSettings_ == null) {
              audioFilePlaybackSettings_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.AudioFilePlaybackSettings();
            }
            // ReadMessage reads the length prefix, limits the stream to that many bytes, and lets
            // the nested MergeFrom consume them; the nested loop ends when that limit is reached.
            input.ReadMessage(audioFilePlaybackSettings_);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
