using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Effects;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.Controls;
using SeldaNix.MediaClient.WPF.DTOs;
using ReactNative.Bridge;
using ReactNative.UIManager;
using ReactNative.UIManager.Annotations;
using WelvoNor.DTOs;
using WelvoNor.Extensions;
using WelvoNor.Interfaces;
using WelvoNor.Managers;
using WelvoNor.Utilities;

namespace WelvoNor.Views
{
    /// <summary>
    /// Handles the creation and property management for the SeldaNix Video controls.
    /// </summary>
    /// <seealso cref="SimpleViewManager{SeldaNixVideoControl}" />
    internal sealed class SeldaNixVideoManager
        : SimpleViewManager<SeldaNixVideoControl>
    {
        #region Private Members

        /// <summary>
        /// Instance logger for the component.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// Gets the React context.
        /// </summary>
        private ReactContext Context { get; }

        /// <summary>
        /// Gets the binding manager.
        /// </summary>
        private VideoBindingManager BindingManager { get; }

        /// <summary>
        /// Gets the event emitter.
        /// </summary>
        private VideoBindingEventEmitter EventEmitter { get; }

        #endregion
        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="SeldaNixVideoManager"/>
        /// class.
        /// </summary>
        /// <param name="reactContext">The React context.</param>
        public SeldaNixVideoManager(ReactContext reactContext)
            : this(
                reactContext, 
                new VideoBindingManager(
                    new ReactContextMediaClientLocator(reactContext)))
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="SeldaNixVideoManager"/>
        /// class.
        /// </summary>
        /// <param name="reactContext">The React context.</param>
        /// <param name="videoBindingManager">The video binding manager.</param>
        public SeldaNixVideoManager(
            ReactContext reactContext,
            VideoBindingManager videoBindingManager)
        {
            this.Context = reactContext 
                ?? throw new ArgumentNullException(
                    nameof(reactContext), 
                    "ReactContext argument is required!");
            this.BindingManager = videoBindingManager
                ?? throw new ArgumentNullException(
                    nameof(videoBindingManager),
                    "Video control binding manager argument is required!");

            // The emitter is created once and shared by every view this manager handles. It is
            // handed to the binding manager before any prop can trigger a bind.
            this.EventEmitter = new VideoBindingEventEmitter(this.Context);
            this.BindingManager.SetEventEmitter(this.EventEmitter);
            // The logger is assigned last. It is not available to anything that runs earlier in
            // this constructor.
            this.logger = new LazyLogger<SeldaNixVideoManager>();
        }

        #endregion
        #region Exposed View Constants

        /// <summary>
        /// The name of the <see cref="SeldaNixVideoControl"/>.
        /// </summary>
        public override string Name => "SeldaNixVideoManager";

        /// <summary>
        /// The exported view constants.
        /// </summary>
        [Obsolete("Use 'ViewConstants' instead.")]
        public override IReadOnlyDictionary<string, object> ExportedViewConstants =>
            new Dictionary<string, object>
            {
                { "NONE", Stretch.None },
                { "COVER", Stretch.UniformToFill },
                { "CONTAIN", Stretch.Uniform },
                { "STRETCH", Stretch.Fill }
            };
        
        #endregion
        #region View Creation and Dropping

        /// <summary>
        /// Create an instance of the video control and localy track it.
        /// </summary>
        /// <param name="reactContext">The React context.</param>
        /// <returns>The new instance.</returns>
        protected override SeldaNixVideoControl CreateViewInstance(ThemedReactContext reactContext)
        {
            try
            {
                var result = new SeldaNixVideoControl();
                this.logger.Info($"CreateViewInstance - SeldaNixVideoControl[{result.TrackingID}]");
                return result;
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to create 'SeldaNixVideoControl' instance - {ex}");
                // Only the message is kept here; the original exception is not attached as an
                // inner exception. The full detail exists only in the error log above.
                throw new InvalidOperationException("Failed to create 'SeldaNixVideoControl' instance");
            }
        }

        /// <summary>
        /// Drop an instance of the video control from local tracking.
        /// </summary>
        /// <param name="reactContext">The React context.</param>
        /// <param name="view">The view instance being dropped.</param>
        public override void OnDropViewInstance(ThemedReactContext reactContext, SeldaNixVideoControl view)
        {
            try
            {
                if (view != null)
                {
                    // The view is removed from the helper's tracking before it is unbound. Unbind
                    // returns the frame source that was detached, or null if there was none, and
                    // that value is only used for logging here.
                    VideoControlsHelper.Remove(view);
                    var frameSource = this.BindingManager.Unbind(view);
                    this.logger.Info($"DropViewInstance - SeldaNixVideoControl [{view.GetName()}] with binding [{frameSource}]");
                }

                // The base drop still runs when view is null, so the framework's own cleanup is
                // never skipped.
                base.OnDropViewInstance(reactContext, view);
            }
            catch (Exception ex)
            {
                this.logger.Error($"Failed to drop 'SeldaNixVideoControl' instance - {ex}");
                // As with creation, the original exception detail survives only in the log line
                // above.
                throw new InvalidOperationException("Failed to drop 'SeldaNixVideoControl' instance");
            }
        }

        #endregion
        #region Properties and Streams

        /// <summary>
        /// Binds an incoming local or remote stream to the video conntrol.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="mediaStreamKeyValue">The media stream key value.</param>
        [ReactProp("stream")]
        public void BindMediaStreamToVideoControl(SeldaNixVideoControl view, string mediaStreamKeyValue)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            Exception parsingError = null;
            int parsingErrorCode = 0;
            MediaStreamKey key = MediaStreamKey.Invalid;

            try
            {
                // A null, empty or whitespace-only key means "detach". It unbinds the view instead
                // of being treated as a parse error.
                if (!string.IsNullOrWhiteSpace(mediaStreamKeyValue))
                {
                    if (MediaStreamKey.TryParse(mediaStreamKeyValue, out key))
                    {
                        this.BindingManager.Bind(view, key, EventEmitter);
                        return;
                    }

                    // Code 1 means the key text was present but could not be parsed. Nothing is
                    // bound or unbound in that case, so an existing binding on the view is left as
                    // it was.
                    parsingErrorCode = 1;
                    parsingError = new ArgumentException("Media stream key is not valid!", nameof(mediaStreamKeyValue));
                    return;
                }

                // When the stream is null it means detach the video control!
                this.Unbind(view);
            }
            catch (Exception ex)
            {
                // Code 99 is the catch-all for any exception thrown by Bind or Unbind. The
                // exception is swallowed here and not rethrown, so the caller only learns of it
                // through the log and the OnFailure event.
                parsingErrorCode = 99;
                parsingError = ex;
            }
            finally
            {
                // The failure is reported from the finally block, so it covers both outcomes: a
                // key that would not parse (code 1) and an exception thrown while binding or
                // unbinding (code 99). A successful bind returns early with parsingError still
                // null, so nothing is reported for it.
                if (parsingError != null)
                {
                    this.logger.Error($"Failed to bind stream [{mediaStreamKeyValue}] to video control [{view.GetName()}] - {parsingError.Message}");
                    // When parsing fails, key still holds MediaStreamKey.Invalid, or whatever
                    // TryParse left in it. The failure event therefore carries that key rather
                    // than the raw text.
                    this.EventEmitter.OnFailure(view, key, parsingError, parsingErrorCode);
                }
            }
        }

