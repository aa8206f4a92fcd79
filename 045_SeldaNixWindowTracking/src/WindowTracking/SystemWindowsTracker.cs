/*
 * Keeps a snapshot of shell and other topmost elements that may lie in front of the host's
 * windows, rebuilt on a timer for use in overlap checks. StartTracking subscribes to session
 * switches, starts the desktop switch detector and the process cache, then starts a timer whose
 * ticks call Refresh. StopTracking undoes each of these steps. Refresh rebuilds systemElements
 * under locker, and GetFrontElements copies the list under the same lock, so readers on other
 * threads never see a half-built list. While the session is locked or a secure desktop is active,
 * the list holds a single ScreenGeometry instead of individual windows.
 */
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Utilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Automation;

namespace SeldaNix.WindowTracking.WindowTracking
{
    /// <summary>
	/// Tracker for system windows
	/// </summary>
	#region Source code for SystemWindowsTracker class
	internal class SystemWindowsTracker
	{
		/// <summary>
		/// Handed to ProcessCache.Start. The cache supplies the process names that the
		/// notification-window handler compares against.
		/// </summary>
		private static readonly TimeSpan ProcessCacheInterval = TimeSpan.FromSeconds(5);

		private readonly ILogger logger = null;
		/// <summary>
		/// Serializes Refresh, which runs on timer threads, with GetFrontElements callers.
		/// </summary>
		private readonly object locker = new object();
		/// <summary>
		/// Cleared and refilled by every Refresh. It is only read through copies.
		/// </summary>
		private readonly List<IVisualGeometry> systemElements = new List<IVisualGeometry>();
		private readonly DesktopSwitchDetector desktopSwitchDetector = new DesktopSwitchDetector();

		private Timer refreshTimer = null;
		private ProcessCache processCache = new ProcessCache();
		/// <summary>
		/// Volatile because these flags are written by the session-switch handler and the detector
		/// callback but read on timer threads. The screen counts as locked if either flag is set.
		/// </summary>
		private volatile bool isSessionLocked = false;
		private volatile bool isSecureDesktop = false;

		public SystemWindowsTracker(ILoggerFacade loggerFacade)
		{
			this.logger = new LazyLogger<SystemWindowsTracker>( loggerFacade );
		}

		~SystemWindowsTracker()
		{
			this.StopTracking();
		}

		/// <summary>
		/// Start tracking system windows
		/// </summary>
		public void StartTracking(TimeSpan refreshInterval)
		{
			// SystemEvents is static, so this subscription keeps the instance reachable until
			// StopTracking removes it.
			SystemEvents.SessionSwitch += OnSessionSwitch;

			desktopSwitchDetector.Start((isSecure) =>
			{
				this.isSecureDesktop = isSecure;
			});

			this.processCache.Start(ProcessCacheInterval);

			// Start refresh timer
			this.refreshTimer = new Timer(refreshInterval.TotalMilliseconds);
			// System.Timers.Timer raises Elapsed on thread-pool threads, so a slow refresh can
			// overlap the next tick. The lock inside Refresh runs them one after another.
			this.refreshTimer.Elapsed += (sender, e) => { this.Refresh(); };
			this.refreshTimer.Start();
		}
		/// <summary>
		/// Stop tracking system windows
		/// </summary>
		public void StopTracking()
		{
			// The null-conditional timer calls let this run before StartTracking or a second time
			// without throwing.
			SystemEvents.SessionSwitch -= OnSessionSwitch;
			this.desktopSwitchDetector.Stop();
			this.processCache.Stop();
			// Stop refresh timer
			this.refreshTimer?.Stop();
			this.refreshTimer?.Dispose();
			this.refreshTimer = null;
		}

		public IEnumerable<IVisualGeometry> GetFrontElements()
		{
			// The copy lets callers enumerate while a later Refresh clears and refills the shared
			// list.
			List<IVisualGeometry> tracker = new List<IVisualGeometry>();
			lock (this.locker)
			{
				tracker.AddRange(this.systemElements);
			}
			return tracker;
		}

		#region Private methods

		private bool IsScreenLocked
		{
			get { return this.isSessionLocked || this.isSecureDesktop; }
		}

		private void Refresh()
		{
			lock (this.locker)
			{
				this.systemElements.Clear();
				// Covers both a locked session and a secure desktop, so that case does not depend
				// on which window is in front.
				if (this.IsScreenLocked)
				{
					// ignore other windows if screen is locked
					this.systemElements.Add(new ScreenGeometry());
					return;
				}

				// May be null. Each handler below then returns without adding anything.
				HWNDWrapper desktopWindow = HWNDWrapper.DesktopWindow;

				// Each handler runs in its own try block, so an exception in one still lets the
				// later ones run. Elements added before the throw stay in the list.
				bool isStartWindowVisible = false;
				try
				{
					isStartWindowVisible = this.HandleStartWindow( desktopWindow );
				}
				catch (Exception e)
				{
					this.logger.Error($"Error handling Start / Toast Notification window: {e}");
				}

				try
				{
					this.HandleShellWindows( desktopWindow );
				}
				catch (Exception e)
				{
					this.logger.Error($"Error handling Shell Tray window: {e}");
				}

				try
				{
					this.HandleSlackNotificationWindow( desktopWindow );
				}
				catch (Exception e)
				{
					this.logger.Error($"Error handling slack notification window: {e}");
				}

				try
				{
					// Runs last because it skips windows already added above, and because it needs
					// the Start result to decide its exclusion.
					this.HandleForegroundWindow( isStartWindowVisible );
				}
				catch (Exception e)
				{
					this.logger.Error($"Error handling foreground window: {e}");
				}
			}
		}

