using SeldaNix.AppUI.Events.Collaboration;
using SeldaNix.AppUI.Events.ContentSharing;
using SeldaNix.AppUI.Managers.Collaboration;
using Newtonsoft.Json.Linq;
using ReactNative.Bridge;
using System;

namespace SeldaNix.AppUI.Modules.Collaboration
{
  /// <summary>
  /// Aggregates all events related to the Remote desktop controller view to hand off to Javascript
  /// </summary>
  public class RDCControllerViewEventAggregator : IDisposable
  {
    /// <summary>
    /// Flag to indicate that the object has been disposed
    /// </summary>
    private bool disposedValue = false;

    /// <summary>
    /// Message number
    /// </summary>
    private static int messageId = 1;

    /// <summary>
    /// React context used for dispatching events to js layer
    /// </summary>
    private ReactContext Context { get; }

    /// <summary>
    /// Collaboration manager from which to get the events
    /// </summary>
    private CollaborationManager CollaborationManager { get; }

    /// <summary>
    /// Constructor of RDCControllerViewEventAggregator
    /// </summary>
    /// <param name="reactContext">react context used for dispatching events to js layer</param>
    /// <param name="collaborationManager">Collaboration manager from which to get the events</param>
    public RDCControllerViewEventAggregator(ReactContext reactContext, CollaborationManager collaborationManager)
    {
      // Check for null argument
      if (reactContext == null)
      {
        // Checked first because every handler dispatches through the context.
        throw new ArgumentNullException(nameof(reactContext), "React context argument is required!");
      }

      // Subscribing below dereferences the manager.
      if (collaborationManager == null)
      {
        throw new ArgumentNullException(nameof(collaborationManager), "Collaboration manager argument is required!");
      }

      // Store react context
      this.Context = reactContext;
      // Must be assigned before the subscribe call on the next line.
      this.CollaborationManager = collaborationManager;
      // Subscribes at construction, so events flow until Dispose.
      this.SubscribeToControllerViewEvents();
    }

    #region Dispose pattern

    /// <summary>
    /// Disposing the object
    /// </summary>
    /// <param name="disposing">Indicates for deterministic calls - true, finilization - false</param>
    private void Dispose(bool disposing)
    {
      // Guards against repeated Dispose calls removing handlers twice.
      if (!this.disposedValue)
      {
        // Only the deterministic path unsubscribes.
        if (disposing)
        {
          // Dispose managed resources
          this.UnsubscribeFromControllerViewEvents();
        }

        // Marks disposal complete on either path.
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
      // Suppresses finalization, though this class declares no finalizer.
      GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Get next message serial
    /// </summary>
    private static int NextMessageId()
    {
      // The counter is static and shared by all instances, so ids keep rising across aggregators;
      // the increment is not atomic, so concurrent events can get the same id. Post-increment
      // returns the old value: 1, then 2.
      return messageId++;
    }

    /// <summary>
    /// Subscribes to the events available on the collaboration manager
    /// </summary>
    private void SubscribeToControllerViewEvents()
    {
      // First unsubscribe from any previous events
      this.UnsubscribeFromControllerViewEvents();

      // Subscribe to new events
      this.CollaborationManager.MeetingControlsEvent += this.OnMeetingControlsEvent;
      // Smart sizing toggles are forwarded as requests to script.
      this.CollaborationManager.SmartSizingEvent += this.OnSmartSizingEvent;
      // Stopping desktop control is forwarded as a request with no payload.
      this.CollaborationManager.StopDesktopControlEvent += this.OnStopDesktopControlEvent;

      // Lifecycle events
      this.CollaborationManager.RDCControllerViewUnloaded += this.OnRemoteDesktopControllerViewUnloadedEvent;
    }

    /// <summary>
    /// Unsubscribes from the events available on the collaboration manager
    /// </summary>
    private void UnsubscribeFromControllerViewEvents()
    {
      // Check for null reference
      if (this.CollaborationManager == null)
      {
        // Mirrors the guard in the infobar aggregator.
        return;
      }

      // Unregister from previous events
      this.CollaborationManager.MeetingControlsEvent -= this.OnMeetingControlsEvent;
      // Must match the subscribe list exactly.
      this.CollaborationManager.SmartSizingEvent -= this.OnSmartSizingEvent;
      // Removes the stop-desktop-control handler.
      this.CollaborationManager.StopDesktopControlEvent -= this.OnStopDesktopControlEvent;

      // Lifecycle events
      this.CollaborationManager.RDCControllerViewUnloaded -= this.OnRemoteDesktopControllerViewUnloadedEvent;
    }

    /// <summary>
    /// Handles the meeting controller button toggled event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnMeetingControlsEvent(object sender, MeetingControlsEventArgs e)
    {
      // Each request gets a new messageId, unlike the infobar messages, which carry none.
      var message = new JObject
      {
        ["messageId"] = NextMessageId(),
        ["messageSender"] = "remoteDesktopControllerView",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "toggleMeetingControls",
          ["requestPayload"] = new JObject
          {
            ["value"]=e.ShowMeetingControls
          }
        }
      };
      // Sent as a MessageSent controller event, not through the infobar event name.
      new RdcControllerEvent(RdcControllerEventType.MessageSent).Dispatch(Context, message);
    }

    /// <summary>
    /// Handles the smart sizing toggled event
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnSmartSizingEvent(object sender, ViewportEventArgs e)
    {
      // The value carries the new smart-sizing state.
      var message = new JObject
      {
        ["messageId"] = NextMessageId(),
        ["messageSender"] = "remoteDesktopControllerView",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "toggleSmartSizing",
          ["requestPayload"] = new JObject
          {
            ["value"] = e.IsSmartSizing
          }
        }
      };
      // Dispatched the same way as the meeting-controls message.
      new RdcControllerEvent(RdcControllerEventType.MessageSent).Dispatch(Context, message);
    }

    /// <summary>
    /// Handles the notification that remote desktop control has stopped
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnStopDesktopControlEvent(object sender, EventArgs e)
    {
      // This message has no requestPayload key at all, unlike the others, which carry an empty or
      // filled payload.
      var message = new JObject
      {
        ["messageId"] = NextMessageId(),
        ["messageSender"] = "remoteDesktopControllerView",
        ["messageType"] = "request",
        ["messagePayload"] = new JObject
        {
          ["requestAction"] = "stopRemoteDesktopControl"
        }
      };

      // Consumes a message id like every request.
      new RdcControllerEvent(RdcControllerEventType.MessageSent).Dispatch(Context, message);
    }

    /// <summary>
    /// Handles the notification that the remote desktop controller UI has been unloaded
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event data</param>
    private void OnRemoteDesktopControllerViewUnloadedEvent(object sender, EventArgs e)
    {
      // Unloaded carries no payload, so null is dispatched.
      new RdcControllerEvent(RdcControllerEventType.Unloaded).Dispatch(Context, null);
    }
  }
}
