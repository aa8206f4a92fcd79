using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Media.Imaging;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// Lists default and user background images, adds and removes user images, and passes thumbnail
    /// work to the thumbnail manager. The image list is kept in memory and built on first use.
    /// Every public call works on a thread pool thread while holding objectLocker, so building,
    /// reading and changing the list never overlap.
    /// </summary>
    public class VideoEffectsImageManager : IVideoEffectsImageManager
    {
        private readonly object objectLocker = new object() ;

        /// <summary>
        /// 1 MiB read buffer used only while hashing a file for its stored name.
        /// </summary>
        private const int MaxFileBufferSize = 1048576;

        /// <summary>
        /// Only these types are listed or accepted. The type comes from the file name through
        /// MimeMapping, and the contents are then checked by decoding.
        /// </summary>
        private static readonly ISet<string> ImageMimeTypes = new HashSet<string>(new string[] { @"image/jpeg", @"image/png", @"image/bmp" });

        private const string UserImagesDirectory = @"VideoEffects\Assets";

        // The main package will have the default images within this directory assembly/VideoEffectsAssets
        private const string DefaultImagesDirectory = @"VideoEffectsAssets";

        // Alternative location of the default images, used per machine (Program Files)
        // and per user (Documents) when they are not in the main application.
        private const string AltDefaultImagesDirectory = @"SeldaNix\VirtualBackground";

        /// <summary>
        /// Default thumbnail box is 115x64, with aspect ratio kept and no thumbnails made while
        /// listing.
        /// </summary>
        private const int DefaultThumbnailWidth = 115;
        private const int DefaultThumbnailHeight = 64;

        private readonly ILogger logger ;
        private readonly VideoEffectsThumbnailManager thumbnailManager ;
        private readonly string basePath ;
        private readonly string appPath ;

        private ThumbnailParameters thumbnailParameters ;

        /// <summary>
        /// Null means the list must be built again on the next call that needs it.
        /// </summary>
        private ImageCollection imageCollection ;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        public VideoEffectsImageManager(VideoEffectsConfiguration configuration) : this(configuration, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        public VideoEffectsImageManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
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

            // Thumbnail parameters
            thumbnailParameters =
                new ThumbnailParameters
                {
                    Width = DefaultThumbnailWidth,
                    Height = DefaultThumbnailHeight,
                    IncludeThumbnails = false,
                    KeepAspectRatio = true
                };

            thumbnailManager = new VideoEffectsThumbnailManager(configuration, loggerFacade);

            // Base data folder
            basePath = configuration.BaseDataFolder;

            // Application path
            appPath = GetAppDirectory();
            // The app default images folder is found relative to the entry assembly, so
            // construction fails when that folder cannot be worked out.
            if (string.IsNullOrWhiteSpace(appPath))
            {
                throw new InvalidOperationException("Failed to get application directory");
            }

            logger = new Logging.LazyLogger<VideoEffectsImageManager>(loggerFacade);
        }

        /// <summary>
        /// Gets or sets the thumbnail parameters
        /// </summary>
        public ThumbnailParameters ThumbnailParameters
        {
            get { return thumbnailParameters; }
            set
            {
                // Only a different value clears the list, so that stored ThumbnailData matches the
                // new parameters when the list is built again.
                lock (objectLocker)
                {
                    if (!thumbnailParameters.Equals(value))
                    {
                        thumbnailParameters = value;

                        // Forces the collection to be re-parsed
                        imageCollection = null;
                    }
                }
            }
        }

        /// <summary>
        /// Path to user images
        /// </summary>
        private string PathToUserImages => Path.Combine(basePath, UserImagesDirectory);

        /// <summary>
        /// Path to default images
        /// </summary>
        private string PathToDefaultImages => Path.Combine(appPath, DefaultImagesDirectory);

        /// <summary>
        /// Path to default perMachine images
        /// </summary>
        private string PathToPerMachineDefaultImages => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), AltDefaultImagesDirectory);

        /// <summary>
        /// Path to default perUser images
        /// </summary>
        private string PathToPerUserDefaultImages => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), AltDefaultImagesDirectory);

        /// <summary>
        /// Gets the count of images in image collection
        /// </summary>
        /// <param name="imageFilterOptions">Filter options to choose which images to include/exclude</param>
        /// <returns></returns>
        public async Task<int> GetImageCount(ImageFilterOptions imageFilterOptions)
        {
            // Initialize the count
            int count = 0;

            // The list is built and filtered on a thread pool thread under the lock, and the
            // caller resumes without returning to its original context.
            await Task.Run(() =>
            {
                lock (objectLocker)
                {
                    CreateImageCollection(false);
                    count = FilterImageCollection(imageFilterOptions).Count;
                }
            }).ConfigureAwait(false);

            return count;
        }

        /// <summary>
        /// Gets an image collection parsing the images available in the paths
        /// </summary>
        /// <param name="collectionParams">Image collection parameters</param>
        /// <returns>Returns an image collection parsing the images available in the paths</returns>
        public async Task<ImageCollection> GetImageCollection(ImageCollectionParameters collectionParams)
        {
            // Check arguments
            if (collectionParams == null)
            {
                throw new ArgumentNullException("collectionParams");
            }

            List<ImageData> filteredImages = null;

            await Task.Run(() =>
            {
                lock (objectLocker)
                {
                    // Create collection
                    CreateImageCollection(collectionParams.ForceRefresh);

                    // Filter images
                    ImageCollection filteredImageCollection;
                    {
                        filteredImageCollection = FilterImageCollection(collectionParams.ImageFilterOptions);
                    }

                    // Start is held between 0 and Count, and a negative or too large Count means
                    // all the remaining images. For example, with 10 images, Start 8 and Count 5
                    // give items 8 and 9; Start 12 gives an empty list.
                    int start = collectionParams.Start >= 0 ? Math.Min(collectionParams.Start, filteredImageCollection.Count) : 0;
                    int available = filteredImageCollection.Count - start;
                    int count = collectionParams.Count >= 0 && collectionParams.Count <= available ?
                        collectionParams.Count : available;

                    // Convert to list
                    filteredImages = filteredImageCollection.ToList().GetRange(start, count);
                }
            }).ConfigureAwait(false);

            return new ImageCollection(filteredImages);
        }

        /// <summary>
        /// Returns a thumbnail
        /// </summary>
        /// <param name="filename">filename</param>
        /// <returns>Base 64 thumbnail data</returns>
        public async Task<ThumbnailData> GetImageThumbnail(string filename)
        {
            ThumbnailData thumbnail = null;

            await Task.Run(() =>
            {
                lock (objectLocker)
                {
                    // Get the thumbnail
                    thumbnail = thumbnailManager.GetThumbnail(filename, ThumbnailParameters);
                }
            }).ConfigureAwait(false);

            return thumbnail;
        }

        /// <summary>
        /// Add image
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public async Task<AddImageResult> AddImage(string filename)
        {
            AddImageResult imageData = null;

            await Task.Run(() =>
            {
                lock (objectLocker)
                {
                    CreateImageCollection(false);

                    imageData = AddImageInternal(filename);
                }
            }).ConfigureAwait(false);

            return new AddImageResult(imageData);
        }

        /// <summary>
        /// Removes the image from the images list
        /// </summary>
        /// <param name="filename">image path</param>
        /// <returns>true if removed. false otherwise</returns>
        public async Task<bool> RemoveImage(string filename)
        {
            bool removed = false;

            await Task.Run(() =>
            {
                lock (objectLocker)
                {
                    CreateImageCollection(false);

                    removed = RemoveImageInternal(filename);
                }
            }).ConfigureAwait(false);

            return removed;
        }

        /// <summary>
        /// Get the application directory
        /// </summary>
        /// <returns>Returns the application directory</returns>
        private static string GetAppDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        /// <summary>
        /// Enumerate valid images from a given directory
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="isReadOnly"></param>
        /// <param name="imageSourceType"></param>
        /// <returns></returns>
        private IEnumerable<ImageData> GetImagesFromDirectory(string directory, bool isReadOnly, ImageSourceType imageSourceType)
        {
            // A missing or blank folder gives no images instead of throwing, so any of the four
            // folders may be absent.
            if (string.IsNullOrWhiteSpace(directory) || !Directory.Exists(directory))
            {
                yield break;
            }

            // Enumerate images
            var fileInf = new DirectoryInfo(directory).GetFiles();

            foreach (var file in fileInf)
            {
                // Discard invalid image formats
                var imageMimeType = MimeMapping.GetMimeMapping(file.Name);
                // The cheap name-based type check runs first; only matching files are decoded.
                if (ImageMimeTypes.Contains(imageMimeType))
                {
                    var filename = Path.Combine(directory, file.Name);
                    if (IsImageValid(filename))
                    {
                        logger.Info("Found image " + filename);
                        // Thumbnails are made during listing only when asked for; otherwise each
                        // entry gets an empty ThumbnailData.
                        var thumbnailData = thumbnailParameters.IncludeThumbnails ?
                            thumbnailManager.GetThumbnail(filename, ThumbnailParameters) : new ThumbnailData();

                        // Entries are produced lazily, so the files are read while UnionWith
                        // consumes them, which happens inside the caller's lock.
                        yield return new ImageData
                        {
                            Path = filename,
                            Name = file.Name,
                            FileSize = file.Length,
                            MimeType = imageMimeType,
                            CreationTime = File.GetCreationTime(filename),
                            IsReadOnly = isReadOnly,
                            ImageSourceType = imageSourceType,
                            ThumbnailData = thumbnailData
                        };
                    }
                    else
                    {
                        logger.Info("Invalid image format: " + filename);
                    }
                }
            }
        }

        /// <summary>
        /// Create the image collection
        /// </summary>
        /// <param name="forceRefresh">Forces a collection refresh</param>
        private void CreateImageCollection(bool forceRefresh)
        {
            // An existing list is reused unless a refresh is forced; a forced refresh rebuilds it
            // from disk.
            if (imageCollection != null && !forceRefresh)
            {
                return;
            }

            // Create a new image collection
            imageCollection = new ImageCollection();

            // Per-machine defaults and app defaults are read-only. Per-user defaults and user
            // images are not, so only those can be removed.
            imageCollection.UnionWith(GetImagesFromDirectory(PathToPerMachineDefaultImages, true, ImageSourceType.PerMachineDefaultImage));
            imageCollection.UnionWith(GetImagesFromDirectory(PathToPerUserDefaultImages, false, ImageSourceType.PerUserDefaultImage));
            imageCollection.UnionWith(GetImagesFromDirectory(PathToDefaultImages, true, ImageSourceType.DefaultImage));
            imageCollection.UnionWith(GetImagesFromDirectory(PathToUserImages, false, ImageSourceType.UserImage));
        }

        /// <summary>
        /// Returns a filtered image collection
        /// </summary>
        /// <param name="imageFilterOptions">Filter Option</param>
        private ImageCollection FilterImageCollection(ImageFilterOptions imageFilterOptions)
        {
            if (imageCollection == null)
            {
                return null;
            }

            // A null filter means the default filter options.
            ImageFilterOptions filterOptions = imageFilterOptions ?? new ImageFilterOptions();

            return new ImageCollection(imageCollection, filterOptions);
        }

        /// <summary>
        /// Add image
        /// </summary>
        /// <param name="filename">Filename to add</param>
        /// <returns></returns>
        private AddImageResult AddImageInternal(string filename)
        {
            // Check arguments
            if (imageCollection == null)
            {
                // Callers must build the list first; every public method calls
                // CreateImageCollection before this.
                throw new InvalidOperationException("The imageCollection is null");
            }

            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            if (!File.Exists(filename))
            {
                throw new ArgumentException("The file " + filename + " doesn't exist");
            }

            // Make sure the file type is in the supported list
            var extension = MimeMapping.GetMimeMapping(filename);
            if (!ImageMimeTypes.Contains(extension))
            {
                throw new ArgumentException("The type " + extension + " of the image " + filename + " is not supported");
            }

            // Make sure the image has valid format
            if (!IsImageValid(filename))
            {
                throw new ArgumentException("Invalid image format: " + filename);
            }

            //
            // Create the user directory if it doesn't exist
            //
            Directory.CreateDirectory(PathToUserImages);

            // Use the file checksum as name
            var finalImagePath = Path.Combine(PathToUserImages, ComputeChecksum(filename) + Path.GetExtension(filename));

            // if the image already exist, return the image
            var imageData = GetImageInternal(finalImagePath);
            // Same content added again: the existing entry is returned, flagged as already
            // present.
            if (imageData != null)
            {
                // Image may be in the collection but has been delete manually
                if (!File.Exists(finalImagePath))
                {
                    File.Copy(filename, finalImagePath);
                }
                return new AddImageResult(imageData, true) ;
            }

            // Copy the image to the image folder path
            File.Copy(filename, finalImagePath);

            // Get the thumbnail
            var thumbnailData =
                thumbnailParameters.IncludeThumbnails ?
                thumbnailManager.GetThumbnail(finalImagePath, ThumbnailParameters) : new ThumbnailData();

            var fileInfo = new FileInfo(finalImagePath);

            // Create image data and add it to the collection
            var newImageData =
                new ImageData
                {
                    Path = finalImagePath,
                    Name = fileInfo.Name,
                    FileSize = fileInfo.Length,
                    MimeType = extension,
                    CreationTime = File.GetCreationTime(filename),
                    IsReadOnly = false,
                    ImageSourceType = ImageSourceType.UserImage,
                    ThumbnailData = thumbnailData
                };

            // Add/update the collection
            imageCollection = imageCollection ?? new ImageCollection();

            imageCollection.Add(newImageData);

            // Logging
            logger.Info("Image " + filename + " added and saved as " + finalImagePath);

            return new AddImageResult(newImageData, false);
        }

        /// <summary>
        /// Removes the image from the image collection
        /// </summary>
        /// <param name="filename">Image path</param>
        /// <returns>true if removed, false otherwise</returns>
        private bool RemoveImageInternal(string filename)
        {
            // Check arguments
            if (imageCollection == null)
            {
                throw new InvalidOperationException("The imageCollection is null");
            }

            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // Get the image image
            if (imageCollection != null)
            {
                var imageData = GetImageInternal(filename);

                // Read-only images and paths not in the list are left alone and return false.
                if (imageData != null && !imageData.IsReadOnly)
                {
                    // Remove the thumbnail
                    thumbnailManager.RemoveThumbnail(filename);

                    // Delete the image
                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }

                    // Remove from the collection
                    imageCollection.Remove(imageData);

                    // Logging
                    logger.Info("Image " + filename + " removed");

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the image information for the file path
        /// </summary>
        /// <param name="filename">The image path</param>
        /// <returns>Return the image information. null if it doesn't exist</returns>
        private ImageData GetImageInternal(string filename)
        {
            // Check arguments
            if (imageCollection == null)
            {
                throw new InvalidOperationException("The imageCollection is null");
            }

            if (filename == null)
            {
                throw new ArgumentNullException("filename");
            }

            // Matches the full stored path, ignoring case, so callers must pass the path as it
            // appears in ImageData.Path.
            return imageCollection.Where(x => string.Equals(x.Path, filename, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Returns true if the path is a valid image. False otherwise
        /// </summary>
        /// <param name="filename">image path/filename</param>
        /// <returns>True if the path is a valid image. False otherwise</returns>
        private static bool IsImageValid(string filename)
        {
            try
            {
                // Decoding is the format check; any exception marks the file as not an image.
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(filename);
                bitmap.EndInit();
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Computes the MD5 checksum for the given file
        /// </summary>
        /// <param name="filename">filename</param>
        /// <returns>MD5 file checksum</returns>
        private static string ComputeChecksum(string filename)
        {
            try
            {
                using (var stream = new BufferedStream(File.OpenRead(filename), MaxFileBufferSize))
                {
                    return ComputeChecksum(stream);
                }
            }
            catch
            {
                // If the file cannot be read, the name comes from the hash of the path string in
                // hex instead of from the content.
                return filename.GetHashCode().ToString("x");
            }
        }

        /// <summary>
        /// Computes the MD5 checksum for the given stream
        /// </summary>
        /// <param name="stream">Input Stream</param>
        /// <returns>MD5 file checksum</returns>
        private static string ComputeChecksum(Stream stream)
        {
            using (MD5 md5 = MD5.Create())
            {
                // 16 hash bytes become 32 lowercase hex characters, with no dashes.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }
    }
}
