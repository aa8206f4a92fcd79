/*
 * Declares the protobuf enum of video stream layout profiles, tying each C# member to its proto
 * name through OriginalName for protobuf reflection.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace SeldaNix.MediaClient.Protocol.Protobuf {

  #region Enums
  public enum VideoStreamLayoutProfile {
    /// <summary>
    /// None is zero, so it is the value a field of this type holds when unset.
    /// </summary>
    [pbr::OriginalName("VIDEOSTREAMLAYOUTPROFILE_NONE")] None = 0,
    [pbr::OriginalName("VIDEOSTREAMLAYOUTPROFILE_ACTIVE_SPEAKER")] ActiveSpeaker = 1,
    [pbr::OriginalName("VIDEOSTREAMLAYOUTPROFILE_CONTINUOUS_PRESENCE")] ContinuousPresence = 2,
    [pbr::OriginalName("VIDEOSTREAMLAYOUTPROFILE_CONSTANT_PRESENCE")] ConstantPresence = 3,
    [pbr::OriginalName("VIDEOSTREAMLAYOUTPROFILE_FILMSTRIP")] Filmstrip = 4,
    /// <summary>
    /// Custom sits at 99, leaving 5 to 98 unnamed.
    /// </summary>
    [pbr::OriginalName("VIDEOSTREAMLAYOUTPROFILE_CUSTOM")] Custom = 99,
  }

  #endregion

}

#endregion Designer generated code
