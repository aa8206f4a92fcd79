/*
 * Keeps one cached list of video-effect background images gathered from five folders and serves it
 * to async callers, filtered and paged, while also adding, removing, downloading and syncing
 * images. Public methods run their work on a pool thread. Those that touch the cached list take
 * objectLocker and call CreateImageCollection first, so the list is read from disk on first use
 * and reused until ForceRefresh or a change of ThumbnailParameters drops it. User images are
 * copied under a content-hash name. Admin images are fetched by id into an interim folder, then
 * copied into the sync folder once the downloader reports completion.
 */
using System.IO;
using System.Security.Cryptography;
using System.Web;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.VideoEffects.DTOs;
using SeldaNix.VideoEffects.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using SeldaNix.VideoEffects.Helper;
using Syroot.Windows.IO;

namespace SeldaNix.VideoEffects.Managers
{
    /// <summary>
    /// Main class for managing the images of the effects (background and picasso)
    /// </summary>
    public class VideoEffectsImageManager : IVideoEffectsImageManager
    {
        /// <summary>
        /// Only these three MIME types count as images. The type comes from the file extension
        /// through MimeMapping, so a .gif or extensionless file is skipped while scanning and
        /// rejected by AddImage.
        /// </summary>
        private static readonly ISet<string> ImageMimeTypes = new HashSet<string>(new[] { "image/jpeg", "image/png", "image/bmp" });

        /// <summary>
        /// Buffer size, 1 MiB, of the stream read while hashing an image for its stored file name.
        /// </summary>
        private const int MaxFileBufferSize = 1024 * 1024;
        /// <summary>
        /// Relative to BaseDataFolder. AddImage copies user-added images here, and images found
        /// here are listed as writable UserImage entries.
        /// </summary>
        private const string UserImagesDirectory = @"VideoEffects\Assets";
        /// <summary>
        /// Relative to the entry assembly's folder. Images found here are listed as read-only
        /// DefaultImage entries.
        /// </summary>
        private const string DefaultImagesDirectory = @"VideoEffectsAssets";
        private const string AltDefaultImagesDirectory = @"SeldaNix\VirtualBackground";
        /// <summary>
        /// Relative to BaseDataFolder. This is the final home of admin-synced images, which are
        /// listed as read-only.
        /// </summary>
        private const string AdminSyncImagesDirectory = @"VideoEffects\AdminSyncImages";
        /// <summary>
        /// Relative to BaseDataFolder. Downloads land here first. SaveImages empties the folder
        /// before each sync, and only validated files are copied on to the sync folder.
        /// </summary>
        private const string AdminSyncImagesInterimDirectory = @"VideoEffects\AdminInterimSyncImages";
        /// <summary>
        /// Default thumbnail box of 115 by 64, used unless a caller assigns other
        /// ThumbnailParameters.
        /// </summary>
        private const int DefaultThumbnailWidth = 115; // webUI has set these params for background images
        private const int DefaultThumbnailHeight = 64; // webUI has set these params for background images
        private const string AdminSaveAndDeleteFileErrors = "Error occured when saving admin images.";

        private readonly ILogger logger;
        /// <summary>
        /// Produces and removes thumbnails for paths. All calls to it here are made while
        /// objectLocker is held.
        /// </summary>
        private readonly VideoEffectsThumbnailManager thumbnailManager;
        private readonly string basePath;
        private readonly string appPath;
        /// <summary>
        /// Guards imageCollection and thumbnailParameters. Every public path that reads or changes
        /// the cached list holds it for the whole operation.
        /// </summary>
        private readonly object objectLocker = new object(); //our fix for race issues
        /// <summary>
        /// Serialises DownloadImage calls only. Those calls write to the Downloads folder and never
        /// touch the cached list, so they do not block collection work.
        /// </summary>
        private readonly object imageDownloadObjectLocker = new object(); //our fix for race issues

        /// <summary>
        /// Thumbnails default to off, so scanned entries carry an empty ThumbnailData and callers
        /// fetch thumbnails on demand through GetImageThumbnail.
        /// </summary>
        private ThumbnailParameters thumbnailParameters;
        /// <summary>
        /// Cached union of all image folders. A null value means the list must be rebuilt from disk
        /// by CreateImageCollection before the next use.
        /// </summary>
        private ImageCollection imageCollection;
        private WebClient WebClient { get; set; }

        public VideoEffectsImageManager(VideoEffectsConfiguration configuration)
            : this(configuration, null)
        {
        }


