/*
 * Forwards camera capture requests to the media facade and re-raises the facade's photo-to-file
 * completion events as its own. The overloads without a token pass CancellationToken.None to the
 * overloads that take one, and those do the facade check and the work. Stream capture throws in
 * both of its overloads, whatever the settings.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// The media client's camera capture manager, through the media facade.
    /// </summary>
    internal sealed class MediaCaptureManager : MediaFacadeHost, IMediaCaptureManager
    {
        public event EventHandler<PhotoCaptureToFileCompletedEventArgs> PhotoCaptureToFileCompletedEvent;

        public MediaCaptureManager(IMediaFacade mediaFacade) : base(mediaFacade)
        {
            // This runs after the base constructor has already rejected a null facade. The handler
            // re-raises the event with this manager as sender in place of the facade's event
            // source.
            mediaFacade.MediaEventSource.PhotoCaptureToFileCompletedEvent += (s, e) => PhotoCaptureToFileCompletedEvent?.Invoke(this, e);
        }

        public Task EnableHDCameraCaptureAsync(bool enable)
        {
            AssertMediaFacade();
            return MediaFacade.EnableHDCameraCaptureAsync(enable);
        }

        public Task<IResult<CapturedPhotoFile>> CameraPhotoCaptureToFileAsync(PhotoCaptureSettings photoCaptureSettings, SaveFileSettings saveFileSettings)
        {
            return CameraPhotoCaptureToFileAsync(photoCaptureSettings, saveFileSettings, CancellationToken.None);
        }

        public Task<IResult<CapturedPhotoFile>> CameraPhotoCaptureToFileAsync(PhotoCaptureSettings photoCaptureSettings, SaveFileSettings saveFileSettings, CancellationToken cancellationToken)
        {
            AssertMediaFacade();
            return MediaFacade.CameraPhotoCaptureToFileAsync(photoCaptureSettings, saveFileSettings, cancellationToken);
        }

        public Task<IResult<Stream>> CameraPhotoCaptureToStreamAsync(PhotoCaptureSettings photoCaptureSettings)
        {
            return CameraPhotoCaptureToStreamAsync(photoCaptureSettings, CancellationToken.None);
        }

        /// <summary>
        /// The facade captures to files only; nothing in the program captures to a stream.
        /// </summary>
        public Task<IResult<Stream>> CameraPhotoCaptureToStreamAsync(PhotoCaptureSettings photoCaptureSettings, CancellationToken cancellationToken)
        {
            // The exception is thrown at call time rather than returned as a faulted task. It
            // comes before any facade check, so it is thrown the same way after disposal.
            throw new NotSupportedException("The media facade captures photos to files only");
        }
    }
}
