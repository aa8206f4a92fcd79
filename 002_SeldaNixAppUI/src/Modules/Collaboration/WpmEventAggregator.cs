using SeldaNix.AppUI.Interfaces.WeatherPersonMode;
using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.ReactExtensions.Events;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using System;

namespace SeldaNix.AppUI.Modules.Collaboration
{
  /// <summary>
  /// Aggregates the weather person mode (WPM) events of the collaboration manager's weather person
  /// mode manager and dispatches them to script as "weatherPersonModeEvent" with the event's type
  /// and the mode's state
  /// </summary>
  public class WpmEventAggregator : IDisposable
  {
    /// <summary>
    /// React context used for dispatching events to js layer
    /// </summary>
    private ReactContext Context { get; }

    /// <summary>
    /// Weather person mode manager from which to get the events
    /// </summary>
    private IWeatherPersonModeManager WeatherPersonModeManager { get; }

    /// <summary>
    /// Flag to indicate that the object has been disposed
    /// </summary>
    private bool disposedValue = false;

    private readonly EventHandler weatherPersonModeEnabled, weatherPersonModeVisible, contentShareReflectionStarted,
      videoEffectsInstalled, weatherPersonShareStarted, weatherPersonShareStopped, videoRemoteMute, receivingEnabled;

    /// <summary>
    /// Constructor of WpmEventAggregator
    /// </summary>
    /// <param name="reactContext">react context used for dispatching events to js layer</param>
    /// <param name="collaborationManager">Collaboration manager whose weather person mode manager gives the events</param>
    public WpmEventAggregator(ReactContext reactContext, CollaborationManager collaborationManager)
    {
      this.Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "React context argument is required!");
      if (collaborationManager == null)
      {
        throw new ArgumentNullException(nameof(collaborationManager), "Collaboration manager argument is required!");
      }

      // The application's package may have no weather person mode manager: nothing to forward then.
      var manager = this.WeatherPersonModeManager = collaborationManager.WeatherPersonModeManager;
      if (manager == null)
      {
        return;
      }

      manager.WeatherPersonModeEnableEvent += weatherPersonModeEnabled = Forward("weatherPersonModeEnabled");
      manager.WeatherPersonModeVisibleEvent += weatherPersonModeVisible = Forward("weatherPersonModeVisible");
      manager.ContentShareReflectionStartedEvent += contentShareReflectionStarted = Forward("contentShareReflectionStarted");
      manager.DalradexVideoEffectsInstalledEvent += videoEffectsInstalled = Forward("videoEffectsInstalled");
      manager.WeatherpersonShareStartedEvent += weatherPersonShareStarted = Forward("weatherPersonShareStarted");
      manager.WeatherpersonShareStoppedEvent += weatherPersonShareStopped = Forward("weatherPersonShareStopped");
      manager.VideoRemoteMuteEvent += videoRemoteMute = Forward("videoRemoteMute");
      manager.WeatherPersonModeReceivingEnableEvent += receivingEnabled = Forward("weatherPersonModeReceivingEnabled");
    }

    /// <summary>
    /// Disposing the object: no more events are forwarded
    /// </summary>
    public void Dispose()
    {
      var manager = this.WeatherPersonModeManager;
      if (this.disposedValue || manager == null)
      {
        return;
      }

      manager.WeatherPersonModeEnableEvent -= weatherPersonModeEnabled;
      manager.WeatherPersonModeVisibleEvent -= weatherPersonModeVisible;
      manager.ContentShareReflectionStartedEvent -= contentShareReflectionStarted;
      manager.DalradexVideoEffectsInstalledEvent -= videoEffectsInstalled;
      manager.WeatherpersonShareStartedEvent -= weatherPersonShareStarted;
      manager.WeatherpersonShareStoppedEvent -= weatherPersonShareStopped;
      manager.VideoRemoteMuteEvent -= videoRemoteMute;
      manager.WeatherPersonModeReceivingEnableEvent -= receivingEnabled;
      this.disposedValue = true;
    }

    /// <summary>
    /// A handler that sends the event of the given type to script, with the mode's state
    /// </summary>
    /// <param name="eventType">The event's type, as script reads it</param>
    private EventHandler Forward(string eventType)
    {
      return (sender, e) =>
      {
        var manager = this.WeatherPersonModeManager;
        new ReactEvent("weatherPersonModeEvent").Dispatch(this.Context, new JObject
        {
          ["eventType"] = eventType,
          ["isEnabled"] = manager.IsWeatherPersonModeEnabled,
          ["isVisible"] = manager.IsWeatherPersonModeVisible,
          ["isVideoRemotelyMuted"] = manager.IsVideoRemotelyMuted,
          ["isReceivingEnabled"] = manager.IsWeatherPersonModeReceivingEnabled,
        });
      };
    }
  }
}
