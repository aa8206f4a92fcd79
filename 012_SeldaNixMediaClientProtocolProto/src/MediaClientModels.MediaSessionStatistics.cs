/*
 * Defines three message types encoded and decoded through the Google.Protobuf runtime: per-session
 * statistics with integer counters, two double loss values and optional nested audio and video
 * statistics; video statistics held as two int-keyed maps of VideoStreamStats entries; and a key
 * pairing a stream type with an index. All three follow the same cycle. A static Parser creates an
 * empty instance and feeds bytes to MergeFrom(CodedInputStream). WriteTo emits only non-default
 * fields in field-number order, and CalculateSize must predict exactly the bytes WriteTo emits.
 * Unrecognized tags are kept per instance so they survive a read-and-write round trip, and
 * MediaSessionStatistics reaches MediaSessionVideoStatistics through its VideoStats field.
 */
namespace SeldaNix.MediaClient.Protocol.Protobuf {
  /// <summary>
  /// Holds one statistics snapshot. Scalar fields use implicit presence, so zero means unset and is
  /// never written, while the two nested messages use null to mean absent.
  /// </summary>
  public sealed class MediaSessionStatistics : Google.Protobuf.IMessage<MediaSessionStatistics> {
    /// <summary>
    /// Shared by every parse; the factory lambda gives each parse a fresh empty instance that
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly Google.Protobuf.MessageParser<MediaSessionStatistics> _parser = new Google.Protobuf.MessageParser<MediaSessionStatistics>(() => new MediaSessionStatistics());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in, which is why every member that
    /// touches it checks for null first.
    /// </summary>
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<MediaSessionStatistics> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Looks the descriptor up by its position in the reflection file's message list, so this
      // index has to stay aligned with that list.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[40]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaSessionStatistics() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaSessionStatistics(MediaSessionStatistics other) : this() {
      cpuLoad_ = other.cpuLoad_;
      processLoad_ = other.processLoad_;
      audioStats_ = other.audioStats_ != null ? other.audioStats_.Clone() : null;
      videoStats_ = other.videoStats_ != null ? other.videoStats_.Clone() : null;
      inboundBweBps_ = other.inboundBweBps_;
      outboundBweBps_ = other.outboundBweBps_;
      sendTmmbrBps_ = other.sendTmmbrBps_;
      totalInboundBps_ = other.totalInboundBps_;
      totalOutboundBps_ = other.totalOutboundBps_;
      inboundInstantaneousLoss_ = other.inboundInstantaneousLoss_;
      outboundInstantaneousLoss_ = other.outboundInstantaneousLoss_;
      // Unknown fields are carried over too, so the copy keeps any data the source read but did
      // not recognize.
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaSessionStatistics Clone() {
      return new MediaSessionStatistics(this);
    }

    /// <summary>
    /// Field numbers below 16 keep every tag in this class to a single byte, which CalculateSize
    /// relies on when it adds 1 per present field.
    /// </summary>
    public const int CpuLoadFieldNumber = 1;
    private int cpuLoad_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CpuLoad {
      get { return cpuLoad_; }
      set {
        cpuLoad_ = value;
      }
    }

    public const int ProcessLoadFieldNumber = 2;
    private int processLoad_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ProcessLoad {
      get { return processLoad_; }
      set {
        processLoad_ = value;
      }
    }

    public const int AudioStatsFieldNumber = 3;
    /// <summary>
    /// Null means the field is absent. The setter accepts null, and WriteTo then omits field 3
    /// entirely.
    /// </summary>
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionAudioStatistics audioStats_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionAudioStatistics AudioStats {
      get { return audioStats_; }
      set {
        audioStats_ = value;
      }
    }

    public const int VideoStatsFieldNumber = 4;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionVideoStatistics videoStats_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionVideoStatistics VideoStats {
      get { return videoStats_; }
      set {
        videoStats_ = value;
      }
    }

    public const int InboundBweBpsFieldNumber = 5;
    private int inboundBweBps_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int InboundBweBps {
      get { return inboundBweBps_; }
      set {
        inboundBweBps_ = value;
      }
    }

    public const int OutboundBweBpsFieldNumber = 6;
    private int outboundBweBps_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OutboundBweBps {
      get { return outboundBweBps_; }
      set {
        outboundBweBps_ = value;
      }
    }