		/// <summary>
		/// Scans visible, uncloaked CoreWindow children of the desktop. For each, it adds the first
		/// direct automation child whose id matches either name. It returns true only if one of the
		/// matches carried the SplitViewFrameXAMLWindow id.
		/// </summary>
		private bool HandleStartWindow(HWNDWrapper desktopWindow)
		{
			if (desktopWindow == null)
			{
				return false;
			}

			bool startWindowVisible = false;
			var windowCondition = new OrCondition(
				new PropertyCondition(AutomationElement.AutomationIdProperty, "SplitViewFrameXAMLWindow"),
				new PropertyCondition(AutomationElement.AutomationIdProperty, "NormalToastView"));
			foreach (var window in desktopWindow.FindChildren("Windows.UI.Core.CoreWindow"))
			{
				if (window.IsVisible && !window.IsCloacked)
				{
					var autoElement = AutomationElement.FromHandle(window);
					if (autoElement != null)
					{
						// TreeScope.Children limits the search to direct children. Only the first
						// match is taken, so each window adds at most one element.
						var windowElement = autoElement.FindFirst(TreeScope.Children, windowCondition);
						if (windowElement != null)
						{
							if (string.Equals(windowElement.Current.AutomationId, "SplitViewFrameXAMLWindow"))
							{
								startWindowVisible = true;
							}

							this.systemElements.Add(new AutomationGeometry(window, windowElement));
						}
					}
				}
			}
			return startWindowVisible;
		}

		private void HandleShellWindows(HWNDWrapper desktopWindow)
		{
			if (desktopWindow == null)
			{
				return;
			}

			var shellWindow = desktopWindow.FindWindow( null, "Shell_TrayWnd" );
			// A window is added only when it is found, visible and not cloaked. The overlay window
			// below is checked the same way.
			if (shellWindow != null && shellWindow.IsVisible && !shellWindow.IsCloacked)
			{
				this.systemElements.Add(new WindowGeometry(shellWindow));
			}

			var taskListOverlayWindow = desktopWindow.FindWindow(null, "TaskListOverlayWnd");
			if (taskListOverlayWindow != null && taskListOverlayWindow.IsVisible && !taskListOverlayWindow.IsCloacked)
			{
				this.systemElements.Add(new WindowGeometry(taskListOverlayWindow));
			}
		}

		/// <summary>
		/// Adds the foreground window only when it has the TOPMOST extended style, belongs to
		/// another process, is not already listed, and is not the excluded search window.
		/// </summary>
		private void HandleForegroundWindow(bool isStartWindowVisible)
		{
			var foregroundWindow = HWNDWrapper.ForegroundWindow;
			if (foregroundWindow != null && (foregroundWindow.ExStyle & (int)ExtendedWindowStyles.TOPMOST) != 0)
			{
				// Windows of this process are left out so the host's own windows are not counted
				// as covering its controls.
				var bjmProcessId = Process.GetCurrentProcess().Id;
				var foregroundProcessId = foregroundWindow.ProcessID;

				// Example: with Start visible, a foreground CoreWindow owned by SearchUI gives
				// exclude = true and is not added. With Start hidden, the same window is added.
				var exclude = isStartWindowVisible && foregroundWindow.ClassName == "Windows.UI.Core.CoreWindow" && foregroundWindow.Process?.ProcessName == "SearchUI";
				if (!exclude && foregroundProcessId != bjmProcessId && !this.systemElements.Exists(x => x.Window == foregroundWindow))
				{
					this.systemElements.Add(new WindowGeometry(foregroundWindow));
				}
			}
		}

		/// <summary>
		/// For each desktop child of this class, it skips windows that are not topmost or whose
		/// cached process name does not match. It then drills two levels into the automation tree
		/// for an on-screen element and adds that element's geometry.
		/// </summary>
		private void HandleSlackNotificationWindow(HWNDWrapper desktopWindow)
		{
			if (desktopWindow == null)
			{
				return;
			}

			foreach (var window in desktopWindow.FindChildren("Chrome_WidgetWin_1"))
			{
				var checkTopmost = (window.ExStyle & (int)ExtendedWindowStyles.TOPMOST) != 0;
				if (!checkTopmost)
				{
					continue;
				}

				// The result is null when the process is missing from the cache or has no name.
				// Null is treated the same as a mismatch.
				var checkSlack = this.processCache.GetProcessById(window.ProcessID)?.ProcessName?.Equals("slack");
				if (!checkSlack.HasValue || !checkSlack.Value)
				{
					continue;
				}

				var prop1 = new PropertyCondition(AutomationElement.IsOffscreenProperty, false);
				var prop2 = new PropertyCondition(AutomationElement.ClassNameProperty, "Chrome_RenderWidgetHostHWND");
				var chromeElement = AutomationElement.FromHandle(window);
				// First it finds a child that is both on screen and of the render-widget class,
				// then that child's first on-screen child. A null at any step ends the chain.
				var element = chromeElement?.FindFirst(TreeScope.Children, new AndCondition(prop1, prop2))?.FindFirst(TreeScope.Children, prop1);
				if (element == null)
				{
					continue;
				}

				this.systemElements.Add(new AutomationGeometry(window, element));
			}
		}

		private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
		{
			logger.Debug($"OnSessionSwitch: {e.Reason}");
			// Other switch reasons leave the flag as it was.
			if (e.Reason == SessionSwitchReason.SessionLock)
			{
				this.isSessionLocked = true;
			}
			else if (e.Reason == SessionSwitchReason.SessionUnlock)
			{
				this.isSessionLocked = false;
			}
		}

		#endregion
	}
	#endregion
}
