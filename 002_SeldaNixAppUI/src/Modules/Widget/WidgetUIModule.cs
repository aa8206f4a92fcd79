/*
 * Exposes a native widget window to React Native script code through a manager that is only built
 * the first time it is needed. The constructor rejects null dependencies and sets up a Lazy
 * factory that builds a WidgetWindowManager and subscribes this module's handlers to its events.
 * Each React method reads the WidgetWindowManager property, which creates the manager on first
 * access. It turns JObject input into DTOs with the static parse helpers, awaits the manager, and
 * then either settles the promise or only logs a failure. Manager events flow back as
 * WidgetUIEvent dispatches, some carrying JSON request messages numbered by a static counter.
 * DestroyModule disposes the manager only if it was ever created.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.ReactExtensions;
using SeldaNix.ReactExtensions.Abstract;
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.AppUI.Interfaces.Widget;
using SeldaNix.AppUI.Managers.Widget;
using SeldaNix.AppUI.Events.Extensions;
using SeldaNix.AppUI.Events.Widget;
using SeldaNix.AppUI.DTOs;
using SeldaNix.AppUI.DTOs.Widget;
using SeldaNix.AppUI.Exceptions.Widget;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.AppUI.Interfaces.WeatherPersonMode;

namespace SeldaNix.AppUI.Modules.Widget
{
    /// <summary>
    /// Native Widget UI react module
    /// </summary>
    public sealed class WidgetUIModule : ReactNativeModuleEx, IWidgetUIModule
    {
        private readonly ILogger logger = new LazyLogger<WidgetUIModule>();

        #region Class Constructors

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <exception cref="System.ArgumentNullException">System.ArgumentNullException is thrown when one or more of the specified 
        /// arguments is not correctly specified (i.e. supplied and not null).</exception>
        /// <param name="reactContext"><see cref="ReactContext"/> argument describes the context with which the module is associated</param>
        /// <param name="applicationManager"><see cref="IApplicationManager"/> argument describes the application manager interface</param>
        /// <param name="shellWindowManager"><see cref="IWindowManager"/> argument describes the shell window manager interface</param>
        /// <param name="mediaClientLocator"><see cref="IMediaClientLocator"/> describes the media client locator interface</param>
        /// <param name="weatherPersonModeManager"><see cref="IWeatherPersonModeManager" /> describes the weather person mode manager</param>
        public WidgetUIModule(ReactContext reactContext,
                              IApplicationManager applicationManager,
                              IWindowManager shellWindowManager,
                              IMediaClientLocator mediaClientLocator,
                              IWeatherPersonModeManager weatherPersonModeManager) : base(reactContext)
        {
            // The checks run in this order, so when several arguments are null the exception names
            // the first of applicationManager, mediaClientLocator, shellWindowManager and
            // weatherPersonModeManager. Its order differs from the parameter order.
            this.applicationManager = applicationManager ?? 
                throw new ArgumentNullException("applicationManager", "Application manager argument is required");
            this.mediaClientLocator = mediaClientLocator ??
                throw new ArgumentNullException("mediaClientLocator", "Media controller locator argument is required");
            this.shellWindowManager = shellWindowManager ??
                throw new ArgumentNullException("shellWindowManager", "ShellWindowManager argument is required");
            this.weatherPersonModeManager = weatherPersonModeManager ??
                throw new ArgumentNullException("weatherPersonModeManager", "Weather person manager argument is required");

            // Lazy<T> built from a factory alone uses ExecutionAndPublication mode, so the factory
            // runs at most once even under concurrent access. If it throws, that exception is
            // cached and rethrown on every later read of WidgetWindowManager.
            lazyWidgetWindowManager = new Lazy<IWidgetWindowManager>(() =>
            {
                var widgetWindowManager = new WidgetWindowManager(this.applicationManager, this.shellWindowManager,
                                                                  this.mediaClientLocator, this.weatherPersonModeManager);
                // The handlers are attached before the manager is returned to any caller, so no
                // event raised after first use is missed.
                widgetWindowManager.AudioMuteEvent += OnAudioMuteEvent;
                widgetWindowManager.VideoMuteEvent += OnVideoMuteEvent;
                widgetWindowManager.ConnectAudioEvent += OnConnectAudioEvent;
                widgetWindowManager.StopPresentationEvent += OnStopPresentationEvent;
                widgetWindowManager.ShowLocalStatsEvent += OnShowLocalStatsEvent;
                widgetWindowManager.WidgetOpenedEvent += OnWidgetOpenedEvent;
                widgetWindowManager.WidgetClosedEvent += OnWidgetClosedEvent;
                widgetWindowManager.WidgetLayoutChangedEvent += OnWidgetLayoutChangedEvent;

                return widgetWindowManager;
            });
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Name exposed to ReactNative
        /// </summary>
        public override string Name
        {
            get
            {
                // React Native registers the module under this string, so script code must use
                // exactly this name to reach these methods and events.
                return "WidgetUINativeComponent";
            }
        }

        /// <summary>
        /// Called when the react native module resumes
        /// </summary>
        public override void OnResume()
        {
            logger.Trace("Resuming module...");
            base.OnResume();
        }


        /// <summary>
        /// Called when the react module suspends
        /// </summary>
        public override void OnSuspend()
        {
            logger.Trace("Suspending module...");
            base.OnSuspend();
        }


        /// <summary>
        /// Called when the react native module is destroyed
        /// </summary>
        protected override void DestroyModule()
        {
            logger.Info("Destroying module...");
            // Cleanup runs before the base teardown. It disposes the manager only if some earlier
            // call created it.
            DestroyWidgetWindowManager();
            base.DestroyModule();
        }
        #endregion

        #region Module Method Overrides

        /// <summary>
        /// Method display the native widget
        /// </summary>
        /// <param name="jsonSettings">JSON widget settings <see cref="ShowWidgetSettings"/></param>
        /// <param name="promise"><see cref="IPromise"/> is the promise to resolve</param>
        [ReactMethod]
        public async void showWidget(JObject jsonSettings, IPromise promise)
        {
            // This throw is outside the try block. The exception therefore leaves the async void
            // method on the caller's context and never reaches script code as a rejection.
            if (promise == null)
            {
                throw new ArgumentNullException("promise", "The promise argument is required");
            }

            ReactModuleError error = null;

            try
            {
                // A null JObject yields default settings, while invalid JSON throws
                // WidgetInvalidDataException, which the outer catch maps to WIDGET_DATA_INVALID.
                // Reading WidgetWindowManager on the next line may run the lazy factory; if that
                // throws, the outer catch maps it to JSON_FAILURE.
                var widgetSettings = ParseShowParams(jsonSettings);
                if (WidgetWindowManager != null)
                {
                    try
                    {
                        logger.Trace("Showing Widget...");

                        // Because of ConfigureAwait(false), the rest of the method may run on a
                        // thread-pool thread. The promise is then resolved or rejected from that
                        // thread.
                        var widgetInfo = await WidgetWindowManager.ShowAsync(widgetSettings).ConfigureAwait(false);
                        if (widgetInfo != null)
                        {
                            // The promise resolves with an indented JSON string rather than a
                            // JObject, so script code receives text that it must parse itself.
                            var jsonResult = JsonConvert.SerializeObject(widgetInfo, Formatting.Indented);
                            promise.Resolve(jsonResult);
                        }
                        else
                        {
                            error = new ReactModuleError(ReactModuleError.ReactModuleCode.WIDGET_SHOW_FAILED,
                                                         "Failed to show widget");
                        }
                    }
                    catch (WidgetAlreadyOpeningException ex)
                    {
                        // The specific manager exceptions are caught before the general Exception,
                        // so each maps to its own error code. Anything else, including a throw
                        // from promise.Resolve, becomes FAILED.
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.WIDGET_ALREADY_OPENING, string.Empty, ex);
                    }
                    catch (WidgetCloseFailedException ex)
                    {
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.WIDGET_CLOSE_EXISTING_FAILED, "Failed to close existing widget when opening a new widget", ex);
                    }
                    catch (WidgetOpenFailedException ex)
                    {
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.WIDGET_SHOW_FAILED, string.Empty, ex);
                    }
                    catch (Exception ex)
                    {
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.FAILED, string.Empty, ex);
                    }
                }
                else
                {
                    error = new ReactModuleError(ReactModuleError.ReactModuleCode.NO_WINDOW_MANAGER, "No window manager");
                }
            }
            catch (WidgetInvalidDataException ex)
            {
                error = new ReactModuleError(ReactModuleError.ReactModuleCode.WIDGET_DATA_INVALID, string.Empty, ex);
            }
            catch (Exception ex)
            {
                error = new ReactModuleError(ReactModuleError.ReactModuleCode.JSON_FAILURE, string.Empty, ex);
            }
            finally
            {
                // Rejection happens only here. Every path either resolves inside the try or sets
                // error, so the promise is always settled once the manager check is reached.
                if (error != null)
                {
                    error.RejectPromise(promise);
                }    
            }
        }
        
        /// <summary>
        /// Instructs the widget to update its state
        /// </summary>
        /// <param name="jsonSettings"><see cref="JObject"/> JSON encoded <see cref="MeetingInfo"/></param>
        [ReactMethod]
        public async void updateWidget(JObject jsonSettings)
        {
            try
            {
                // A null argument gives DeserializeObject a null string, and the deserializer
                // throws on that. ParseMeetingInfo wraps this failure in
                // WidgetInvalidDataException, which is logged below.
                var meetingInfo = ParseMeetingInfo(jsonSettings);

                if (meetingInfo == null)
                {
                    logger.Error("Failed to update widget - No meeting information specified");
                    return;
                }
                
                if (WidgetWindowManager == null)
                {
                    logger.Error("Failed to update widget - No window manager");
                    return;
                }

                // This method takes no promise, so script code gets no signal of success or
                // failure. Every error here is only logged.
                await WidgetWindowManager.UpdateAsync(meetingInfo).ConfigureAwait(false);
            }
            catch (WidgetInvalidDataException ex)
            {
                logger.Error(string.Format("Failed to update widget - {0}", ex));
            }
            catch (Exception ex)
            {
                // Any other exception from parsing or from the manager is logged here as well, so
                // nothing escapes this async void method.
                logger.Error(string.Format("Failed to update widget - {0}", ex));
            }
        }

        /// <summary>
        /// Method to close the native widget
        /// </summary>
        /// <param name="promise"><see cref="IPromise"/> is the promise to resolve</param>
        [ReactMethod]
        public async void closeWidget(IPromise promise)
        {
            // As in showWidget, a missing promise throws outside the try and is not turned into a
            // rejection.
            if (promise == null)
            {
                throw new ArgumentNullException("promise", "The promise argument is required");
            }

            ReactModuleError error = null;
            try
            {
                if (WidgetWindowManager != null)
                {
                    try
                    {
                        // The empty-string default means a null result from CloseAsync still
                        // resolves, with "" as the value. showWidget, by contrast, rejects on a
                        // null result.
                        var jsonResult = string.Empty;

                        logger.Trace("Closing Widget...");

                        var widgetInfo = await WidgetWindowManager.CloseAsync().ConfigureAwait(false);
                        if (widgetInfo != null)
						{
                            jsonResult = JsonConvert.SerializeObject(widgetInfo, Formatting.Indented);
						}
                        promise.Resolve(jsonResult);
                    }
                    catch (WidgetAlreadyClosingException ex)
                    {
                        logger.Warn(string.Format("Failed to close widget - Widget is already closing - {0}", ex));
                        // An attempt to close while a close is already in progress is logged only
                        // as a warning and rejects with WIDGET_ALREADY_CLOSING.
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.WIDGET_ALREADY_CLOSING, string.Empty, ex);
                    }
                    catch (WidgetCloseFailedException ex)
                    {
                        logger.Warn(string.Format("Failed to close widget - {0}", ex));
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.WIDGET_CLOSE_EXISTING_FAILED, "Failed to close existing widget when opening a new widget", ex);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(string.Format("Failed to close widget - {0}", ex));
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.FAILED, string.Empty, ex);
                    }
                }
                else
                {
                    logger.Error("Failed to close widget - No window manager");
                    error = new ReactModuleError(ReactModuleError.ReactModuleCode.NO_WINDOW_MANAGER, "No window manager");
                }
            }
            catch (Exception ex)
            {
                // The inner catch handles every exception inside its block, so this one is reached
                // only when reading WidgetWindowManager throws, for example when the lazy factory
                // fails. The JSON_FAILURE code is used for that case.
                logger.Warn(string.Format("Failed to close widget - {0}", ex));
                error = new ReactModuleError(ReactModuleError.ReactModuleCode.JSON_FAILURE, string.Empty, ex);
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }

        /// <summary>
        /// Method to get native widget state and properties
        /// </summary>
        /// <param name="promise"><see cref="IPromise"/> is the promise to resolve</param>
        [ReactMethod]
        public async void getWidgetInfo(IPromise promise)
        {
            if (promise == null)
            {
                throw new ArgumentNullException("promise", "The promise argument is required");
            }

            ReactModuleError error = null;
            try
            {
                if (WidgetWindowManager != null)
                {
                    try
                    {
                        var jsonResult = string.Empty;

                        // The result follows closeWidget's rule: a null info resolves with an
                        // empty string, and anything else resolves with indented JSON.
                        var widgetInfo = await WidgetWindowManager.GetWidgetInfoAsync().ConfigureAwait(false);
                        if (widgetInfo != null)
                        {
                            jsonResult = JsonConvert.SerializeObject(widgetInfo, Formatting.Indented);
                        }
                        promise.Resolve(jsonResult);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn(string.Format("Failed to get widget info - {0}", ex));
                        error = new ReactModuleError(ReactModuleError.ReactModuleCode.FAILED, string.Empty, ex);
                    }
                }
                else
                {
                    // A missing manager rejects with NO_WINDOW_MANAGER after logging.
                    logger.Error("Failed to close widget - No window manager");
                    error = new ReactModuleError(ReactModuleError.ReactModuleCode.NO_WINDOW_MANAGER, "No window manager");
                }
            }
            catch (Exception ex)
            {
                logger.Warn(string.Format("Failed to get widget info - {0}", ex));
                error = new ReactModuleError(ReactModuleError.ReactModuleCode.JSON_FAILURE, string.Empty, ex);
            }
            finally
            {
                if (error != null)
                {
                    error.RejectPromise(promise);
                }
            }
        }

        /// <summary>
        /// Method to activate the native widget
        /// </summary>
        [ReactMethod]
        public async void activate()
        {
            // With no manager, the method returns silently, without logging and without any result
            // for script code.
            if (WidgetWindowManager == null)
            {
                return;
            }

            try
            {
                await WidgetWindowManager.BringToFrontAsync().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to activate widget - {0}", ex));
            }
        }

        /// <summary>
        /// Method to update the native widget toolbar
        /// </summary>
        /// <param name="jsonSettings">JSON widget to update <see cref="ShowWidgetSettings"/></param>
        [ReactMethod]
        public async void updateToolBar(JObject jsonSettings)
        {
            // As in activate, a missing manager ends the call silently.
            if (WidgetWindowManager == null)
            {
                return;
            }

            // A parse failure (WidgetInvalidDataException) or a manager exception is caught below
            // and logged rather than escaping this async void method.
            if (jsonSettings == null)
            {
                // A null settings object is ignored here. ParseShowParams would otherwise have
                // turned it into default settings and sent them to the manager.
                return;
            }
            try
            {
                var widgetSettings = ParseShowParams(jsonSettings);
                await WidgetWindowManager.UpdateWidgetToolBarAsync(widgetSettings).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to update widget toolbar - {0}", ex));
            }
        }

        /// <summary>
        /// Method to update the native widget closed captioning
        /// </summary>
        /// <param name="jsonSettings">JSON widget to update <see cref="ClosedCaptioningInfo"/></param>
        [ReactMethod]
        public async void updateClosedCaptioning(JObject jsonSettings)
        {
            try
            {
                // Parsing happens before the manager check, so bad input is logged as invalid data
                // even when no manager is available. A null argument makes the deserializer throw,
                // and that throw is wrapped as WidgetInvalidDataException.
                var info = ParseClosedCaptioningInfo(jsonSettings);
                if (info == null)
                {
                    logger.Error("Failed to update widget - No close captioning info is provided.");
                    return;
                }

                if (WidgetWindowManager == null)
                {
                    logger.Error("Failed to update widget - No window manager");
                    return;
                }

                await WidgetWindowManager.UpdateClosedCaptioningAsync(info).ConfigureAwait(false);
            }
            catch (WidgetInvalidDataException ex)
            {
                logger.Error(string.Format("Failed to update widget - {0}", ex));
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to update widget - {0}", ex));
            }
        }

        /// <summary>
        /// Method to update the native widget
        /// </summary>
        /// <param name="liveReactionCollection">JSON widget to update <see cref="LiveReactionCollection"/></param>
        [ReactMethod]
        public async void updateLiveReactions(LiveReactionCollection liveReactionCollection)
        {
            // The bridge has already deserialized this DTO. A null value throws outside the try
            // and leaves the async void method without being logged.
            if (liveReactionCollection == null)
            {
                throw new ArgumentNullException("liveReactionCollection", "The live reaction collection argument is required!");
            }

            try
            {
                if (WidgetWindowManager == null)
                {
                    logger.Error("Failed to update live reactions - No window manager");
                    return;
                }

                // The collection goes to the manager unchanged, with no parsing or clamping here.
                await WidgetWindowManager.UpdateLiveReactionsAsync(liveReactionCollection).ConfigureAwait(false);
            }
            catch (WidgetInvalidDataException ex)
            {
                logger.Error(string.Format("Failed to update live reaction widget - {0}", ex));
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("Failed to update live reaction widget - {0}", ex));
            }
        }
        #endregion

        #region JObject/JSON Parsing Helpers

        /// <summary>
        /// Parses complex JS data structure to instance of <see cref="SeldaNix.AppUI.DTOs.Widget.ClosedCaptioningInfo"/>
        /// </summary>
        /// <param name="closedCaptioningInfoJson"><see cref="JObject"/> argument contains the closed captioning info
        /// as defined in JS <see cref="SeldaNix.AppUI.DTOs.Widget.ClosedCaptioningInfo"/>.
        /// </param>
        /// <returns>Returns instance of .NET <see cref="SeldaNix.AppUI.DTOs.Widget.ClosedCaptioningInfo"/></returns>
        /// <exception cref="WidgetInvalidDataException">May be thrown when JSON data structure is not compatible with THE
        /// <see cref="SeldaNix.AppUI.DTOs.Widget.ClosedCaptioningInfo"/> data structure.
        /// </exception>
        private static ClosedCaptioningInfo ParseClosedCaptioningInfo(JObject closedCaptioningInfoJson)
        {
            try
            {
                // With a null JObject, the null-conditional passes a null string to
                // DeserializeObject, which throws. Every deserializer failure is rethrown as
                // WidgetInvalidDataException with the original exception as the inner exception.
                return JsonConvert.DeserializeObject<ClosedCaptioningInfo>(closedCaptioningInfoJson?.ToString());
            }
            catch (Exception ex)
            {
                throw new WidgetInvalidDataException("Invalid closed captioning info", ex);
            }
        }

        /// <summary>
        /// Converts show parameters into ShowWidgetSettings. A null JObject gives a
        /// default-constructed settings object rather than an error, and any deserialization
        /// failure is wrapped in WidgetInvalidDataException.
        /// </summary>
        private static ShowWidgetSettings ParseShowParams(JObject showParams)
        {
            try
            {
                if (showParams == null)
                {
                    return new ShowWidgetSettings();
                }

                return JsonConvert.DeserializeObject<ShowWidgetSettings>(showParams.ToString());
            }
            catch (Exception ex)
            {
                throw new WidgetInvalidDataException("Invalid show widget parameters", ex);
            }
        }

        /// <summary>
        /// Deserializes meeting info and keeps LocalVideoSignalStrengthLevel in the range 0 to 5.
        /// Any failure, including a null argument, surfaces as WidgetInvalidDataException.
        /// </summary>
        private static MeetingInfo ParseMeetingInfo(JObject meetingInfoJson)
        {
            try
            {
                var meetingInfo = JsonConvert.DeserializeObject<MeetingInfo>(meetingInfoJson?.ToString());

                // Out-of-range values are replaced with 5, not clamped to the nearer bound. For
                // example, 7 becomes 5, -1 also becomes 5, and 3 stays 3.
                if (meetingInfo.LocalVideoSignalStrengthLevel > 5 || meetingInfo.LocalVideoSignalStrengthLevel < 0)
                {
                    meetingInfo.LocalVideoSignalStrengthLevel = 5;
                }

                return meetingInfo;
            }
            catch (Exception ex)
            {
                throw new WidgetInvalidDataException("Invalid meeting info", ex);
            }
        }

        /// <summary>
        /// The counter is static, so ids keep rising across every instance of this module for the
        /// life of the process. Mute, connect-audio and stop-presentation messages all share it.
        /// </summary>
        private static int messageId = 1;
        private static int NextMessageId()
        {
            // Post-increment returns the current value and then advances it. The first message
            // gets id 1, the next gets 2, and so on.
            return messageId++;
        }

        /// <summary>
        /// Builds the widget request envelope used for mute actions, with requestAction "mute" and
        /// a requestPayload holding the media type and the new state. For example, ("audio", true)
        /// gives a messagePayload of requestAction "mute" with requestPayload mediaType "audio" and
        /// data true.
        /// </summary>
        private static JObject CreateMuteActionMessage(string mediaType, bool muteState)
        {
            var muteStatusMsg = new JObject
           {
               ["messageId"] = NextMessageId(),
               ["messageSender"] = "widget",
               ["messageType"] = "request",
               ["messagePayload"] = new JObject
               {
                   ["requestAction"] = "mute",
                   ["requestPayload"] = new JObject
                   {
                       ["mediaType"] = mediaType,
                       ["data"]= muteState
                   }
               }
           };

            return muteStatusMsg;
        }

        private void MuteAudio(bool muteState)
        {
            var muteStatusMsg = CreateMuteActionMessage("audio", muteState);

            // The message is dispatched as the JObject's string form through MessageSent, so
            // script code receives JSON text rather than an object.
            new WidgetUIEvent(WidgetUIEventType.MessageSent).Dispatch(Context, muteStatusMsg.ToString());
        }

        private void MuteVideo(bool muteState)
        {
            var muteStatusMsg = CreateMuteActionMessage("video", muteState);

            new WidgetUIEvent(WidgetUIEventType.MessageSent).Dispatch(Context, muteStatusMsg.ToString());
        }
       
        /// <summary>
        /// Uses the same envelope as the mute messages, but the payload has only requestAction
        /// "connectAudio" and no requestPayload.
        /// </summary>
        private void ConnectAudio()
        {
            var connectAudioMsg = new JObject
            {
                ["messageId"] = NextMessageId(),
                ["messageSender"] = "widget",
                ["messageType"] = "request",
                ["messagePayload"] = new JObject
                {
                    ["requestAction"] = "connectAudio"
                }
            };

            new WidgetUIEvent(WidgetUIEventType.MessageSent).Dispatch(Context, connectAudioMsg.ToString());
        }

        /// <summary>
        /// Sends a request with requestAction "stopPresentation". Like ConnectAudio, it has no
        /// requestPayload.
        /// </summary>
        private void StopPresentation()
		{
            var stopPresenting = new JObject
            {
                ["messageId"] = NextMessageId(),
                ["messageSender"] = "widget",
                ["messageType"] = "request",
                ["messagePayload"] = new JObject
                {
                    ["requestAction"] = "stopPresentation"
                }
            };

            new WidgetUIEvent(WidgetUIEventType.MessageSent).Dispatch(Context, stopPresenting.ToString());
        }
 
        /// <summary>
        /// IsMuted from the manager becomes the data field of the audio mute request.
        /// </summary>
        private void OnAudioMuteEvent(object sender, WidgetAudioMuteEventArgs e)
        {
            MuteAudio(e.IsMuted);
        }

        /// <summary>
        /// IsMuted from the manager becomes the data field of the video mute request.
        /// </summary>
        private void OnVideoMuteEvent(object sender, WidgetVideoMuteEventArgs e)
        {
            MuteVideo(e.IsMuted);
        }

        private void OnConnectAudioEvent(object sender, EventArgs e)
        {
            ConnectAudio();
        }

        /// <summary>
        /// The event arguments are not used, so the stop request carries no detail from the
        /// manager.
        /// </summary>
        private void OnStopPresentationEvent(object sender, WidgetStopPresentationEventArgs e)
		{
            StopPresentation();
        }

        private void OnShowLocalStatsEvent(object sender, EventArgs e)
        {
            //Dispatch a react native event that open local stats dialog
            new WidgetUIEvent(WidgetUIEventType.ShowLocalStats).Dispatch(Context);
        }

        /// <summary>
        /// Opened is dispatched with no payload; the event arguments are not forwarded to script
        /// code.
        /// </summary>
        private void OnWidgetOpenedEvent(object sender, WidgetOpenedEventArgs e)
        {
            new WidgetUIEvent(WidgetUIEventType.Opened).Dispatch(Context);
        }

        /// <summary>
        /// Closed is dispatched with no payload, in the same way as Opened.
        /// </summary>
        private void OnWidgetClosedEvent(object sender, WidgetClosedEventArgs e)
        {
            new WidgetUIEvent(WidgetUIEventType.Closed).Dispatch(Context);
        }

        private void OnWidgetLayoutChangedEvent(object sender, WidgetLayoutChangedEventArgs e)
        {
            // The arguments are serialized twice: once as indented text for the log and once as a
            // JObject for dispatch. Null arguments log as "null" and dispatch a null payload.
            var jsonSerialized = JsonConvert.SerializeObject(e, Formatting.Indented);
            logger.Info("Widget Layout Changed Event - " + jsonSerialized);
            new WidgetUIEvent(WidgetUIEventType.LayoutChanged).Dispatch(Context, e != null ? JObject.FromObject(e) : null);
        }
        #endregion

        /// <summary>
        /// The first read of this property runs the Lazy factory, so every React method that checks
        /// it can create the manager. The Lazy itself is set in the constructor.
        /// </summary>
        private IWidgetWindowManager WidgetWindowManager { get { return lazyWidgetWindowManager?.Value; } }

        /// <summary>
        /// Detaches the module's handlers and disposes the manager. It never creates the manager
        /// just to dispose it.
        /// </summary>
        private void DestroyWidgetWindowManager()
        {
            // IsValueCreated is tested before Value is read. Without that test, destroying a
            // module that was never used would run the factory.
            if (lazyWidgetWindowManager == null ||
                !lazyWidgetWindowManager.IsValueCreated ||
                lazyWidgetWindowManager.Value == null)
            {
                return;
            }

            // An already-disposed manager is left alone, so a repeated destroy does not dispose it
            // twice.
            if (lazyWidgetWindowManager.Value.IsDisposed)
            {
                return;
            }

            // The handlers were attached to the concrete WidgetWindowManager in the factory, so
            // they are detached through the same type.
            if (lazyWidgetWindowManager.Value is WidgetWindowManager)
            {
                var widgetWindowManager = lazyWidgetWindowManager.Value as WidgetWindowManager;
                widgetWindowManager.AudioMuteEvent -= OnAudioMuteEvent;
                widgetWindowManager.VideoMuteEvent -= OnVideoMuteEvent;
                widgetWindowManager.ConnectAudioEvent -= OnConnectAudioEvent;
                widgetWindowManager.StopPresentationEvent -= OnStopPresentationEvent;
                widgetWindowManager.ShowLocalStatsEvent -= OnShowLocalStatsEvent;
            }

            // Dispose runs whatever the concrete type is, even when no handlers were detached.
            lazyWidgetWindowManager.Value.Dispose();
        }

        /// <summary>
        /// The constructor checks these dependencies for null. They are passed to the manager when
        /// the lazy factory first runs.
        /// </summary>
        private readonly IApplicationManager applicationManager;
        private readonly IWindowManager shellWindowManager;
        private readonly IMediaClientLocator mediaClientLocator;
        /// <summary>
        /// Holds the lazily built manager. DestroyWidgetWindowManager checks IsValueCreated on it,
        /// so teardown never triggers creation.
        /// </summary>
        private readonly Lazy<IWidgetWindowManager> lazyWidgetWindowManager;

        private readonly IWeatherPersonModeManager weatherPersonModeManager;
    }
}