        /// <summary>
        /// Validates the configuration and fixes the base and application paths once. Later path
        /// properties combine these stored roots, so a changed configuration object has no effect
        /// after construction. Construction throws if BaseDataFolder is blank or the entry
        /// assembly's folder cannot be resolved.
        /// </summary>
        public VideoEffectsImageManager(VideoEffectsConfiguration configuration, ILoggerFacade loggerFacade)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            if (string.IsNullOrWhiteSpace(configuration.BaseDataFolder))
            {
                throw new ArgumentNullException(nameof(configuration.BaseDataFolder));
            }

            // Starts with a 115 by 64 aspect-kept box and no embedded thumbnails. The setter below
            // compares against this value, so it must never start out null.
            thumbnailParameters = new ThumbnailParameters
            {
                Width = DefaultThumbnailWidth,
                Height = DefaultThumbnailHeight,
                IncludeThumbnails = false,
                KeepAspectRatio = true
            };

            thumbnailManager = new VideoEffectsThumbnailManager(configuration, loggerFacade);

            basePath = configuration.BaseDataFolder;
            appPath = GetAppDirectory();

            if (string.IsNullOrWhiteSpace(appPath))
            {
                throw new InvalidOperationException("Failed to get application directory");
            }

            logger = new LazyLogger<VideoEffectsImageManager>(loggerFacade);
        }

        public ThumbnailParameters ThumbnailParameters
        {
            get
            {
                return thumbnailParameters;
            }

            set
            {
                // The lock keeps the swap and the cache reset atomic against a scan that is
                // reading thumbnailParameters.
                lock (objectLocker)
                {
                    // Assigning an equal value keeps the cache. A different value drops it, so the
                    // next call rescans and builds thumbnails to the new size when they are
                    // included.
                    if (!thumbnailParameters.Equals(value))
                    {
                        thumbnailParameters = value;
                        imageCollection = null;
                    }
                }
            }
        }

        /// <summary>
        /// Combined on every read. For example, a BaseDataFolder of D:\Data gives
        /// D:\Data\VideoEffects\Assets.
        /// </summary>
        private string PathToUserImages
        {
            get
            {
                return Path.Combine(basePath, UserImagesDirectory);
            }
        }

        /// <summary>
        /// Asset folder shipped beside the running executable, resolved from the entry assembly's
        /// location in the constructor.
        /// </summary>
        private string PathToDefaultImages
        {
            get
            {
                return Path.Combine(appPath, DefaultImagesDirectory);
            }
        }

