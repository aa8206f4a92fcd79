/*
 * Tracks one window and its geometry info, and reports changes through two events. Update swaps in
 * a whole new info object under a lock, then, after releasing it, raises the handle event when the
 * window reference changed and the position event when the rectangle or geometry changed.
 * Separately, a dispatcher timer polls the current window's rectangle every 500 ms and raises the
 * position event when it moves. Update callers and the timer tick share the info object and
 * Position, and both access them under the same lock object. Construction needs
 * Application.Current, because the timer is bound to its dispatcher.
 */
using System;
using SeldaNix.Logging.Interfaces;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;

using TimeSpan = System.TimeSpan;

namespace SeldaNix.MediaClient.Services
{
    public sealed class ReceiverWindow : IReceiverWindow
    {
        #region Private Fields

        /// <summary>
        /// Replaced as a whole by Update; it starts with a null window and null geometry, so the
        /// getters return null until the first Update.
        /// </summary>
        private IReceiverWindowInfo receiverWindowInfo;
        private DispatcherTimer refreshTimer;

        /// <summary>
        /// Guards receiverWindowInfo and Position, which Update callers and the timer tick both
        /// read and write.
        /// </summary>
        private readonly object locker = new object();

        #endregion

        #region Constructors

        public ReceiverWindow()
        {
            Position = new RECT();
            // With a null window, each tick computes an empty RECT equal to this initial Position,
            // so no position event fires before a window is set.
            receiverWindowInfo = new ReceiverWindowInfo(null, null);

            StartTimer();
        }

        /// <summary>
        /// Stops polling if the timer is still held when the object is finalized.
        /// </summary>
        ~ReceiverWindow()
        {
            StopTimer();
        }

        #endregion

        #region IReceiverWindow

        public event EventHandler<ReceiverWindowHandleEventArgs> OnWindowHandleChanged;
        public event EventHandler<ReceiverWindowPositionEventArgs> OnWindowPositionChanged;

        public HWNDWrapper Window
        {
            get
            {
                lock (locker)
                    return receiverWindowInfo.Window;
            }
        }

        public System.Diagnostics.Process Process
        {
            get
            {
                return Window?.Process;
            }
        }

        public HWNDWrapper RootOwnerAncestorWindow
        {
            get
            {
                lock (locker)
                    return receiverWindowInfo.Window?.GetRootOwnerAncestor();
            }
        }

        public System.Diagnostics.Process RootOwnerAncestorProcess
        {
            get
            {
                return RootOwnerAncestorWindow?.Process;
            } 
        }

        public string Title
        {
            get
            {
                lock (locker)
                {
                    // Read from the window on every call, not cached.
                    return Window == null ? string.Empty : WindowUtilities.GetWindowText(Window);
                }
            }
        }

        public RECT Position { get; private set; }

        public ICAWindowGeometry Geometry
        {
            get
            {
                lock (locker)
                    return receiverWindowInfo.WindowGeometry;
            }
        }

        public void Update(IReceiverWindowInfo windowInfo)
        {
            if (windowInfo == null)
                throw new ArgumentNullException("windowInfo", "windowInfo argument is required!");

            HWNDWrapper oldIWindow = null;
            HWNDWrapper newIWindow = null;
            RECT oldRect = new RECT();
            RECT newRect = new RECT();
            ICAWindowGeometry oldIcaGeometry = null;
            ICAWindowGeometry newIcaGeometry = null;

            lock (locker)
            {
                // An equal info is a no-op, so no state changes and no events fire.
                if (receiverWindowInfo.Equals(windowInfo))
                    return;

                oldIWindow = receiverWindowInfo.Window;
                newIWindow = windowInfo.Window;
                oldRect = Position;
                // A null window yields an empty RECT, so moving from a window to none reports an
                // empty position.
                newRect = windowInfo.Window != null ? windowInfo.Window.WindowRect : new RECT();
                oldIcaGeometry = receiverWindowInfo.WindowGeometry;
                newIcaGeometry = windowInfo.WindowGeometry;

                receiverWindowInfo = windowInfo;
                Position = newRect;
            }

            // Raised after the lock is released, so handlers run without holding it.
            if (oldIWindow != newIWindow)
                OnWindowHandleChanged?.Invoke(this, new ReceiverWindowHandleEventArgs(newIWindow));

            // For example, a new geometry with the same rectangle still raises this event.
            if (oldRect != newRect || oldIcaGeometry != newIcaGeometry)
                OnWindowPositionChanged?.Invoke(this, new ReceiverWindowPositionEventArgs(newRect, newIcaGeometry));
        }

        #endregion

        #region Object

        public override string ToString()
        {
            return string.Format("ReceiverWindow: {0}, Position : {1}, Geometry: {2}", Window, Position, Geometry);
        }

        #endregion

        #region Private Members

        private void StartTimer()
        {
            // Drops any earlier timer so that only one polls at a time.
            StopTimer();

            refreshTimer = new DispatcherTimer(DispatcherPriority.Normal, Application.Current.Dispatcher);
            refreshTimer.Interval = System.TimeSpan.FromMilliseconds(500);
            // The tick handler captures only a weak reference, so the running timer does not keep
            // this object alive; after it is collected, the next tick stops the timer.
            var weakSelf = new WeakReference<ReceiverWindow>(this);
            refreshTimer.Tick += (sender, e) =>
            {
                ReceiverWindow self;
                if (!weakSelf.TryGetTarget(out self))
                {
                    ((DispatcherTimer)sender).Stop();
                    return;
                }

                var oldPosition = new RECT();
                var newPosition = new RECT();

                lock (self.locker)
                {
                    oldPosition = self.Position;
                    newPosition = self.receiverWindowInfo.Window != null ? self.receiverWindowInfo.Window.WindowRect : new RECT();
                    self.Position = newPosition;
                }

                // Only the rectangle is compared here; a geometry change is reported only through
                // Update.
                if (oldPosition != newPosition)
                    self.OnWindowPositionChanged?.Invoke(self, new ReceiverWindowPositionEventArgs(newPosition, self.receiverWindowInfo.WindowGeometry));
            };

            refreshTimer.Start();

        }

        private void StopTimer()
        {
            if (refreshTimer != null)
            {
                refreshTimer.Stop();
                refreshTimer = null;
            }
        }

        #endregion
    }
}
