/*
 * Holds a start, a count, a refresh flag and filter options that default to excluding nothing.
 */
namespace SeldaNix.VideoEffects.DTOs
{
    public class ImageCollectionParameters
    {
        public int Start { get; set; }

        public int Count { get; set; }

        public bool ForceRefresh { get; set; }

        public ImageFilterOptions ImageFilterOptions { get; set; } = new ImageFilterOptions();
    }
}
