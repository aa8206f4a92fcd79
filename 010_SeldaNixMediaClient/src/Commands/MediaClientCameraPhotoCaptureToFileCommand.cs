namespace SeldaNix.MediaClient.Commands
{
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.Utilities;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Takes photo from camera to file.
    /// </summary>
    public sealed class MediaClientCameraPhotoCaptureToFileCommand : MediaClientAsyncCommand<CapturedPhotoFile>
    {
        #region Fields

        private readonly PhotoCaptureSettings photoCaptureSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientCameraPhotoCaptureToFileCommand"/> class.
        /// </summary>
        /// <param name="mediaClient">Media client object.</param>
        /// <param name="photoCaptureSettings">The options for taking picture.</param>
        public MediaClientCameraPhotoCaptureToFileCommand(IMediaClient mediaClient, PhotoCaptureSettings photoCaptureSettings)
            : base(mediaClient)
        {
            this.photoCaptureSettings = photoCaptureSettings;
        }

        #endregion

        #region Command Overrides

        /// <summary>
        /// Actual command execution call performing the command sequence.
        /// </summary>
        /// <returns>Result of the operation execution.</returns>
        public override async Task<IResult<CapturedPhotoFile>> InvokeAsync()
        {
            // The order matters: both checks run before SetInvoked, so a second call throws
            // without changing state.
            this.AssertMediaClient();
            this.AssertIsInvoked();

            try
            {
                SetInvoked();

                // allocate temp folder if it doesn't exists
                String tempFolder;
                if (!FileUtilities.AllocateTempFolder(out tempFolder))
                {
                    // This exception is caught below and returned as a failed result, not
                    // rethrown.
                    throw new InvalidOperationException($"Can't create temp folder for the captured photo: {tempFolder}");
                }

                // generate random image ID
                string imageId = Guid.NewGuid().ToString();

                // generate full path of the file to save from the temp folder and image id
                string fullPathToSave = Path.Combine(tempFolder, imageId);

                // make save file settings object
                var saveFileSettings = new SaveFileSettings(fullPathToSave);

                // ConfigureAwait(false) means the rest of this method may continue on a
                // thread-pool thread, not the UI thread.
                var res = await GetMediaClient().MediaCaptureManager.CameraPhotoCaptureToFileAsync(this.photoCaptureSettings, saveFileSettings).ConfigureAwait(false);

                // when success convert the final file name to image id, image id is required for image chunking for embedded scenarios
                if (res.Success)
                {
                    // exclude the full path and return just the image id without extension, image id is use to access the image until it is deleted!
                    // see : MediaClientCameraPhotoGetChunkCommand
                    res.Value.FullPath = imageId;

                    // Only the bare GUID is returned, not the path.
                    // MediaClientCameraPhotoGetChunkCommand rebuilds the path from the temp folder
                    // and this ID.
                    SetResult(new Result<CapturedPhotoFile>(res.Value));
                }
                else if (res.Message == "Canceled")
                {
                    // A "Canceled" message is reported as success, with the message kept so
                    // callers can still detect the cancellation.
                    SetResult(new Result<CapturedPhotoFile>(true, res.Message, res.Value));
				}
				else
				{
					// Any other failure from the capture manager is passed through unchanged.
					SetResult(res);
				}
            }
            catch (Exception ex)
            {
                // A failed result is set; the exception is not propagated.
                SetResult(ex);
            }

            // Every path above sets the result exactly once before this await, so it completes
            // immediately.
            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #endregion
    }
}
