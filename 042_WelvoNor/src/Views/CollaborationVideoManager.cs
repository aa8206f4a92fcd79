/*
 * Exposes CollaborationVideoControl to React Native as a view manager that shows only
 * content-share (collaboration) streams. React props arrive through the ReactProp setters. The
 * stream props parse a key or a settings object, hand binding to VideoBindingManager, and report
 * rejected input and errors through VideoBindingEventEmitter. The other setters handle resize
 * mode, colours, diagnostics and zoom. Each created view gets an InteractionSource built on the
 * media client's CollaborationManager, which is kept in Sources until OnDropViewInstance disposes
 * it. Scale changes made on the control are sent back to JavaScript as percent values.
 */
namespace WelvoNor.Views
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;

    using SeldaNix.Logging.Interfaces;
    using SeldaNix.Logging;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;
    using SeldaNix.MediaClient.WPF;
    using SeldaNix.MediaClient.WPF.Controls;
    using SeldaNix.MediaClient.WPF.Core;
    using SeldaNix.MediaClient.WPF.Extensions;
    using SeldaNix.MediaClient.WPF.EventArgs;

    using ReactNative.Bridge;
    using ReactNative.UIManager;
    using ReactNative.UIManager.Annotations;

    using WelvoNor.DTOs;
    using WelvoNor.Extensions;
    using WelvoNor.Interfaces;
    using WelvoNor.Managers;
    using WelvoNor.Utilities;

    /// <summary>
    /// The welvonor video view manager.
    /// </summary>
    internal sealed class CollaborationVideoManager : SimpleViewManager<CollaborationVideoControl>
    {
        private readonly ILogger logger;

        /// <summary>
        /// Backing cache for MediaClient; GetMediaClient replaces it when it is null or expired.
        /// </summary>
        private IMediaClientProxy mediaClientProxy;

        private ReactContext Context { get; }

        /// <summary>
        /// Each read goes through GetMediaClient, so it may fetch a fresh proxy from the native
        /// module.
        /// </summary>
        private IMediaClientProxy MediaClient => this.GetMediaClient();

        /// <summary>
        /// Gets the binding manager.
        /// </summary>
        private VideoBindingManager BindingManager { get; }

        /// <summary>
        /// Gets the event emitter.
        /// </summary>
        private VideoBindingEventEmitter EventEmitter { get; }

        /// <summary>
        /// Gets the view to source map.
        /// </summary>
        private Dictionary<CollaborationVideoControl, IInteractionSource> Sources { get; }

        /// <summary>
        /// Builds a VideoBindingManager whose locator resolves the media client from the same
        /// context. A null context makes the locator's constructor throw ArgumentNullException
        /// before this body runs.
        /// </summary>
        public CollaborationVideoManager(ReactContext reactContext) 
            : this(reactContext, new VideoBindingManager(new ReactContextMediaClientLocator(reactContext)))
        {
            // This runs after the chained constructor, so Context, Sources and logger end up as
            // the instances set here, while BindingManager and EventEmitter come from the chained
            // constructor.
            this.Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "ReactContext argument is required!");

            this.Sources = new Dictionary<CollaborationVideoControl, IInteractionSource>();

            this.logger = new LazyLogger<CollaborationVideoManager>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CollaborationVideoManager"/> class.
        /// </summary>
        /// <param name="videoBindingManager">The video binding manager.</param>
        public CollaborationVideoManager(ReactContext reactContext, VideoBindingManager videoBindingManager)
        {
            this.Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "ReactContext argument is required!");

            this.BindingManager = videoBindingManager ?? throw new ArgumentNullException(nameof(videoBindingManager), "Video control binding manager argument is required!");

            // One emitter per manager, passed to every Bind call and used for every failure event,
            // whichever view is involved.
            this.EventEmitter = new VideoBindingEventEmitter(this.Context);
            this.Sources = new Dictionary<CollaborationVideoControl, IInteractionSource>();

            this.logger = new LazyLogger<CollaborationVideoManager>();
        }

        /// <summary>
        /// Gets the name of the view manager.
        /// </summary>
        /// <returns>A string value with the view manager name.</returns>
        public override string Name 
            => "CollaborationVideoManager";

        /// <summary>
        /// Gets the <see cref="Stretch"/> view constants.
        /// </summary>
        [Obsolete("Use 'ViewConstants' instead.")]
        public override IReadOnlyDictionary<string, object> ExportedViewConstants
            => new Dictionary<string, object>
            {
                { "NONE", Stretch.None },
                { "COVER", Stretch.UniformToFill },
                { "CONTAIN", Stretch.Uniform },
                { "STRETCH", Stretch.Fill },
            };

        /// <summary>
        /// Creates a new <see cref="CollaborationVideoControl"/>.
        /// </summary>
        /// <param name="reactContext">The JS module react context (i.e. AppContext).</param>
        /// <returns>The new video control.</returns>
        protected override CollaborationVideoControl CreateViewInstance(ThemedReactContext reactContext)
        {
            try
            {
                // A new control starts unzoomed, with scale 1.0 and scale mode off, and zoom
                // limited to the range 1.0 to 2.0. Double click is enabled with a multiplier of
                // 2.0.
                var view = new CollaborationVideoControl
                {
                    MinScaleFactor = 1.0,
                    MaxScaleFactor = 2.0,
                    ScaleFactor = 1.0,
                    EnableScaleMode = false,

                    EnableDoubleClick = true,
                    DoubleClickScaleMultiplier = 2.0,
                };

                // Routes the control's ScaleFactorChanged event to OnScaleFactorChanged;
                // OnDropViewInstance removes the handler again.
                SubscribeToCollaborationVideoControlEvents(view);

                // Reading MediaClient may fetch the proxy from the native module; the source ties
                // this view to the client's CollaborationManager.
                var source = new InteractionSource(this.MediaClient.CollaborationManager, view);

                // Recorded so that OnDropViewInstance can find and dispose this view's source;
                // each view is new here, so the key is not already present.
                this.Sources.Add(view, source);

                return view;
            }
            catch (Exception e)
            {
                this.logger.Error($"Failed to create 'CollaborationVideoControl' instance - {e}");

                // The full exception goes only to the log; the rethrown InvalidOperationException
                // carries a fixed message and no inner exception.
                throw new InvalidOperationException("Failed to create 'CollaborationVideoControl' instance");
            }
        }

        public override void OnDropViewInstance(ThemedReactContext reactContext, CollaborationVideoControl view)
        {
            try
            {
                // A null view skips all cleanup but still reaches the base call.
                if (view != null)
                {
                    // Removing the handler means the view no longer holds a reference to this
                    // manager through the event.
                    UnsubscribeFromCollaborationVideoControlEvents(view);

                    VideoControlsHelper.Remove(view);
                    // Unbind returns the detached frame source, or null when nothing was bound;
                    // here it is only used in the log line.
                    var mediaFrameSource = this.BindingManager.Unbind(view);

                    // Disposes and forgets the InteractionSource that CreateViewInstance created
                    // for this view.
                    this.RemoveInteractionSourceByView(view);
                    
                    this.logger.Info($"DropViewInstance - CollaborationVideoControl [{view.GetName()}, {mediaFrameSource}]");
                }

                base.OnDropViewInstance(reactContext, view);
            }
            catch (Exception e)
            {
                this.logger.Error($"Failed to drop 'CollaborationVideoControl' instance - {e}");

                // As in CreateViewInstance, the original exception is kept only in the log.
                throw new InvalidOperationException("Failed to drop 'CollaborationVideoControl' instance");
            }
        }

        /// <summary>
        /// Binds the provided media stream to the video control.
        /// </summary>
        /// <param name="view">The <see cref="CollaborationVideoControl"/> view</param>
        /// <param name="mediaStreamKeyValue">The media stream key.</param>
