/*
 * Reports video-binding failures to the React side. Each OnFailure overload identifies the failed
 * binding by a different key: stream, media stream, participant or binding settings. It packs that
 * key with the view's tag, tracking ID, error code and exception into VideoBindingErrorEventArgs.
 * SendErrorEvent then serializes the args to a JObject and dispatches them as a
 * VideoBindingErrorEvent through the ReactContext given at construction.
 */
namespace WelvoNor.Managers {
  using System;

  using SeldaNix.MediaClient.DTOs;
  using SeldaNix.MediaClient.WPF.Controls;

  using Newtonsoft.Json.Linq;

  using ReactNative.Bridge;
  using WelvoNor.Interfaces;
  using WelvoNor.DTOs;
  using WelvoNor.Extensions;

  public class VideoBindingEventEmitter : IVideoBindingEventEmitter {
    public VideoBindingEventEmitter(ReactContext reactContext) {
      Context = reactContext ?? throw new ArgumentNullException("reactContext", "ReactContext argument is required!");
    }

    private ReactContext Context { get; }

    /// <summary>
    /// A null view throws ArgumentNullException before any event is built; the key itself is passed
    /// on without a check.
    /// </summary>
    public void OnFailure(VideoControl view, StreamKey streamKey, Exception exception, int errorCode) {
      if (view == null) {
        throw new ArgumentNullException("view", "View argument is required!");
      }

      SendErrorEvent(new VideoBindingErrorEventArgs(
        viewTag: view.GetViewTag(),
        viewTrackingID: view.TrackingID.ToString(),
        streamKey: streamKey
      ) {
        ErrorCode = errorCode,
        Error = exception,
      });
    }

    public void OnFailure(VideoControl view, MediaStreamKey mediaStreamKey, Exception exception, int errorCode) {
      if (view == null) {
        throw new ArgumentNullException("view", "View argument is required!");
      }

      SendErrorEvent(new VideoBindingErrorEventArgs(
        viewTag: view.GetViewTag(),
        viewTrackingID: view.TrackingID.ToString(),
        mediaStreamKey: mediaStreamKey
      ) {
        ErrorCode = errorCode,
        Error = exception,
      });
    }

    public void OnFailure(VideoControl view, CSRCKey participantKey, Exception exception, int errorCode) {
      if (view == null) {
        throw new ArgumentNullException("view", "View argument is required!");
      }

      SendErrorEvent(new VideoBindingErrorEventArgs(
        viewTag: view.GetViewTag(),
        viewTrackingID: view.TrackingID.ToString(),
        participantKey: participantKey
      ) {
        ErrorCode = errorCode,
        Error = exception,
      });
    }

    public void OnFailure(VideoControl view, VideoBindingSettings bindingSettings, Exception exception, int errorCode) {
      if (view == null) {
        throw new ArgumentNullException("view", "View argument is required!");
      }

      // The event carries a new settings object built from the given one, with any non-blank
      // FirstVideoFrame replaced by a placeholder, so the frame content is left out of the event.
      VideoBindingSettings settings = new VideoBindingSettings(bindingSettings);
      if (!string.IsNullOrWhiteSpace(settings.FirstVideoFrame)) {
        settings.FirstVideoFrame = "SUPPRESSED"; // AC 7
      }

      SendErrorEvent(new VideoBindingErrorEventArgs(
        viewTag: view.GetViewTag(),
        viewTrackingID: view.TrackingID.ToString(),
        videoBindingSettings: settings
      ) {
        ErrorCode = errorCode,
        Error = exception,
      });
    }

    /// <summary>
    /// Null args are ignored, so no empty event is sent.
    /// </summary>
    private void SendErrorEvent(VideoBindingErrorEventArgs args) {
      if (args == null) return;

      WelvoNorEvent errorEvent = new WelvoNorEvent(SeldaNixEventType.VideoBindingErrorEvent);
      errorEvent.Dispatch(Context, JObject.FromObject(args));
    }
  }
}