        /// <summary>
        /// Listed first and read-only. On a standard Windows install this resolves under the
        /// Program Files folder.
        /// </summary>
        private string PathToPerMachineDefaultImages
        {
            get
            {
                // IMPORTANT:
                // SeldaNix\VirtualBackground is the default PerMachine and PerUser Virtual Background Directory.
                // USERPROFILE and PROGRAMFILES seeds their environment variable with the default location of these folders
                // respectively.  This is the only way to guarantee virtual backgrounds are loaded since the user can change the
                // file system locations of these directories (programfiles, personal etc.) to point to custom locations.
                // Make no arguments, do not change these assumptions without asking the Engineering Fellows.
                //   October 2019

                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), AltDefaultImagesDirectory);
            }
        }

        /// <summary>
        /// SpecialFolder.Personal is the user's Documents folder. Images here are listed as
        /// writable PerUserDefaultImage entries.
        /// </summary>
        private string PathToPerUserDefaultImages
        {
            get
            {
                // IMPORTANT:
                // SeldaNix\VirtualBackground is the default PerMachine and PerUser Virtual Background Directory.
                // USERPROFILE and PROGRAMFILES seeds their environment variable with the default location of these folders
                // respectively.  This is the only way to guarantee virtual backgrounds are loaded since the user can change the
                // file system locations of these directories (programfiles, personal etc.) to point to custom locations.
                // Make no arguments, do not change these assumptions without asking the Engineering Fellows.
                //   October 2019

                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), AltDefaultImagesDirectory);
            }
        }

        /// <summary>
        /// Admin-synced images also count as read-only, so RemoveImage refuses them. Only
        /// DeleteImages removes them.
        /// </summary>
        private string PathToAdminSyncImages
        {
            get
            {
                return Path.Combine(basePath, AdminSyncImagesDirectory);
            }
        }

        private string PathToAdminInterimSyncDirectory
        {
            get
            {
                return Path.Combine(basePath, AdminSyncImagesInterimDirectory);
            }
        }

        /// <summary>
        /// Returns how many cached images pass the filter. A null filter falls back to a default
        /// ImageFilterOptions, so it counts whatever that default keeps. The first call triggers a
        /// full folder scan.
        /// </summary>
        public async Task<int> GetImageCount(ImageFilterOptions imageFilterOptions)
        {
            int count = 0;
            await Task.Run(() =>
            {
                lock (objectLocker) // our fix for race issues
                {
                    CreateImageCollection(false);
                    count = FilterImageCollection(imageFilterOptions).Count;
                }
            }).ConfigureAwait(false);

            return count;
        }

        /// <summary>
        /// Returns one page of the filtered list. A negative Start means 0, and a Start past the
        /// end is clamped to the count. A negative or too-large Count takes everything from Start
        /// onward.
        /// </summary>
        public async Task<ImageCollection> GetImageCollection(ImageCollectionParameters collectionParams)
        {
            if (collectionParams == null)
            {
                throw new ArgumentNullException(nameof(collectionParams));
            }

            IList<ImageData> collection = null;
            await Task.Run(() =>
            {
                lock (objectLocker) // our fix for race issues
                {
                    CreateImageCollection(collectionParams.ForceRefresh);

                    var filteredCollection = FilterImageCollection(collectionParams.ImageFilterOptions);

                    // Example: with 12 filtered images, Start 5 and Count 10, start becomes 5.
                    // Count 10 exceeds the 7 remaining, so count becomes 7 and GetRange(5, 7)
                    // returns the last seven. With Start 20 the result is start 12 and count 0,
                    // which gives an empty page.
                    var start = collectionParams.Start >= 0 ? Math.Min(collectionParams.Start, filteredCollection.Count) : 0;
                    var count = collectionParams.Count >= 0 && collectionParams.Count <= filteredCollection.Count - start ? collectionParams.Count : filteredCollection.Count - start;

                    // The page is copied into a new list, so callers never hold a reference into
                    // the cached collection.
                    collection = filteredCollection.ToList().GetRange(start, count);
                }
            }).ConfigureAwait(false);

            return new ImageCollection(collection);
        }

        /// <summary>
        /// Get the thumbnail for an image.
        /// </summary>
        /// <param name="filename">The filename of the image.</param>
        /// <returns>The thumbnail or null if the image was not found.</returns>
        public async Task<ThumbnailData> GetImageThumbnail(string filename)
        {
            ThumbnailData thumbnail = null;
            await Task.Run(() =>
            {
                lock (objectLocker) // our fix for race issues
                {
                    // Goes straight to the thumbnail manager with the current parameters and never
                    // builds or reads the cached image list.
                    thumbnail = thumbnailManager.GetThumbnail(filename, ThumbnailParameters);
                }
            }).ConfigureAwait(false);

            return thumbnail;
        }

        /// <summary>
        /// Add an image to the collection.
        /// </summary>
        /// <param name="filename">The filename of the image to add.</param>
        /// <returns>The image-data that has been added to the collection, or null if the file is not a proper image.</returns>
        public async Task<AddImageResult> AddImage(string filename)
        {
            AddImageResult imageData = null;
            await Task.Run(() =>
            {
                lock (objectLocker) // our fix for race issues
                {
                    CreateImageCollection(false);
                    // Exceptions from AddImageInternal, such as a missing file or an unsupported
                    // type, escape Task.Run and fault the returned task.
                    imageData = AddImageInternal(filename);
                }
            }).ConfigureAwait(false);

            return new AddImageResult(imageData);
        }

        /// <summary>
        /// Remove an image from the collection.
        /// </summary>
        /// <param name="filename">The filename of the image to remove.</param>
        /// <returns>True of the image has been removed; otherwise false.</returns>
        public async Task<bool> RemoveImage(string filename)
        {
            bool removed = false;
            await Task.Run(() =>
            {
                lock (objectLocker) // our fix for race issues
                {
                    CreateImageCollection(false);
                    // Returns false, rather than throwing, when the path is unknown or belongs to
                    // a read-only source.
                    removed = RemoveImageInternal(filename);
                }
            }).ConfigureAwait(false);

            return removed;
        }

        /// <summary>
        /// Save admin images.
        /// </summary>
        /// <param name="imageParameters">List of AdminImageDetails with download URLs.</param>
        public async Task SaveImages(AdminImageParameters imageParameters)
        {
            // The folders are created before taking the lock, so the cleanup and downloads below
            // can assume both exist.
            if (!Directory.Exists(PathToAdminInterimSyncDirectory))
            {
                Directory.CreateDirectory(PathToAdminInterimSyncDirectory);
            }

            if (!Directory.Exists(PathToAdminSyncImages))
            {
                Directory.CreateDirectory(PathToAdminSyncImages);
            }

            await Task.Run(() =>
            {
                lock (objectLocker) // our fix for race issues
                {
                    CreateImageCollection(false);

                    // Leftovers from an earlier sync are deleted in parallel first, so stale
                    // interim files cannot be mistaken for new downloads.
                    IEnumerable<string> files = Directory.EnumerateFiles(PathToAdminInterimSyncDirectory);
                    if (files.Any())
                    {
                        // Blocking here keeps the deletions inside the lock and finished before
                        // any download starts. DeleteFilesAsync logs its own errors, so this wait
                        // does not throw for a locked file.
                        Task.WhenAll(files
                         .Select(file => DeleteFilesAsync(file))
                         .ToArray()).Wait();
                    }

                    // Run all tasks
                    foreach (var downloadFile in imageParameters.ImageDetails)
                    {
                        DownloadAdminImage(downloadFile).Wait();
                    }
                }
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Delete an image from file system.
        /// </summary>
        /// <param name="imageParameters">List of AdminImageDetails with Id to be deleted.</param>
        /// <returns>The list of admin images deletion results.</returns>
        public async Task<List<AddAdminImageResults>> DeleteImages(AdminImageParameters imageParameters)
        {
            List<AddAdminImageResults> addImageResults = null;
            bool removed = false;

            await Task.Run(() =>
            {
                // our fix for race issues
                lock (objectLocker)
                {
                    CreateImageCollection(false);

                    addImageResults = new List<AddAdminImageResults>();
                    foreach (var adminImage in imageParameters.ImageDetails)
                    {
                        // The match searches the whole cached list, whatever the source, and takes
                        // the first hit. For example, ImageId "abc" matches "ABC.png" from any
                        // folder.
                        var imageData = imageCollection.Where(imageProperties => string.Equals(Path.GetFileNameWithoutExtension(imageProperties.Name), adminImage.ImageId, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (imageData != null)
                        {
                            var filename = Path.Combine(PathToAdminSyncImages, imageData.Name);
                            // The path is rebuilt in the sync folder. An entry found elsewhere
                            // therefore has no matching path in the collection, and
                            // RemoveAdminInternalImage returns false for it.
                            removed = RemoveAdminInternalImage(filename);
                            addImageResults.Add(new AddAdminImageResults() { ImageId = adminImage.ImageId, ImageAddOrDeleteStatus = removed });
                        }
                        else
                        {
                            logger.Error("Error occured when deleting admin images. File doesn't exists.");
                        }
                    }
                }
            }).ConfigureAwait(false);

            return addImageResults;
        }

        /// <summary>
        /// Download the image from the url.
        /// </summary>
        /// <param name="url">The Url address of the resource to receive.</param>
        /// <param name="filename">The filename of the image to download.</param>
        /// <returns>True of the image has been downloaded.</returns>
        public async Task<bool> DownloadImage(string url, string filename)
        {
            bool isDownloadComplete = false;
            await Task.Run(() =>
            {
                lock (imageDownloadObjectLocker) // our fix for race issues
                {
                    // Blocking on Result inside the lock keeps a second download from starting
                    // until this one has finished.
                    isDownloadComplete = DownloadImageToInternal(url, filename).Result;
                }
            }).ConfigureAwait(false);

            return isDownloadComplete;
        }

        /// <summary>
        /// Open the downloads folder and select the given file in it.
        /// </summary>
        /// <param name="filename">The filename of the image to open.</param>
        /// <returns>True if the image opened successfully.</returns>
        public async Task<bool> OpenDownloadsFolder(string filename)
        {
            bool isOpenComplete = false;
            await Task.Run(() =>
            {
                isOpenComplete = OpenDownloadsFolderAsync(filename).Result;
            }).ConfigureAwait(false);

            return isOpenComplete;
        }

        private static string GetAppDirectory()
        {
            // The folder of the entry assembly's file, not the current working directory.
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        /// <summary>
        /// Lazy iterator, so the folder is read while UnionWith consumes it under the lock. A
        /// missing or blank folder yields nothing. Files pass only if their extension maps to an
        /// allowed MIME type and their content decodes as a bitmap.
        /// </summary>
        private IEnumerable<ImageData> GetImagesFromDirectory(string directory, bool isReadOnly, ImageSourceType imageSourceType)
        {
            if (string.IsNullOrWhiteSpace(directory) || !Directory.Exists(directory))
            {
                yield break;
            }

            var directoryInfo = new DirectoryInfo(directory);
            // Only the top level is read. Subfolders are not searched.
            var fileList = directoryInfo.GetFiles();

            foreach (var fileInfo in fileList)
            {
                var mimeType = MimeMapping.GetMimeMapping(fileInfo.Name);

                if (!ImageMimeTypes.Contains(mimeType))
                {
                    continue;
                }

                var path = Path.Combine(directory, fileInfo.Name);

                if (!IsImageValid(path))
                {
                    logger.Info("Invalid image format: " + path);
                    continue;
                }

                logger.Info("Found image " + path);

                // A thumbnail is built during the scan only when IncludeThumbnails is set.
                // Otherwise the entry gets an empty ThumbnailData.
                var thumbnail = thumbnailParameters.IncludeThumbnails ?
                    thumbnailManager.GetThumbnail(path, ThumbnailParameters) : new ThumbnailData();

                yield return new ImageData
                {
                    Path = path,
                    Name = fileInfo.Name,
                    FileSize = fileInfo.Length,
                    MimeType = mimeType,
                    CreationTime = File.GetCreationTime(path),
                    IsReadOnly = isReadOnly,
                    ImageSourceType = imageSourceType,
                    ThumbnailData = thumbnail
                };
            }
        }

        /// <summary>
        /// Rebuilds the cached list from scratch when it is missing or when forceRefresh is set.
        /// All five folders are merged with UnionWith in a fixed order: per-machine, per-user,
        /// application defaults, user images, then admin sync. Read-only is set for the
        /// per-machine, application and admin sources, and cleared for the per-user and user-image
        /// sources.
        /// </summary>
        private void CreateImageCollection(bool forceRefresh)
        {
            // Already exists
            if (imageCollection != null && !forceRefresh)
            {
                return;
            }

            imageCollection = new ImageCollection();

            imageCollection.UnionWith(GetImagesFromDirectory(PathToPerMachineDefaultImages, true,
                ImageSourceType.PerMachineDefaultImage));

            imageCollection.UnionWith(GetImagesFromDirectory(PathToPerUserDefaultImages, false,
                ImageSourceType.PerUserDefaultImage));

            imageCollection.UnionWith(GetImagesFromDirectory(PathToDefaultImages, true,
                ImageSourceType.DefaultImage));

            imageCollection.UnionWith(GetImagesFromDirectory(PathToUserImages, false,
                ImageSourceType.UserImage));

            imageCollection.UnionWith(GetImagesFromDirectory(PathToAdminSyncImages, true,
                ImageSourceType.AdminSyncImage));
        }

        /// <summary>
        /// Wraps the cache in a new ImageCollection that applies the options. Callers always build
        /// the cache first, so the null return is reached only if that step was skipped.
        /// </summary>
        private ImageCollection FilterImageCollection(ImageFilterOptions imageFilterOptions)
        {
            if (imageCollection == null)
            {
                return null;
            }

            var allFilterOptions = imageFilterOptions ?? new ImageFilterOptions();

            return new ImageCollection(imageCollection, allFilterOptions);
        }

        /// <summary>
        /// Copies a valid image into the user folder under its content hash. Adding the same
        /// picture twice resolves to the same path, and the second call returns the existing entry
        /// flagged true instead of adding a duplicate. Failures are thrown as exceptions, not
        /// returned.
        /// </summary>
        private AddImageResult AddImageInternal(string filename)
        {
            if (imageCollection == null)
            {
                throw new InvalidOperationException("The imageCollection is null");
            }

            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }

            if (!File.Exists(filename))
            {
                throw new ArgumentException("The file " + filename + " doesn't exist");
            }

            var mimeType = MimeMapping.GetMimeMapping(filename);

            if (!ImageMimeTypes.Contains(mimeType))
            {
                throw new ArgumentException("The type " + mimeType + " of the image " + filename + " is not supported");
            }

            if (!IsImageValid(filename))
            {
                throw new ArgumentException("Invalid image format: " + filename);
            }

            Directory.CreateDirectory(PathToUserImages);

            // Example: C:\pics\beach.JPG hashes to 32 lowercase hex digits and is stored as
            // <BaseDataFolder>\VideoEffects\Assets\<hash>.JPG, keeping the original extension and
            // case.
            var path = Path.Combine(PathToUserImages, ComputeChecksum(filename) + Path.GetExtension(filename));

            var imageResult = GetImageInternal(path);
            if (imageResult != null)
            {
                // The cache can list the file after it was deleted from disk, so the copy is
                // recreated before the existing entry is returned.
                if (!File.Exists(path))
                {
                    File.Copy(filename, path);
                }

                return new AddImageResult(imageResult, true);
            }

            // File.Copy without overwrite. It reaches here only when the cache has no entry for
            // this path.
            File.Copy(filename, path);

            var thumbnail = thumbnailParameters.IncludeThumbnails ?
                thumbnailManager.GetThumbnail(path, ThumbnailParameters) : new ThumbnailData();

            var fileInfo = new FileInfo(path);
            var imageData = new ImageData
            {
                Path = path,
                Name = fileInfo.Name,
                FileSize = fileInfo.Length,
                MimeType = mimeType,
                CreationTime = File.GetCreationTime(filename),
                IsReadOnly = false,
                ImageSourceType = ImageSourceType.UserImage,
                ThumbnailData = thumbnail
            };

            imageCollection = imageCollection ?? new ImageCollection();
            imageCollection.Add(imageData);

            logger.Info("Image " + filename + " added and saved as " + path);

            return new AddImageResult(imageData, false);
        }

        /// <summary>
        /// Removes a writable image by its full path, compared without case. The thumbnail goes
        /// first, then the file if it is still on disk, then the cache entry. Read-only and unknown
        /// images leave everything untouched and return false.
        /// </summary>
        private bool RemoveImageInternal(string filename)
        {
            if (imageCollection == null)
            {
                throw new InvalidOperationException("The imageCollection is null");
            }

            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }

            if (imageCollection != null)
            {
                var image = GetImageInternal(filename);
                if (image != null && !image.IsReadOnly)
                {
                    thumbnailManager.RemoveThumbnail(filename);

                    if (File.Exists(filename))
                    {
                        File.Delete(filename);
                    }

                    imageCollection.Remove(image);

                    logger.Info("Image " + filename + " removed");

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Linear scan over the cache, comparing full paths without case, that returns the first
        /// match or null.
        /// </summary>
        private ImageData GetImageInternal(string filename)
        {
            if (imageCollection == null)
            {
                throw new InvalidOperationException("The imageCollection is null");
            }

            if (filename == null)
            {
                throw new ArgumentNullException(nameof(filename));
            }

            return imageCollection.Where(image => string.Equals(image.Path, filename, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Decodes the whole file as a test. OnLoad forces decoding at EndInit and releases the
        /// file afterwards. Any failure, including a relative path that Uri rejects, returns false.
        /// </summary>
        private static bool IsImageValid(string filename)
        {
            BitmapImage bitmap;
            try
            {
                bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = new Uri(filename);
                bitmap.EndInit();
                return true;
            }
            catch (Exception)
            {
                //don't log this
            }

            return false;
        }

        /// <summary>
        /// Names stored user images. If the file cannot be opened or read, the name falls back to
        /// the hex form of the path string's hash code instead of the content hash.
        /// </summary>
        private static string ComputeChecksum(string filename)
        {
            try
            {
                using (var bufferedStream = new BufferedStream(File.OpenRead(filename), MaxFileBufferSize))
                {
                    return ComputeChecksum(bufferedStream);
                }
            }
#pragma warning disable 0168
            catch (Exception e)
#pragma warning restore 0168
            {
                return filename.GetHashCode().ToString("x");
            }
        }

        /// <summary>
        /// MD5 of the full stream, written as lowercase hex without separators. For example, bytes
        /// AB-01-... from BitConverter become ab01... and always total 32 characters.
        /// </summary>
        private static string ComputeChecksum(Stream stream)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        #region Private

        static string CreateUniqueFileName(string folderPath, string uriPath, string id)
        {
            var extension = Path.GetExtension(uriPath.Split('?', '#')[0]);
            var fileExtension = string.IsNullOrEmpty(extension) ? string.Empty : extension;
            var filename = id + fileExtension;

            return Path.Combine(folderPath, filename);
        }

        /// <summary>
        /// Downloads one admin image by id into the interim folder and, when the downloader signals
        /// completion, copies it into the sync folder and adds it to the cache. An empty URL or an
        /// id already present in the cache ends the call early. Errors are logged rather than
        /// thrown, and the downloader is always disposed.
        /// </summary>
        private async Task DownloadAdminImage(AdminImageData adminImageData)
        {
            string interimDownloadDestination;
            string destination;

            HttpClientDownloader httpClient = null;
            httpClient = new HttpClientDownloader();

            try
            {
                if (string.IsNullOrEmpty(adminImageData.DownloadUrl))
                {
                    logger.Error("DownloadAdminImage invalid url " + adminImageData.DownloadUrl + " ImageID " + adminImageData.ImageId + ".");

                    return;
                }

                if (IsFileExistsInCollection(adminImageData.ImageId))
                {
                    logger.Info("DownloadAdminImage image already exists in collection, " + adminImageData.ImageId);

                    return;
                }

                logger.Info("DownloadAdminImage URL " + adminImageData.DownloadUrl + " ImageID " + adminImageData.ImageId + ".");

                // Download file temporarily in interim directory
                interimDownloadDestination = CreateUniqueFileName(PathToAdminInterimSyncDirectory, adminImageData.DownloadUrl, adminImageData.ImageId);

                // A leftover interim file with this name is removed so the download writes a fresh
                // file.
                if (File.Exists(interimDownloadDestination))
                {
                    File.Delete(interimDownloadDestination);
                }

                destination = CreateUniqueFileName(PathToAdminSyncImages, adminImageData.DownloadUrl, adminImageData.ImageId);

                if (httpClient != null)
                {
                    httpClient.DownloadCompleted += (string extension) =>
                    {
                        // If file extension not exists in the ID, add the file extension when we save it
                        if (!Path.HasExtension(interimDownloadDestination))
                        {
                            interimDownloadDestination = Path.ChangeExtension(interimDownloadDestination, extension);
                            destination = Path.ChangeExtension(destination, extension);
                        }
                        logger.Info("file download completed for the file " + Path.GetFileName(destination));

                        // Copy when the download is completed
                        CopyAdminImage(interimDownloadDestination, destination);
                    };

                    httpClient.DownloadProgressChanged += (sender, eventagrs) =>
                    {
                        logger.Info(string.Format("Downloading {0} in progress {1} %.", Path.GetFileName(interimDownloadDestination), Convert.ToInt32(eventagrs.ProgressPercentage)));
                    };

                    // Completion of this await does not by itself put the image in the cache. That
                    // happens only through the DownloadCompleted handler calling CopyAdminImage.
                    await httpClient.StartDownload(adminImageData.DownloadUrl, interimDownloadDestination);
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("DownloadAdminImage exception URL {0} ImageId: {1} {2}", adminImageData.DownloadUrl, adminImageData.ImageId, e));
            }
            finally
            {
                // HttpClientDownloader implements IDisposable.
                httpClient.Dispose();
                httpClient = null;
            }
        }

        /// <summary>
        /// Validates the downloaded file, copies it into the sync folder and appends a read-only
        /// AdminSyncImage entry to the cache. Any validation failure is logged and leaves both disk
        /// and cache unchanged.
        /// </summary>
        private void CopyAdminImage(string source, string destination)
        {
            if (!IsValidFile(source, destination))
            {
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(destination));

            // copy from tempDownloadDestination to destination
            File.Copy(source, destination);

            var thumbnail = thumbnailParameters.IncludeThumbnails ?
                    thumbnailManager.GetThumbnail(destination, ThumbnailParameters) : new ThumbnailData();

            var fileInfo = new FileInfo(destination);
            var imageData = new ImageData
            {
                Path = destination,
                Name = fileInfo.Name,
                FileSize = fileInfo.Length,
                MimeType = MimeMapping.GetMimeMapping(source),
                CreationTime = File.GetCreationTime(destination),
                IsReadOnly = true,
                ImageSourceType = ImageSourceType.AdminSyncImage,
                ThumbnailData = thumbnail
            };

            imageCollection = imageCollection ?? new ImageCollection();
            imageCollection.Add(imageData);

            logger.Info("Image " + source + " added and saved as " + destination);
        }

        /// <summary>
        /// Gate for admin copies that logs the reason and returns false instead of throwing. It
        /// requires a built cache, an existing source file, an allowed MIME type from the
        /// destination's extension, and content that decodes as a bitmap.
        /// </summary>
        private bool IsValidFile(string source, string destination)
        {
            if (imageCollection == null)
            {
                logger.Error("Error occured when saving admin images. The imageCollection is null");

                return false;
            }

            if (string.IsNullOrEmpty(source))
            {
                logger.Error("Error occured when saving admin images. invalid source file name: " + source + ".");

                return false;
            }

            if (!File.Exists(source))
            {
                logger.Error("Error occured when saving admin images. source file " + source + " doesn't exist");

                return false;
            }

            var mimeType = MimeMapping.GetMimeMapping(destination);

            if (!ImageMimeTypes.Contains(mimeType))
            {
                logger.Error("Error occured when saving admin images. The type " + mimeType + " of the image " + source + " is not supported");

                return false;
            }

            if (!IsImageValid(source))
            {
                logger.Error("Error occured when saving admin images. Invalid image format: " + source);

                return false;
            }

            return true;
        }

        /// <summary>
        /// True when any cached file name, without its extension and compared without case, equals
        /// the id. This matches across every source folder, not only the admin one.
        /// </summary>
        private bool IsFileExistsInCollection(string id)
        {
            // check if the file is exists in the current collection, if yes return
            if (imageCollection.Any(image => string.Equals(Path.GetFileNameWithoutExtension(image.Name), id, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes an admin image by full path, whether or not it is read-only: thumbnail first,
        /// then the file, then the cache entry. Any exception is logged and reported as false.
        /// </summary>
        private bool RemoveAdminInternalImage(string filename)
        {
            try
            {
                if (imageCollection != null)
                {
                    var image = GetImageInternal(filename);
                    if (image != null)
                    {
                        thumbnailManager.RemoveThumbnail(filename);

                        // Clean kernel resource handle to prevent DLL race condition
                        GC.Collect(); 

                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }

                        imageCollection.Remove(image);

                        logger.Info("Image " + filename + " removed");

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(string.Format("Error occured when deleting admin images. {0}", e));
            }

            return false;
        }

        #endregion

        #region Download Image
        /// <summary>
        /// Resolves the target name, confines it to the Downloads folder and awaits the download.
        /// Returns true once StartDownload completes without throwing, and false for an empty URL,
        /// an escaping name or a caught exception.
        /// </summary>
        private async Task<bool> DownloadImageToInternal(string url, string filename)
        {
            if (!string.IsNullOrEmpty(url))
            {
                var fileName = filename;

                if (string.IsNullOrEmpty(fileName))
                {
                    // Use the last segment of the URL as the filename
                    Uri uri = new Uri(url);
                    var urlSegments = uri.Segments;
                    fileName = urlSegments[urlSegments.Length - 1];
                }

                var downloadsFolder = new KnownFolder(KnownFolderType.Downloads);
                var destinationPath = Path.Combine(downloadsFolder.Path, fileName);

                // Rejects names such as ..\x.png that would resolve outside the Downloads folder
                // after combining.
                if (!IsPathInsideFolder(downloadsFolder.Path, destinationPath))
                {
                    logger.Error("Error occured when downloading an image. Invalid file name " + fileName + ".");
                    return false;
                }

                HttpClientDownloader httpClient = new HttpClientDownloader();

                try
                {
                    if (httpClient != null)
                    {
                        httpClient.DownloadCompleted += (string extension) =>
                        {
                            logger.Info("file download completed for the file " + Path.GetFileName(destinationPath) + "." + extension + ".");
                        };

                        httpClient.DownloadProgressChanged += (sender, eventagrs) =>
                        {
                            logger.Info(string.Format("Downloading {0} in progress {1} %.", Path.GetFileName(destinationPath), Convert.ToInt32(eventagrs.ProgressPercentage)));
                        };

                        await httpClient.StartDownload(url, destinationPath);
                        return true;
                    }
                }
                catch (Exception e)
                {
                    logger.Error(string.Format("Error occured when downloading an image. {0}", e));
                    return false;
                }
            }
            else
            {
                logger.Error("Error occured when downloading an image. Invalid URL " + url + ".");
            }
            return false;
        }

        /// <summary>
        /// Builds Explorer arguments for the Downloads folder. With a valid existing file,
        /// /select,"&lt;Downloads&gt;\pic.png" highlights it. An empty, escaping or missing name
        /// becomes /root,"&lt;Downloads&gt;", which just opens the folder.
        /// </summary>
        private async Task<bool> OpenDownloadsFolderAsync(string filename)
        {
            return await Task.Run(() =>
            {
                try
                {
                    var downloadsFolder = new KnownFolder(KnownFolderType.Downloads);
                    var pathOut = downloadsFolder.Path;
                    var argument = string.Empty;

                    if (string.IsNullOrEmpty(filename) || !IsPathInsideFolder(pathOut, Path.Combine(pathOut, filename)) || !File.Exists(Path.Combine(pathOut, filename)))
                    {
                        argument = @"/root";
                        // Clearing the name makes Path.Combine return the folder itself, so the
                        // argument points at Downloads.
                        filename = string.Empty;
                    }
                    else
                    {
                        argument = "/select";
                    }
                    var targetPath = Path.Combine(pathOut, filename);
                    var explorerArguments = argument + ",\"" + targetPath + "\"";
                    System.Diagnostics.Process.Start("explorer.exe", explorerArguments);
                    return true;
                }
                catch (Exception e)
                {
                    logger.Error(string.Format("Error occured when opening downloads folder. {0}", e));
                    return false;
                }
            });
        }

        /// <summary>
        /// Both paths are made absolute and compared without case. A separator is appended to the
        /// folder first, so for C:\Downloads the path C:\Downloads2\x does not count as inside,
        /// while C:\Downloads\x does.
        /// </summary>
        private static bool IsPathInsideFolder(string folderPath, string path)
        {
            var fullFolder = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Deletes one interim file on a pool thread. Failures are logged and swallowed, so the
        /// task always completes without a fault and Task.WhenAll in SaveImages never throws
        /// because of it.
        /// </summary>
        private Task DeleteFilesAsync(string fileName)
        {
            return Task.Run(() =>
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception e)
                {
                    logger.Error(string.Format("Error occured when deleting interim files. {0}", e));
                }
            });
        }


        #endregion
    }
}