#pragma warning disable 1591
        [ReactProp("stream")]
        public void BindMediaStreamToVideoControl(CollaborationVideoControl view, string mediaStreamKeyValue)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            // The outcome is collected here and reported once in finally. Code 0 means a bind or
            // an unbind with nothing to report, 1 means rejected input, and 99 means an exception
            // was thrown.
            Exception exception = null;
            var errorCode = 0;
            var mediaStreamKey = MediaStreamKey.Invalid;
            try
            {
                // Null, empty or whitespace input clears the binding instead of counting as a
                // failure.
                if (!string.IsNullOrWhiteSpace(mediaStreamKeyValue))
                {
                    // When parsing fails, mediaStreamKey holds whatever TryParse wrote, and that
                    // value goes into the failure event.
                    if (MediaStreamKey.TryParse(mediaStreamKeyValue, out mediaStreamKey))
                    {
                        // This control only shows collaboration (content share) streams; any other
                        // stream type is rejected with error code 1.
                        if (mediaStreamKey.StreamType == MediaStreamType.Content)
                        {
                            this.BindingManager.Bind(view, mediaStreamKey,  this.EventEmitter);
                        }
                        else
                        {
                            // For example, a key that parses but names a non-content stream ends
                            // with code 1 and the message "Stream type is not supported!".
                            errorCode = 1;
                            exception = new ArgumentException("Stream type is not supported!", nameof(mediaStreamKeyValue));
                        }
                    }
                    else
                    {
                        errorCode = 1;
                        exception = new ArgumentException("Media stream key is not valid!", nameof(mediaStreamKeyValue));
                    }
                }
                else
                {   // unbind video control
                    this.Unbind(view);
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from Bind or Unbind, becomes a failure event with
                // code 99 and is not rethrown to the bridge.
                errorCode = 99;
                exception = e;
            }
            finally
            {
                if (exception != null)
                {
                    // Logs and emits only when a failure was recorded. The event carries the view,
                    // the key as parsed, the exception and its code.
                    this.logger.Error($"Failed to bind stream [{mediaStreamKeyValue}] to video control [{view.GetName()}] - {exception.Message}");

                    this.EventEmitter.OnFailure(view, mediaStreamKey, exception, errorCode);
                }
            }
        }

        /// <summary>
        /// Binds the provided media stream to the video control.
        /// </summary>
        /// <param name="view">The <see cref="CollaborationVideoControl"/> view</param>
        /// <param name="streamKeyValue">The media stream key.</param>
        [ReactProp("bindStream")]
        public void BindStreamToVideoControl(CollaborationVideoControl view, string streamKeyValue)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            Exception exception = null;
            var errorCode = 0;
            // Same flow as the stream prop, but for the general StreamKey format; streamKey starts
            // as Invalid, and it is what the failure event reports.
            var streamKey = StreamKey.Invalid;
            try
            {
                if (!string.IsNullOrWhiteSpace(streamKeyValue))
                {
                    // After a successful parse, the category test runs first in the && below, so
                    // GetMediaStreamKey is only called for media-stream keys.
                    if (StreamKey.TryParse(streamKeyValue, out streamKey))
                    {
                        // Accepted only when the key names a media stream that is a collaboration
                        // (content share) stream; everything else is code 1.
                        if (streamKey.Category == StreamCategory.MediaStream && streamKey.GetMediaStreamKey().StreamType == MediaStreamType.Content)
                        {
                            this.BindingManager.Bind(view, streamKey,  this.EventEmitter);
                        }
                        else
                        {
                            errorCode = 1;
                            exception = new ArgumentException("Stream type is not supported!", nameof(streamKeyValue));
                        }
                    }
                    else
                    {
                        errorCode = 1;
                        exception = new ArgumentException("Stream key is not valid!", nameof(streamKeyValue));
                    }
                }
                else
                {   // unbind video control
                    // Whitespace-only or empty input unbinds, matching the stream prop.
                    this.Unbind(view);
                }
            }
            catch (Exception e)
            {
                errorCode = 99;
                exception = e;
            }
            finally
            {
                if (exception != null)
                {
                    this.logger.Error($"Failed to bind stream [{streamKeyValue}] to video control [{view.GetName()}] - {exception.Message}");

                    this.EventEmitter.OnFailure(view, streamKey, exception, errorCode);
                }
            }
        }

        /// <summary>
        /// Binds the provided media stream to the video control using the specified settings.
        /// </summary>
        /// <param name="view">The <see cref="CollaborationVideoControl"/> view.</param>
        /// <param name="videoBindingSettings">The video binding settings.</param>
        [ReactProp("bindStreamWithSettings")]
        public void BindStreamWithSettingsToVideoControl(CollaborationVideoControl view, VideoBindingSettings videoBindingSettings)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            Exception exception = null;
            var errorCode = 0;
            try
            {
                // The settings object goes to the binding manager as it is, with no stream-type
                // test in this method; a null object unbinds.
                if (videoBindingSettings != null)
                {
                    this.BindingManager.Bind(view, videoBindingSettings,  this.EventEmitter);
                }
                else
                {   // unbind video control
                    this.Unbind(view);
                }
            }
            catch (Exception e)
            {
                // In this method only an exception leads to a failure event, so code 1 never
                // occurs here.
                errorCode = 99;
                exception = e;
            }
            finally
            {
                if (exception != null)
                {
                    this.logger.Error($"Failed to bind stream with settings to video control [{view.GetName()}] - {exception.Message}");

                    // The failure event carries the settings object where the other props pass a
                    // key.
                    this.EventEmitter.OnFailure(view, videoBindingSettings, exception, errorCode);
                }
            }
        }

        /// <summary>
        /// Sets the resize mode.
        /// </summary>
        /// <param name="view">The CollaborationVideoControl view.</param>
        /// <param name="resizeMode">Resize mode token</param>
        [ReactProp("resizeMode")]
        public void SetResizeMode(CollaborationVideoControl view, string resizeMode)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            // A blank value leaves the current stretch mode.
            if (string.IsNullOrWhiteSpace(resizeMode))
            {
                return;
            }

            // Matching ignores case because the name is upper-cased first: "cover" becomes "COVER"
            // and maps to Stretch.UniformToFill. An unknown name leaves the mode unchanged, and
            // ExportedViewConstants builds a new dictionary on each read.
            if (this.ExportedViewConstants.TryGetValue(resizeMode.ToUpperInvariant(), out var stretchMode))
            {
                // The constants are stored as object, so the value is unboxed back to Stretch.
                view.StretchMode = (Stretch)stretchMode;
            }
        }

        /// <summary>
        /// Sets the show diagnostics.
        /// </summary>
        /// <param name="view">The CollaborationVideoControl view.</param>
        /// <param name="value">The show diagnostics value.</param>
        [ReactProp("showDiagnostics")]
        public void SetShowDiagnostics(CollaborationVideoControl view, bool value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.ShowDiagnostics = value;
        }

        /// <summary>
        /// Sets the BackgroundColor property for the video control.
        /// </summary>
        /// <param name="view">The CollaborationVideoControl view.</param>
        /// <param name="color">The color.</param>
        [ReactProp("backgroundColor", CustomType = "Color")]
        public void SetBackgroundColor(CollaborationVideoControl view, uint? color)
        {
            // A null color sets Background to null; a value is converted by ColorHelpers.Parse
            // into a solid brush.
            view.Background = color.HasValue
                ? new SolidColorBrush(ColorHelpers.Parse(color.Value))
                : null;
        }

        /// <summary>
        /// Sets the ScrollThumbColor property for the video control.
        /// </summary>
        /// <param name="view">The CollaborationVideoControl view.</param>
        /// <param name="color">The color.</param>
        [ReactProp("scrollThumbColor", CustomType = "Color")]
        public void SetScrollThumbColor(CollaborationVideoControl view, uint? color)
        {
            // A null color leaves the current thumb color as it is.
            if (color.HasValue)
            {
                view.ScrollThumbColor = ColorHelpers.Parse(color.Value);
            }
        }

        /// <summary>
        /// Sets the ScrollThumbBorderColor property for the video control.
        /// </summary>
        /// <param name="view">The CollaborationVideoControl view.</param>
        /// <param name="color">The color.</param>
        [ReactProp("scrollThumbBorderColor", CustomType = "Color")]
        public void SetScrollThumbBorderColor(CollaborationVideoControl view, uint? color)
        {
            if (color.HasValue)
            {
                // The border color follows the same rule: null keeps the current value.
                view.ScrollThumbBorderColor = ColorHelpers.Parse(color.Value);
            }
        }

        /// <summary>
        /// Sets the scale factor for the video control.
        /// </summary>
        /// <param name="view">The CollaborationVideoControl view.</param>
        /// <param name="factor">The scale factor in percent.</param>
        [ReactProp("scaleFactor")]
        public void SetScaleFactor(CollaborationVideoControl view, int factor)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            // The prop is in percent, so 150 becomes 1.5 and 100 becomes 1.0.
            double scaleFactor = Convert.ToDouble(factor) / 100;

            // Scale mode is on for any factor other than exactly 100 percent.
            var enableScaleMode = factor != 100;

            // The comparison uses a tolerance instead of exact equality between doubles.
            var isScaleFactorChanged = Math.Abs(scaleFactor - view.ScaleFactor) > 0.00001;
            var isEnableScaleModeChanged = enableScaleMode != view.EnableScaleMode;

            // Trace: going from 100 to 150 turns the mode on, sets 1.5 and centres the view. Going
            // from 150 to 200 keeps the mode, so PinCenterAndScale(2.0) runs. Going from 150 back
            // to 100 turns the mode off and sets 1.0.
            if (isEnableScaleModeChanged)
            {
                view.EnableScaleMode = enableScaleMode;
                view.ScaleFactor = scaleFactor;

                if (enableScaleMode)
                {
                    // Entering scale mode centres the viewport at half the scrollable extent; for
                    // example, a scrollable width of 800 gives a horizontal offset of 400.
                    view.HorizontalOffset = view.ScrollableWidth / 2.0;
                    view.VerticalOffset = view.ScrollableHeight / 2.0;
                }
            }
            else if (isScaleFactorChanged)
            {
                // Staying in the same mode with a new factor zooms around the current centre
                // instead of resetting the offsets.
                view.PinCenterAndScale(scaleFactor);
            }
        }