    public const int SendTmmbrBpsFieldNumber = 7;
    private int sendTmmbrBps_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SendTmmbrBps {
      get { return sendTmmbrBps_; }
      set {
        sendTmmbrBps_ = value;
      }
    }

    public const int TotalInboundBpsFieldNumber = 8;
    private int totalInboundBps_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TotalInboundBps {
      get { return totalInboundBps_; }
      set {
        totalInboundBps_ = value;
      }
    }

    public const int TotalOutboundBpsFieldNumber = 9;
    private int totalOutboundBps_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TotalOutboundBps {
      get { return totalOutboundBps_; }
      set {
        totalOutboundBps_ = value;
      }
    }

    public const int InboundInstantaneousLossFieldNumber = 10;
    /// <summary>
    /// Sent as a 64-bit fixed-width value, so it always takes 8 bytes on the wire regardless of
    /// magnitude.
    /// </summary>
    private double inboundInstantaneousLoss_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double InboundInstantaneousLoss {
      get { return inboundInstantaneousLoss_; }
      set {
        inboundInstantaneousLoss_ = value;
      }
    }

    public const int OutboundInstantaneousLossFieldNumber = 11;
    private double outboundInstantaneousLoss_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double OutboundInstantaneousLoss {
      get { return outboundInstantaneousLoss_; }
      set {
        outboundInstantaneousLoss_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any argument that is not a MediaSessionStatistics into null, which the
      // typed overload then rejects.
      return Equals(other as MediaSessionStatistics);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MediaSessionStatistics other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares in field order and returns at the first difference. Nested messages go through
      // object.Equals, so two nulls match, but a null against a non-null does not.
      if (CpuLoad != other.CpuLoad) return false;
      if (ProcessLoad != other.ProcessLoad) return false;
      if (!object.Equals(AudioStats, other.AudioStats)) return false;
      if (!object.Equals(VideoStats, other.VideoStats)) return false;
      if (InboundBweBps != other.InboundBweBps) return false;
      if (OutboundBweBps != other.OutboundBweBps) return false;
      if (SendTmmbrBps != other.SendTmmbrBps) return false;
      if (TotalInboundBps != other.TotalInboundBps) return false;
      if (TotalOutboundBps != other.TotalOutboundBps) return false;
      // The bitwise comparison makes two NaNs with the same bit pattern equal, which plain ==
      // would reject, and treats 0.0 and -0.0 as different.
      if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(InboundInstantaneousLoss, other.InboundInstantaneousLoss)) return false;
      if (!Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OutboundInstantaneousLoss, other.OutboundInstantaneousLoss)) return false;
      // Unknown fields count too, so two messages with identical known fields but different
      // unrecognized data are not equal.
      return object.Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields. Because defaults are skipped on both
      // sides, two messages that Equals accepts produce the same hash.
      int hash = 1;
      if (CpuLoad != 0) hash ^= CpuLoad.GetHashCode();
      if (ProcessLoad != 0) hash ^= ProcessLoad.GetHashCode();
      if (audioStats_ != null) hash ^= AudioStats.GetHashCode();
      if (videoStats_ != null) hash ^= VideoStats.GetHashCode();
      if (InboundBweBps != 0) hash ^= InboundBweBps.GetHashCode();
      if (OutboundBweBps != 0) hash ^= OutboundBweBps.GetHashCode();
      if (SendTmmbrBps != 0) hash ^= SendTmmbrBps.GetHashCode();
      if (TotalInboundBps != 0) hash ^= TotalInboundBps.GetHashCode();
      if (TotalOutboundBps != 0) hash ^= TotalOutboundBps.GetHashCode();
      // Uses the same bitwise comparer as Equals, so the hash agrees with it for NaN and signed
      // zero.
      if (InboundInstantaneousLoss != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(InboundInstantaneousLoss);
      if (OutboundInstantaneousLoss != 0D) hash ^= Google.Protobuf.Collections.ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OutboundInstantaneousLoss);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the JSON diagnostic form for logging and debugging, not a wire encoding.
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(Google.Protobuf.CodedOutputStream output) {
      if (CpuLoad != 0) {
        // Each raw tag is (field number << 3) | wire type; 8 is field 1 as a varint, 16 is field
        // 2, and so on in steps of 8.
        output.WriteRawTag(8);
        output.WriteInt32(CpuLoad);
      }
      if (ProcessLoad != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ProcessLoad);
      }
      if (audioStats_ != null) {
        // 26 is (3 << 3) | 2, a length-delimited field. WriteMessage prefixes the nested bytes
        // with their length, taken from the nested CalculateSize.
        output.WriteRawTag(26);
        output.WriteMessage(AudioStats);
      }
      if (videoStats_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(VideoStats);
      }
      if (InboundBweBps != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(InboundBweBps);
      }
      if (OutboundBweBps != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(OutboundBweBps);
      }
      if (SendTmmbrBps != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(SendTmmbrBps);
      }
      if (TotalInboundBps != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(TotalInboundBps);
      }
      if (TotalOutboundBps != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(TotalOutboundBps);
      }
      if (InboundInstantaneousLoss != 0D) {
        // 81 is (10 << 3) | 1, where wire type 1 is a fixed 64-bit value; 89 below is field 11
        // encoded the same way.
        output.WriteRawTag(81);
        output.WriteDouble(InboundInstantaneousLoss);
      }
      if (OutboundInstantaneousLoss != 0D) {
        output.WriteRawTag(89);
        output.WriteDouble(OutboundInstantaneousLoss);
      }
      if (_unknownFields != null) {
        // Unknown fields are written last, after all known fields, so unrecognized data read
        // earlier is emitted again.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CpuLoad != 0) {
        // One tag byte plus the varint length of the value. CpuLoad 300 needs 2 varint bytes,
        // giving 3 in all, while a negative int32 is sign-extended to 10 varint bytes, giving 11.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(CpuLoad);
      }
      if (ProcessLoad != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ProcessLoad);
      }
      if (audioStats_ != null) {
        // ComputeMessageSize already covers the length prefix plus the nested body, so only the
        // tag byte is added here.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(AudioStats);
      }
      if (videoStats_ != null) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(VideoStats);
      }
      if (InboundBweBps != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(InboundBweBps);
      }
      if (OutboundBweBps != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(OutboundBweBps);
      }
      if (SendTmmbrBps != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(SendTmmbrBps);
      }
      if (TotalInboundBps != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(TotalInboundBps);
      }
      if (TotalOutboundBps != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(TotalOutboundBps);
      }
      if (InboundInstantaneousLoss != 0D) {
        // One tag byte plus 8 fixed bytes; the value itself never changes this size.
        size += 1 + 8;
      }
      if (OutboundInstantaneousLoss != 0D) {
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MediaSessionStatistics other) {
      if (other == null) {
        return;
      }
      // A zero in other never resets a value here: with CpuLoad 5 here and 0 in other, CpuLoad
      // stays 5.
      if (other.CpuLoad != 0) {
        CpuLoad = other.CpuLoad;
      }
      if (other.ProcessLoad != 0) {
        ProcessLoad = other.ProcessLoad;
      }
      if (other.audioStats_ != null) {
        // Creates an empty nested message first so the merge has a target. Its fields then follow
        // the same overwrite-if-non-default rule.
        if (audioStats_ == null) {
          audioStats_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionAudioStatistics();
        }
        AudioStats.MergeFrom(other.AudioStats);
      }
      if (other.videoStats_ != null) {
        if (videoStats_ == null) {
          videoStats_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionVideoStatistics();
        }
        VideoStats.MergeFrom(other.VideoStats);
      }
      if (other.InboundBweBps != 0) {
        InboundBweBps = other.InboundBweBps;
      }
      if (other.OutboundBweBps != 0) {
        OutboundBweBps = other.OutboundBweBps;
      }
      if (other.SendTmmbrBps != 0) {
        SendTmmbrBps = other.SendTmmbrBps;
      }
      if (other.TotalInboundBps != 0) {
        TotalInboundBps = other.TotalInboundBps;
      }
      if (other.TotalOutboundBps != 0) {
        TotalOutboundBps = other.TotalOutboundBps;
      }
      if (other.InboundInstantaneousLoss != 0D) {
        InboundInstantaneousLoss = other.InboundInstantaneousLoss;
      }
      if (other.OutboundInstantaneousLoss != 0D) {
        OutboundInstantaneousLoss = other.OutboundInstantaneousLoss;
      }
      // The static MergeFrom returns the set to keep, which is why its result is assigned back to
      // _unknownFields.
      _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Google.Protobuf.CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are stored rather than dropped, so WriteTo can emit them again.
            _unknownFields = Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // A scalar that appears more than once ends up with the last value read.
            CpuLoad = input.ReadInt32();
            break;
          }
          case 16: {
            ProcessLoad = input.ReadInt32();
            break;
          }
          case 26: {
            // A repeated occurrence of field 3 merges into the existing nested message instead of
            // replacing it.
            if (audioStats_ == null) {
              audioStats_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionAudioStatistics();
            }
            input.ReadMessage(audioStats_);
            break;
          }
          case 34: {
            if (videoStats_ == null) {
              videoStats_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaSessionVideoStatistics();
            }
            input.ReadMessage(videoStats_);
            break;
          }
          case 40: {
            InboundBweBps = input.ReadInt32();
            break;
          }
          case 48: {
            OutboundBweBps = input.ReadInt32();
            break;
          }
          case 56: {
            SendTmmbrBps = input.ReadInt32();
            break;
          }
          case 64: {
            TotalInboundBps = input.ReadInt32();
            break;
          }
          case 72: {
            TotalOutboundBps = input.ReadInt32();
            break;
          }
          case 81: {
            // Only tag 81, field 10 with the 64-bit wire type, lands here. The same field number
            // arriving with another wire type forms a different tag and goes to the default
            // branch.
            InboundInstantaneousLoss = input.ReadDouble();
            break;
          }
          case 89: {
            OutboundInstantaneousLoss = input.ReadDouble();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds per-stream video statistics in two maps from an int key to VideoStreamStats, one for
  /// field 1 and one for field 2.
  /// </summary>
  public sealed class MediaSessionVideoStatistics : Google.Protobuf.IMessage<MediaSessionVideoStatistics> {
    private static readonly Google.Protobuf.MessageParser<MediaSessionVideoStatistics> _parser = new Google.Protobuf.MessageParser<MediaSessionVideoStatistics>(() => new MediaSessionVideoStatistics());
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<MediaSessionVideoStatistics> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[41]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaSessionVideoStatistics() {
    }


    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaSessionVideoStatistics(MediaSessionVideoStatistics other) : this() {
      // The maps are readonly and created with the instance, so they are never null here; Clone()
      // gives the new message its own map instances.
      videoReceiveStats_ = other.videoReceiveStats_.Clone();
      videoTransmitStats_ = other.videoTransmitStats_.Clone();
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaSessionVideoStatistics Clone() {
      return new MediaSessionVideoStatistics(this);
    }

    public const int VideoReceiveStatsFieldNumber = 1;
    /// <summary>
    /// The codec describes each map entry as a small nested message, with the key as field 1 varint
    /// (tag 8) and the value as field 2 length-delimited (tag 18). The last argument, 10, is the
    /// tag of the map field itself: (1 &lt;&lt; 3) | 2.
    /// </summary>
    private static readonly Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats>.Codec _map_videoReceiveStats_codec
        = new Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats>.Codec(Google.Protobuf.FieldCodec.ForInt32(8), Google.Protobuf.FieldCodec.ForMessage(18, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats.Parser), 10);
    private readonly Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats> videoReceiveStats_ = new Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats> VideoReceiveStats {
      get { return videoReceiveStats_; }
    }

    public const int VideoTransmitStatsFieldNumber = 2;
    /// <summary>
    /// Same entry layout as the first map. Here 18 is field 2 as a length-delimited field, matching
    /// case 18 in MergeFrom.
    /// </summary>
    private static readonly Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats>.Codec _map_videoTransmitStats_codec
        = new Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats>.Codec(Google.Protobuf.FieldCodec.ForInt32(8), Google.Protobuf.FieldCodec.ForMessage(18, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats.Parser), 18);
    private readonly Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats> videoTransmitStats_ = new Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Google.Protobuf.Collections.MapField<int, global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamStats> VideoTransmitStats {
      get { return videoTransmitStats_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MediaSessionVideoStatistics);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MediaSessionVideoStatistics other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Map equality compares contents entry by entry, followed by the unknown fields.
      if (!VideoReceiveStats.Equals(other.VideoReceiveStats)) return false;
      if (!VideoTransmitStats.Equals(other.VideoTransmitStats)) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The maps are XORed in unconditionally, even when empty, since they are never null.
      hash ^= VideoReceiveStats.GetHashCode();
      hash ^= VideoTransmitStats.GetHashCode();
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
      // Each map entry is written as its own occurrence of the map field's tag, so an empty map
      // writes nothing.
      videoReceiveStats_.WriteTo(output, _map_videoReceiveStats_codec);
      videoTransmitStats_.WriteTo(output, _map_videoTransmitStats_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Map sizes include each entry's tag, length prefix, key and value, and are 0 for an empty
      // map.
      size += videoReceiveStats_.CalculateSize(_map_videoReceiveStats_codec);
      size += videoTransmitStats_.CalculateSize(_map_videoTransmitStats_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MediaSessionVideoStatistics other) {
      if (other == null) {
        return;
      }
      // Entries from other are added into the existing maps; the map objects here are never
      // replaced.
      videoReceiveStats_.Add(other.videoReceiveStats_);
      videoTransmitStats_.Add(other.videoTransmitStats_);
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
            // Each occurrence of tag 10 carries one entry, which AddEntriesFrom decodes with the
            // codec and stores. A whole map therefore arrives as repeated tags.
            videoReceiveStats_.AddEntriesFrom(input, _map_videoReceiveStats_codec);
            break;
          }
          case 18: {
            videoTransmitStats_.AddEntriesFrom(input, _map_videoTransmitStats_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Identifies a media stream by its type and an index. Both default to zero and are omitted from
  /// the wire when zero.
  /// </summary>
  public sealed class MediaStreamKey : Google.Protobuf.IMessage<MediaStreamKey> {
    private static readonly Google.Protobuf.MessageParser<MediaStreamKey> _parser = new Google.Protobuf.MessageParser<MediaStreamKey>(() => new MediaStreamKey());
    private Google.Protobuf.UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.MessageParser<MediaStreamKey> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[42]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaStreamKey() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaStreamKey(MediaStreamKey other) : this() {
      mediaStreamType_ = other.mediaStreamType_;
      streamIndex_ = other.streamIndex_;
      _unknownFields = Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MediaStreamKey Clone() {
      return new MediaStreamKey(this);
    }

    public const int MediaStreamTypeFieldNumber = 1;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamType mediaStreamType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamType MediaStreamType {
      get { return mediaStreamType_; }
      set {
        mediaStreamType_ = value;
      }
    }

    public const int StreamIndexFieldNumber = 2;
    private int streamIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int StreamIndex {
      get { return streamIndex_; }
      set {
        streamIndex_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as MediaStreamKey);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(MediaStreamKey other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MediaStreamType != other.MediaStreamType) return false;
      if (StreamIndex != other.StreamIndex) return false;
      return object.Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The enum is compared with 0 because every C# enum defaults to numeric 0, whether or not a
      // named member has that value.
      if (MediaStreamType != 0) hash ^= MediaStreamType.GetHashCode();
      if (StreamIndex != 0) hash ^= StreamIndex.GetHashCode();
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
      if (MediaStreamType != 0) {
        output.WriteRawTag(8);
        // The enum travels as its int value in a varint; field 1 with wire type 0 gives tag 8.
        output.WriteEnum((int) MediaStreamType);
      }
      if (StreamIndex != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(StreamIndex);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MediaStreamType != 0) {
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeEnumSize((int) MediaStreamType);
      }
      if (StreamIndex != 0) {
        // Uses the same one-byte tag rule as the other fields, so StreamIndex 5 takes 1 + 1 = 2
        // bytes.
        size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(StreamIndex);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(MediaStreamKey other) {
      if (other == null) {
        return;
      }
      if (other.MediaStreamType != 0) {
        // As in the other classes, a zero type or index in other leaves the current value
        // untouched.
        MediaStreamType = other.MediaStreamType;
      }
      if (other.StreamIndex != 0) {
        StreamIndex = other.StreamIndex;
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
          case 8: {
            // Casting the raw int to the enum does not check for a defined member, so a number
            // this code has no name for is kept and written back as the same int.
            mediaStreamType_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamType) input.ReadEnum();
            break;
          }
          case 16: {
            StreamIndex = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
