using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using SeldaNix.Logging;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.WPF.Controls;
using CursorType = SeldaNix.MediaClient.DTOs.CursorType;

namespace SeldaNix.MediaClient.WPF.Core
{
    /// <summary>
    /// <para>
    /// Interaction source implementation for WPF platform.
    /// Captures the mouse and keyboard events.
    /// </para>
    /// </summary>
    public class InteractionSource : IInteractionSource, IDisposable
    {
        private readonly CollaborationVideoControl view;
        private readonly LazyLogger<InteractionSource> logger = new LazyLogger<InteractionSource>();

        private readonly ICollaborationManager collaborationManager;
        // Collaboration is allowed only in the window focus
        private bool isSessionActive = false;

        // To detect redundant calls
        private bool disposedValue;
        /// <value>
        /// Get or set the current cursor.
        /// </value>
        public Cursor Cursor { get; set; }

        /// <summary>
        /// <para>Constructor for interaction source.</para>
        /// </summary>
        /// <param name="mediaClientCollaborationManager">Media client collaboration manager instance.</param>
        /// <param name="view">Collaboration view.</param>
        public InteractionSource(ICollaborationManager mediaClientCollaborationManager, CollaborationVideoControl view)
        {
            collaborationManager = mediaClientCollaborationManager ?? throw new ArgumentNullException(nameof(mediaClientCollaborationManager));

            this.view = view ?? throw new ArgumentNullException(nameof(view));

            // A failure here is only logged. The constructor still completes, and the instance
            // waits for the next SessionUpdated.
            try
            {
                logger.Info("Trying to register current sink on source");
                IInteractionSink activeSink = mediaClientCollaborationManager.GetActiveSession();
                if (activeSink is not null)
                {
                    activeSink.RegisterOnSource(this);
                    // start collaboration session process as there is already an active interaction sink 
                    StartSession();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            finally
            {
                // Subscribed in finally so that later session updates still reach this instance
                // even when looking up or registering the current session threw. Dispose removes
                // this handler.
                collaborationManager.SessionUpdated += UpdateInteractiveSink;
            }
        }

        /// <summary>
        /// Subscribe to required view events.
        /// </summary>
        private void SubscribeToViewEvents()
        {
            // Handlers are removed first so that a repeated StartSession does not attach them
            // twice. A double subscription would forward every click, move and focus change twice.
            // Removing a handler that is not attached does nothing.
            UnSubscribeFromViewEvents();
            logger.Info("Subscribing to view events");
            view.CollaborationMouseDown += View_CollaborationMouseDown;
            view.CollaborationMouseUp += View_CollaborationMouseUp;
            view.CollaborationMouseMove += View_CollaborationMouseMove;
            view.CollaborationMouseWheel += View_CollaborationMouseWheel;

            view.GotFocus += View_GotFocus;
            view.LostFocus += View_LostFocus;
        }

        /// <summary>
        /// Unsubscribe from view events.
        /// </summary>
        private void UnSubscribeFromViewEvents()
        {
            logger.Info("Unsubscribing from view events");
            view.CollaborationMouseDown -= View_CollaborationMouseDown;
            view.CollaborationMouseUp -= View_CollaborationMouseUp;
            view.CollaborationMouseMove -= View_CollaborationMouseMove;
            view.CollaborationMouseWheel -= View_CollaborationMouseWheel;

            view.GotFocus -= View_GotFocus;
            view.LostFocus -= View_LostFocus;
        }

        /// <summary>
        /// View Focus lost event. Raise LostFocus to sink.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event arguments</param>
        private void View_LostFocus(object sender, RoutedEventArgs e)
        {
            logger.Info("CollaborationVideoView Focus Lost");
            // Outside a session, focus changes are logged but never forwarded.
            if (isSessionActive)
            {
                // Dispatch work on dispatcher thread
                ExecuteOnDispatcher(() =>
                {
                    LostFocus?.Invoke(this, System.EventArgs.Empty);
                });
            }
        }

        /// <summary>
        /// Set enable collaboration mouse and keyboard events to renderer.
        /// </summary>
        /// <param name="isEnabled">Enable/Disable value</param>
        private void SetEnableCollaborationEvents(bool isEnabled)
        {
            // StartSession sets this to true and StopSession sets it to false, both on the UI
            // thread.
            view.EnableCollaborationEvents = isEnabled;
        }

        /// <summary>
        /// View Focus gained event. Raise GotFocus to sink.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event arguments</param>
        private void View_GotFocus(object sender, RoutedEventArgs e)
        {
            logger.Info("CollaborationVideoView Got Focus");
            if (isSessionActive)
            {
                // Dispatch work on dispatcher thread
                ExecuteOnDispatcher(() =>
                {
                    GotFocus?.Invoke(this, System.EventArgs.Empty);
                });
            }
        }

        /// <summary>
        /// View mouse down event, Raise MouseDown to sink. 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Event arguments</param>
        private void View_CollaborationMouseDown(object sender, EventArgs.CollaborationMouseButtonEventArgs e)
        {
            // Copies the view's arguments into the Events type the sink consumes. Control size,
            // frame size and offsets travel unchanged with every event. The original sender is
            // passed on, while focus events send this instance instead.
            SeldaNix.MediaClient.Events.CollaborationMouseButtonEventArgs collaborationMouseButtonEventArgs = new(
                e.ButtonState,
                e.ChangedButton,
                e.ClickCount,
                new MousePoint(e.Position.X, e.Position.Y),
                e.LeftButton,
                e.MiddleButton,
                e.RightButton,
                e.XButton1,
                e.XButton2,
                e.ControlWidth,
                e.ControlHeight,
                e.FrameWidth,
                e.FrameHeight,
                e.OffsetX,
                e.OffsetY);
            MouseDown?.Invoke(sender, collaborationMouseButtonEventArgs);
        }

        /// <summary>
        /// View mouse wheel event. Raise MouseWheel to sink.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Event arguments</param>
        private void View_CollaborationMouseWheel(object sender, EventArgs.CollaborationMouseWheelEventArgs e)
        {
            SeldaNix.MediaClient.Events.CollaborationMouseWheelEventArgs collaborationMouseWheelEventArgs = new(e.Delta,
                new MousePoint(e.Position.X, e.Position.Y),
                e.LeftButton,
                e.MiddleButton,
                e.RightButton,
                e.XButton1,
                e.XButton2,
                e.ControlWidth,
                e.ControlHeight,
                e.FrameWidth,
                e.FrameHeight,
                e.OffsetX,
                e.OffsetY);
            MouseWheel?.Invoke(sender, collaborationMouseWheelEventArgs);
        }

        /// <summary>
        /// View mouse move event. RaiseMouseMove to sink.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Event arguments</param>
        private void View_CollaborationMouseMove(object sender, EventArgs.CollaborationMouseEventArgs e)
        {
            SeldaNix.MediaClient.Events.CollaborationMouseEventArgs collaborationMouseEventArgs = new(new MousePoint(e.Position.X, e.Position.Y),
               e.LeftButton,
               e.MiddleButton,
               e.RightButton,
               e.XButton1,
               e.XButton2,
               e.ControlWidth,
               e.ControlHeight,
               e.FrameWidth,
               e.FrameHeight,
               e.OffsetX,
               e.OffsetY);
            MouseMove?.Invoke(sender, collaborationMouseEventArgs);
        }

        /// <summary>
        /// View mouse up event. Raise MouseUp to sink. 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Mouse Event arguments</param>
        private void View_CollaborationMouseUp(object sender, EventArgs.CollaborationMouseButtonEventArgs e)
        {
            SeldaNix.MediaClient.Events.CollaborationMouseButtonEventArgs collaborationMouseButtonEventArgs = new(
                e.ButtonState,
                e.ChangedButton,
                e.ClickCount,
                new MousePoint(e.Position.X, e.Position.Y),
                e.LeftButton,
                e.MiddleButton,
                e.RightButton,
                e.XButton1,
                e.XButton2,
                e.ControlWidth,
                e.ControlHeight,
                e.FrameWidth,
                e.FrameHeight,
                e.OffsetX,
                e.OffsetY);
            MouseUp?.Invoke(sender, collaborationMouseButtonEventArgs);
        }

        #region Events
        /// <summary>
        /// <para>
        /// Event fired on mouse movement in view.
        /// </para>
        /// </summary>
        public event EventHandler<CollaborationMouseEventArgs> MouseMove;

        /// <summary>
        /// <para>
        /// Event fired on mouse wheel trigger in view.
        /// </para>
        /// </summary>
        public event EventHandler<CollaborationMouseWheelEventArgs> MouseWheel;

        /// <summary>
        /// <para>
        /// Event fired on mouse down in view.
        /// </para>
        /// </summary>
        public event EventHandler<CollaborationMouseButtonEventArgs> MouseDown;

        /// <summary>
        /// <para>
        /// Event fired on mouse up in view.
        /// </para>
        /// </summary>
        public event EventHandler<CollaborationMouseButtonEventArgs> MouseUp;

        /// <summary>
        /// <para>
        /// Event fired on focus gained on view.
        /// </para>
        /// </summary>
        public event EventHandler GotFocus;

        /// <summary>
        /// <para>
        /// Event fired on focus lost on view.
        /// </para>
        /// </summary>
        public event EventHandler LostFocus;
        #endregion

        #region IInteractionSource
        /// <summary>
        /// <para>Set mouse cursor to view.</para>
        /// </summary>
        /// <param name="type">Cursor type</param>
        public void SetMouseCursor(CursorType type)
        {
            // For Mock testing
            if (view is null) return;
            // Any CursorType value not listed below keeps the arrow.
            Cursor cursor = System.Windows.Input.Cursors.Arrow;
            switch (type)
            {
                case CursorType.Arrow:
                    cursor = System.Windows.Input.Cursors.Arrow;
                    break;
                case CursorType.IBeam:
                    cursor = System.Windows.Input.Cursors.IBeam;
                    break;
                case CursorType.PointingHand:
                    cursor = System.Windows.Input.Cursors.Hand;
                    break;
                case CursorType.Help:
                    cursor = System.Windows.Input.Cursors.Help;
                    break;
                case CursorType.ResizeLeftRight:
                    cursor = System.Windows.Input.Cursors.SizeWE;
                    break;
                case CursorType.ResizeUpDown:
                    cursor = System.Windows.Input.Cursors.SizeNS;
                    break;
                case CursorType.CrossHair:
                    cursor = System.Windows.Input.Cursors.Cross;
                    break;
                // PAN is shown with UpArrow, and WAIT with AppStarting rather than Wait.
                case CursorType.UpArrow:
                    cursor = System.Windows.Input.Cursors.UpArrow;
                    break;
                case CursorType.NWSE:
                    cursor = System.Windows.Input.Cursors.SizeNWSE;
                    break;
                case CursorType.NESW:
                    cursor = System.Windows.Input.Cursors.SizeNESW;
                    break;
                case CursorType.SizeAll:
                    cursor = System.Windows.Input.Cursors.SizeAll;
                    break;
                case CursorType.CursorWait:
                    cursor = System.Windows.Input.Cursors.AppStarting;
                    break;
                case CursorType.NotAllowed:
                    cursor = System.Windows.Input.Cursors.No;
                    break;
            }
            // Switch to dispatcher thread
            ExecuteOnDispatcher(() =>
            {
                // The cursor is chosen on the calling thread. Only the write to the view goes
                // through the dispatcher.
                view.CollaborationCursorType = cursor;
            });
        }
        #endregion IInteractionSource

        /// <summary>
        /// Update the session and register to interactive sink.
        /// Called when session status is updated from ICollaborationManager.
        /// </summary>
        /// <param name="sender">Interactive Sink sender</param>
        /// <param name="interactionSinkEventArgs">
        /// Holds the interaction sink of the running session, null when the session is released.
        /// </param>
        private void UpdateInteractiveSink(object sender, InteractionSinkEventArgs interactionSinkEventArgs)
        {
            // Session is running
            if (interactionSinkEventArgs is not null)
            {
                // A non-null argument means a session is running, and its sink is expected to be
                // set. As in the constructor, the sink is registered before StartSession queues
                // the subscription.
                interactionSinkEventArgs.InteractionSink.RegisterOnSource(this);
                // Start collaboration session process
                StartSession();
            }
            else
            {
                // Null arguments mean the session was released.
                StopSession();
            }
        }

        /// <summary>
        /// Start the session.
        /// </summary>
        private void StartSession()
        {
            // Run sink events on a different task to avoid blocking on UI handler thread
            Task.Run(() =>
            {
                // Dispatch work on dispatcher thread
                ExecuteOnDispatcher(() =>
                    {
                        // The mouse handlers below check no session flag. They are attached only
                        // here and removed in StopSession, so they forward only while the view is
                        // subscribed.
                        SubscribeToViewEvents();
                        SetEnableCollaborationEvents(true);

                        // Raise GotFocus event.
                        if (view.IsViewFocused)
                        {
                            // View_GotFocus fires only on a change, so a view that already has
                            // focus when the session starts would otherwise never report it.
                            GotFocus?.Invoke(this, System.EventArgs.Empty);
                        }
                    });
            });
            isSessionActive = true;
            logger.Info("Session is started. Start sending events...");
        }

        /// <summary>
        /// Stop the released session.
        /// </summary>
        private void StopSession()
        {
            // Cleared before teardown is queued, so focus changes that arrive before the handlers
            // are removed are no longer forwarded.
            isSessionActive = false;
            // Run sink events on a different task to avoid blocking on UI handler thread
            Task.Run(() =>
            {
                // Dispatch work on dispatcher thread
                ExecuteOnDispatcher(() =>
                    {
                        UnSubscribeFromViewEvents();
                        SetEnableCollaborationEvents(false);
                        // Raised whether or not the view still has focus, so the sink always sees
                        // focus end with the session.
                        LostFocus?.Invoke(this, System.EventArgs.Empty);
                    });
            });
            logger.Info("Session is released. Stop sending events...");
        }

        /// <summary>
        /// Execute the action on the Dispatcher
        /// </summary>
        /// <param name="action">Action to be executed.</param>
        private static void ExecuteOnDispatcher(Action action)
        {
            // Always uses the application dispatcher, not the view's, so Application.Current must
            // be non-null. From the UI thread the action runs inline. From any other thread,
            // Invoke blocks the caller until the action has finished on the UI thread.
            Dispatcher dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                action?.Invoke();
            }
            else
            {
                dispatcher.Invoke(() =>
                {
                    action?.Invoke();
                });
            }
        }

        #region IDisposable Support
        /// <summary>
        /// disposedValue makes repeated calls do nothing. Only the SessionUpdated handler is
        /// detached here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    logger.Trace("Disposing..");
                    // Unhook events
                    collaborationManager.SessionUpdated -= UpdateInteractiveSink;
                }

                disposedValue = true;
            }
        }

        // Code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // This class declares no finalizer, so this matters only for a derived type that adds
            // one.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
