/*
 * Builds the protobuf file descriptor once, from serialized bytes embedded as base64. The
 * descriptor backs VideoView, VideoViewGeometry and ICAWindowGeometry. It is linked to the
 * CommonModels and MediaClientModels descriptors it depends on. Each message is mapped to its CLR
 * class, parser and property names, and the message classes reach it through their static
 * Descriptor properties.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {

  /// <summary>Holder for reflection information generated from VideoViewModels.proto</summary>
  public static class VideoViewModelsReflection {

    #region Descriptor
    /// <summary>File descriptor for VideoViewModels.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only by the static constructor, so it is set before any read of Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs a static constructor once, before the class is first used, so the
    /// descriptor is built exactly once without explicit locking.
    /// </summary>
    static VideoViewModelsReflection() {
      // The decoded bytes must describe the same messages and field numbers that the classes
      // encode, or the reflection data will disagree with the serialization code.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVWaWRlb1ZpZXdNb2RlbHMucHJvdG8SEXByb3RvY29sLnByb3RvYnVmGhJD",
            "b21tb25Nb2RlbHMucHJvdG8aF01lZGlhQ2xpZW50TW9kZWxzLnByb3RvInQK",
            "CVZpZGVvVmlldxIRCglwYXJlbnRfaWQYASABKAUSDwoHdmlld19pZBgCIAEo",
            "CRIRCgl2aWV3X25hbWUYAyABKAkSMAoKc3RyZWFtX2tleRgEIAEoCzIcLnBy",
            "b3RvY29sLnByb3RvYnVmLlN0cmVhbUtleSKXAgoRVmlkZW9WaWV3R2VvbWV0",
            "cnkSEgoKaXNfdmlzaWJsZRgBIAEoCBIrCgpyZXNvbHV0aW9uGAIgASgLMhcu",
            "cHJvdG9jb2wucHJvdG9idWYuUmVjdBIpCghwb3NpdGlvbhgDIAEoCzIXLnBy",
            "b3RvY29sLnByb3RvYnVmLlJlY3QSJgoFYm91bmQYBCABKAsyFy5wcm90b2Nv",
            "bC5wcm90b2J1Zi5SZWN0Ei0KDGNsaXBfcmVnaW9ucxgFIAMoCzIXLnByb3Rv",
            "Y29sLnByb3RvYnVmLlJlY3QSDQoFc2NhbGUYBiABKAESGAoQaG9yaXpvbnRh",
            "bE9mZnNldBgHIAEoARIWCg52ZXJ0aWNhbE9mZnNldBgIIAEoASLUAQoRSUNB",
            "V2luZG93R2VvbWV0cnkSFAoMd2luZG93X3dpZHRoGAEgASgFEhUKDXdpbmRv",
            "d19oZWlnaHQYAiABKAUSEgoKdmlld193aWR0aBgDIAEoBRITCgt2aWV3X2hl",
            "aWdodBgEIAEoBRIVCg12aWV3X29mZnNldF94GAUgASgFEhUKDXZpZXdfb2Zm",
            "c2V0X3kYBiABKAUSEwoLaXNfc2VhbWxlc3MYByABKAgSEgoKaXNfcGFubmlu",
            "ZxgIIAEoCBISCgppc19zY2FsaW5nGAkgASgIQiqqAidCbHVlSmVhbnMuTWVk",
            "aWFDbGllbnQuUHJvdG9jb2wuUHJvdG9idWZiBnByb3RvMw=="));
      // Passing the dependency descriptors triggers their own static constructors first. The type
      // list is positional: VideoView is message 0, VideoViewGeometry 1 and ICAWindowGeometry 2.
      // Each property-name array follows its message's field order. The null arguments mean no
      // top-level enums, oneofs, nested enums or nested types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::SeldaNix.MediaClient.Protocol.Protobuf.CommonModelsReflection.Descriptor, global::SeldaNix.MediaClient.Protocol.Protobuf.MediaClientModelsReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoView.Parser, new[]{ "ParentId", "ViewId", "ViewName", "StreamKey" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewGeometry), global::SeldaNix.MediaClient.Protocol.Protobuf.VideoViewGeometry.Parser, new[]{ "IsVisible", "Resolution", "Position", "Bound", "ClipRegions", "Scale", "HorizontalOffset", "VerticalOffset" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::SeldaNix.MediaClient.Protocol.Protobuf.ICAWindowGeometry), global::SeldaNix.MediaClient.Protocol.Protobuf.ICAWindowGeometry.Parser, new[]{ "WindowWidth", "WindowHeight", "ViewWidth", "ViewHeight", "ViewOffsetX", "ViewOffsetY", "IsSeamless", "IsPanning", "IsScaling" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
