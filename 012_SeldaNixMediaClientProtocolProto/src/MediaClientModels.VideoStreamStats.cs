/*
 * Defines three protocol-buffer message types: a speaker group with an id, a name and two nested
 * sub-messages, a set of per-stream video statistics, and window-sharing settings. Each type keeps
 * its values in private backing fields. WriteTo emits the fields in ascending field-number order
 * and skips any field at its default value. CalculateSize predicts the byte count of that output,
 * so the two methods must test the same conditions. MergeFrom(CodedInputStream) rebuilds a message
 * by switching on each wire tag. Tags the switch does not recognise are kept in _unknownFields and
 * written back out after the known fields.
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
  /// Message with a numeric id, a name, and optional Constraints and MembershipRange sub-messages;
  /// a null sub-message means the field is absent and is not written.
  /// </summary>
  public sealed class VideoStreamSpeakerGroup : pb::IMessage<VideoStreamSpeakerGroup> {
    /// <summary>
    /// Null until a parse or merge meets an unrecognised tag; Equals, GetHashCode, WriteTo and
    /// CalculateSize all include it, so unknown data survives a read-modify-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Each wire tag is the field number shifted left three bits, combined with the wire type; for
    /// example Name is 2 &lt;&lt; 3 | 2 = 18, which is the tag WriteTo emits and MergeFrom matches.
    /// </summary>
    public const int IdFieldNumber = 1;
    public const int NameFieldNumber = 2;
    public const int ConstraintsFieldNumber = 3;
    public const int MembershipRangeFieldNumber = 4;
    /// <summary>
    /// Shared static parser; its factory creates a fresh instance for every parse, so parsed
    /// messages never share state.
    /// </summary>
    public static pb::MessageParser<VideoStreamSpeakerGroup> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Looked up by position in the reflection descriptor's message list, so index 68 must match
      // this type's place in that list.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[68]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    public VideoStreamSpeakerGroup() {
    }

    /// <summary>
    /// Sub-messages are cloned so that editing the copy cannot change the source, while strings can
    /// be shared because they are immutable.
    /// </summary>
    public VideoStreamSpeakerGroup(VideoStreamSpeakerGroup other) : this() {
      id_ = other.id_;
      name_ = other.name_;
      constraints_ = other.constraints_ != null ? other.constraints_.Clone() : null;
      membershipRange_ = other.membershipRange_ != null ? other.membershipRange_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public VideoStreamSpeakerGroup Clone() {
      return new VideoStreamSpeakerGroup(this);
    }

    private uint id_;
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        // A null value throws here, so Name is never null and the Name.Length checks elsewhere
        // cannot fail on null.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private VideoStreamConstraints constraints_;
    public VideoStreamConstraints Constraints {
      get { return constraints_; }
      set {
        constraints_ = value;
      }
    }

    private VideoStreamRange membershipRange_;
    public VideoStreamRange MembershipRange {
      get { return membershipRange_; }
      set {
        membershipRange_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as VideoStreamSpeakerGroup);
    }

    /// <summary>
    /// Compares field by field, with sub-messages compared by value through object.Equals, so two
    /// separately parsed but identical messages are equal.
    /// </summary>
    public bool Equals(VideoStreamSpeakerGroup other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      if (Name != other.Name) return false;
      if (!object.Equals(Constraints, other.Constraints)) return false;
      if (!object.Equals(MembershipRange, other.MembershipRange)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      // Starts from 1 and XORs in only fields that differ from their defaults, so a message with
      // every field unset hashes to 1, or to 1 XOR the unknown-field hash if unknown fields are
      // present.
      int hash = 1;
      if (Id != 0) hash ^= Id.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (constraints_ != null) hash ^= Constraints.GetHashCode();
      if (membershipRange_ != null) hash ^= MembershipRange.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Fields at their default value (zero, empty string or null) are not written, so after a round
    /// trip a reader cannot tell an unset field from one that was set to its default.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        // Tag 8 is field 1 with wire type 0, a varint.
        output.WriteRawTag(8);
        output.WriteUInt32(Id);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (constraints_ != null) {
        // Tag 26 is field 3 with wire type 2; WriteMessage writes a length prefix before the
        // nested bytes.
        output.WriteRawTag(26);
        output.WriteMessage(Constraints);
      }
      if (membershipRange_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(MembershipRange);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must test exactly the same conditions as WriteTo; if the two disagree, the length prefix
    /// written for an enclosing message will not match the bytes that follow it.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // One byte for the tag plus the varint length; for example Id 300 needs two varint bytes,
        // giving 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (constraints_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Constraints);
      }
      if (membershipRange_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MembershipRange);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Only fields that are non-default in other overwrite this one, so a merge can never reset a
    /// field back to zero or to an empty string.
    /// </summary>
    public void MergeFrom(VideoStreamSpeakerGroup other) {
      if (other == null) {
        return;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      // A present sub-message is merged into the existing one field by field instead of replacing
      // it, so values already set here remain unless other overrides them.
      if (other.constraints_ != null) {
        if (constraints_ == null) {
          constraints_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamConstraints();
        }
        Constraints.MergeFrom(other.Constraints);
      }
      if (other.membershipRange_ != null) {
        if (membershipRange_ == null) {
          membershipRange_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamRange();
        }
        MembershipRange.MergeFrom(other.MembershipRange);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which happens at the end of the stream or at the current
    /// length limit; if a field number appears more than once, the later scalar value wins.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Skips the field's payload but keeps it, so fields added by a newer schema are not
            // lost.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            Id = input.ReadUInt32();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 26: {
            // Creates the sub-message on first sight; a second occurrence of tag 26 merges into
            // the same instance rather than discarding the first.
            if (constraints_ == null) {
              constraints_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamConstraints();
            }
            input.ReadMessage(constraints_);
            break;
          }
          case 34: {
            if (membershipRange_ == null) {
              membershipRange_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoStreamRange();
            }
            input.ReadMessage(membershipRange_);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Each parse starts from an empty instance, and MergeFrom then fills it from the input.
    /// </summary>
    private static readonly pb::MessageParser<VideoStreamSpeakerGroup> _parser = new pb::MessageParser<VideoStreamSpeakerGroup>(() => new VideoStreamSpeakerGroup());

  }

  /// <summary>
  /// Per-stream video statistics: a stream key sub-message, a direction enum, dimensions, rates,
  /// loss and recovery counters, and a codec string.
  /// </summary>
  public sealed class VideoStreamStats : pb::IMessage<VideoStreamStats> {
    private pb::UnknownFieldSet _unknownFields;

    public const int StreamKeyFieldNumber = 1;
    public const int StreamDirectionFieldNumber = 2;
    public const int WidthFieldNumber = 3;
    public const int HeightFieldNumber = 4;
    public const int TotalBitRateFieldNumber = 5;
    public const int InstantaneousLossFieldNumber = 6;
    public const int CumulativeLostFieldNumber = 7;
    public const int DelayMsFieldNumber = 8;
    public const int FrameRateFieldNumber = 9;
    public const int RtxRecoveredPacketsFieldNumber = 10;
    public const int FecRecoveredPacketsFieldNumber = 11;
    public const int RetransmitBitRateFieldNumber = 12;
    public const int CodecFieldNumber = 13;
    public static pb::MessageParser<VideoStreamStats> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 69 in the same descriptor list, immediately after the speaker group's entry.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[69]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    public VideoStreamStats() {
    }

    public VideoStreamStats(VideoStreamStats other) : this() {
      // StreamKey is the only reference-type field other than the string, so it is the only field
      // that needs Clone to prevent the copy sharing a mutable object.
      streamKey_ = other.streamKey_ != null ? other.streamKey_.Clone() : null;
      streamDirection_ = other.streamDirection_;
      width_ = other.width_;
      height_ = other.height_;
      totalBitRate_ = other.totalBitRate_;
      instantaneousLoss_ = other.instantaneousLoss_;
      cumulativeLost_ = other.cumulativeLost_;
      delayMs_ = other.delayMs_;
      frameRate_ = other.frameRate_;
      rtxRecoveredPackets_ = other.rtxRecoveredPackets_;
      fecRecoveredPackets_ = other.fecRecoveredPackets_;
      retransmitBitRate_ = other.retransmitBitRate_;
      codec_ = other.codec_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public VideoStreamStats Clone() {
      return new VideoStreamStats(this);
    }

    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey streamKey_;
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey StreamKey {
      get { return streamKey_; }
      set {
        streamKey_ = value;
      }
    }

    private global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamDirection streamDirection_;
    public global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamDirection StreamDirection {
      get { return streamDirection_; }
      set {
        streamDirection_ = value;
      }
    }

    private int width_;
    public int Width {
      get { return width_; }
      set {
        width_ = value;
      }
    }

    private int height_;
    public int Height {
      get { return height_; }
      set {
        height_ = value;
      }
    }

    private int totalBitRate_;
    public int TotalBitRate {
      get { return totalBitRate_; }
      set {
        totalBitRate_ = value;
      }
    }

    /// <summary>
    /// A double, so it is sent as a fixed eight-byte value rather than a varint.
    /// </summary>
    private double instantaneousLoss_;
    public double InstantaneousLoss {
      get { return instantaneousLoss_; }
      set {
        instantaneousLoss_ = value;
      }
    }

    private uint cumulativeLost_;
    public uint CumulativeLost {
      get { return cumulativeLost_; }
      set {
        cumulativeLost_ = value;
      }
    }

    private int delayMs_;
    public int DelayMs {
      get { return delayMs_; }
      set {
        delayMs_ = value;
      }
    }

    private int frameRate_;
    public int FrameRate {
      get { return frameRate_; }
      set {
        frameRate_ = value;
      }
    }

    private int rtxRecoveredPackets_;
    public int RtxRecoveredPackets {
      get { return rtxRecoveredPackets_; }
      set {
        rtxRecoveredPackets_ = value;
      }
    }

    private int fecRecoveredPackets_;
    public int FecRecoveredPackets {
      get { return fecRecoveredPackets_; }
      set {
        fecRecoveredPackets_ = value;
      }
    }

    private int retransmitBitRate_;
    public int RetransmitBitRate {
      get { return retransmitBitRate_; }
      set {
        retransmitBitRate_ = value;
      }
    }

    private string codec_ = "";
    public string Codec {
      get { return codec_; }
      set {
        // A null value throws, keeping Codec non-null for the Length checks in the methods below.
        codec_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as VideoStreamStats);
    }

    public bool Equals(VideoStreamStats other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(StreamKey, other.StreamKey)) return false;
      if (StreamDirection != other.StreamDirection) return false;
      if (Width != other.Width) return false;
      if (Height != other.Height) return false;
      if (TotalBitRate != other.TotalBitRate) return false;
      // Compares the raw bits rather than using ==, so NaN equals NaN, while 0.0 and -0.0 are
      // treated as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(InstantaneousLoss, other.InstantaneousLoss)) return false;
      if (CumulativeLost != other.CumulativeLost) return false;
      if (DelayMs != other.DelayMs) return false;
      if (FrameRate != other.FrameRate) return false;
      if (RtxRecoveredPackets != other.RtxRecoveredPackets) return false;
      if (FecRecoveredPackets != other.FecRecoveredPackets) return false;
      if (RetransmitBitRate != other.RetransmitBitRate) return false;
      if (Codec != other.Codec) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      if (streamKey_ != null) hash ^= StreamKey.GetHashCode();
      if (StreamDirection != 0) hash ^= StreamDirection.GetHashCode();
      if (Width != 0) hash ^= Width.GetHashCode();
      if (Height != 0) hash ^= Height.GetHashCode();
      if (TotalBitRate != 0) hash ^= TotalBitRate.GetHashCode();
      // -0.0 compares equal to 0D, so it is skipped here just like 0.0; equal messages still get
      // equal hashes.
      if (InstantaneousLoss != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(InstantaneousLoss);
      if (CumulativeLost != 0) hash ^= CumulativeLost.GetHashCode();
      if (DelayMs != 0) hash ^= DelayMs.GetHashCode();
      if (FrameRate != 0) hash ^= FrameRate.GetHashCode();
      if (RtxRecoveredPackets != 0) hash ^= RtxRecoveredPackets.GetHashCode();
      if (FecRecoveredPackets != 0) hash ^= FecRecoveredPackets.GetHashCode();
      if (RetransmitBitRate != 0) hash ^= RetransmitBitRate.GetHashCode();
      if (Codec.Length != 0) hash ^= Codec.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (streamKey_ != null) {
        // Tag 10 is field 1 with wire type 2, length-delimited.
        output.WriteRawTag(10);
        output.WriteMessage(StreamKey);
      }
      if (StreamDirection != 0) {
        output.WriteRawTag(16);
        // The enum is written through its integer value as a varint, so values with no named
        // member still round-trip.
        output.WriteEnum((int) StreamDirection);
      }
      if (Width != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Width);
      }
      if (Height != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Height);
      }
      if (TotalBitRate != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TotalBitRate);
      }
      if (InstantaneousLoss != 0D) {
        // Tag 49 is 6 << 3 | 1, where wire type 1 is a fixed 64-bit value; as in the hash, -0.0 is
        // not written.
        output.WriteRawTag(49);
        output.WriteDouble(InstantaneousLoss);
      }
      if (CumulativeLost != 0) {
        output.WriteRawTag(56);
        output.WriteUInt32(CumulativeLost);
      }
      if (DelayMs != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(DelayMs);
      }
      if (FrameRate != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(FrameRate);
      }
      if (RtxRecoveredPackets != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(RtxRecoveredPackets);
      }
      if (FecRecoveredPackets != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(FecRecoveredPackets);
      }
      if (RetransmitBitRate != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(RetransmitBitRate);
      }
      if (Codec.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(Codec);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (streamKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StreamKey);
      }
      if (StreamDirection != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) StreamDirection);
      }
      if (Width != 0) {
        // For example, Width 1280 fits in two varint bytes, so the field costs 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Width);
      }
      if (Height != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Height);
      }
      if (TotalBitRate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalBitRate);
      }
      if (InstantaneousLoss != 0D) {
        // One tag byte plus a fixed eight bytes, whatever the double's value.
        size += 1 + 8;
      }
      if (CumulativeLost != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CumulativeLost);
      }
      if (DelayMs != 0) {
        // Negative int32 values are sign-extended to ten varint bytes; for example DelayMs -1
        // costs 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DelayMs);
      }
      if (FrameRate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameRate);
      }
      if (RtxRecoveredPackets != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RtxRecoveredPackets);
      }
      if (FecRecoveredPackets != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FecRecoveredPackets);
      }
      if (RetransmitBitRate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RetransmitBitRate);
      }
      if (Codec.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Codec);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// As in the speaker group, a zero or empty field in other leaves the current value untouched;
    /// only StreamKey is merged recursively.
    /// </summary>
    public void MergeFrom(VideoStreamStats other) {
      if (other == null) {
        return;
      }
      if (other.streamKey_ != null) {
        if (streamKey_ == null) {
          streamKey_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey();
        }
        StreamKey.MergeFrom(other.StreamKey);
      }
      if (other.StreamDirection != 0) {
        StreamDirection = other.StreamDirection;
      }
      if (other.Width != 0) {
        Width = other.Width;
      }
      if (other.Height != 0) {
        Height = other.Height;
      }
      if (other.TotalBitRate != 0) {
        TotalBitRate = other.TotalBitRate;
      }
      if (other.InstantaneousLoss != 0D) {
        InstantaneousLoss = other.InstantaneousLoss;
      }
      if (other.CumulativeLost != 0) {
        CumulativeLost = other.CumulativeLost;
      }
      if (other.DelayMs != 0) {
        DelayMs = other.DelayMs;
      }
      if (other.FrameRate != 0) {
        FrameRate = other.FrameRate;
      }
      if (other.RtxRecoveredPackets != 0) {
        RtxRecoveredPackets = other.RtxRecoveredPackets;
      }
      if (other.FecRecoveredPackets != 0) {
        FecRecoveredPackets = other.FecRecoveredPackets;
      }
      if (other.RetransmitBitRate != 0) {
        RetransmitBitRate = other.RetransmitBitRate;
      }
      if (other.Codec.Length != 0) {
        Codec = other.Codec;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            if (streamKey_ == null) {
              streamKey_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamKey();
            }
            input.ReadMessage(streamKey_);
            break;
          }
          case 16: {
            // Casting the raw integer keeps numbers that have no named enum member instead of
            // rejecting them.
            streamDirection_ = (global::SeldaNix.MediaClient.Protocol.Protobuf.MediaStreamDirection) input.ReadEnum();
            break;
          }
          case 24: {
            Width = input.ReadInt32();
            break;
          }
          case 32: {
            Height = input.ReadInt32();
            break;
          }
          case 40: {
            TotalBitRate = input.ReadInt32();
            break;
          }
          case 49: {
            // Tag 49 is matched only when the double arrives with the fixed 64-bit wire type; any
            // other wire type for field 6 falls to the default branch.
            InstantaneousLoss = input.ReadDouble();
            break;
          }
          case 56: {
            CumulativeLost = input.ReadUInt32();
            break;
          }
          case 64: {
            DelayMs = input.ReadInt32();
            break;
          }
          case 72: {
            FrameRate = input.ReadInt32();
            break;
          }
          case 80: {
            RtxRecoveredPackets = input.ReadInt32();
            break;
          }
          case 88: {
            FecRecoveredPackets = input.ReadInt32();
            break;
          }
          case 96: {
            RetransmitBitRate = input.ReadInt32();
            break;
          }
          case 106: {
            // Goes through the setter, which cannot throw here because ReadString does not return
            // null.
            Codec = input.ReadString();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<VideoStreamStats> _parser = new pb::MessageParser<VideoStreamStats>(() => new VideoStreamStats());

  }

  /// <summary>
  /// Settings that name a window by handle and title, plus a flag for excluding its title bar from
  /// capture.
  /// </summary>
  public sealed class WindowSharingSettings : pb::IMessage<WindowSharingSettings> {
    private pb::UnknownFieldSet _unknownFields;

    public const int WindowHandleFieldNumber = 1;
    public const int WindowTitleFieldNumber = 2;
    public const int ExcludeTitleBarFromCaptureFieldNumber = 3;
    public static pb::MessageParser<WindowSharingSettings> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 70, following VideoStreamStats in the descriptor's message list.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor.MessageTypes[70]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    public WindowSharingSettings() {
    }

    public WindowSharingSettings(WindowSharingSettings other) : this() {
      windowHandle_ = other.windowHandle_;
      windowTitle_ = other.windowTitle_;
      excludeTitleBarFromCapture_ = other.excludeTitleBarFromCapture_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public WindowSharingSettings Clone() {
      return new WindowSharingSettings(this);
    }

    /// <summary>
    /// Unsigned 64-bit value sent as a varint, so large handles can take up to ten bytes on the
    /// wire.
    /// </summary>
    private ulong windowHandle_;
    public ulong WindowHandle {
      get { return windowHandle_; }
      set {
        windowHandle_ = value;
      }
    }

    private string windowTitle_ = "";
    public string WindowTitle {
      get { return windowTitle_; }
      set {
        windowTitle_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    private bool excludeTitleBarFromCapture_;
    public bool ExcludeTitleBarFromCapture {
      get { return excludeTitleBarFromCapture_; }
      set {
        excludeTitleBarFromCapture_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as WindowSharingSettings);
    }

    public bool Equals(WindowSharingSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WindowHandle != other.WindowHandle) return false;
      if (WindowTitle != other.WindowTitle) return false;
      if (ExcludeTitleBarFromCapture != other.ExcludeTitleBarFromCapture) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      if (WindowHandle != 0UL) hash ^= WindowHandle.GetHashCode();
      if (WindowTitle.Length != 0) hash ^= WindowTitle.GetHashCode();
      // Only true contributes to the hash, matching WriteTo, which writes the flag only when it is
      // true.
      if (ExcludeTitleBarFromCapture != false) hash ^= ExcludeTitleBarFromCapture.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (WindowHandle != 0UL) {
        output.WriteRawTag(8);
        // Tag 8 is field 1 as a varint; a handle of 0 is treated as unset and is not written.
        output.WriteUInt64(WindowHandle);
      }
      if (WindowTitle.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(WindowTitle);
      }
      if (ExcludeTitleBarFromCapture != false) {
        output.WriteRawTag(24);
        output.WriteBool(ExcludeTitleBarFromCapture);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (WindowHandle != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(WindowHandle);
      }
      if (WindowTitle.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WindowTitle);
      }
      if (ExcludeTitleBarFromCapture != false) {
        // One tag byte plus one byte for the value true.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(WindowSharingSettings other) {
      if (other == null) {
        return;
      }
      if (other.WindowHandle != 0UL) {
        WindowHandle = other.WindowHandle;
      }
      if (other.WindowTitle.Length != 0) {
        WindowTitle = other.WindowTitle;
      }
      // Merging can set the flag to true but never back to false, because false in other counts as
      // unset.
      if (other.ExcludeTitleBarFromCapture != false) {
        ExcludeTitleBarFromCapture = other.ExcludeTitleBarFromCapture;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            WindowHandle = input.ReadUInt64();
            break;
          }
          case 18: {
            WindowTitle = input.ReadString();
            break;
          }
          case 24: {
            // A later occurrence of tag 24 overwrites an earlier one, so the last value in the
            // stream wins.
            ExcludeTitleBarFromCapture = input.ReadBool();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Returns a new empty settings instance for each parse, which MergeFrom then fills from the
    /// input.
    /// </summary>
    private static readonly pb::MessageParser<WindowSharingSettings> _parser = new pb::MessageParser<WindowSharingSettings>(() => new WindowSharingSettings());

  }
#endregion

}

#pragma warning restore 1591, 0612, 3021
#endregion
