using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// Reads and writes PNG thumbnails cached under the base data folder. Cached files are named
    /// from the source file's base name, a hash of its full path and the requested size, so a
    /// thumbnail is made once per image and size, and later requests read it back from disk.
    /// </summary>
    public class VideoEffectsThumbnailManager
    {
        private readonly object objectLocker = new object() ;
        private const string ThumbnailsDirectory = @"VideoEffects\Thumbnails" ;
        private const string ThumbnailFileExtension = @".png" ;
        private const string ThumbnailMimeType = @"image/png" ;

        private readonly ILogger logger ;
        private readonly string basePath ;

        /// <summary>
        /// Constructor
        /// 
        /// </summary>
        /// <param name="configuration"></param>
        public VideoEffectsThumbnailManager(VideoEffectsConfiguration configuration) : this(configuration, null)
        {
        }

        /// <summary>
        /// Constructor
        /// 
        /// </summary>
        /// <param name="configuration"></param>
        public VideoEffectsThumbnailManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            // Check arguments
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            if (string.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentNullException("BaseDataFolder");
            }

            basePath = configuration.BaseDataFolder;

            logger = new Logging.LazyLogger<VideoEffectsThumbnailManager>(loggerFacade);
        }

        /// <summary>
        /// Computed on every use from the base folder given at construction, so it always follows
        /// that folder.
        /// </summary>
        private string PathToThumbnails => Path.Combine(basePath, ThumbnailsDirectory);

        public ThumbnailData GetThumbnail(string filename, ThumbnailParameters thumbnailParameters)
        {
            // Check arguments
            if (thumbnailParameters == null)
            {
                throw new ArgumentNullException("thumbnailParameters");
            }

            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // The source must still exist even when a cached thumbnail for it is on disk, so a
            // deleted source image throws here.
            if (!File.Exists(filename))
            {
                throw new ArgumentException("The file " + filename + " doesn't exist");
            }

            // Read the thumbnail from the file
            ThumbnailData thumbnailData =
                ReadThumbnailFromFile(filename, thumbnailParameters);

            // If the file doesn't exist, generate the thumbnail
            if (thumbnailData == null)
            {
                // Nothing is cached for this image and size yet, so it is decoded, saved and read
                // back.
                thumbnailData = GenerateThumbnail(filename, thumbnailParameters);
                if (thumbnailData == null)
                {
                    // Generation reads the saved file back, so null here means the PNG was not on
                    // disk after saving.
                    throw new InvalidOperationException("Failed to generate thumbnail from file " + filename);
                }
            }

            return thumbnailData;
        }

        /// <summary>
        /// Removes the thumbnail from the thumbnails directory
        /// </summary>
        /// <param name="filename">image path</param>
        public void RemoveThumbnail(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // Make sure the thumbnails directory exists
            if (!Directory.Exists(PathToThumbnails))
            {
                // No thumbnails folder means nothing was cached, so there is nothing to delete.
                return;
            }

            try
            {
                DirectoryInfo d = new DirectoryInfo(PathToThumbnails);
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
                // The wildcard stands in for the "-hash-WxH" suffix, so thumbnails of every size
                // made for this image are deleted.
                foreach (var file in d.EnumerateFiles(fileNameWithoutExtension + "*" + ThumbnailFileExtension))
                {
                    file.Delete();
                }
            }
            catch (Exception e)
            {
                // Failures are only logged; files deleted before the failure stay deleted and the
                // rest remain.
                logger.Error(string.Format("Unable to delete thumbnail file - {0}", e));
            }
        }

        /// <summary>
        /// Clear the thumnails directory
        /// </summary>
        public void RemoveAllThumbnails()
        {
            try
            {
                // Clear the thumnails directory
                if (Directory.Exists(PathToThumbnails))
                {
                    DirectoryInfo d = new DirectoryInfo(PathToThumbnails);
                    // Deletes the folder and all it holds; the next generated thumbnail creates it
                    // again.
                    d.Delete(true);
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Unable to delete thumbnails - {0}", e));

            }
        }

        /// <summary>
        /// The name uses the requested size, not the size after aspect correction. For example
        /// "beach.jpg" at 115x64 gives "beach-{hash}-115x64.png" even if the image was scaled to
        /// 115x50. The hash of the full path keeps apart images that share a base name in other
        /// folders or with other extensions.
        /// </summary>
        private string GetThumbnailFile(string originalFilename, int thumbnailWidth, int thumbnalHeight)
        {
            // Get filename without extension
            var filenameWithoutExtension =
                Path.GetFileNameWithoutExtension(originalFilename);

            // Construct file name
            var filename =
                string.Format("{0}-{1}-{2}x{3}{4}", filenameWithoutExtension, originalFilename.GetHashCode().ToString("x"), thumbnailWidth, thumbnalHeight, ThumbnailFileExtension);

            // Construct path
            return Path.Combine(PathToThumbnails, filename);
        }

        private ThumbnailData ReadThumbnailFromFile(string originalFilename, ThumbnailParameters thumbnailParameters)
        {
            // Get the thumbnail file
            var thumbnailFile = GetThumbnailFile(originalFilename, thumbnailParameters.Width, thumbnailParameters.Height);

            // Find out if the thumbnail exists
            if (!File.Exists(thumbnailFile))
            {
                return null;
            }

            // Read the file
            var thumbnailData = Convert.ToBase64String(File.ReadAllBytes(thumbnailFile));

            return new ThumbnailData(thumbnailData, ThumbnailMimeType);
        }

        /// <summary>
        /// Generate a PNG thumbnail from the filename and save it into the thumbnails folder
        /// </summary>
        /// <param name="originalFilename">filename</param>
        /// <param name="thumbnailParameters">parameter containing information about how to generate the thumbnail</param>
        /// <returns>A base 64 thumbnail data</returns>
        private ThumbnailData GenerateThumbnail(string originalFilename, ThumbnailParameters thumbnailParameters)
        {
            // Create the thumbnails directory if it doesn't exist
            Directory.CreateDirectory(PathToThumbnails);

            // Create the thumbnail
            var bitmapImage =
                CreateThumbnail(originalFilename,
                thumbnailParameters.Width,
                thumbnailParameters.Height,
                thumbnailParameters.KeepAspectRatio);

            // Get image file
            var filename =
                GetThumbnailFile(originalFilename, thumbnailParameters.Width, thumbnailParameters.Height);

            // Save thumbnail to file
            SaveThumbnail(bitmapImage, filename);

            // Reads back the file just written, so the caller gets exactly the bytes stored in the
            // cache.
            return ReadThumbnailFromFile(originalFilename, thumbnailParameters);
        }
        /// <summary>
        /// Recalculate the width and height of the image with the ratio to make sure the aspect ratio is kept
        /// </summary>
        /// <param name="originalWidth">original width of the image</param>
        /// <param name="originalHeight">original height of the image</param>
        /// <param name="desiredWidth">input desired width. out calculated width</param>
        /// <param name="desiredHeight">input desired height. out calculated height</param>
        private static void CalculateThumbnailSize(int originalWidth, int originalHeight, ref int desiredWidth, ref int desiredHeight)
        {
            // Width over height: above 1 is landscape, below 1 is portrait.
            double ratio = (double)originalWidth / originalHeight;

            // An image that already fits the box keeps its own size and is never enlarged.
            if (originalWidth <= desiredWidth && originalHeight <= desiredHeight)
            {
                desiredWidth = originalWidth;
                desiredHeight = originalHeight;
                return;
            }

            // Images relatively wider than the box keep the desired width and derive the height;
            // the others keep the height and derive the width. For example 2300x1000 into 115x64 gives
            // 115x50, and 1080x1920 into 115x64 gives 36x64.
            if (ratio >= (double)desiredWidth / desiredHeight)
            {
                desiredHeight = (int)Math.Round(desiredWidth / ratio);
            }
            else
            {
                desiredWidth = (int)Math.Round(desiredHeight * ratio);
            }
        }

        /// <summary>
        /// Gets the image size
        /// </summary>
        /// <param name="filename">Full path filename</param>
        /// <param name="width">Out. Width of the image</param>
        /// <param name="height">Out. Height of the image</param>
        private void GetImageSize(string filename, out int width, out int height)
        {
            // Decodes the whole file just to read its pixel size, and throws if the file cannot be
            // decoded.
            BitmapImage originalBitmap = new BitmapImage();
            originalBitmap.BeginInit();
            originalBitmap.CacheOption = BitmapCacheOption.OnLoad;
            originalBitmap.UriSource = new Uri(filename);
            originalBitmap.EndInit();
            width = originalBitmap.PixelWidth;
            height = originalBitmap.PixelHeight;
        }

        /// <summary>
        /// Create thumbnail from the original filename
        /// </summary>
        /// <param name="filename">Full path filename</param>
        /// <param name="width">With the scaled image should have the maximum width allowed</param>
        /// <param name="height">With the scaled image should have the maximum height allowed</param>
        /// <param name="keepAspectRatio">if true keeps the aspect ratio when the scaled image is created</param>
        private BitmapImage CreateThumbnail(string filename, int width, int height, bool keepAspectRatio)
        {
            // Get image original size
            int originalWidth;
            int originalHeight;
            GetImageSize(filename, out originalWidth, out originalHeight);

            int thumbnailWidth = width;
            int thumbnailHeight = height;

            // If the original aspect ratio need to be kept
            // re-calculate the thumbnail Width and Height
            if (keepAspectRatio)
            {
                CalculateThumbnailSize(originalWidth, originalHeight, ref thumbnailWidth, ref thumbnailHeight);
            }

            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.UriSource = new Uri(filename);

            // Both decode sizes are set, so the image is decoded to exactly this size. Without
            // aspect correction it is stretched to the requested box.
            bitmapImage.DecodePixelWidth = thumbnailWidth;
            bitmapImage.DecodePixelHeight = thumbnailHeight;
            bitmapImage.EndInit();

            return bitmapImage;
        }

        /// <summary>
        /// Saves the thumbnail as PNG
        /// </summary>
        /// <param name="bitmapImage">encoding an image to PNG format</param>
        /// <param name="filename">filename to save the PNG on</param>
        private void SaveThumbnail(BitmapImage bitmapImage, string filename)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));

            // FileMode.Create overwrites a thumbnail already saved under this name.
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                encoder.Save(fs);
            }
        }
    }
}
