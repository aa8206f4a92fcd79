/*
 * Holds settings for an image collection request; its default filter, with every flag false,
 * excludes no images.
 */
namespace SeldaNix.VideoEffects.DTOs
{
    public class ImageCollectionParameters
    {
        public int Start { get; set; }

        public int Count { get; set; }

        public ImageFilterOptions ImageFilterOptions { get; set; } = new ImageFilterOptions();

        public bool ForceRefresh { get; set; }
    }
}
