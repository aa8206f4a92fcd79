/*
 * Public entry point that watches this application's WPF controls and reports where each one is
 * and what covers it. On every dispatcher-timer tick, RefreshControls collects the matching
 * controls of each HwndSource window. It diffs them against the previous set and raises add or
 * remove events. TrackControls then intersects each window with SystemWindowsTracker's front
 * elements and the windows above it, and each control with its front controls. A position event is
 * raised when ControlTracker.Update reports a change. The system tracker runs its own timer and
 * interval.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
namespace SeldaNix.WindowTracking.WindowTracking
{
	#region Source code for WindowTrackerSettings class

	/// <summary>
	/// Window tracker settings data class
	/// </summary>
	public sealed class WindowTrackerSettings
	{
		/// <summary>
		/// Interval of the dispatcher timer that rescans controls. SystemWindowsRefreshTimeout is
		/// the system tracker's timer interval. Both default to 100 ms.
		/// </summary>
		public TimeSpan RefreshTimeout { get; set; } = TimeSpan.FromMilliseconds(100);
		public TimeSpan SystemWindowsRefreshTimeout { get; set; } = TimeSpan.FromMilliseconds(100);
	}
	#endregion

	#region Source code for AddWindowEventArgs class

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
	#endregion

	#region Source code for RemoveWindowEventArgs class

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
	#endregion

	#region Source code for WindowPositionChangedEventArgs class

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
	#endregion

	#region Source code for WindowTracker.TrackabledControlCallback delegate

	/// <summary>
	/// This delegate returns AID for control
	/// </summary>
	/// <param name="control">Control </param>
	/// <returns>Control AID string</returns>
	public delegate string TrackingIDCallback(UIElement control);
	#endregion

	#region Source code for WindowTracker.TrackabledControlCallback delegate

	/// <summary>
	/// This delegate returns control name
	/// </summary>
	/// <param name="control">Control </param>
	/// <returns>Control name string</returns>
	public delegate string TrackingNameCallback(UIElement control);
	#endregion

	#region Source code for IVisualGeometry interface

	/// <summary>
	/// The common shape lets system elements, windows, controls and overlap entries be compared
	/// through Bounds in IntersectElements.
	/// </summary>
	internal interface IVisualGeometry
	{
		RECT Bounds { get; }
		bool IsVisible { get; }

		HWNDWrapper Window { get; }

		HRGNWrapper CreateRegion();

		string ToExtendedString();
	}
	#endregion

	#region Source code for WindowTracker class

	/// <summary>
	/// Tracks clickable UI items
	/// </summary>
	public class WindowTracker
	{
		/// <summary>
		/// Overlapped means the rectangles share some area. Covered means the shared area equals
		/// the whole of the first element.
		/// </summary>
		private enum Intersection
		{
			None,
			Overlapped,
			Covered
		}

		private readonly ILogger logger = null;

		/// <summary>
		/// Guarded by lock(this.controls) in both RefreshControls and StopTracking. Add, remove and
		/// position events are raised while that lock is held.
		/// </summary>
		private readonly TrackingCollection controls = new TrackingCollection();
		private readonly WindowTrackerSettings windowTrackerSettings = null;

		private SystemWindowsTracker systemWindowsTracker = null;
		private DispatcherTimer refreshTimer = null;

		public event EventHandler<AddWindowEventArgs> OnAddWindow;
		public event EventHandler<RemoveWindowEventArgs> OnRemoveWindow;
		public event EventHandler<WindowPositionChangedEventArgs> OnWindowPositionChanged;

		/// <summary>
		/// Uses default settings. A null loggerFacade is rejected by the chained constructor before
		/// this body runs.
		/// </summary>
		public WindowTracker(ILoggerFacade loggerFacade) :
			this(new WindowTrackerSettings(), loggerFacade)
		{
			if (loggerFacade == null)
			{
				throw new ArgumentNullException("loggerFacade", "LoggerFacade argument is required!");
			}

			this.windowTrackerSettings = new WindowTrackerSettings();
			this.systemWindowsTracker = new SystemWindowsTracker(loggerFacade);

			this.logger = new LazyLogger<WindowTracker>( loggerFacade );
		}

		public WindowTracker(WindowTrackerSettings windowTrackerSettings, ILoggerFacade loggerFacade)
		{
			if (loggerFacade == null)
			{
				throw new ArgumentNullException("loggerFacade", "LoggerFacade argument is required!");
			}

			// Null settings fall back to the defaults.
			this.windowTrackerSettings = windowTrackerSettings ?? new WindowTrackerSettings();
			this.systemWindowsTracker = new SystemWindowsTracker(loggerFacade);

			this.logger = new LazyLogger<WindowTracker>( loggerFacade );
		}

		~WindowTracker()
		{
			this.StopTracking();
		}

		/// <summary>
		/// Start tracking controls
		/// </summary>
		/// <exception cref="InvalidOperationException"> Application dispatcher is not available.</exception>
		public void StartTracking<T>(TrackingIDCallback trackingIDCallback, TrackingNameCallback trackingNameCallback) where T : UIElement
		{
			this.StartTracking<T>(null, null, trackingIDCallback, trackingNameCallback);
		}
		/// <summary>
		/// The first refresh runs synchronously on the dispatcher through Invoke, so add events for
		/// existing controls fire before this returns. The timer is created only once. A later call
		/// runs one refresh with its own arguments, but ticks keep using the first call's
		/// predicates and callbacks.
		/// </summary>
		public void StartTracking<T>(Predicate<T> elementPredicate, Predicate<T> childrenPredicate, TrackingIDCallback trackingIDCallback, TrackingNameCallback trackingNameCallback) where T : UIElement
		{
			if (Application.Current == null || Application.Current.Dispatcher == null)
			{
				throw new InvalidOperationException("Application dispatcher is not available");
			}

			this.systemWindowsTracker.StartTracking(this.windowTrackerSettings.SystemWindowsRefreshTimeout);
			Application.Current.Dispatcher.Invoke( () =>
			{
				logger.Debug("Start tracking");
				this.RefreshControls(elementPredicate, childrenPredicate, trackingIDCallback, trackingNameCallback);
			});

			// Start refresh timer
			if (this.refreshTimer == null)
			{
				this.refreshTimer = new DispatcherTimer(DispatcherPriority.Normal, Application.Current.Dispatcher)
				{
					Interval = this.windowTrackerSettings.RefreshTimeout
				};
				this.refreshTimer.Tick += (sender, e) =>
				{
					this.RefreshControls(elementPredicate, childrenPredicate, trackingIDCallback, trackingNameCallback);
				};
				this.refreshTimer.Start();
			}
		}
		/// <summary>
		/// Stop tracking controls
		/// </summary>
		public void StopTracking()
		{
			// A remove event is raised for every tracked control before the collection is emptied,
			// so a later StartTracking reports them all as added again.
			logger.Debug("Stop tracking");

			// Stop system windows tracker
			this.systemWindowsTracker.StopTracking();

			// Stop refresh timer
			this.refreshTimer?.Stop();
			this.refreshTimer = null;

			lock (this.controls)
			{
				foreach (ControlTracker trackingInfo in this.controls.GetControls())
				{
					this.OnRemoveWindow?.Invoke(this, new RemoveWindowEventArgs(trackingInfo.Window, trackingInfo.TrackingID, trackingInfo.TrackingName));
				}
				this.controls.Clear();
			}
		}

		// Refresh controls timer method
		private void RefreshControls<T>(Predicate<T> elementPredicate, Predicate<T> childrenPredicate, TrackingIDCallback trackingIDCallback, TrackingNameCallback trackingNameCallback) where T : UIElement
		{
			// Any exception is logged and swallowed, so one bad tick does not stop the timer.
			try
			{
				// Track new controls
				TrackingCollection refreshedControls = new TrackingCollection();
				foreach ( PresentationSource presSource in PresentationSource.CurrentSources )
				{
					Visual rootVisual = presSource?.RootVisual;
					// Only sources backed by an HwndSource with a non-zero handle are scanned.
					// Other presentation sources are skipped.
					HwndSource hwnd = ( rootVisual != null ) ? PresentationSource.FromVisual( rootVisual ) as HwndSource : null;
					if ( hwnd != null && hwnd.Handle != IntPtr.Zero )
					{
						HWNDWrapper window = new HWNDWrapper( hwnd.Handle );
						foreach ( T control in VisualTreeUtilities.GetChildren(rootVisual, elementPredicate, childrenPredicate ) )
						{
							ControlTracker trackingInfo = new ControlTracker(new TrackableControl(control, trackingIDCallback, trackingNameCallback), window);
							refreshedControls.Add(trackingInfo);
						}
					}
				}

				lock (this.controls)
				{
					// Update control list
					this.controls.Update(refreshedControls, out TrackingCollection added, out TrackingCollection removed);

					// Notify about added controls
					foreach (ControlTracker trackingInfo in added.GetControls())
					{
						this.logger.Debug($"Start tracking {trackingInfo}");
						this.OnAddWindow?.Invoke(this, new AddWindowEventArgs(trackingInfo.Window, trackingInfo.TrackingID, trackingInfo.TrackingName));
					}

					// Notify about removed controls
					foreach (ControlTracker trackingInfo in removed.GetControls())
					{
						this.logger.Debug($"Stop tracking {trackingInfo}");
						this.OnRemoveWindow?.Invoke(this, new RemoveWindowEventArgs(trackingInfo.Window, trackingInfo.TrackingID, trackingInfo.TrackingName));
					}

					// Check overlap
					this.TrackControls();
				}
			}
			catch (Exception e)
			{
				this.logger.Error($"Error while refreshing controls: {e}");
			}
		}

		/// <summary>
		/// For each window, candidates are system elements first and then windows above it. The
		/// scan stops at the first visible element that fully covers the window, keeping only that
		/// element. The resulting list is shared as the starting point for every control in that
		/// window.
		/// </summary>
		private void TrackControls()
		{
			foreach (var window in this.controls.GetWindows())
			{
				var windowGeometry = new WindowGeometry(window);
				var topElements = new List<IVisualGeometry>();
				topElements.AddRange(this.systemWindowsTracker.GetFrontElements());
				topElements.AddRange(windowGeometry.GetFrontWindows());

				var overlapInfoList = new List<OverlapInfo>();
				var enough = false;
				foreach (var visual in topElements)
				{
					var intersection = IntersectElements(windowGeometry, visual, out var result);
					// The intersection is computed before the visibility test, but invisible
					// elements are skipped either way.
					if (intersection == Intersection.None || !visual.IsVisible)
					{
						continue;
					}

					if (intersection == Intersection.Covered)
					{
						// A full cover makes earlier partial overlaps irrelevant, so only the
						// covering element is kept.
						overlapInfoList.Clear();
						enough = true;
					}

					// Store overlap
					overlapInfoList.Add(new OverlapInfo(visual, result, intersection == Intersection.Covered));

					if (enough)
					{
						break;
					}
				}

				foreach (var tracker in this.controls.GetControls(window))
				{
					var controlGeometry = new ControlGeometry(tracker.Control);

					// Each control gets its own copy, so overlaps from one control's front
					// controls never reach its siblings.
					var overlapInfoListForControl = new List<OverlapInfo>(overlapInfoList);
					// When the window is fully covered, the per-control scan is skipped and the
					// single cover is reported.
					if (!enough)
					{
						foreach (var child in controlGeometry.GetFrontControls())
						{
							var intersection = IntersectElements(controlGeometry, child, out var result);
							if (intersection == Intersection.None || !child.IsVisible)
							{
								continue;
							}

							if (intersection == Intersection.Covered)
							{
								overlapInfoListForControl.Clear();
							}

							// Store overlap
							overlapInfoListForControl.Add(new OverlapInfo(child, result, intersection == Intersection.Covered));

							// Determinate if result is enough
							if (intersection == Intersection.Covered)
							{
								break;
							}
						}
					}

					// Update control with new overlap data
					try
					{
						// Only trackers whose Update returns true raise a position event. An
						// exception here is caught per control, so the remaining controls are
						// still processed.
						if (tracker.Update(overlapInfoListForControl))
						{
							this.LogOverlapped(tracker, overlapInfoListForControl);
							this.logger.Debug($"New position detected. {tracker.ToExtendedString()}");
							// Notify that control position is changed
							this.OnWindowPositionChanged?.Invoke(this,
								new WindowPositionChangedEventArgs(tracker.Window, tracker.TrackingID, tracker.TrackingName, 
									tracker.Resolution, tracker.Position, tracker.IsVisible, tracker.ClipRegions));
						}
					}
					catch (Exception e)
					{
						this.logger.Error($"Error while tracking window: {e}");
					}
				}
			}
		}

		/// <summary>
		/// Example: first (0,0,100,100) and second (50,50,200,200) intersect in (50,50,100,100).
		/// That differs from the first element's bounds, so the result is Overlapped. A second
		/// element of (-10,-10,300,300) yields (0,0,100,100), so the result is Covered.
		/// </summary>
		private static Intersection IntersectElements(IVisualGeometry firstElement, IVisualGeometry secondElement, out RECT result)
		{
			if (RECT.Intersect(out result, firstElement.Bounds, secondElement.Bounds))
			{
				return !result.Equals(firstElement.Bounds) ? Intersection.Overlapped : Intersection.Covered;
			}
			else
			{
				return Intersection.None;
			}
		}

		private void LogOverlapped(ControlTracker tracker, List<OverlapInfo> overlapList)
		{
			var text = new StringBuilder();
			text.Append($"{tracker.ToExtendedString()} is overlapped by {overlapList.Count} element(s)");
			// With an empty list, only the header line is logged.
			if (overlapList.Count > 0)
			{
				foreach (var info in overlapList)
				{
					var measure = info.IsFullyCovered ? "fully" : "partially";
					text.Append($"\n    {measure} covered by {info.Element.ToExtendedString()}");
				}
			}
			this.logger.Debug(text.ToString());
		}

		/// <summary>
		/// Forwards every IVisualGeometry member to the wrapped element. It adds the intersection
		/// rectangle and a full-cover flag, so overlap entries can be passed wherever geometry is
		/// expected.
		/// </summary>
		private class OverlapInfo : IVisualGeometry
		{
			public OverlapInfo(IVisualGeometry element, RECT intersectionBounds, bool isFullyCovered)
			{
				if (element == null)
				{
					throw new ArgumentNullException("element", "Element argument is required!");
				}

				this.Element = element;
				this.IntersectionBounds = intersectionBounds;
				this.IsFullyCovered = isFullyCovered;
			}

			public IVisualGeometry Element { get; }
			public RECT IntersectionBounds { get; }
			public bool IsFullyCovered { get; }
			public RECT Bounds => this.Element.Bounds;
			public bool IsVisible => this.Element.IsVisible;
			public HWNDWrapper Window => this.Element.Window;

			public HRGNWrapper CreateRegion()
			{
				return this.Element.CreateRegion();
			}

			public string ToExtendedString()
			{
				return this.Element.ToExtendedString();
			}
		}
	}
	#endregion
}
