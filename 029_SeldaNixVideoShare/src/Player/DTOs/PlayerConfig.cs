using SeldaNix.MediaClient.DTOs;
using System.Collections.Generic;

namespace SeldaNix.VideoShare.Player.DTOs
{
    /// <summary>
    /// The player configuration set by the script UI.
    /// </summary>
    public class PlayerConfig
    {
        /// <summary>
        /// "presenter" or "watcher", in any case.
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// The shared video's files, from the highest bitrate to the lowest.
        /// </summary>
        public List<VideoFileInfo> VideoFilesList { get; set; }

        /// <summary>
        /// The shared content's id.
        /// </summary>
        public long ContentId { get; set; }
    }
}
