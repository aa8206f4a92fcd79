/*
 * Mutable holder for a view's visibility, its resolution, position and bound rectangles and clip
 * regions, plus scale and offsets. It has no logic, validation or value equality.
 */
using System.Collections.Generic;

namespace SeldaNix.MediaClient.DTOs
{
    public class VideoViewGeometry
    {
        public bool IsVisible { get; set; }
        public GeometryRect Resolution { get; set; }
        public GeometryRect Position { get; set; }
        public GeometryRect Bound { get; set; }
        public IEnumerable<GeometryRect> ClipRegions { get; set; }
        public double Scale { get; set; }
        public double VerticalOffset { get; set; }
        public double HorizontalOffset { get; set; }
    }
}
