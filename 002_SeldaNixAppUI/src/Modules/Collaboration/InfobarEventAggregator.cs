using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Managers.Collaboration;
using SeldaNix.ReactExtensions.Events;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using System;
using System.Globalization;

namespace SeldaNix.AppUI.Modules.Collaboration
{
  /// <summary>
  /// Aggregates all events related to the Collaboration and dispatches them to the infobar WebView
  /// </summary>
  public class InfobarEventAggregator : IDisposable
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
    /// Constructor of InfobarEventAggregator
    /// </summary>
    /// <param name="reactContext">react context used for dispatching events to js layer</param>
    /// <param name="collaborationManager">Collaboration manager from which to get the events</param>
    public InfobarEventAggregator(ReactContext reactContext, CollaborationManager collaborationManager)
    {
      // Check for null argument
      if (reactContext == null)
      {
        // Both dependencies are required because events are dispatched through the context and
        // come from the manager.
        throw new ArgumentNullException(nameof(reactContext), "React context argument is required!");
      }

      // The manager is checked before subscribing, which dereferences it.
      if (collaborationManager == null)
      {
        throw new ArgumentNullException(nameof(collaborationManager), "Collaboration manager argument is required!");
      }

      // Store react context
      this.Context = reactContext;
      // Subscription happens in the constructor, so the aggregator is live as soon as it is built
      // and stays live until it is disposed.
      this.CollaborationManager = collaborationManager;
      // This must run after CollaborationManager is assigned; the unsubscribe it calls first
      // returns early on null.
      this.SubscribeToControllerViewEvents();
    }

    #region Dispose pattern

    /// <summary>
    /// Disposing the object
    /// </summary>
    /// <param name="disposing">Indicates for deterministic calls - true, finilization - false</param>
    private void Dispose(bool disposing)
    {
      // The flag makes Dispose idempotent, so handlers are removed at most once.
      if (!this.disposedValue)
      {
        // Without a finalizer this is only ever reached with disposing true.
        if (disposing)
        {
          // Dispose managed resources
          this.UnsubscribeFromControllerViewEvents();
        }

        // Set even when disposing is false, so later calls do nothing.
        disposedValue = true;
      }
    }

    /// <summary>
    /// Disposing the object
    /// </summary>
    public void Dispose()
    {
      // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
      Dispose(true);
      // Suppresses finalization even though this class declares no finalizer.
      GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Subscribes to the events available on the collaboration manager
    /// </summary>
    private void SubscribeToControllerViewEvents()
    {
      // First unsubscribe from any previous events
      this.UnsubscribeFromControllerViewEvents();

      // Subscribe to new events
      this.CollaborationManager.WhiteboardingStarted += this.WhiteboardingStarted;
      // Removing handlers first in SubscribeToControllerViewEvents keeps a repeat subscribe from
      // attaching handlers twice.
      this.CollaborationManager.StopWhiteboarding += this.StopWhiteboarding;
      // Every handler added here has a matching removal in UnsubscribeFromControllerViewEvents;
      // the two lists must stay in step.
      this.CollaborationManager.SharingInfoChanged += this.UpdateSharingInfo;
      // These three are method groups without this; they bind the same way as the ones above.
      this.CollaborationManager.StopContentShare += StopContentShare;
      // Pause and resume carry no data and map to payload-free requests.
      this.CollaborationManager.PauseScreenShare += PauseScreenShare;
      // Resume is the last of six events; keep this set in sync with the unsubscribe list.
      this.CollaborationManager.ResumeScreenShare += ResumeScreenShare;
    }

    /// <summary>
    /// Unsubscribes from the events available on the collaboration manager
    /// </summary>
    private void UnsubscribeFromControllerViewEvents()
    {
      // Check for null reference
      if (this.CollaborationManager == null)
      {
        // The property is set only after the null checks, so this guard covers only calls made
        // before it is assigned.
        return;
      }

      // Unregister from previous events
      this.CollaborationManager.WhiteboardingStarted -= this.WhiteboardingStarted;
      // Removing a handler that was never added is a no-op, so this is safe to run before the
      // first subscribe.
      this.CollaborationManager.StopWhiteboarding -= this.StopWhiteboarding;
      // Must name the same method as the subscribe list or the handler stays attached.
      this.CollaborationManager.SharingInfoChanged -= this.UpdateSharingInfo;
      // Removes the stop-content-share handler.
      this.CollaborationManager.StopContentShare -= StopContentShare;
      // Removes the pause-screen-share handler.
      this.CollaborationManager.PauseScreenShare -= PauseScreenShare;
      // Removes the resume-screen-share handler.
      this.CollaborationManager.ResumeScreenShare -= ResumeScreenShare;
    }

    /// <summary>
    /// Sends the whiteboarding started event to infobar
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void WhiteboardingStarted(object sender, WhiteboardingEventArgs e)
    {
      // Create the json object for calling js
      var jObject = new JObject
      {
        ["messageSender"] = "Infobar",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = e.Target == Whiteboarding.DrawingMode.Whiteboarding ? "whiteboardingStarted" : "annotationStarted",
          ["requestPayload"] = new JObject
          {
            ["source"] = e.Source
          }
        }
      };

      // Dispatch event to js
      new ReactEvent("infobarMessageSent")
        .Dispatch(this.Context, jObject);
    }

