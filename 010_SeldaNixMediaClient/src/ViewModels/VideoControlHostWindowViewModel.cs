namespace SeldaNix.MediaClient.ViewModels
{
    using System;

    using SeldaNix.Logging.Interfaces;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.WPF.ViewModels;

    using Prism.Mvvm;

    using SeldaNix.Logging;

    /// <summary>
    /// The VideoControlHostWindowViewModel is an helper for main video window. 
    /// The HostControlContainer will show and hide the view using this control.
    /// </summary>
    class VideoControlHostWindowViewModel : BindableBase, IDisposable
    {
        /// <summary>
        /// Our logger
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// The modality view model providing state and interaction with Media Engine 
        /// </summary>
        private VideoLayoutViewModel videoViewModel;

        /// <summary>
        /// Used to detect reduntant Dispose calls
        /// </summary>
        private bool disposedValue;               

        /// <summary>
        /// A private object used to ensure thread-safety.
        /// </summary>
        private readonly object objectLocker = new object();  

        /// <summary>
        /// The VideoControlHostWindowViewModel constructor.
        /// </summary>
        /// <param name="mediaStream">The video track from Media Engine.</param>
        /// <param name="loggerFacade">A valid logger.</param>
        public VideoControlHostWindowViewModel(IMediaStream mediaStream, ILoggerFacade loggerFacade)
        {
            if (null == mediaStream)
            {
                throw new ArgumentNullException("mediaStream", "Media stream argument is required!");
            }

            // The stream's ObjectName in the log name tells entries from different windows apart.
            var logName = $"VideoControlHostWindowViewModel[{mediaStream.ObjectName}]";
            logger = new LazyLogger<VideoControlHostWindowViewModel>(logName, loggerFacade);

            // Create the view model for the main video content
            Video = new SeldaNixViewModel(mediaStream)
            {
                EnableScaleMode = false,
                StretchMode = System.Windows.Media.Stretch.Uniform,
                ShowInfoBar = false,
                ShowDiagnostics = false,
            };
        }

        /// <summary>
        /// Dispose the view model.
        /// </summary>
        /// <param name="disposing">true if disposing, false if finalizing.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            try
            {
                // If the constructor throws on a null stream, the finalizer still runs on the
                // half-built object with logger and Video unset, hence the null-conditional calls.
                logger?.Trace($"Disposing...");

                // From the finalizer, disposing is false and Video is left alone, since it may
                // already have been finalized.
                if (disposing)
                {
                    // free managed resources
                    Video?.Dispose();
                }
            }
            catch (Exception ex)
            {
                logger?.Error($"Failed to dispose view model = {ex}");
            }
            finally
            {
                logger?.Trace($"Disposed...");

                // Set in finally, so a failed Video.Dispose is logged once and never retried; any
                // later call returns at the check above.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="VideoControlHostWindowViewModel"/> class.
        /// </summary>
        /// <remarks>
        /// The finalizer will automatically call Dispose.
        /// </remarks>
        ~VideoControlHostWindowViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose the view model.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // Disposal is done, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets or sets the video view model.
        /// </summary>
        public VideoLayoutViewModel Video
        {
            get
            {
                lock (objectLocker)
                {
                    return videoViewModel;
                }
            }

            set
            {
                lock (objectLocker)
                { 
                    // SetProperty raises PropertyChanged only when the value changes, and handlers
                    // run while the lock is held.
                    SetProperty(ref videoViewModel, value);
                }
            }
        }

        /// <summary>
        /// Start view mode. 
        /// </summary>
        public void Start()
        {
            try
            {               
                // With no Video set, nothing starts and nothing is thrown.
                Video?.Start();
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to start - {ex}");
                // Rethrow keeps the original stack, so the caller still sees the failure after it
                // is logged.
                throw;
            }
        }
    }
}