#pragma warning restore 1591

        /// <summary>
        ///  Removes and interaction source from the collection by specified view.
        /// </summary>
        /// <param name="view">The target view.</param>
        private void RemoveInteractionSourceByView(CollaborationVideoControl view)
        {
            // For a view that is not in the map, source stays null, so Dispose is skipped and
            // Remove does nothing.
            this.Sources.TryGetValue(view, out var source);
            source?.Dispose();

            this.Sources.Remove(view);
        }

        private IWelvoNorModule GetMediaModule()
        {
            if (this.Context == null)
            {
                throw new InvalidOperationException("React context is null");
            }

            // Looks up the native module registered with the React context, the same lookup that
            // ReactContextMediaClientLocator does.
            return this.Context.GetNativeModule<Modules.WelvoNorModule>();
        }

        private IMediaClientProxy GetMediaClient()
        {
            // Reuses the cached proxy until it reports expiry; otherwise it caches and returns
            // whatever the module gives.
            if (this.mediaClientProxy != null && !this.mediaClientProxy.IsExpired)
            {
                return this.mediaClientProxy;
            }

            this.mediaClientProxy = this.GetMediaModule().GetMediaControllerProxy();

            return this.mediaClientProxy;
        }

        /// <summary>
        /// Unbinds the video control.
        /// </summary>
        /// <param name="view">The video control.</param>
        private void Unbind(VideoControl view)
        {
            // Accepts the base VideoControl type; a null view is ignored.
            if (view == null)
            {
                return;
            }

            var mediaFrameSource = this.BindingManager.Unbind(view);
            // A null result means no binding existed; that case is logged as a warning and is not
            // reported as a failure.
            if (mediaFrameSource != null)
            {
                this.logger.Info($"The media frame source [{mediaFrameSource}] was detached from video control [{view.GetName()}].");
            }
            else
            {
                this.logger.Warn($"An media frame detach for video control [{view.GetName()}] was requested when there was no existing binding.");
            }
        }

        private void SubscribeToCollaborationVideoControlEvents(CollaborationVideoControl view)
        {
            if (view == null)
            {
                return;
            }

            // Paired with the removal in UnsubscribeFromCollaborationVideoControlEvents, which
            // OnDropViewInstance calls.
            view.ScaleFactorChanged += this.OnScaleFactorChanged;
        }

        private void UnsubscribeFromCollaborationVideoControlEvents(CollaborationVideoControl view)
        {
            if (view == null)
            {
                return;
            }

            view.ScaleFactorChanged -= this.OnScaleFactorChanged;
        }

        private void OnScaleFactorChanged(object sender, ScaleFactorChangedEventArgs e)
        {
            // Converts the control's fractional factor back to the percent unit that the
            // scaleFactor prop uses, so 1.5 becomes 150. This changes the event args object
            // itself.
            e.ScaleFactor *= 100;
            // The args are serialized to JSON and dispatched to JavaScript through the context as
            // a ScaleFactorChanged event.
            new WelvoNorEvent(SeldaNixEventType.ScaleFactorChanged).Dispatch(this.Context, Newtonsoft.Json.Linq.JObject.FromObject(e));
        }
    }
}
