using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.ReactExtensions.Events;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using System;

namespace SeldaNix.AppUI.Modules.Collaboration
{
  /// <summary>
  /// Aggregates the computer sound sharing events of the collaboration manager (the user's choice,
  /// the audio driver installation) and dispatches them to script, which starts or stops the audio share
  /// </summary>
  public class ShareComputerAudioEventAggregator : IDisposable
  {
    /// <summary>
    /// React context used for dispatching events to js layer
    /// </summary>
    private ReactContext Context { get; }

    /// <summary>
    /// Collaboration manager from which to get the events
    /// </summary>
    private CollaborationManager CollaborationManager { get; }

    /// <summary>
    /// Flag to indicate that the object has been disposed
    /// </summary>
    private bool disposedValue = false;

    /// <summary>
    /// Constructor of ShareComputerAudioEventAggregator
    /// </summary>
    /// <param name="reactContext">react context used for dispatching events to js layer</param>
    /// <param name="collaborationManager">Collaboration manager from which to get the events</param>
    public ShareComputerAudioEventAggregator(ReactContext reactContext, CollaborationManager collaborationManager)
    {
      this.Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "React context argument is required!");
      this.CollaborationManager = collaborationManager ?? throw new ArgumentNullException(nameof(collaborationManager), "Collaboration manager argument is required!");
      this.CollaborationManager.ShareComputerSoundChanged += this.OnShareComputerSoundChanged;
      this.CollaborationManager.AudioDriverInstallationCompleted += this.OnAudioDriverInstallationCompleted;
    }

    /// <summary>
    /// Disposing the object: no more events are forwarded
    /// </summary>
    public void Dispose()
    {
      if (!this.disposedValue)
      {
        this.CollaborationManager.ShareComputerSoundChanged -= this.OnShareComputerSoundChanged;
        this.CollaborationManager.AudioDriverInstallationCompleted -= this.OnAudioDriverInstallationCompleted;
        this.disposedValue = true;
      }
    }

    /// <summary>
    /// Tells script whether the user chose to share the computer's sound
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnShareComputerSoundChanged(object sender, ShareComputerSoundEventArgs e)
    {
      new ReactEvent("shareComputerSoundChanged")
        .Dispatch(this.Context, new JObject { ["shareComputerSound"] = e.ShareComputerSound });
    }

    /// <summary>
    /// Tells script whether the audio driver was installed ("installNow") or the installation cancelled ("canceled")
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnAudioDriverInstallationCompleted(object sender, ShareComputerSoundEventArgs e)
    {
      new ReactEvent("audioDriverInstallation")
        .Dispatch(this.Context, new JObject { ["result"] = e.ShareComputerSound ? "installNow" : "canceled" });
    }
  }
}
