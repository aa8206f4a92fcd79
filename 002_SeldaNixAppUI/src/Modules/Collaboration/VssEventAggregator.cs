using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.ReactExtensions.Events;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using System;

namespace SeldaNix.AppUI.Modules.Collaboration
{
  /// <summary>
  /// Aggregates the video share (video clip) events of the collaboration manager and dispatches
  /// them to script
  /// </summary>
  public class VssEventAggregator : IDisposable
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
    /// Constructor of VssEventAggregator
    /// </summary>
    /// <param name="reactContext">react context used for dispatching events to js layer</param>
    /// <param name="collaborationManager">Collaboration manager from which to get the events</param>
    public VssEventAggregator(ReactContext reactContext, CollaborationManager collaborationManager)
    {
      this.Context = reactContext ?? throw new ArgumentNullException(nameof(reactContext), "React context argument is required!");
      this.CollaborationManager = collaborationManager ?? throw new ArgumentNullException(nameof(collaborationManager), "Collaboration manager argument is required!");
      this.CollaborationManager.ShareVideoClipRequested += this.OnShareVideoClipRequested;
    }

    /// <summary>
    /// Disposing the object: no more events are forwarded
    /// </summary>
    public void Dispose()
    {
      if (!this.disposedValue)
      {
        this.CollaborationManager.ShareVideoClipRequested -= this.OnShareVideoClipRequested;
        this.disposedValue = true;
      }
    }

    /// <summary>
    /// Tells script that the user asked to share a video clip
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnShareVideoClipRequested(object sender, EventArgs e)
    {
      new ReactEvent("shareVideoClipRequested")
        .Dispatch(this.Context, new JObject());
    }
  }
}
