namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.IO;
    using System.Threading.Tasks;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.Utilities;

    /// <summary>
    /// The media client camera photo get chunk command.
    /// </summary>
    public sealed class MediaClientCameraPhotoGetChunkCommand : MediaClientAsyncCommand<byte[]>
    {
        #region Fields

        /// <summary>
        /// The captured photo chunk descriptor.
        /// </summary>
        private readonly CapturedPhotoChunkDescriptor capturedPhotoChunkDescriptor;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientCameraPhotoGetChunkCommand"/> class.
        /// </summary>
        /// <param name="mediaClient">
        /// The media client.
        /// </param>
        /// <param name="capturedPhotoChunkDescriptor">
        /// The captured photo chunk descriptor.
        /// </param>
        public MediaClientCameraPhotoGetChunkCommand(IMediaClient mediaClient, CapturedPhotoChunkDescriptor capturedPhotoChunkDescriptor)
            : base(mediaClient)
        {
            this.capturedPhotoChunkDescriptor = capturedPhotoChunkDescriptor;
        }

        /// <summary>
        /// The invoke async.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public override async Task<IResult<byte[]>> InvokeAsync()
        {
            // There is no AssertMediaClient call here, since this command only reads a file and
            // never touches the media client.
            this.AssertIsInvoked();

            try
            {
                this.SetInvoked();

                // Both values come from the caller and are validated below before use.
                var chunkPosition = this.capturedPhotoChunkDescriptor.ChunkPosition;
                var chunkSize = this.capturedPhotoChunkDescriptor.ChunkSize;

                // allocate temp folder if it doesn't exists
                String tempFolder;
                if (!FileUtilities.AllocateTempFolder(out tempFolder))
                {
                    throw new InvalidOperationException("Failed to allocate temp folder.");
                }

                // generate full path of the file from the temp folder and image id
                string imageFilePath = Path.Combine(tempFolder, this.capturedPhotoChunkDescriptor.ImageId);

                // the image id must refer to a file inside the temp folder
                if (!IsPathInsideFolder(tempFolder, imageFilePath))
                {
                    // This rejects IDs such as "..\x" or absolute paths whose full path leaves the
                    // temp folder.
                    throw new ArgumentException($"Invalid image id: {this.capturedPhotoChunkDescriptor.ImageId}");
                }

                // check if the image file exists
                var imageFileInfo = new FileInfo(imageFilePath);

                // The setting is in megabytes; for example, 5 MB gives 5 × 1048576 = 5242880
                // bytes.
                var imageMaxSize = Properties.Settings.Default.CameraCaptureMaxImageFileSizeMb * 1048576L;

                if (chunkPosition < 0)
                {
                    throw new ArgumentOutOfRangeException($"Chunk position can't be negative: {chunkPosition}");
                }

                // FileInfo.Length throws FileNotFoundException for a missing file, so a missing
                // file fails here before the File.Exists check further down.
                if (chunkPosition > imageFileInfo.Length)
                {
                    throw new ArgumentOutOfRangeException(
                        $"Chunk position can't be bigger than file size. Chunk position: {chunkPosition}. File size: {imageFileInfo.Length}");
                }

                if (chunkSize <= 0)
                {
                    throw new ArgumentOutOfRangeException($"Chunk size must be positive. ChunkSize: {chunkSize}");
                }

                if (!File.Exists(imageFilePath))
                {
                    throw new FileNotFoundException($"Image file not found: {imageFilePath}");
                }

                if (imageFileInfo.Length == 0)
                {
                    throw new InvalidOperationException($"Image file has zero length: {imageFilePath}");
                }

                if (imageFileInfo.Length > imageMaxSize)
                {
                    throw new InvalidOperationException(
                        $"Image file too large: {imageFilePath}. Max allowed size: {imageMaxSize}. Actual file size: {imageFileInfo.Length}.");
                }

                // A position equal to the length means end of file, so an empty chunk is returned
                // to signal that reading is complete.
                if (chunkPosition == imageFileInfo.Length)
                {
                    SetResult(new Result<byte[]>(new byte[] { }));
					
                    return await this.TaskCompletionSource.Task.ConfigureAwait(false);
                }
                    
                using (var stream = File.OpenRead(imageFilePath))
                {
                    // The position was bounded above, so the seek should land exactly on it.
                    if (stream.Seek(chunkPosition, SeekOrigin.Begin) != chunkPosition)
                    {
                        // this shouldn't happen
                        throw new InvalidOperationException($"Failed to seek chunk position: {chunkPosition}");
                    }

                    // set chunk size to the remaining size of the file
                    chunkSize = Math.Min(chunkSize, (int)imageFileInfo.Length - chunkPosition);

                    // allocate chunk
                    var outputBuffer = new byte[chunkSize];
                    int outputPosition = 0, bytesLeft = chunkSize;

                    // Stream.Read may return fewer bytes than requested, so the loop reads until
                    // the buffer is full.
                    do
                    {
                        var bytesRead = stream.Read(outputBuffer, outputPosition, bytesLeft);
                        outputPosition += bytesRead;
                        bytesLeft -= bytesRead;
                    }
                    while (bytesLeft > 0);

                    SetResult(new Result<byte[]>(outputBuffer));
					
                    return await this.TaskCompletionSource.Task.ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // All validation failures arrive here as failed results.
                this.SetResult(ex);
            }

            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }

        /// <summary>
        /// Checks whether the given path resolves to a location inside the given folder.
        /// </summary>
        /// <param name="folder">The base folder.</param>
        /// <param name="path">The path to check.</param>
        /// <returns>True when the path is inside the folder.</returns>
        private static bool IsPathInsideFolder(string folder, string path)
        {
            var folderFullPath = Path.GetFullPath(folder);
            // A trailing separator is added so that a sibling such as "temp2" does not match the
            // prefix "temp".
            if (!folderFullPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                folderFullPath += Path.DirectorySeparatorChar;
            }

            var fullPath = Path.GetFullPath(path);
            // Requiring a longer path rules out the folder itself as a target. The comparison
            // ignores case to match Windows paths.
            return fullPath.Length > folderFullPath.Length &&
                fullPath.StartsWith(folderFullPath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
