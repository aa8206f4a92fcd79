using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaFacade.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// A factory class that handles instantiation/creation and initialization of MediaClient object for the users of MediaClient framework to use.
    /// </summary>
    public static class MediaClientFactory
    {
        #region Private Fields

        /// <summary>
        /// This field is shared by all calls and is reset at the start of every CreateAsync.
        /// </summary>
        private static ILogger logger;
        #endregion

        #region Public APIs

        /// <summary>
        /// This API takes in media client configuration entries and creates MediaClient object. 
        /// This MediaClient object provides meeting and conferencing functionality. 
        /// This MediaClient object is real-time media gateway bridge that bridges between SeldaNix network and virtual (software based) conferencing room devices.
        /// This API internally loads MediaFacade library based on configuration settings.
        /// This API is useful for a client apps that wants to dynamically create MediaClient objects. 
        /// For example, a video conferencing room server app that automatically creates as many MediaClient objects 
        /// - as many number of conference rooms are required for connecting to a meeting.
        /// This enables the client app to programmatically add a conferencing room on-demand to connect to a meeting.
        /// On return, all the MediaFacade API calls from client app, get redirected to loaded concrete MediaFacade DLL via this MediaClient object.
        /// </summary>
        /// <param name="mediaClientSettings">SeldaNix MediaClient configuration settings object that is required for MediaClient creation.</param>
        /// <returns>The required MediaClient object is created based on given configuration object and returned.</returns>
        /// <exception cref="MediaClientCreateException">Failure to load MediaFacade library or provided invalid configuration settings.</exception>
        /// <exception cref="ArgumentNullException">When null is passed for mediaClientSettings argument.</exception>
        public static async Task<IMediaClient> CreateAsync(MediaClientSettings mediaClientSettings)
        {
            // Delegates with a null logger facade, so the whole setup below runs with no
            // caller-supplied logger.
            return await CreateAsync(mediaClientSettings, null);
        }

        /// <summary>
        /// This API takes in media client configuration entries and creates MediaClient object. 
        /// This MediaClient object provides meeting and conferencing functionality. 
        /// This MediaClient object is real-time media gateway bridge that bridges between SeldaNix network and virtual (software based) conferencing room devices.
        /// This API internally loads MediaFacade library based on configuration settings.
        /// This API is useful for a client apps that wants to dynamically create MediaClient objects. 
        /// For example, a video conferencing room server app that automatically creates as many MediaClient objects 
        /// - as many number of conference rooms are required for connecting to a meeting.
        /// This enables the client app to programmatically add a conferencing room on-demand to connect to a meeting.
        /// On return, all the MediaFacade API calls from client app, get redirected to loaded concrete MediaFacade DLL via this MediaClient object.
        /// </summary>
        /// <param name="mediaClientSettings">SeldaNix MediaClient configuration settings object that is required for MediaClient creation.</param>
        /// <param name="loggerFacade">Logger implementation that needs to be used for logging.</param>
        /// <returns>The required MediaClient object is created based on given configuration object and returned.</returns>
        /// <exception cref="MediaClientCreateException">Failure to load MediaFacade library or provided invalid configuration settings.</exception>
        /// <exception cref="ArgumentNullException">When null is passed for mediaClientSettings argument.</exception>
        public static async Task<IMediaClient> CreateAsync(MediaClientSettings mediaClientSettings, ILoggerFacade loggerFacade)
        {
            // This check stays outside the try block, so a null argument surfaces as
            // ArgumentNullException rather than being wrapped in MediaClientCreateException.
            if (mediaClientSettings == null)
            {
                throw new ArgumentNullException("mediaClientSettings", "Media client settings argument is required!");
            }

            // The logger facade is set process-wide before anything else runs, so every later
            // creation replaces the facade used by earlier clients. A null facade is passed
            // through unchanged.
            LoggerFacadeLocator.SetLoggerFacade(loggerFacade);
            // The static field is overwritten on each call, so with concurrent creations the catch
            // block may log through the logger built by another call.
            logger = new LazyLogger("MediaClientFactory", loggerFacade);

            try
            {
                var mediaFacadeLoader = new MediaFacadeLoader(loggerFacade);
                // Any exception from loading the media facade, including a failed LoadAsync task,
                // is caught below and rethrown as MediaClientCreateException with the original as
                // the inner exception. ConfigureAwait(false) lets the rest of this method continue
                // off the caller's synchronization context.
                var mediaFacade = (await mediaFacadeLoader.LoadAsync(mediaClientSettings).ConfigureAwait(false));

                // The client is only built after the facade has loaded. A constructor failure here
                // is also wrapped by the catch below.
                return new MediaClient(mediaClientSettings, mediaFacade, loggerFacade);
            }
            catch (Exception exception)
            {
                // The exception is formatted in full, including its stack trace, because the
                // thrown wrapper may be caught without being logged.
                logger.Error(String.Format("Failed to create media client - {0}", exception));
                throw new MediaClientCreateException("Failed to create media client", exception);
            }
        }

        #endregion
    }
}
