/*
 * Describes where a video view sits on screen as RECT values, with a visibility flag and an
 * optional list of clip regions.
 */
using System.Collections.Generic;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.DTOs
{
    public class VideoViewGeometry
    {
        #region Member
        public bool IsVisible { get; set; }
        public RECT Resolution { get; set; }
        public RECT Position { get; set; }
        public RECT Bound { get; set; }
        public IEnumerable<RECT> ClipRegions { get; set; }
        #endregion
    }
}
