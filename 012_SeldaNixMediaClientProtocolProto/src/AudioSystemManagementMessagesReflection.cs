/*
 * Builds, once per process, the protobuf file descriptor that every Descriptor property of the
 * message classes reads from. The static constructor decodes the embedded base64 text into
 * serialized descriptor bytes, then passes them to FileDescriptor.FromGeneratedCode along with the
 * MediaClientEnumsReflection descriptor this file depends on and a table that links each described
 * message to its CLR type, parser and property names. The message classes index MessageTypes by
 * position, so the table's order must follow the order of messages in the descriptor data.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {

  /// <summary>Holder for reflection information generated from AudioSystemManagementMessages.proto</summary>
  public static partial class AudioSystemManagementMessagesReflection {
    #region Descriptor
    /// <summary>File descriptor for AudioSystemManagementMessages.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property runs the static constructor first, so callers always get the built
      // descriptor.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, on first use of this class, under the runtime's type-initialisation lock; if it
    /// throws, every later access to the class fails with TypeInitializationException.
    /// </summary>
    static AudioSystemManagementMessagesReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiNBdWRpb1N5c3RlbU1hbmFnZW1lbnRNZXNzYWdlcy5wcm90bxIRcHJvdG9j",
            "b2wucHJvdG9idWYaFk1lZGlhQ2xpZW50RW51bXMucHJvdG8iLgocU2V0QXVk",
            "aW9EZWJ1Z2dpbmdNb2RlUmVxdWVzdBIOCgZlbmFibGUYASABKAgiMQofU2V0",
            "QXVkaW9TdGF0ZUR1bXBpbmdNb2RlUmVxdWVzdBIOCgZlbmFibGUYASABKAgi",
            "XQoaU2V0QXVkaW9DYXB0dXJlTW9kZVJlcXVlc3QSPwoSYXVkaW9fY2FwdHVy",
            "ZV9tb2RlGAEgASgOMiMucHJvdG9jb2wucHJvdG9idWYuQXVkaW9DYXB0dXJl",
            "TW9kZSI8ChlBdWRpb0ZpbGVQbGF5YmFja1NldHRpbmdzEhEKCWZpbGVfcGF0",
            "aBgBIAEoCRIMCgRsb29wGAIgASgIInMKHVN0YXJ0QXVkaW9GaWxlUGxheWJh",
            "Y2tSZXF1ZXN0ElIKHGF1ZGlvX2ZpbGVfcGxheWJhY2tfc2V0dGluZ3MYASAB",
            "KAsyLC5wcm90b2NvbC5wcm90b2J1Zi5BdWRpb0ZpbGVQbGF5YmFja1NldHRp",
            "bmdzIh4KHFN0b3BBdWRpb0ZpbGVQbGF5YmFja1JlcXVlc3RCKqoCJ0JsdWVK",
            "ZWFucy5NZWRpYUNsaWVudC5Qcm90b2NvbC5Qcm90b2J1ZmIGcHJvdG8z"));
      // Reading MediaClientEnumsReflection.Descriptor here makes that dependency build first, so
      // types this file uses from it can be resolved. The first null means no top-level enums. In
      // each row the nulls mean no oneofs, nested enums or nested types, and the last row also
      // passes no property names.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientEnumsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioDebuggingModeRequest), global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioDebuggingModeRequest.Parser, new[]{ "Enable" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioStateDumpingModeRequest), global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioStateDumpingModeRequest.Parser, new[]{ "Enable" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioCaptureModeRequest), global::SeldaNix.MediaClient.Protocol.Protobuf.SetAudioCaptureModeRequest.Parser, new[]{ "AudioCaptureMode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.AudioFilePlaybackSettings), global::SeldaNix.MediaClient.Protocol.Protobuf.AudioFilePlaybackSettings.Parser, new[]{ "FilePath", "Loop" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.StartAudioFilePlaybackRequest), global::SeldaNix.MediaClient.Protocol.Protobuf.StartAudioFilePlaybackRequest.Parser, new[]{ "AudioFilePlaybackSettings" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.StopAudioFilePlaybackRequest), global::SeldaNix.MediaClient.Protocol.Protobuf.StopAudioFilePlaybackRequest.Parser, null, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
