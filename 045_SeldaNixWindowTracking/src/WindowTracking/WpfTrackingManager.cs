/*
 * WPF implementation of TrackingManager. A DispatcherTimer on the application dispatcher calls the
 * base Track every RefreshTimeout. The manager lists this process's visible WPF windows and makes
 * a WpfWindowTracker for each one. A single DesktopTracker supplies the desktop-level areas that
 * cover them. Application.Current must exist at construction, and Tick handlers run on that
 * dispatcher's thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;

using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.WindowTracking.DTOs;

namespace SeldaNix.WindowTracking.WindowTracking
{
    public class WpfTrackingManager : TrackingManager
    {
        private readonly ILoggerFacade loggerFacade;
        private readonly ILogger logger;

        private readonly DesktopTracker desktopTracker;
        private readonly DispatcherTimer trackingTimer;

        public WpfTrackingManager(TrackingSettings trackingSettings, ILoggerFacade loggerFacade)
            : base(loggerFacade)
        {
            if (trackingSettings == null)
            {
                throw new ArgumentNullException(nameof(trackingSettings), $"Argument `{nameof(trackingSettings)}` is required!");
            }

            this.loggerFacade = loggerFacade ?? throw new ArgumentNullException(nameof(loggerFacade), $"Argument `{nameof(loggerFacade)}` is required!");
            this.logger = new LazyLogger<WpfTrackingManager>(loggerFacade);

            // Creating it already subscribes to session events and turns the screen reader flag
            // on, even before tracking starts.
            this.desktopTracker = new DesktopTracker(loggerFacade);
            this.trackingTimer = new DispatcherTimer(DispatcherPriority.Normal, Application.Current.Dispatcher);
            this.trackingTimer.Interval = trackingSettings.RefreshTimeout;
            // base.Track calls TrackingManager's own implementation directly and bypasses any
            // override.
            this.trackingTimer.Tick += (sender, e) => { base.Track(); };
        }

        protected override void StartTrackingTimer()
        {
            this.trackingTimer.Start();
        }

        protected override void StopTrackingTimer()
        {
            this.trackingTimer.Stop();
        }

        protected override IEnumerable<HWNDWrapper> GetApplicationWindows()
        {
            // CurrentSources is a non-generic sequence, so each item is cast and checked before
            // use.
            foreach (var source in PresentationSource.CurrentSources)
            {
                var presentationSource = source as PresentationSource;
                if (presentationSource != null)
                {
                    var rootVisual = presentationSource?.RootVisual as UIElement;
                    if (rootVisual != null)
                    {
                        var hwndSource = PresentationSource.FromVisual(rootVisual) as HwndSource;
                        // A source without a window handle cannot be tracked as a window.
                        if (hwndSource != null && hwndSource.Handle != IntPtr.Zero)
                        {
                            var window = new HWNDWrapper(hwndSource.Handle);
                            // Hidden, cloaked or transparent windows are left out.
                            if (window.IsVisible &&
                                !window.IsCloacked &&
                                !window.IsTransparent)
                            {
                                yield return window;
                            }
                        }
                    }
                }
            }
        }

        protected override WindowTracker CreateWindowTracker(HWNDWrapper hwnd, TrackingCollection trackings)
        {
            return new WpfWindowTracker(hwnd, trackings, this.loggerFacade);
        }

        

        protected override IEnumerable<NamedRect> GetForegroundRects()
        {
            return this.desktopTracker.GetFrontElements();
        }

        protected override void InvokeOnDispatcher(Action action)
        {
            // Invoke is synchronous: the caller blocks until the action has finished on the UI
            // thread.
            Application.Current.Dispatcher.Invoke(action);
        }
    }
}
