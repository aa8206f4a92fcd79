/*
 * Defines three protobuf message types for media client settings, each able to copy, compare,
 * hash, serialize, size and merge itself. MediaClientSettings holds four optional sub-messages,
 * one of them MediaConfigFileSettings, and the other three are types defined elsewhere.
 * MediaDegradationSettings is a standalone set of seven boolean flags. All three follow the same
 * path: CalculateSize and WriteTo emit only non-default fields, followed by any unknown fields
 * kept from parsing. MergeFrom(CodedInputStream) reads tags until the stream ends and routes each
 * one to its field or to the unknown-field set. Their descriptors come from positions 24, 25 and
 * 26 of MediaClientModelsReflection.Descriptor.MessageTypes.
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
  /// Message that groups the client's settings blocks as four nullable sub-message fields (numbers
  /// 1 to 4). A null reference means the field is absent: it is skipped on write, on size, in
  /// hashing and when merged in.
  /// </summary>
  public sealed class MediaClientSettings : pb::IMessage<MediaClientSettings> {
    /// <summary>
    /// Holds fields read from the wire whose tags this type does not recognise. It stays null until
    /// one is read or merged in, and it is written back after the known fields so unknown data
    /// survives a round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Shared parser whose factory creates an empty instance for each parse; callers reach it
    /// through Parser.
    /// </summary>
    private static readonly pb::MessageParser<MediaClientSettings> _parser = new pb::MessageParser<MediaClientSettings>(() => new MediaClientSettings());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MediaClientSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by fixed position in the file-level reflection
      // descriptor, so that position must stay in step with the order of messages in that
      // descriptor.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[24]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaClientSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaClientSettings(MediaClientSettings other) : this() {
      // Deep copy: each present sub-message is cloned rather than shared, so changing the copy's
      // nested settings does not affect the source. Absent (null) fields stay null.
      mediaPlatformSettings_ = other.mediaPlatformSettings_ != null ? other.mediaPlatformSettings_.Clone() : null;
      mediaConfigFileSettings_ = other.mediaConfigFileSettings_ != null ? other.mediaConfigFileSettings_.Clone() : null;
      mediaLogSettings_ = other.mediaLogSettings_ != null ? other.mediaLogSettings_.Clone() : null;
      crashHandlerSettings_ = other.crashHandlerSettings_ != null ? other.crashHandlerSettings_.Clone() : null;
      // Unknown fields are cloned as well, so a copy reserializes to the same bytes as the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaClientSettings Clone() {
      // Delegates to the copy constructor, so the result is an independent deep copy.
      return new MediaClientSettings(this);
    }

    /// <summary>Field number for the "mediaPlatformSettings" field.</summary>
    public const int MediaPlatformSettingsFieldNumber = 1;
    /// <summary>
    /// Null by default; the property setter accepts null, which clears the field.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaPlatformSettings mediaPlatformSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaPlatformSettings MediaPlatformSettings {
      get { return mediaPlatformSettings_; }
      // No null check here, unlike the string setters below, because null is the valid "not set"
      // state for a message field.
      set {
        mediaPlatformSettings_ = value;
      }
    }

    /// <summary>Field number for the "mediaConfigFileSettings" field.</summary>
    public const int MediaConfigFileSettingsFieldNumber = 2;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaConfigFileSettings mediaConfigFileSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaConfigFileSettings MediaConfigFileSettings {
      get { return mediaConfigFileSettings_; }
      set {
        mediaConfigFileSettings_ = value;
      }
    }

    /// <summary>Field number for the "mediaLogSettings" field.</summary>
    public const int MediaLogSettingsFieldNumber = 3;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaLogSettings mediaLogSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaLogSettings MediaLogSettings {
      get { return mediaLogSettings_; }
      set {
        mediaLogSettings_ = value;
      }
    }

    /// <summary>Field number for the "crashHandlerSettings" field.</summary>
    public const int CrashHandlerSettingsFieldNumber = 4;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.CrashHandlerSettings crashHandlerSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.CrashHandlerSettings CrashHandlerSettings {
      get { return crashHandlerSettings_; }
      set {
        crashHandlerSettings_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // Anything that is not a MediaClientSettings (including null) becomes null through the cast
      // and yields false in the typed overload.
      return Equals(other as MediaClientSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(MediaClientSettings other) {
      // A null argument is never equal. The reference check that follows is only a shortcut for
      // comparing an instance with itself.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and null versus non-null as unequal; otherwise it
      // defers to the sub-message's own value equality.
      if (!object.Equals(MediaPlatformSettings, other.MediaPlatformSettings)) return false;
      if (!object.Equals(MediaConfigFileSettings, other.MediaConfigFileSettings)) return false;
      if (!object.Equals(MediaLogSettings, other.MediaLogSettings)) return false;
      if (!object.Equals(CrashHandlerSettings, other.CrashHandlerSettings)) return false;
      // Unknown fields take part in equality, so two messages with identical known fields but
      // different unparsed data compare unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field. Absent fields contribute nothing,
      // so an empty message hashes to 1.
      int hash = 1;
      // Only non-null fields are hashed, which matches Equals, where two absent fields compare
      // equal.
      if (mediaPlatformSettings_ != null) hash ^= MediaPlatformSettings.GetHashCode();
      if (mediaConfigFileSettings_ != null) hash ^= MediaConfigFileSettings.GetHashCode();
      if (mediaLogSettings_ != null) hash ^= MediaLogSettings.GetHashCode();
      if (crashHandlerSettings_ != null) hash ^= CrashHandlerSettings.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Returns the diagnostic JSON form of the message, which is meant for logs and debugging
      // rather than as a stable wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, and each present one is written as a
      // tag followed by a length-delimited sub-message.
      if (mediaPlatformSettings_ != null) {
        // Tag 10 is (field 1 << 3) | wire type 2 (length-delimited). The tags 18, 26 and 34 below
        // follow the same rule for fields 2, 3 and 4.
        output.WriteRawTag(10);
        output.WriteMessage(MediaPlatformSettings);
      }
      if (mediaConfigFileSettings_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(MediaConfigFileSettings);
      }
      if (mediaLogSettings_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(MediaLogSettings);
      }
      if (crashHandlerSettings_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(CrashHandlerSettings);
      }
      // Unknown fields are written last, exactly as they were captured, so data from newer schema
      // versions is passed through.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must agree byte for byte with WriteTo, since callers size the output buffer from this
      // result before writing.
      int size = 0;
      if (mediaPlatformSettings_ != null) {
        // One byte for the tag (every tag here fits in a single varint byte) plus
        // ComputeMessageSize, which covers the length prefix and the body. For example, a 5-byte
        // sub-message costs 1 + 1 + 5 = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MediaPlatformSettings);
      }
      if (mediaConfigFileSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MediaConfigFileSettings);
      }
      if (mediaLogSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MediaLogSettings);
      }
      if (crashHandlerSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CrashHandlerSettings);
      }
      // Adds the byte size of any unknown fields, which WriteTo also emits.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(MediaClientSettings other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // Sub-messages are merged recursively rather than replaced. An absent field on this side is
      // first created empty so that the other side's values can merge into it.
      if (other.mediaPlatformSettings_ != null) {
        if (mediaPlatformSettings_ == null) {
          MediaPlatformSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaPlatformSettings();
        }
        // The other message's sub-object is merged in, not adopted, so this instance never shares
        // a reference with the other after the merge.
        MediaPlatformSettings.MergeFrom(other.MediaPlatformSettings);
      }
      if (other.mediaConfigFileSettings_ != null) {
        if (mediaConfigFileSettings_ == null) {
          MediaConfigFileSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaConfigFileSettings();
        }
        MediaConfigFileSettings.MergeFrom(other.MediaConfigFileSettings);
      }
      if (other.mediaLogSettings_ != null) {
        if (mediaLogSettings_ == null) {
          MediaLogSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaLogSettings();
        }
        MediaLogSettings.MergeFrom(other.MediaLogSettings);
      }
      if (other.crashHandlerSettings_ != null) {
        if (crashHandlerSettings_ == null) {
          CrashHandlerSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.CrashHandlerSettings();
        }
        CrashHandlerSettings.MergeFrom(other.CrashHandlerSettings);
      }
      // Unknown fields from both sides are combined, with the other side's entries added to this
      // one's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input (or the end of the current length-limited
      // sub-message), which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not listed below, including a known field number sent with an unexpected
            // wire type, is kept in the unknown-field set instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // A sub-message that appears more than once in the input is merged into the existing
          // instance, following protobuf's rule for repeated embedded messages, rather than
          // replacing it.
          case 10: {
            if (mediaPlatformSettings_ == null) {
              MediaPlatformSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaPlatformSettings();
            }
            // ReadMessage reads the length prefix and parses exactly that many bytes into the
            // existing object.
            input.ReadMessage(MediaPlatformSettings);
            break;
          }
          case 18: {
            if (mediaConfigFileSettings_ == null) {
              MediaConfigFileSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaConfigFileSettings();
            }
            input.ReadMessage(MediaConfigFileSettings);
            break;
          }
          case 26: {
            if (mediaLogSettings_ == null) {
              MediaLogSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaLogSettings();
            }
            input.ReadMessage(MediaLogSettings);
            break;
          }
          case 34: {
            if (crashHandlerSettings_ == null) {
              CrashHandlerSettings = new global::SeldaNix.MediaClient.Protocol.Protobuf.CrashHandlerSettings();
            }
            input.ReadMessage(CrashHandlerSettings);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with two string fields, ConfigPath (field 1) and ConfigFileName (field 2), which are
  /// never null and default to empty.
  /// </summary>
  public sealed class MediaConfigFileSettings : pb::IMessage<MediaConfigFileSettings> {
    private pb::UnknownFieldSet _unknownFields;

    private static readonly pb::MessageParser<MediaConfigFileSettings> _parser = new pb::MessageParser<MediaConfigFileSettings>(() => new MediaConfigFileSettings());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MediaConfigFileSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[25]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaConfigFileSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaConfigFileSettings(MediaConfigFileSettings other) : this() {
      // Strings are immutable, so copying the references is enough to make an independent copy.
      configPath_ = other.configPath_;
      configFileName_ = other.configFileName_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaConfigFileSettings Clone() {
      return new MediaConfigFileSettings(this);
    }

    /// <summary>Field number for the "config_path" field.</summary>
    public const int ConfigPathFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null. An empty value is the default and is treated as
    /// "not set" when writing, sizing, hashing and merging.
    /// </summary>
    private string configPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ConfigPath {
      get { return configPath_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant
        // that the Length checks elsewhere rely on. Assign an empty string to clear the field.
        configPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "config_file_name" field.</summary>
    public const int ConfigFileNameFieldNumber = 2;
    private string configFileName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ConfigFileName {
      get { return configFileName_; }
      set {
        configFileName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as MediaConfigFileSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(MediaConfigFileSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Ordinal string comparison; for example, "a" and "A" differ.
      if (ConfigPath != other.ConfigPath) return false;
      if (ConfigFileName != other.ConfigFileName) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // An empty string adds nothing to the hash, which keeps the hash of an empty message at 1.
      if (ConfigPath.Length != 0) hash ^= ConfigPath.GetHashCode();
      if (ConfigFileName.Length != 0) hash ^= ConfigFileName.GetHashCode();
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
      // An empty string is not written at all, so a reader sees the field as absent and falls back
      // to the empty default.
      if (ConfigPath.Length != 0) {
        // Tag 10 is field 1 with wire type 2 (length-delimited), and tag 18 below is field 2 with
        // the same wire type.
        output.WriteRawTag(10);
        output.WriteString(ConfigPath);
      }
      if (ConfigFileName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ConfigFileName);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (ConfigPath.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix. For
        // example, "abc" gives 1 + 3 = 4, so with the tag the field costs 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ConfigPath);
      }
      if (ConfigFileName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ConfigFileName);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(MediaConfigFileSettings other) {
      if (other == null) {
        return;
      }
      // An empty string in the other message never overwrites a value here, so a field cannot be
      // cleared through MergeFrom; assign the property directly instead.
      if (other.ConfigPath.Length != 0) {
        ConfigPath = other.ConfigPath;
      }
      if (other.ConfigFileName.Length != 0) {
        ConfigFileName = other.ConfigFileName;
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
            // If the field appears more than once, the last value read wins. Reading null is not
            // possible, because ReadString returns a string.
            ConfigPath = input.ReadString();
            break;
          }
          case 18: {
            ConfigFileName = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with seven boolean flags (fields 1 to 7), all false by default. Only flags set to true
  /// are serialized, hashed or merged in.
  /// </summary>
  public sealed class MediaDegradationSettings : pb::IMessage<MediaDegradationSettings> {
    private pb::UnknownFieldSet _unknownFields;

    private static readonly pb::MessageParser<MediaDegradationSettings> _parser = new pb::MessageParser<MediaDegradationSettings>(() => new MediaDegradationSettings());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<MediaDegradationSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[26]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaDegradationSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaDegradationSettings(MediaDegradationSettings other) : this() {
      // Booleans are value types, so a field-by-field copy gives a fully independent instance.
      localEchoProbable_ = other.localEchoProbable_;
      speakingWhileMuted_ = other.speakingWhileMuted_;
      choppyRxClientAudio_ = other.choppyRxClientAudio_;
      choppyTxClientAudio_ = other.choppyTxClientAudio_;
      excessiveSystemCpuLoad_ = other.excessiveSystemCpuLoad_;
      videoInboundBandwidthIsInsufficient_ = other.videoInboundBandwidthIsInsufficient_;
      videoOutboundBandwidthIsInsufficient_ = other.videoOutboundBandwidthIsInsufficient_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public MediaDegradationSettings Clone() {
      return new MediaDegradationSettings(this);
    }

    /// <summary>Field number for the "local_echo_probable" field.</summary>
    public const int LocalEchoProbableFieldNumber = 1;
    /// <summary>
    /// False by default. The false state is never written, so it cannot be told apart from "not
    /// sent".
    /// </summary>
    private bool localEchoProbable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool LocalEchoProbable {
      get { return localEchoProbable_; }
      set {
        localEchoProbable_ = value;
      }
    }

    /// <summary>Field number for the "speaking_while_muted" field.</summary>
    public const int SpeakingWhileMutedFieldNumber = 2;
    private bool speakingWhileMuted_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool SpeakingWhileMuted {
      get { return speakingWhileMuted_; }
      set {
        speakingWhileMuted_ = value;
      }
    }

    /// <summary>Field number for the "choppy_rx_client_audio" field.</summary>
    public const int ChoppyRxClientAudioFieldNumber = 3;
    private bool choppyRxClientAudio_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ChoppyRxClientAudio {
      get { return choppyRxClientAudio_; }
      set {
        choppyRxClientAudio_ = value;
      }
    }

    /// <summary>Field number for the "choppy_tx_client_audio" field.</summary>
    public const int ChoppyTxClientAudioFieldNumber = 4;
    private bool choppyTxClientAudio_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ChoppyTxClientAudio {
      get { return choppyTxClientAudio_; }
      set {
        choppyTxClientAudio_ = value;
      }
    }

    /// <summary>Field number for the "excessive_system_cpu_load" field.</summary>
    public const int ExcessiveSystemCpuLoadFieldNumber = 5;
    private bool excessiveSystemCpuLoad_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ExcessiveSystemCpuLoad {
      get { return excessiveSystemCpuLoad_; }
      set {
        excessiveSystemCpuLoad_ = value;
      }
    }

    /// <summary>Field number for the "video_inbound_bandwidth_is_insufficient" field.</summary>
    public const int VideoInboundBandwidthIsInsufficientFieldNumber = 6;
    private bool videoInboundBandwidthIsInsufficient_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool VideoInboundBandwidthIsInsufficient {
      get { return videoInboundBandwidthIsInsufficient_; }
      set {
        videoInboundBandwidthIsInsufficient_ = value;
      }
    }

    /// <summary>Field number for the "video_outbound_bandwidth_is_insufficient" field.</summary>
    public const int VideoOutboundBandwidthIsInsufficientFieldNumber = 7;
    private bool videoOutboundBandwidthIsInsufficient_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool VideoOutboundBandwidthIsInsufficient {
      get { return videoOutboundBandwidthIsInsufficient_; }
      set {
        videoOutboundBandwidthIsInsufficient_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as MediaDegradationSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(MediaDegradationSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares all seven flags in field order, then the unknown fields. The first mismatch
      // returns false.
      if (LocalEchoProbable != other.LocalEchoProbable) return false;
      if (SpeakingWhileMuted != other.SpeakingWhileMuted) return false;
      if (ChoppyRxClientAudio != other.ChoppyRxClientAudio) return false;
      if (ChoppyTxClientAudio != other.ChoppyTxClientAudio) return false;
      if (ExcessiveSystemCpuLoad != other.ExcessiveSystemCpuLoad) return false;
      if (VideoInboundBandwidthIsInsufficient != other.VideoInboundBandwidthIsInsufficient) return false;
      if (VideoOutboundBandwidthIsInsufficient != other.VideoOutboundBandwidthIsInsufficient) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only true flags are mixed into the hash; a message with every flag false (and no unknown
      // fields) hashes to 1.
      if (LocalEchoProbable != false) hash ^= LocalEchoProbable.GetHashCode();
      if (SpeakingWhileMuted != false) hash ^= SpeakingWhileMuted.GetHashCode();
      if (ChoppyRxClientAudio != false) hash ^= ChoppyRxClientAudio.GetHashCode();
      if (ChoppyTxClientAudio != false) hash ^= ChoppyTxClientAudio.GetHashCode();
      if (ExcessiveSystemCpuLoad != false) hash ^= ExcessiveSystemCpuLoad.GetHashCode();
      if (VideoInboundBandwidthIsInsufficient != false) hash ^= VideoInboundBandwidthIsInsufficient.GetHashCode();
      if (VideoOutboundBandwidthIsInsufficient != false) hash ^= VideoOutboundBandwidthIsInsufficient.GetHashCode();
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
      // Tag 8 is (field 1 << 3) | wire type 0 (varint). The tags 16 to 56 below are fields 2 to 7
      // with the same wire type.
      if (LocalEchoProbable != false) {
        output.WriteRawTag(8);
        output.WriteBool(LocalEchoProbable);
      }
      if (SpeakingWhileMuted != false) {
        output.WriteRawTag(16);
        output.WriteBool(SpeakingWhileMuted);
      }
      if (ChoppyRxClientAudio != false) {
        output.WriteRawTag(24);
        output.WriteBool(ChoppyRxClientAudio);
      }
      if (ChoppyTxClientAudio != false) {
        output.WriteRawTag(32);
        output.WriteBool(ChoppyTxClientAudio);
      }
      if (ExcessiveSystemCpuLoad != false) {
        output.WriteRawTag(40);
        output.WriteBool(ExcessiveSystemCpuLoad);
      }
      if (VideoInboundBandwidthIsInsufficient != false) {
        output.WriteRawTag(48);
        output.WriteBool(VideoInboundBandwidthIsInsufficient);
      }
      if (VideoOutboundBandwidthIsInsufficient != false) {
        output.WriteRawTag(56);
        output.WriteBool(VideoOutboundBandwidthIsInsufficient);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (LocalEchoProbable != false) {
        // One byte for the tag plus one byte for the varint value of true. For example, three true
        // flags give a message size of 6 bytes.
        size += 1 + 1;
      }
      if (SpeakingWhileMuted != false) {
        size += 1 + 1;
      }
      if (ChoppyRxClientAudio != false) {
        size += 1 + 1;
      }
      if (ChoppyTxClientAudio != false) {
        size += 1 + 1;
      }
      if (ExcessiveSystemCpuLoad != false) {
        size += 1 + 1;
      }
      if (VideoInboundBandwidthIsInsufficient != false) {
        size += 1 + 1;
      }
      if (VideoOutboundBandwidthIsInsufficient != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(MediaDegradationSettings other) {
      if (other == null) {
        return;
      }
      // Only a true value is copied, so merging can set a flag but never turns a true flag back to
      // false.
      if (other.LocalEchoProbable != false) {
        LocalEchoProbable = other.LocalEchoProbable;
      }
      if (other.SpeakingWhileMuted != false) {
        SpeakingWhileMuted = other.SpeakingWhileMuted;
      }
      if (other.ChoppyRxClientAudio != false) {
        ChoppyRxClientAudio = other.ChoppyRxClientAudio;
      }
      if (other.ChoppyTxClientAudio != false) {
        ChoppyTxClientAudio = other.ChoppyTxClientAudio;
      }
      if (other.ExcessiveSystemCpuLoad != false) {
        ExcessiveSystemCpuLoad = other.ExcessiveSystemCpuLoad;
      }
      if (other.VideoInboundBandwidthIsInsufficient != false) {
        VideoInboundBandwidthIsInsufficient = other.VideoInboundBandwidthIsInsufficient;
      }
      if (other.VideoOutboundBandwidthIsInsufficient != false) {
        VideoOutboundBandwidthIsInsufficient = other.VideoOutboundBandwidthIsInsufficient;
      }
      // Combines unknown fields from both messages, as in the other merge methods.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag reports the end of the input with 0. Any tag not matched below goes to
      // the unknown-field set.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Assigns the value read rather than OR-ing it in, so if a flag appears more than
            // once, the last occurrence decides its value.
            LocalEchoProbable = input.ReadBool();
            break;
          }
          case 16: {
            SpeakingWhileMuted = input.ReadBool();
            break;
          }
          case 24: {
            ChoppyRxClientAudio = input.ReadBool();
            break;
          }
          case 32: {
            ChoppyTxClientAudio = input.ReadBool();
            break;
          }
          case 40: {
            ExcessiveSystemCpuLoad = input.ReadBool();
            break;
          }
          case 48: {
            VideoInboundBandwidthIsInsufficient = input.ReadBool();
            break;
          }
          case 56: {
            VideoOutboundBandwidthIsInsufficient = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
