namespace SeldaNix.MediaClient.Utilities
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The rectangles of a region, with their bounding rectangle, as read from or given to
    /// <see cref="HRGNWrapper"/>.
    /// </summary>
    public class RegionData
    {
        public RegionData()
            : this(default(RECT), Enumerable.Empty<RECT>())
        {
        }

        public RegionData(RECT bound, IEnumerable<RECT> data)
        {
            Bound = bound;
            Data = data?.ToList() ?? new List<RECT>();
        }

        public RECT Bound { get; }

        public IReadOnlyList<RECT> Data { get; }

        public int Count => Data.Count;

        public override string ToString()
        {
            return $"Bound: {Bound}, Rects: [{string.Join(", ", Data)}]";
        }
    }
}
