using System.Threading.Tasks;
using SeldaNix.VideoEffects.DTOs;

namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// GetImageCollection returns an ImageCollection, which is sorted by source type, then newest
    /// creation time, then path. Items that compare equal appear only once. The filter options
    /// decide which source types are counted and listed. AddImage returns the image details
    /// together with a flag saying whether the image already existed.
    /// </summary>
    public interface IVideoEffectsImageManager
    {
        /// <summary>
        /// Set the required parameters and the VEM will generate thumbnails if thumbnail parameters are set, it will return an empty or a default thumbnail if parameters are not set
        /// </summary>
        ThumbnailParameters ThumbnailParameters { get; set; }

        /// <summary>
        /// Gets the number of images that match the filter options
        /// </summary>
        /// <param name="imageFilterOptions">The image filter options</param>
        /// <returns>The number of images in the provided filter options criteria</returns>
        Task<int> GetImageCount(ImageFilterOptions imageFilterOptions);
        
        /// <summary>
        /// Gets a sorted list of images with their details
        /// </summary>
        /// <param name="imageCollectionParameters">Parameters used to filter or select specific images</param>
        /// <returns>A collection of images with their details </returns>
        Task<ImageCollection> GetImageCollection(ImageCollectionParameters imageCollectionParameters);

        /// <summary>
        /// Gets a specific image thumbnail
        /// </summary>
        /// <param name="path">The path to the image whose thumbnail is required</param>
        /// <returns>An image thumbnail</returns>
        Task<ThumbnailData> GetImageThumbnail(string path);

        /// <summary>
        /// Adds an image to the library.
        /// </summary>
        /// <param name="path">The source path of the image file.</param>
        /// <returns>The destination path of the image.</returns>
        Task<AddImageResult> AddImage(string path);

        /// <summary>
        /// Removed the specified image
        /// </summary>
        /// <param name="path">Path to the file</param>
        /// <returns>A true or false to show success or failure</returns>
        Task<bool> RemoveImage(string path);
    }
}