        /// <summary>
        /// Binds an incoming remote participant stream to the video control.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="participantKeyValue">The participant key value.</param>
        [ReactProp("participantStream")]
        public void BindParticipantStreamToVideoControl(SeldaNixVideoControl view, uint participantKeyValue)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            Exception parsingError = null;
            int parsingErrorCode = 0;
            // The key is built before the try block so that the finally block can report it,
            // including when the value is 0 and an unbind fails.
            CSRCKey key = new CSRCKey(participantKeyValue);
            try
            {
                // A participant key of 0 means "no stream" and detaches the view, just as a null
                // or blank string does for the string-keyed props. For that reason 0 can never be
                // bound as a participant.
                if (participantKeyValue != 0)
                {
                    this.BindingManager.Bind(view, key, EventEmitter);
                }
                else
                {
                    // When the stream is null it means detach the video control!
                    this.Unbind(view);
                }
            }
            catch (Exception ex)
            {
                parsingErrorCode = 99;
                parsingError = ex;
            }
            finally
            {
                if (parsingError != null)
                {
                    this.logger.Error($"Failed to bind stream [{participantKeyValue}] to video control [{view.GetName()}] - {parsingError.Message}");
                    this.EventEmitter.OnFailure(view, key, parsingError, parsingErrorCode);
                }
            }
        }

        /// <summary>
        /// Binds an incoming remote stream to the video conntrol.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="streamKeyValue">The stream key value.</param>
        [ReactProp("bindStream")]
        public void BindStreamToVideoControl(SeldaNixVideoControl view, string streamKeyValue)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            Exception parsingError = null;
            int parsingErrorCode = 0;
            StreamKey key = StreamKey.Invalid;

            try
            {
                // This follows the same rule as the "stream" prop: a blank key unbinds the view,
                // and a key that cannot be parsed is reported with code 1.
                if (!string.IsNullOrWhiteSpace(streamKeyValue))
                {
                    if (StreamKey.TryParse(streamKeyValue, out key))
                    {
                        this.BindingManager.Bind(view, key, EventEmitter);
                        return;
                    }

                    parsingErrorCode = 1;
                    parsingError = new ArgumentException("Stream key is not valid!", nameof(streamKeyValue));
                    return;
                }

                // When the stream is null it means detach the video control!
                this.Unbind(view);
            }
            catch (Exception ex)
            {
                parsingErrorCode = 99;
                parsingError = ex;
            }
            finally
            {
                if (parsingError != null)
                {
                    this.logger.Error($"Failed to bind stream [{streamKeyValue}] to video control [{view.GetName()}] - {parsingError.Message}");
                    this.EventEmitter.OnFailure(view, key, parsingError, parsingErrorCode);
                }
            }
        }

        /// <summary>
        /// Binds an incoming remote stream with binding settings to the video conntrol.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="videoBindingSettings">The video binding settings.</param>
        [ReactProp("bindStreamWithSettings")]
        public void BindStreamWithSettingsToVideoControl(SeldaNixVideoControl view, VideoBindingSettings videoBindingSettings)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            Exception parsingError = null;
            int parsingErrorCode = 0;

            try
            {
                if (videoBindingSettings != null)
                {
                    this.BindingManager.Bind(view, videoBindingSettings, EventEmitter);
                }
                else
                {
                    // When the stream is null it means detach the video control!
                    this.Unbind(view);
                }
            }
            catch (Exception ex)
            {
                parsingErrorCode = 99;
                parsingError = ex;
            }
            finally
            {
                if (parsingError != null)
                {
                    this.logger.Error($"Failed to bind stream with settings to video control [{view.GetName()}] - {parsingError.Message}");
                    // videoBindingSettings may be null here when the failure came from the unbind
                    // path.
                    this.EventEmitter.OnFailure(view, videoBindingSettings, parsingError, parsingErrorCode);
                }
            }
        }

        /// <summary>
        /// Set the resize mode.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="resizeMode">The resize mode.</param>
        [ReactProp("resizeMode")]
        public void SetResizeMode(SeldaNixVideoControl view, string resizeMode)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            if (string.IsNullOrWhiteSpace(resizeMode))
            {
                return;
            }

            // Only the four names in ExportedViewConstants are matched, and the lookup is
            // case-insensitive because the value is upper-cased first: "cover" maps to
            // Stretch.UniformToFill and "contain" maps to Stretch.Uniform. An unknown name, or an
            // empty one, leaves the current StretchMode unchanged and raises no failure event.
            if (ExportedViewConstants.TryGetValue(resizeMode.ToUpperInvariant(), out object mode))
            {
                view.StretchMode = (Stretch)mode;
            }
        }
        #endregion
        #region View Properties

        /// <summary>
        /// Toggle the information bar visibility.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">The show info bar property value.</param>
        [ReactProp("showInfoBar")]
        public void SetShowInfoBar(SeldaNixVideoControl view, bool value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.ShowInfoBar = value;
        }

        /// <summary>
        /// Toggle diagnostics information visibility.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">The show diagnostics property value.</param>
        [ReactProp("showDiagnostics")]
        public void SetShowDiagnostics(SeldaNixVideoControl view, bool value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.ShowDiagnostics = value;
        }

        /// <summary>
        /// Set the speaker name.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">The speaker name property value.</param>
        [ReactProp("speakerName")]
        public void SetSpeakerName(SeldaNixVideoControl view, string value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            // A null name is stored as an empty string, so the control never receives null.
            view.SpeakerName = value ?? string.Empty;
        }

        /// <summary>
        /// Toggle the visibility of the signal strength indicator.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">The visibility property value.</param>
        [ReactProp("showSignalStrengthIndicator")]
        public void SetSignalStrengthIndicatorVisibility(SeldaNixVideoControl view, bool value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.SignalStrengthIndicatorVisibility = value;
        }

        /// <summary>
        /// Set the signal strength value.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">The signal strength property value.</param>
        [ReactProp("signalStrength")]
        public void SetSignalStrength(SeldaNixVideoControl view, int value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.SignalStrength = value;
        }

        /// <summary>
        /// Set the audio mute indicator mode.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="mode">The icon mode property value.</param>
        [ReactProp("audioMutedIndicatorMode")]
        public void SetAudioMutedIndicatorMode(SeldaNixVideoControl view, MicIconMode mode)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.AudioIndicatorMode = mode;
        }

        /// <summary>
        /// Toggle visual blur effect.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">Whether to blur the video control or not.</param>
        [ReactProp("blur")]
        public void Blur(SeldaNixVideoControl view, bool value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            // Turning blur on replaces whatever VideoEffect was set before, and turning it off
            // clears any effect, not only the blur.
            if (value)
            {
                AddBlur(view);
                return;
            }

            RemoveBlur(view);
        }

        /// <summary>
        /// Toggle the color.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="color">Tint color. Applied to the signal strength indicator and audio mute indicator backgrounds.</param>
        [ReactProp("color", CustomType = "Color")]
        public void SetColor(SeldaNixVideoControl view, uint? color)
        {
            // A null color clears the brush so the control's default applies. Unlike the other
            // setters, this one has no null guard on view.
            view.Foreground = color.HasValue
                ? new SolidColorBrush(ColorHelpers.Parse(color.Value))
                : null;
        }

        /// <summary>
        /// Toggle the background color.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="color">Background color. Applied to the signal strength indicator and audio mute indicator backgrounds.</param>
        [ReactProp("backgroundColor", CustomType = "Color")]
        public void SetBackgroundColor(SeldaNixVideoControl view, uint? color)
        {
            // A null color clears the background brush. There is no null guard on view here
            // either.
            view.Background = color.HasValue
                ? new SolidColorBrush(ColorHelpers.Parse(color.Value))
                : null;
        }

        /// <summary>
        /// Toggle the last frame retention setting.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">Whether to retain last frame or not.</param>
        [ReactProp("shouldRetainLastFrame")]
        public void SetShouldRetainLastFrame(SeldaNixVideoControl view, bool value)
        {
            // There is no null guard on view in this setter.
            view.ShouldRetainLastFrame = value;
        }

        /// <summary>
        /// Toggle horizontall flip.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">Flip or unflip horizontally.</param>
        [ReactProp("flipHorizontally")]
        public void FlipHorizontally(SeldaNixVideoControl view, bool value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.FlipHorizontally = value;
        }

        /// <summary>
        /// Toggle vertical flip.
        /// </summary>
        /// <param name="view">The video control instance.</param>
        /// <param name="value">Flip or unflip vertically.</param>
        [ReactProp("flipVertically")]
        public void FlipVertically(SeldaNixVideoControl view, bool value)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view), "View is a required argument!");
            }

            view.FlipVertically = value;
        }

        #endregion
        #region Private Helpers

        /// <summary>
        /// Applies a visual blur to the video surface.
        /// </summary>
        /// <param name="videoSurface">The video surface.</param>
        private static void AddBlur(VideoControl videoSurface)
        {
            if (videoSurface == null) return;

            // A box kernel with performance bias favours render speed over smoothness. A radius of
            // 6 gives a fixed, moderate blur.
            var blurEffect = new BlurEffect
            {
                Radius = 6,
                RenderingBias = RenderingBias.Performance,
                KernelType = KernelType.Box
            };

            videoSurface.VideoEffect = blurEffect;
        }

        /// <summary>
        /// Removes the visual blur effect from the video surface.
        /// </summary>
        /// <param name="videoSurface">The video surface.</param>
        private static void RemoveBlur(VideoControl videoSurface)
        {
            if (videoSurface == null) return;
            
            videoSurface.VideoEffect = null;
        }

        /// <summary>
        /// Performs clean up of the bound feed from the video capture host.
        /// </summary>
        /// <param name="view">The video control.</param>
        private void Unbind(VideoControl view)
        {
            // A null view is ignored, so the callers above can pass it through without checking.
            if (view == null) return;

            var frameSource = this.BindingManager.Unbind(view);
            if (frameSource != null)
            {
                this.logger.Info($"The media frame source [{frameSource}] was detached from video control [{view.GetName()}].");
                return;
            }

            // Asking to detach a view that has no binding is not an error. It only logs a warning,
            // which is what happens when a stream prop is first set to empty.
            this.logger.Warn($"An media frame detach for video control [{view.GetName()}] was requested when there was no existing binding.");
        }

        #endregion
    }
}