    /// <summary>
    /// Handles the notification that whiteboarding has been stopped
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void StopWhiteboarding(object sender, WhiteboardingEventArgs e)
    {
      // Send the event to react world
      var jObject = new JObject
      {
        ["messageSender"] = "Infobar",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "stopWhiteboarding",
          ["requestPayload"] = new JObject
          {
            ["target"] = e.Target.ToString().ToUpper(CultureInfo.InvariantCulture),
            ["makeNativeCall"] = false,
            ["stopSharing"] = e.StopSharing,
          }
        }
      };

      // Dispatch event to js
      new ReactEvent("infobarMessageSent")
        .Dispatch(this.Context, jObject);
    }

    /// <summary>
    /// Handles the update sharing info change event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void UpdateSharingInfo(object sender, ContentShareSelectedEventArgs e)
    {
      // Send the event to react world
      var jObject = new JObject
      {
        ["messageSender"] = "Infobar",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "updateSharingInfo",
          ["requestPayload"] = new JObject
          {
            ["result"] = JObject.FromObject(e.Selection)
          }
        }
      };

      // Dispatch event to js
      new ReactEvent("infobarMessageSent")
        .Dispatch(this.Context, jObject);
    }

    /// <summary>
    /// Handles the StopContentShare event.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data (EventArgs.Empty)</param>
    private void StopContentShare(object sender, EventArgs e)
    {
      // Send the event to react world
      var jObject = new JObject
      {
        ["messageSender"] = "Infobar",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "stopContentShare",
          ["requestPayload"] = new JObject()
        }
      };

      // Dispatch event to js
      new ReactEvent("infobarMessageSent")
        .Dispatch(this.Context, jObject);
    }

    /// <summary>
    /// Handles the PauseScreenShare event.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void PauseScreenShare(object sender, EventArgs e)
    {
      // Send the event to react world
      var jObject = new JObject
      {
        ["messageSender"] = "Infobar",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "pauseScreenShare",
          ["requestPayload"] = new JObject()
        }
      };

      // Dispatch event to js
      new ReactEvent("infobarMessageSent")
        .Dispatch(this.Context, jObject);
    }

    /// <summary>
    /// Handles the ResumeScreenShare event.
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void ResumeScreenShare(object sender, EventArgs e)
    {
      // Send the event to react world
      var jObject = new JObject
      {
        ["messageSender"] = "Infobar",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "resumeScreenShare",
          ["requestPayload"] = new JObject()
        }
      };

      // Dispatch event to js
      new ReactEvent("infobarMessageSent")
        .Dispatch(this.Context, jObject);
    }
  }
}
