using SeldaNix.VideoEffects.DTOs;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// This class is used to get thumbnails (image preview) of videos or effects
    /// </summary>
    public class VideoEffectsThumbnailManager
    {
        private const string ThumbnailsDirectory = @"VideoEffects\Thumbnails";
        private const string ThumbnailFileExtension = ".png";
        private const string ThumbnailMimeType = "image/png";

        private readonly ILogger logger;
        private readonly object objectLocker = new object();
        private readonly string basePath;

        /// <summary>
        /// Creates a new instance of <see cref="VideoEffectsThumbnailManager" />
        /// </summary>
        /// <param name="configuration">Contains configuration data needed to initialize the manager</param>
        public VideoEffectsThumbnailManager(VideoEffectsConfiguration configuration)
            : this(configuration, null)
        {
            
        }

        /// <summary>
        /// Creates a new instance of <see cref="VideoEffectsThumbnailManager" />
        /// </summary>
        /// <param name="configuration">Contains configuration data needed to initialize the manager</param>
        /// <param name="loggerFacade">Used to get an instance of a logger</param>
        public VideoEffectsThumbnailManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // An empty base folder is rejected because it would put the cache relative to the
            // current directory.
            if (string.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentNullException("BaseDataFolder");
            }

            this.basePath = configuration.BaseDataFolder;
            this.logger = new LazyLogger<VideoEffectsThumbnailManager>(loggerFacade);
        }

        private string PathToThumbnails
        {
            get
            {
                return Path.Combine(this.basePath, ThumbnailsDirectory);
            }
        }

        /// <summary>
        /// Returns the thumbnail data for the given filename. If a cached thumbnail doesn't
        /// already exist try to generate one
        /// </summary>
        /// <param name="filename">The filename to generate the thumbnail from. This file should exist</param>
        /// <param name="thumbnailParameters">Thumbnail parameters</param>
        /// <returns>Thumbnail data</returns>
        public ThumbnailData GetThumbnail(string filename, ThumbnailParameters thumbnailParameters)
        {
            if (thumbnailParameters == null)
            {
                throw new ArgumentNullException("thumbnailParameters");
            }

            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // The source is checked here so that a missing file fails early instead of leaving a
            // stale cached thumbnail being served for it.
            if (!File.Exists(filename))
            {
                throw new ArgumentException("The file " + filename + " doesn't exist");
            }

            ThumbnailData thumbnailData = ReadThumbnailFromFile(filename, thumbnailParameters);

            if (thumbnailData == null)
            {
                thumbnailData = this.GenerateThumbnail(filename, thumbnailParameters);

                if (thumbnailData == null)
                {
                    throw new InvalidOperationException("Failed to generate thumbnail from file " + filename);
                }
            }

            return thumbnailData;
        }

        /// <summary>
        /// Remove the thumbnail that is associated with the given filename
        /// </summary>
        /// <param name="filename">The filename used to get the thumbnail</param>
        public void RemoveThumbnail(string filename)
        {
            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // A missing folder means nothing is cached, so there is nothing to remove.
            if (!Directory.Exists(PathToThumbnails))
            {
                return;
            }

            try
            {
                var pathToThumbnails = new DirectoryInfo(this.PathToThumbnails);

                string effectName = Path.GetFileNameWithoutExtension(filename);

                // The pattern matches every cached size of this effect, but also any other effect
                // whose name begins with the same text, so removing "blur" also deletes
                // "blurry-<hash>-64x64.png".
                foreach (FileInfo file in pathToThumbnails.EnumerateFiles(effectName + "*" + ThumbnailFileExtension))
                {
                    file.Delete();
                }
            }
            catch (Exception e)
            {
                // Deletion failures are logged and not rethrown, so the files that were already
                // deleted stay deleted and the rest remain.
                this.logger.Error(string.Format("Unable to delete thumbnail file - {0}", e));
            }
        }

        /// <summary>
        /// Removes all generated thumbnails
        /// </summary>
        public void RemoveAllThumbnails()
        {
            try
            {
                if (Directory.Exists(PathToThumbnails))
                {
                    var pathToThumbnails = new DirectoryInfo(this.PathToThumbnails);

                    // The whole folder is deleted recursively, including any files in it that are
                    // not thumbnails. GenerateThumbnail recreates it on the next request.
                    pathToThumbnails.Delete(recursive: true);
                }
            }
            catch (Exception e)
            {
                this.logger.Error(string.Format("Unable to delete thumbnails - {0}", e));
            }
        }

        private string GetThumbnailFile(string originalFilename, int thumbnailWidth, int thumbnalHeight)
        {
            string originalFilenameWithoutExtension = Path.GetFileNameWithoutExtension(originalFilename);

            // The cache key is the name without extension, a hash of the full path and the
            // requested size, e.g. "beach.jpg" at 128x72 becomes "beach-<hash>-128x72.png"; the
            // hash keeps apart images that share a base name in other folders or with other
            // extensions. The requested size is used even when the aspect ratio shrinks the real
            // image, and KeepAspectRatio is not part of the key, so two requests that differ only
            // in that flag share one file.
            string filename = string.Format(
                "{0}-{1}-{2}x{3}{4}",
                originalFilenameWithoutExtension,
                originalFilename.GetHashCode().ToString("x"),
                thumbnailWidth,
                thumbnalHeight,
                ThumbnailFileExtension);

            return Path.Combine(PathToThumbnails, filename);
        }

        private ThumbnailData ReadThumbnailFromFile(string originalFilename, ThumbnailParameters thumbnailParameters)
        {
            string thumbnailFile = this.GetThumbnailFile(originalFilename, thumbnailParameters.Width, thumbnailParameters.Height);

            if (!File.Exists(thumbnailFile))
            {
                return null;
            }

            // The cached PNG is returned as base64 text, so callers get the data without needing
            // the file path.
            return new ThumbnailData(Convert.ToBase64String(File.ReadAllBytes(thumbnailFile)), ThumbnailMimeType);
        }

        private ThumbnailData GenerateThumbnail(string originalFilename, ThumbnailParameters thumbnailParameters)
        {
            // This must run before SaveThumbnail, because FileMode.Create does not create missing
            // folders. It also recreates the folder after RemoveAllThumbnails has deleted it.
            Directory.CreateDirectory(PathToThumbnails);

            BitmapImage thumbnailImage = this.CreateThumbnail(originalFilename, thumbnailParameters.Width, thumbnailParameters.Height, thumbnailParameters.KeepAspectRatio);
            string thumbnailFile = this.GetThumbnailFile(originalFilename, thumbnailParameters.Width, thumbnailParameters.Height);

            this.SaveThumbnail(thumbnailImage, thumbnailFile);

            // The result is read back from the file just written, so the generated and cached
            // paths return identical data. A null result here makes GetThumbnail throw.
            return this.ReadThumbnailFromFile(originalFilename, thumbnailParameters);
        }

        /// <summary>
        /// Calculates the resolution that the image should be down sized to so that the aspect ratio remains the same
        /// It doesn't do any resizing if the original image is smaller
        /// </summary>
        /// <param name="originalWidth">The width of the original image</param>
        /// <param name="originalHeight">The height of the original image</param>
        /// <param name="desiredWidth">The new image's width</param>
        /// <param name="desiredHeight">The new image's height</param>
        private static void CalculateThumbnailSize(int originalWidth, int originalHeight, ref int desiredWidth, ref int desiredHeight)
        {
            // Keep the aspect ratio
            double originalAspectRatio = (double)originalWidth / (double)originalHeight;

            // Images that already fit within both desired dimensions keep their own size and are
            // never upscaled.
            if ((originalWidth <= desiredWidth) &&
                (originalHeight <= desiredHeight))
            {
                desiredWidth = originalWidth;
                desiredHeight = originalHeight;
            }
            else if (originalAspectRatio >= (double)desiredWidth / desiredHeight)
            {
                // Images relatively wider than the box are fitted to the desired width. For example,
                // 1920x1080 into 160x160 gives a ratio of about 1.78, so the height becomes
                // Math.Round(160 / 1.78) = 90 and the result is 160x90.
                desiredHeight = (int)Math.Round(desiredWidth / originalAspectRatio);
            }
            else
            {
                // The others are fitted to the desired height. For example, 1080x1920 into
                // 160x160 gives a width of Math.Round(160 * 0.5625) = 90.
                desiredWidth = (int)Math.Round(desiredHeight * originalAspectRatio);
            }
        }


        private void GetImageSize(string filename, out int width, out int height)
        {
            // This decodes the image once at full size only to learn its pixel dimensions, and the
            // image is decoded again at the reduced size in CreateThumbnail.
            BitmapImage original = new BitmapImage();
            original.BeginInit();
            original.CacheOption = BitmapCacheOption.OnLoad;
            original.UriSource = new Uri(filename);
            original.EndInit();
            width = original.PixelWidth;
            height = original.PixelHeight;
        }

        private BitmapImage CreateThumbnail(string filename, int width, int height, bool keepAspectRatio)
        {
            int originalWidth;
            int originalHeight;
            this.GetImageSize(filename, out originalWidth, out originalHeight);

            int thumbWidth = width;
            int thumbHeight = height;

            if (keepAspectRatio)
            {
                CalculateThumbnailSize(originalWidth, originalHeight, ref thumbWidth, ref thumbHeight);
            }

            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.UriSource = new Uri(filename);
            // Setting both decode sizes scales the image to exactly this size. Without aspect
            // ratio handling, the image is stretched to the requested width and height.
            bi.DecodePixelWidth = thumbWidth;
            bi.DecodePixelHeight = thumbHeight;
            bi.EndInit();
            return bi;
        }

        private void SaveThumbnail(BitmapImage bitmapImage, string filename)
        {
            PngBitmapEncoder png = new PngBitmapEncoder();
            png.Frames.Add(BitmapFrame.Create(bitmapImage));
            // FileMode.Create overwrites any existing thumbnail with the same name.
            using (FileStream stream = new FileStream(filename, FileMode.Create))
            {
                png.Save(stream);
            }
        }
    }
}
