using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

namespace SeldaNix.MediaClient.Protocol.Protobuf
{
    /// <summary>
    ///<pre>
    /// Describes the desired quality level of received video as stated in a MediaRequest.
    ///</pre>
    /// </summary>
    public enum VideoReceiveQuality {
      /// <summary>
      ///<pre>
      /// Leave the video quality to be chosed by the frames structure.
      ///</pre>
      /// </summary>
      [pbr::OriginalName("VideoReceiveQuality_Default")] Default = 0,
      /// <summary>
      ///<pre>
      /// Only receive the lowest quality video.
      ///</pre>
      /// </summary>
      [pbr::OriginalName("VideoReceiveQuality_Low")] Low = 1,
      /// <summary>
      ///<pre>
      /// Receive base and the lowest quality video.
      ///</pre>
      /// </summary>
      [pbr::OriginalName("VideoReceiveQuality_Medium")] Medium = 2,
      /// <summary>
      ///<pre>
      /// Receive all the available video qualities.
      ///</pre>
      /// </summary>
      [pbr::OriginalName("VideoReceiveQuality_High")] High = 3,
    }

}

#endregion Messages
