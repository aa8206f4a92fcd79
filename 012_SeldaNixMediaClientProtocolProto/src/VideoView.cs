/*
 * Defines a protobuf message with an int32 parent id, two strings and an optional nested
 * StreamKey, and gives it value equality, deep cloning and binary serialization through
 * Google.Protobuf. WriteTo emits only fields that differ from their defaults. CalculateSize
 * predicts exactly those bytes. The stream form of MergeFrom reads them back by matching each tag.
 * These three must stay in step whenever a field is added or renumbered. Tags that match no case
 * are kept in an unknown-field set and written out again, so a parse-and-write round trip keeps
 * them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace SeldaNix.MediaClient.Protocol.Protobuf {
  public sealed class VideoView : pb::IMessage<VideoView> {
    /// <summary>
    /// Stays null until MergeFieldFrom or a merge adds an unrecognised field, which is why every
    /// use checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VideoView> Parser { get { return _parser; } }
    /// <summary>
    /// The parser creates each instance through this factory, starting empty, and MergeFrom then
    /// fills it from the input.
    /// </summary>
    private static readonly pb::MessageParser<VideoView> _parser = new pb::MessageParser<VideoView>(() => { return new VideoView(); });
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 must match the position of VideoView in the type list passed to
      // FileDescriptor.FromGeneratedCode in VideoViewModelsReflection.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewModelsReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VideoView() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VideoView(VideoView other) : this() {
      parentId_ = other.parentId_;
      viewId_ = other.viewId_;
      viewName_ = other.viewName_;
      // Strings are immutable, so sharing them is enough; only the nested StreamKey is cloned, so
      // edits to the copy's key do not reach the original.
      streamKey_ = other.streamKey_ != null ? other.streamKey_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public VideoView Clone() {
      return new VideoView(this);
    }

    /// <summary>
    /// Field numbers are part of the wire format, and each one is also baked into the raw tag
    /// constants in WriteTo and MergeFrom, so changing one here alone desynchronises them.
    /// </summary>
    public const int ParentIdFieldNumber = 1;
    private int parentId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ParentId {
      get { return parentId_; }
      set {
        parentId_ = value;
      }
    }

    public const int ViewIdFieldNumber = 2;
    private string viewId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ViewId {
      get { return viewId_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so the string fields are never null
        // and other methods can test Length without a null check.
        viewId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ViewNameFieldNumber = 3;
    private string viewName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ViewName {
      get { return viewName_; }
      set {
        viewName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int StreamKeyFieldNumber = 4;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.StreamKey streamKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.StreamKey StreamKey {
      get { return streamKey_; }
      set {
        // Null is accepted and clears the nested message; WriteTo then omits field 4 entirely.
        streamKey_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as VideoView);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(VideoView other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ParentId != other.ParentId) return false;
      if (ViewId != other.ViewId) return false;
      if (ViewName != other.ViewName) return false;
      // object.Equals handles a null on either side and otherwise defers to StreamKey's own value
      // comparison.
      if (!object.Equals(StreamKey, other.StreamKey)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so a zero id or empty string contributes
      // nothing, just as WriteTo leaves them out.
      int hash = 1;
      if (ParentId != 0) hash ^= ParentId.GetHashCode();
      if (ViewId.Length != 0) hash ^= ViewId.GetHashCode();
      if (ViewName.Length != 0) hash ^= ViewName.GetHashCode();
      if (streamKey_ != null) hash ^= StreamKey.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ParentId != 0) {
        // Tag 8 is field 1 shifted left three bits with wire type 0 (varint); 18, 26 and 34 are
        // fields 2, 3 and 4 with wire type 2 (length-delimited).
        output.WriteRawTag(8);
        output.WriteInt32(ParentId);
      }
      if (ViewId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ViewId);
      }
      if (ViewName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(ViewName);
      }
      if (streamKey_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(StreamKey);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ParentId != 0) {
        // Every tag fits in one byte because the field numbers are below 16, hence the 1 +.
        // ParentId = 300 needs a 2-byte varint and adds 3; a negative id needs a 10-byte varint
        // and adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ParentId);
      }
      if (ViewId.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so ViewId = "abc" adds
        // 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ViewId);
      }
      if (ViewName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ViewName);
      }
      if (streamKey_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StreamKey);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(VideoView other) {
      if (other == null) {
        return;
      }
      // Zero and empty values in other look the same as unset, so this merge only overwrites with
      // non-default values and never clears a field.
      if (other.ParentId != 0) {
        ParentId = other.ParentId;
      }
      if (other.ViewId.Length != 0) {
        ViewId = other.ViewId;
      }
      if (other.ViewName.Length != 0) {
        ViewName = other.ViewName;
      }
      if (other.streamKey_ != null) {
        // The key is merged into an existing instance rather than replaced; an instance is created
        // only when this side has none.
        if (streamKey_ == null) {
          streamKey_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.StreamKey();
        }
        StreamKey.MergeFrom(other.StreamKey);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, including a known field number with an unexpected wire
            // type, is stored so WriteTo can reproduce it.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // A repeated scalar field just overwrites, so the last value read wins.
            ParentId = input.ReadInt32();
            break;
          }
          case 18: {
            ViewId = input.ReadString();
            break;
          }
          case 26: {
            ViewName = input.ReadString();
            break;
          }
          case 34: {
            // Several occurrences of field 4 merge into the same StreamKey instead of replacing
            // it.
            if (streamKey_ == null) {
              streamKey_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.StreamKey();
            }
            input.ReadMessage(streamKey_);
            break;
          }
        }
      }
    }
  }

  #endregion
}

#endregion Designer generated code
