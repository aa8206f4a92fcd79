/*
 * Polls the WPF application's windows on the UI dispatcher, finds UIElements of type T that match
 * a predicate, and keeps them as ControlTracker entries in one shared TrackingCollection. Each
 * refresh builds a fresh collection and passes it to Update on the held one, which yields added
 * and removed sets that raise OnAddWindow and OnRemoveWindow. TrackControls then gathers, for
 * every tracked window, the visible front windows and front controls that overlap it, and hands
 * that list to each ControlTracker. A tracker that reports a change raises
 * OnWindowPositionChanged. StartTracking needs a live application dispatcher, and StopTracking
 * halts polling and reports removal for everything still held.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.WPF.Properties;
using SeldaNix.Windows.Common;

namespace SeldaNix.MediaClient.WPF.WindowTracking
{
    /// <summary>
    /// Called for each matched control to produce the string that becomes its TrackingID in every
    /// event raised for it.
    /// </summary>
    public delegate string TrackingIDCallback(UIElement control);

    /// <summary>
    /// Called for each matched control to produce the TrackingName carried in every event raised
    /// for it.
    /// </summary>
    public delegate string TrackingNameCallback(UIElement control);

    public class WindowTracker
    {
        /// <summary>
        /// Minimum gap between rounds of coverage debug messages in TrackControls. The comparison
        /// there is strictly greater, so a gap of exactly 5 seconds is not enough.
        /// </summary>
        private const uint LogTimeout = 5;                                      // seconds

        /// <summary>
        /// Read from settings in milliseconds once, when the type is initialised. Changing the
        /// setting later does not change the interval of a running or new timer.
        /// </summary>
        private static readonly TimeSpan RefreshTimeout = TimeSpan.FromMilliseconds(Settings.Default.WindowTrackingFrequency);
        
        private readonly ILogger logger;

        /// <summary>
        /// Holds the currently tracked set and also serves as the lock object, so diffing in
        /// RefreshControls and clearing in StopTracking do not interleave.
        /// </summary>
        private readonly TrackingCollection controls = new TrackingCollection();
        
        /// <summary>
        /// Null whenever no polling is running; StartTracking uses this to decide whether to create
        /// a timer.
        /// </summary>
        private DispatcherTimer refreshTimer;
        /// <summary>
        /// Null until the first TrackControls pass, so that first pass always logs coverage.
        /// </summary>
        private DateTime? lastLogTime;

        public event EventHandler<AddWindowEventArgs> OnAddWindow;
        public event EventHandler<RemoveWindowEventArgs> OnRemoveWindow;
        public event EventHandler<WindowPositionChangedEventArgs> OnWindowPositionChanged;

        public BlackList BlackList { get; } = new BlackList();

        /// <summary>
        /// The logger is wrapped in LazyLogger typed for this class; a null facade throws
        /// immediately.
        /// </summary>
        public WindowTracker(ILoggerFacade loggerFacade)
        {
            if (loggerFacade == null)
            {
                throw new ArgumentNullException("loggerFacade", "LoggerFacade argument is required!");
            }
            this.logger = new LazyLogger<WindowTracker>(loggerFacade);
        }

        // Finalizer/destructor
        ~WindowTracker()
        {
            // Stops the timer and raises OnRemoveWindow for controls still held when the tracker
            // is collected.
            StopTracking();
        }

        /// <summary>
        /// The first refresh runs through Dispatcher.Invoke, so a caller on another thread waits
        /// until the initial add events have been raised.
        /// </summary>
        public void StartTracking<T>(Predicate<T> predicate, TrackingIDCallback trackingIDCallback, TrackingNameCallback trackingNameCallback) where T : UIElement
        {
            if (Application.Current == null || Application.Current.Dispatcher == null)
            {
                throw new InvalidOperationException("Application dispatcher is not available");
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                logger.Debug("Start tracking");
                RefreshControls(predicate, trackingIDCallback, trackingNameCallback);
            });

            // A timer is created only if none exists, so a second call while tracking refreshes
            // once with its own arguments, but later ticks keep the first call's predicate and
            // callbacks.
            if (refreshTimer == null)
            {
                // Bound to the application dispatcher so each Tick runs on the UI thread, where
                // the visual tree can be read.
                refreshTimer = new DispatcherTimer(DispatcherPriority.Normal, Application.Current.Dispatcher)
                {
                    Interval = WindowTracker.RefreshTimeout
                };
                refreshTimer.Tick += (sender, e) =>
                    {
                        RefreshControls(predicate, trackingIDCallback, trackingNameCallback);
                    };
                refreshTimer.Start();
            }
        }

        /// <summary>
        /// Raises removal for each held control before clearing, so subscribers see the same
        /// removal events as when a control disappears during a refresh.
        /// </summary>
        public void StopTracking()
        {
            logger.Debug("Stop tracking");
                        
            // Stop the polling timer
            if (refreshTimer != null)
            {
                refreshTimer.Stop();
                refreshTimer = null;
            }

            // Taken after the timer is stopped so no queued tick can diff against the collection
            // while it is being reported and cleared.
            lock (controls)
            {
                foreach (var control in controls.GetControls())
                {
                    OnRemoveWindow?.Invoke(this, new RemoveWindowEventArgs(control.Window, control.TrackingID, control.TrackingName));
                }

                controls.Clear();
            }
        }

        /// <summary>
        /// The visual-tree scan runs outside the lock and only the diff and tracking run inside it.
        /// Any exception is logged here rather than escaping the Tick handler, and the next tick
        /// tries again.
        /// </summary>
        private void RefreshControls<T>(Predicate<T> predicate, TrackingIDCallback trackingIDCallback, TrackingNameCallback trackingNameCallback) where T : UIElement
        {
            try
            {
                // Find the control(s) on the window(s) that need to be tracked.  
                // Create ControlTracker(s) for each of them.
                TrackingCollection newControls = new TrackingCollection();
                // One HWNDWrapper is made per window and shared by all ControlTrackers found in
                // it, which lets TrackControls group controls by window.
                foreach (Window window in Application.Current.Windows)
                {
                    HWNDWrapper hwnd = new HWNDWrapper(window);

                    // This local named controls hides the field only inside this loop; the lock
                    // below refers to the field again.
                    var controls = VisualTreeUtilities.GetChildren<T>(window, predicate);
                    foreach (var control in controls)
                    {
                        TrackableControl trackableControl =
                            new TrackableControl(control, trackingIDCallback, trackingNameCallback);
                        ControlTracker controlTracker = new ControlTracker(trackableControl, hwnd);
                        newControls.Add(controlTracker);
                    }
                }

                lock (controls)
                {
                    TrackingCollection addedControls;
                    TrackingCollection removedControls;
                    // The held collection is brought to match newControls. Entries only in the new
                    // scan come back as added and entries no longer found come back as removed.
                    controls.Update(newControls, out addedControls, out removedControls);

                    // notify added controls
                    foreach (ControlTracker control in addedControls.GetControls())
                    {
                        logger.Debug($"Start tracking {control}");
                        OnAddWindow?.Invoke(this, new AddWindowEventArgs(control.Window, control.TrackingID, control.TrackingName));
                    }

                    // notify removed controls
                    foreach (ControlTracker control in removedControls.GetControls())
                    {
                        logger.Debug($"Stop tracking {control}");
                        OnRemoveWindow?.Invoke(this, new RemoveWindowEventArgs(control.Window, control.TrackingID, control.TrackingName));
                    }

                    // Track controls
                    TrackControls();
                }
            }
            catch (Exception exc)
            {
                logger.Error($"Error while refreshing controls: {exc}");
            }
        }

        /// <summary>
        /// Runs under the lock taken in RefreshControls. canLog is decided once per pass, so a pass
        /// logs all its coverage messages or none. For example, with the last log at 10:00:00, a
        /// pass at 10:00:05 stays silent and a pass at 10:00:06 logs and resets lastLogTime.
        /// </summary>
        private void TrackControls()
        {
            DateTime now = DateTime.Now;
            bool canLog = !lastLogTime.HasValue || now.Subtract(lastLogTime.Value).TotalSeconds > LogTimeout;
            if (canLog)
            {
                lastLogTime = now;
            }

            // Iterate over all windows that contain tracked controls.
            foreach (HWNDWrapper window in controls.GetWindows())
            {
                // Window-level cover is computed once per window and reused for each of its
                // controls.
                WindowGeometry geometry = new WindowGeometry(window);

                // Covering list holds the window-level coverers found here; each control in this
                // window gets its own copy of it, to which only that control's front controls are
                // appended.
                List<VisualGeometry> covering = new List<VisualGeometry>();
                foreach (WindowGeometry frontWindow in geometry.GetFrontWindows())
                {
                    RECT intersection;
                    Intersection intersects = geometry.IntersectsWith(frontWindow, out intersection);
                    // Front windows that do not intersect, or are not visible, are not counted as
                    // cover.
                    if (intersects != SeldaNix.MediaClient.WPF.WindowTracking.Intersection.None && frontWindow.IsVisible)
                    {
                        covering.Add(frontWindow);

                        if (canLog)
                        {
                            string logMessage = intersects == SeldaNix.MediaClient.WPF.WindowTracking.Intersection.Covered ?
                                $"Window: {window} ({geometry.Bound}) is fully covered by another window: {frontWindow.Window.ToDebugString()}" :
                                $"Window: {window} ({geometry.Bound}) is partially covered by another window: {frontWindow.Window.ToDebugString()}. Intersection: {intersection}";
                            logger.Debug(logMessage);
                        }

                        // There's no sense to track this window further if it is fully covered
                        if (intersects == SeldaNix.MediaClient.WPF.WindowTracking.Intersection.Covered)
                        {
                            break;
                        }
                    }
                }

                foreach (ControlTracker controlTracker in controls.GetControls(window))
                {
                    // Front controls are found per control, so siblings in the same window can
                    // have different cover lists.
                    ControlGeometry controlGeometry = new ControlGeometry(controlTracker.Control);
                    List<VisualGeometry> controlCovering = new List<VisualGeometry>(covering);

                    // Same rule as for windows: only visible, intersecting controls are added, and
                    // a full cover ends the scan.
                    foreach (ControlGeometry frontControl in controlGeometry.GetFrontControls())
                    {
                        RECT intersection;
                        Intersection intersects = controlGeometry.IntersectsWith(frontControl, out intersection);
                        if (intersects != SeldaNix.MediaClient.WPF.WindowTracking.Intersection.None && frontControl.IsVisible)
                        {
                            controlCovering.Add(frontControl);

                            if (canLog)
                            {
                                string logMessage = intersects == SeldaNix.MediaClient.WPF.WindowTracking.Intersection.Covered ?
                                    $"Control: {controlTracker} ({controlGeometry.Bound}) is fully covered by another control: {frontControl}" :
                                    $"Control: {controlTracker} ({controlGeometry.Bound}) is partially covered by another control: {frontControl}. Intersection: {intersection}";
                                logger.Debug(logMessage);
                            }

                            // There's no sense to track this control further if it is fully covered
                            if (intersects == SeldaNix.MediaClient.WPF.WindowTracking.Intersection.Covered)
                            {
                                break;
                            }
                        }
                    }

                    // Caught per control, so one failing tracker does not skip the remaining
                    // controls or windows in this pass.
                    try
                    {
                        // Update receives the combined window and control cover. A true result
                        // means a new position was detected, and the tracker's resulting state is
                        // copied into the event.
                        if (controlTracker.Update(controlCovering))
                        {
                            logger.Debug($"New position detected. {controlTracker.ToExtendedString()}");
                            OnWindowPositionChanged?.Invoke(this, new WindowPositionChangedEventArgs(
                                controlTracker.Window,
                                controlTracker.TrackingID,
                                controlTracker.TrackingName,
                                controlTracker.Resolution,
                                controlTracker.Position,
                                controlTracker.IsVisible,
                                controlTracker.ClipRegions
                            ));
                        }
                    }
                    catch (Exception exc)
                    {
                        logger.Error($"Error while tracking window: {exc}");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raised when a control first appears in a refresh. ControlID and ControlName come from the
    /// tracker's TrackingID and TrackingName.
    /// </summary>
    public class AddWindowEventArgs : EventArgs
    {
        public AddWindowEventArgs(HWNDWrapper window, string controlID, string controlName)
        {
            this.Window = window;
            this.ControlID = controlID;
            this.ControlName = controlName;
        }

        public HWNDWrapper Window { get; set; }

        public string ControlID { get; set; }
        
        public string ControlName { get; set; }
    }

    /// <summary>
    /// Raised both when a control drops out of a refresh and for every held control in
    /// StopTracking.
    /// </summary>
    public class RemoveWindowEventArgs : EventArgs
    {
        public RemoveWindowEventArgs(HWNDWrapper window, string controlID, string controlName)
        {
            this.Window = window;
            this.ControlID = controlID;
            this.ControlName = controlName;
        }

        public HWNDWrapper Window { get; set; }

        public string ControlID { get; set; }
        
        public string ControlName { get; set; }
    }

    /// <summary>
    /// WindowRect is filled from the tracker's Position and WindowClip from its ClipRegions,
    /// alongside its Resolution and visibility.
    /// </summary>
    public class WindowPositionChangedEventArgs : EventArgs
    {
        public WindowPositionChangedEventArgs(HWNDWrapper window, string controlID, string controlName, RECT resolution, RECT windowRect, bool isVisible, RegionData windowClip)
        {
            this.Window = window;
            this.ControlID = controlID;
            this.ControlName = controlName;
            this.Resolution = resolution;
            this.WindowRect = windowRect;
            this.IsVisible = isVisible;
            this.WindowClip = windowClip;
        }

        public HWNDWrapper Window { get; set; }

        public string ControlID { get; set; }

        public string ControlName { get; set; }

        public RECT Resolution { get; set; }

        public RECT WindowRect { get; set; }

        public bool IsVisible { get; set; }

        public RegionData WindowClip { get; set; }
    }

    /// <summary>
    /// Result of an intersection test. None means the element is ignored. Overlapped means it is
    /// added as cover and the scan goes on. Covered means it is added and the scan for that window
    /// or control stops.
    /// </summary>
    enum Intersection
    {
        None,
        Overlapped,
        Covered
    }
}
