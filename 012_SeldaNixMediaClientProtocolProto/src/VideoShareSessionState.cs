#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {

  #region Enums
  /// <summary>
  /// Description: Video share session states.
  /// </summary>
  public enum VideoShareSessionState {
    /// <summary>
    /// Stopped and does not have anymore content to share.
    /// </summary>
    [pbr::OriginalName("VIDEOSHARESESSIONSTATE_IDLE")] Idle = 0,
    /// <summary>
    /// Sharing.
    /// </summary>
    [pbr::OriginalName("VIDEOSHARESESSIONSTATE_PLAYING")] Playing = 1,
    /// <summary>
    /// FFwd/playhead reset.
    /// </summary>
    [pbr::OriginalName("VIDEOSHARESESSIONSTATE_STOPPED")] Stopped = 2,
    /// <summary>
    /// Pause.
    /// </summary>
    [pbr::OriginalName("VIDEOSHARESESSIONSTATE_PAUSED")] Paused = 3,
  }

  #endregion

}

#endregion Designer generated code
