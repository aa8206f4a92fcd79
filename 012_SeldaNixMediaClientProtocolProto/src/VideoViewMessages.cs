/*
 * Defines three protobuf message classes that each pair one value with another:
 * UpdateVideoViewCommand holds a VideoView and a VideoViewGeometry, SetParentWindowCommand holds a
 * VideoView and an int32 ParentWindow, and ICAWindowChangedEvent holds an int32 WindowHandle and
 * an ICAWindowGeometry. Nested messages are null until set or read, and null means absent on the
 * wire. The int32 fields are skipped when zero. In each class WriteTo, CalculateSize and the
 * stream MergeFrom share the same raw tag numbers, so a field change must touch all three. Clone
 * and the copy constructors deep-copy every nested message. Merges combine nested messages field
 * by field.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace SeldaNix.MediaClient.Protocol.Protobuf {
  /// <summary>
  /// Both fields are optional nested messages, so an instance can carry a view, a geometry, both or
  /// neither; WriteTo skips whichever is null.
  /// </summary>
  public sealed class UpdateVideoViewCommand : pb::IMessage<UpdateVideoViewCommand> {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<UpdateVideoViewCommand> Parser { get { return _parser; } }
    private static readonly pb::MessageParser<UpdateVideoViewCommand> _parser = new pb::MessageParser<UpdateVideoViewCommand>(() => { return new UpdateVideoViewCommand(); });
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The indexes 2, 3 and 4 used by the three classes here must match their positions among the
      // message types of VideoViewMessagesReflection's descriptor.
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewMessagesReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpdateVideoViewCommand() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpdateVideoViewCommand(UpdateVideoViewCommand other) : this() {
      // Goes through the property setters and clones each nested message, so the copy shares no
      // mutable state with the original; a null field stays null.
      VideoView = other.videoView_ != null ? other.VideoView.Clone() : null;
      VideoViewGeometry = other.videoViewGeometry_ != null ? other.VideoViewGeometry.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public UpdateVideoViewCommand Clone() {
      return new UpdateVideoViewCommand(this);
    }

    public const int VideoViewFieldNumber = 1;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView videoView_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView VideoView {
      get { return videoView_; }
      set {
        // The setter stores the reference, not a copy, so later edits to the passed VideoView show
        // up through this command.
        videoView_ = value;
      }
    }

    public const int VideoViewGeometryFieldNumber = 2;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewGeometry videoViewGeometry_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewGeometry VideoViewGeometry {
      get { return videoViewGeometry_; }
      set {
        videoViewGeometry_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as UpdateVideoViewCommand);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(UpdateVideoViewCommand other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Nested messages compare by value through their own Equals, and null equals only null.
      if (!object.Equals(VideoView, other.VideoView)) return false;
      if (!object.Equals(VideoViewGeometry, other.VideoViewGeometry)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A null nested message adds nothing to the hash, matching WriteTo, which omits it.
      if (videoView_ != null) hash ^= VideoView.GetHashCode();
      if (videoViewGeometry_ != null) hash ^= VideoViewGeometry.GetHashCode();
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
      if (videoView_ != null) {
        // Tag 10 is field 1 with wire type 2 (1 << 3 | 2); WriteMessage writes the nested
        // message's length and then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(VideoView);
      }
      if (videoViewGeometry_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(VideoViewGeometry);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (videoView_ != null) {
        // ComputeMessageSize includes the length prefix: a VideoView whose own CalculateSize is 5
        // adds 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VideoView);
      }
      if (videoViewGeometry_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VideoViewGeometry);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(UpdateVideoViewCommand other) {
      if (other == null) {
        return;
      }
      if (other.videoView_ != null) {
        // When this side has no VideoView yet an empty one is created first, and the merge then
        // recurses, so fields set only on this side's nested message survive.
        if (videoView_ == null) {
          videoView_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView();
        }
        VideoView.MergeFrom(other.VideoView);
      }
      if (other.videoViewGeometry_ != null) {
        if (videoViewGeometry_ == null) {
          videoViewGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewGeometry();
        }
        VideoViewGeometry.MergeFrom(other.VideoViewGeometry);
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads tag after tag until ReadTag returns 0; the order of fields in the input does not
    // matter.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // A second occurrence of field 1 merges into the VideoView already read, following
            // protobuf's rule for embedded messages.
            if (videoView_ == null) {
              videoView_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView();
            }
            input.ReadMessage(videoView_);
            break;
          }
          case 18: {
            // Tag 18 is field 2 with wire type 2; geometry data arriving in several pieces
            // accumulates in one instance.
            if (videoViewGeometry_ == null) {
              videoViewGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewGeometry();
            }
            input.ReadMessage(videoViewGeometry_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Combines a nested VideoView with an int32 ParentWindow; a ParentWindow of 0 is the default and
  /// cannot be told apart from an unset value once serialized.
  /// </summary>
  public sealed class SetParentWindowCommand : pb::IMessage<SetParentWindowCommand> {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetParentWindowCommand> Parser { get { return _parser; } }
    private static readonly pb::MessageParser<SetParentWindowCommand> _parser = new pb::MessageParser<SetParentWindowCommand>(() => { return new SetParentWindowCommand(); });
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewMessagesReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetParentWindowCommand() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetParentWindowCommand(SetParentWindowCommand other) : this() {
      VideoView = other.videoView_ != null ? other.VideoView.Clone() : null;
      // The int is copied by value; only the VideoView needs a Clone to avoid sharing.
      parentWindow_ = other.parentWindow_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetParentWindowCommand Clone() {
      return new SetParentWindowCommand(this);
    }

    public const int VideoViewFieldNumber = 1;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView videoView_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView VideoView {
      get { return videoView_; }
      set {
        videoView_ = value;
      }
    }

    public const int ParentWindowFieldNumber = 2;
    private int parentWindow_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ParentWindow {
      get { return parentWindow_; }
      set {
        parentWindow_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetParentWindowCommand);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetParentWindowCommand other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(VideoView, other.VideoView)) return false;
      // Plain integer comparison; after a round trip a zero ParentWindow on one side still matches
      // zero on the other.
      if (ParentWindow != other.ParentWindow) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (videoView_ != null) hash ^= VideoView.GetHashCode();
      // Zero is skipped here as in WriteTo, so a zero window and an absent one hash alike.
      if (ParentWindow != 0) hash ^= ParentWindow.GetHashCode();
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
      if (videoView_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(VideoView);
      }
      if (ParentWindow != 0) {
        // Tag 16 is field 2 with wire type 0 (2 << 3 | 0), a plain varint with no length prefix.
        output.WriteRawTag(16);
        output.WriteInt32(ParentWindow);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (videoView_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(VideoView);
      }
      if (ParentWindow != 0) {
        // A window value from 0 to 127 takes one varint byte and adds 2, 128 adds 3, and any
        // negative value takes 10 bytes and adds 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ParentWindow);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetParentWindowCommand other) {
      if (other == null) {
        return;
      }
      if (other.videoView_ != null) {
        if (videoView_ == null) {
          videoView_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView();
        }
        VideoView.MergeFrom(other.VideoView);
      }
      // A zero ParentWindow in other leaves this side's value unchanged.
      if (other.ParentWindow != 0) {
        ParentWindow = other.ParentWindow;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Created on demand so repeated field 1 entries merge into one VideoView.
            if (videoView_ == null) {
              videoView_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView();
            }
            input.ReadMessage(videoView_);
            break;
          }
          case 16: {
            // ReadInt32 reads the varint written under tag 16; a later occurrence overwrites an
            // earlier one.
            ParentWindow = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Pairs an int32 WindowHandle with an optional ICAWindowGeometry and, unlike the two commands
  /// above, holds no VideoView.
  /// </summary>
  public sealed class ICAWindowChangedEvent : pb::IMessage<ICAWindowChangedEvent> {
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ICAWindowChangedEvent> Parser { get { return _parser; } }
    private static readonly pb::MessageParser<ICAWindowChangedEvent> _parser = new pb::MessageParser<ICAWindowChangedEvent>(() => { return new ICAWindowChangedEvent(); });
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewMessagesReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICAWindowChangedEvent() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICAWindowChangedEvent(ICAWindowChangedEvent other) : this() {
      windowHandle_ = other.windowHandle_;
      // The handle is copied by value and the geometry is cloned, so the new event is independent
      // of the old one.
      WindowGeometry = other.windowGeometry_ != null ? other.WindowGeometry.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ICAWindowChangedEvent Clone() {
      return new ICAWindowChangedEvent(this);
    }

    public const int WindowHandleFieldNumber = 1;
    private int windowHandle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WindowHandle {
      get { return windowHandle_; }
      set {
        windowHandle_ = value;
      }
    }

    public const int WindowGeometryFieldNumber = 2;
    private global::SeldaNix.MediaClient.Protocol.Protobuf.ICAWindowGeometry windowGeometry_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::SeldaNix.MediaClient.Protocol.Protobuf.ICAWindowGeometry WindowGeometry {
      get { return windowGeometry_; }
      set {
        windowGeometry_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ICAWindowChangedEvent);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ICAWindowChangedEvent other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WindowHandle != other.WindowHandle) return false;
      // object.Equals covers the case where one or both geometries are null before comparing
      // values.
      if (!object.Equals(WindowGeometry, other.WindowGeometry)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A zero handle leaves the hash at its seed for this field, consistent with Equals treating
      // it as the default.
      if (WindowHandle != 0) hash ^= WindowHandle.GetHashCode();
      if (windowGeometry_ != null) hash ^= WindowGeometry.GetHashCode();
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
      if (WindowHandle != 0) {
        // Tag 8 is field 1 as a varint; fields are written in field-number order, and MergeFrom
        // accepts any order.
        output.WriteRawTag(8);
        output.WriteInt32(WindowHandle);
      }
      if (windowGeometry_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(WindowGeometry);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (WindowHandle != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WindowHandle);
      }
      if (windowGeometry_ != null) {
        // Counts one tag byte, the length prefix and the geometry's own CalculateSize.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WindowGeometry);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ICAWindowChangedEvent other) {
      if (other == null) {
        return;
      }
      // Only a non-zero handle in other replaces the current one.
      if (other.WindowHandle != 0) {
        WindowHandle = other.WindowHandle;
      }
      if (other.windowGeometry_ != null) {
        if (windowGeometry_ == null) {
          windowGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ICAWindowGeometry();
        }
        WindowGeometry.MergeFrom(other.WindowGeometry);
      }
      // Keeps unknown fields from both events so neither side's unrecognised data is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Tag 8 maps to WindowHandle; a field 1 arriving with a different wire type falls to
            // the default branch instead.
            WindowHandle = input.ReadInt32();
            break;
          }
          case 18: {
            if (windowGeometry_ == null) {
              // Created lazily so a missing field 2 leaves WindowGeometry null, which WriteTo then
              // omits.
              windowGeometry_ = new global::SeldaNix.MediaClient.Protocol.Protobuf.ICAWindowGeometry();
            }
            input.ReadMessage(windowGeometry_);
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
