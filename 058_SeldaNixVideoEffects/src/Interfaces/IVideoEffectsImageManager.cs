using SeldaNix.VideoEffects.DTOs;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldaNix.VideoEffects.Interfaces
{
    /// <summary>
    /// Defines image management interface.
    /// </summary>
    public interface IVideoEffectsImageManager
    {
        /// <summary>
        /// Defines a thumbnail parameters - can be updated/expected to change during execution. 
        /// </summary>
        ThumbnailParameters ThumbnailParameters { get; set; }

        /// <summary>
        /// Gets the count of images matching the filter.
        /// </summary>
        /// <param name="imageFilterOptions">a filter for the images to match against</param>
        /// <returns>the count</returns>
        Task<int> GetImageCount(ImageFilterOptions imageFilterOptions);

        /// <summary>
        /// Gets the collection of images.
        /// </summary>
        /// <param name="imageCollectionParameters">Defines the images that should be returned.</param>
        /// <returns>the matching images.</returns>
        Task<ImageCollection> GetImageCollection(ImageCollectionParameters imageCollectionParameters);

        /// <summary>
        /// Gets the image thumbnail data.
        /// </summary>
        /// <param name="path">Gets the path to the image to get a thumbnail.</param>
        /// <returns>The thumbnail data.</returns>
        Task<ThumbnailData> GetImageThumbnail(string path);

        /// <summary>
        /// Adds an image to the collection of user images.
        /// </summary>
        /// <param name="path">Defines the path to a new image to add to the user images - the file will be copied to the directory where user images are stored.</param>
        /// <returns>The Image Data.</returns>
        Task<AddImageResult> AddImage(string path);

        /// <summary>
        /// Removes an image from the collection of user images.
        /// </summary>
        /// <param name="path">Defines the path to an image that should be removed from the collection of user images - the file will also be deleted.</param>
        /// <returns>true if the image is removed from the collection of user images.</returns>
        /// <remarks>Image must be located in the directory where user images are stored.</remarks>
        Task<bool> RemoveImage(string path);

        /// <summary>
        /// Saves the specified images into their respective locations.
        /// </summary>
        /// <param name="imageParameters">Defines the images that should be saved.</param>
        Task SaveImages(AdminImageParameters imageParameters);

        /// <summary>
        /// Removes the specified images and their corresponding images from their respective locations.
        /// </summary>
        /// <param name="imageParameters">Defines the images that should be deleted.</param>
        /// <returns>The paths to the download location for the un-locally saved images. </returns>
        Task<List<AddAdminImageResults>> DeleteImages(AdminImageParameters imageParameters);

        /// <summary>
        /// Downloads an image from a Url to a subdirectory of the user's Downloads fofder.
        /// </summary>
        /// <param name="url">Defines a url to an image that should be downloaded.</param>
        /// <param name="filename">Defines the filename and extension for the image.</param>
        /// <returns>true if the image was downloaded otherwise false.</returns>
        Task<bool> DownloadImage(string url, string filename);

        /// <summary>
        /// Opens the subdirectory of the user's Downloads folder the file was downloaded to in the current user's default file browser and selects it.
        /// </summary>
        /// <param name="filename">Defines a filename to open the corresponding downloads subdirectory for.</param>
        /// <returns>true if successful otherwise false.</returns>
        Task<bool> OpenDownloadsFolder(string filename);
    }
}
