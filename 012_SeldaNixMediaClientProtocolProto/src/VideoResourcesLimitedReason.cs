#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {

  #region Enums
  /// <summary>
  /// Description: Describes a Video Resource Limit Reason. Usually associated with Video Resource Limit Notify.
  /// </summary>
  public enum VideoResourcesLimitedReason {
    /// <summary>
    /// Undefined.
    /// </summary>
    [pbr::OriginalName("VIDEORESOURCESLIMITEDREASON_UNKNOWN")] Unknown = 0,
    /// <summary>
    /// Audio Sharing.
    /// </summary>
    [pbr::OriginalName("VIDEORESOURCESLIMITEDREASON_AUDIO_SHARING")] AudioSharing = 1,
  }

  #endregion

}

#endregion Designer generated code
