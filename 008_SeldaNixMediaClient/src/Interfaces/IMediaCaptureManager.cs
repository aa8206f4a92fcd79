using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SeldaNix.MediaClient.Interfaces
{
    /// <summary>
    /// Camera photo capture, to a file or a stream, with results wrapped in IResult so failures
    /// come back as values.
    /// </summary>
    public interface IMediaCaptureManager
    {
        /// <summary>
        /// Event raised when the async Camera capture to file task for has completed.
        /// </summary>
        event EventHandler<PhotoCaptureToFileCompletedEventArgs> PhotoCaptureToFileCompletedEvent;

        /// <summary>
        /// Elevate a camera's quality to HD.
        /// </summary>
        /// <param name="enable">true to elevate, false to revert</param>
        Task EnableHDCameraCaptureAsync(bool enable);

        /// <summary>
        /// Performs a capture to file operation and saves the captured image to file specified in the save file settings.
        /// </summary>
        /// <param name="photoCaptureSettings">Settings for the capture operation.</param>
        /// <param name="saveFileSettings">Settings for the save operation.</param>
        /// <returns></returns>
        Task<IResult<CapturedPhotoFile>> CameraPhotoCaptureToFileAsync(PhotoCaptureSettings photoCaptureSettings, SaveFileSettings saveFileSettings);

        /// <summary>
        /// Same as the overload without a token, but the capture can be cancelled.
        /// </summary>
        Task<IResult<CapturedPhotoFile>> CameraPhotoCaptureToFileAsync(PhotoCaptureSettings photoCaptureSettings, SaveFileSettings saveFileSettings, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the captured image as a stream instead of writing a file; the caller owns and
        /// disposes the stream.
        /// </summary>
        Task<IResult<Stream>> CameraPhotoCaptureToStreamAsync(PhotoCaptureSettings photoCaptureSettings);

        /// <summary>
        /// Stream capture that can be cancelled through the token.
        /// </summary>
        Task<IResult<Stream>> CameraPhotoCaptureToStreamAsync(PhotoCaptureSettings photoCaptureSettings, CancellationToken cancellationToken);
    }
}
