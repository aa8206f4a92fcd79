/*
 * Shows a toolbar window over a chosen monitor inside a maximized border window, and keeps the
 * bar's horizontal place as the border resizes. ShowInfoBar checks its arguments, and
 * ShowInfoBarInternal finds the monitor. Then, on the UI dispatcher, it drops any earlier bar and
 * builds three windows in a chain of ownership: a hidden helper window, the border, and the bar.
 * The bar's view model is made when the bar loads, and the Update methods swap its settings only
 * while a bar is active. A drag stores the bar's place as a fraction of the free width, and
 * BorderSizeChanged reapplies that fraction; RemoveInfoBar and Dispose tear the windows down.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using SeldaNix.AppUI.DTOs.Collaboration;
using SeldaNix.AppUI.DTOs.ContentSharing;
using SeldaNix.AppUI.ViewModels.Collaboration;
using SeldaNix.AppUI.Views;
using SeldaNix.Common.UI.Services;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows.Common.Native;
using SeldaNix.Windows.Common.Utilities;
using SeldaNix.Common.Utilities;

namespace SeldaNix.AppUI.Managers.Collaboration
{
    public class InformationBarManager : IDisposable
    {
        private readonly ILogger logger = new LazyLogger<InformationBarManager>();
        
        private InfoBarWindow infoBarWindow;
        /// <summary>
        /// Both fields are null whenever no bar is shown. The view model also stays null until the
        /// bar raises Loaded.
        /// </summary>
        private GenericInformationBarViewModel informationBarViewModel;

        /// <summary>
        /// The border is the maximized frame window that owns the bar. Its own owner is the hidden
        /// helper window, which RemoveInfoBar closes along with it.
        /// </summary>
        private BorderWindow border;

        /// <summary>
        /// This flag is set to true only at the end of a successful show and back to false by
        /// RemoveInfoBar, both on the dispatcher thread.
        /// </summary>
        private bool isActive;

        public bool IsActive => isActive;

        /// <summary>
        /// This property is null when no bar is shown or before the bar has loaded.
        /// </summary>
        public Collection<ToolBarElementSettings> CurrentToolBarActionsSettings => informationBarViewModel?.ToolBarActions;

        /// <summary>
        /// The bar's left offset as a fraction of the width left beside it: 0 is flush left and 1
        /// is flush right. It is reset to 0.5 each time a bar is created.
        /// </summary>
        private double infoBarPositionRatio;

        /// <summary>
        /// Returns false and logs when the device name is blank or either anchor is null. A null
        /// action list is turned into an empty one. Any bar already shown is replaced.
        /// </summary>
        public bool ShowInfoBar(
            string deviceName,
            bool excludeFromCapture,
            ToolBarElementSettings leftAchorSettings,
            ToolBarElementSettings rightAnchorSettings,
            params ToolBarElementSettings[] actionsParams)
        {
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                logger.Error("deviceName is null or empty");
                return false;
            }

            if (leftAchorSettings == null)
            {
                logger.Error("leftAchorSettings is null");
                return false;
            }

            if (rightAnchorSettings == null)
            {
                logger.Error("rightAnchorSettings is null");
                return false;
            }

            if (actionsParams == null)
            {
                actionsParams = new ToolBarElementSettings[0];
            }

            return ShowInfoBarInternal(
                deviceName,
                excludeFromCapture,
                leftAchorSettings,
                rightAnchorSettings,
                actionsParams);
        }

        /// <summary>
        /// Update actions on info bar
        /// </summary>
        /// <param name="actionsParams">Params seq</param>
        /// <returns>True if successful</returns>
        public bool UpdateActions(params ToolBarElementSettings[] actionsParams)
        {
            // Dispatcher.Invoke runs the lambda inline when called on the UI thread and blocks
            // otherwise, so the flag and the view model are read on the thread that writes them.
            return Application.Current.Dispatcher.Invoke(() =>
            {
                //If we are active we just update actions
                if (!isActive || informationBarViewModel == null)
                {
                    return false;
                }

                // The whole collection is replaced rather than edited, so calling with no actions
                // clears the toolbar.
                informationBarViewModel.ToolBarActions = new ObservableCollection<ToolBarElementSettings>(actionsParams);
                return true;
            });
        }

        public bool UpdateLeftAnchor(ToolBarElementSettings leftAchorSettings)
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                if (!isActive || informationBarViewModel == null)
                {
                    return false;
                }

                // A null anchor is stored as given; only ShowInfoBar checks anchors for null.
                informationBarViewModel.LeftAnchorSettings = leftAchorSettings;
                return true;
            });
        }

        public bool UpdateRightAnchor(ToolBarElementSettings rightAnchorSettings)
        {
            return Application.Current.Dispatcher.Invoke(() =>
            {
                if (!isActive || informationBarViewModel == null)
                {
                    return false;
                }

                informationBarViewModel.RightAnchorSettings = rightAnchorSettings;
                return true;
            });
        }

        /// <summary>
        /// Remove info bar
        /// </summary>
        public void RemoveInfoBar()
        {
            // Can be called when nothing is shown: each window is checked before it is closed, and
            // the flag and view model are cleared either way.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (border != null)
                {
                    // The owner is read before Close so the hidden helper window made in
                    // ShowInfoBarInternal can be closed after the border.
                    var borderOwner = border.Owner;
                    // Unhooking removes the border's reference back to this manager before the
                    // window is closed.
                    border.SizeChanged -= BorderSizeChanged;
                    border.Close();
                    borderOwner?.Close();
                    border = null;
                }

                if (infoBarWindow != null)
                {
                    infoBarWindow.OnDragCompleted -= this.InfoBarWindowOnDragCompleted;
                    infoBarWindow.Close();
                    infoBarWindow = null;
                }

                informationBarViewModel = null;
                isActive = false;
            });
        }

        /// <summary>
        /// Runs on the caller's thread and does nothing when no border exists.
        /// </summary>
        public void UpdateBorderColor(Brush brush)
        {
            if (border != null)
            {
                border.BorderColor = brush;
            }
        }

        private bool ShowInfoBarInternal(
            string deviceName,
            bool excludeFromCapture,
            ToolBarElementSettings leftAchorSettings,
            ToolBarElementSettings rightAnchorSettings,
            params ToolBarElementSettings[] actionsParams)
        {
            // The monitor is looked up before the dispatcher is used, so an unknown device name
            // returns false without removing a bar that is already shown.
            var monitor =
                MonitorUtilities.GetMonitors()
                    .FirstOrDefault(x => x.DeviceName == deviceName);

            if (monitor == null)
            {
                logger.Error($"Could not find monitor by device name {deviceName}");
                return false;
            }

            return Application.Current.Dispatcher.Invoke(() =>
            {
                // This code already runs on the dispatcher, so this nested Invoke runs inline. It
                // clears the previous bar before the new windows are built.
                RemoveInfoBar();
                // A 1x1 tool window far off screen that only serves as the border's owner. It is
                // shown first because WPF accepts only a window that has been shown as an Owner.
                // It is then hidden before the border appears.
                var borderPrepWindow = new Window
                {
                    Top = int.MinValue,
                    Left = int.MinValue,
                    Width = 1,
                    Height = 1,
                    ShowActivated = false,
                    ShowInTaskbar = false,
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    WindowState = WindowState.Normal,
                    WindowStyle = WindowStyle.ToolWindow
                };

                borderPrepWindow.Show();

                string automationName = "BJNBorder";
                // The border starts at 10x10; the SourceInitialized handler below moves it and
                // maximizes it.
                border = new BorderWindow
                {
                    Title = automationName,
                    WindowStartupLocation = WindowStartupLocation.Manual,
                    WindowState = WindowState.Normal,
                    ShowActivated = false,
                    Width = 10,
                    Height = 10,
                    Owner = borderPrepWindow
                };
                // The title and the UI Automation name are set to the same string.
                AutomationProperties.SetName(border, automationName);

                // This runs once the window handle exists but before the window appears. It moves
                // the border to the target monitor's top-left corner without resizing or
                // activating it, so the maximize that follows fills that monitor.
                border.SourceInitialized += (sender, args) =>
                {
                    var windowHandle = new WindowInteropHelper(border).Handle;

                    WindowNativeMethods.SetWindowPos(
                        windowHandle,
                        IntPtr.Zero,
                        monitor.Info.Monitor.Left,
                        monitor.Info.Monitor.Top,
                        0, 0,
                        SWP.NOZORDER | SWP.NOSIZE | SWP.NOACTIVATE);

                    border.WindowState = WindowState.Maximized;
                    border.BringWindowToTop();
                };

                // The border is always excluded from capture, whatever excludeFromCapture says;
                // that flag only affects the bar.
                border.SourceInitialized +=
                    (object o, EventArgs args) =>
                    {
                        ServiceLocator<IContentShareWindowExclusionService>.Instance.SetExclusionFlags(
                            border,
                            ContentShareExclusionFlags.ExcludeFromCapture);
                    };
                border.SizeChanged += this.BorderSizeChanged;

                // The helper only has to be the owner, so it is hidden before the border is shown.
                borderPrepWindow.Hide();
                border.Show();

                // The bar is owned by the border, so it stays above it and starts centered over
                // it.
                infoBarWindow = new InfoBarWindow
                {
                    Owner = border,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    ShowInTaskbar = false,
                    ShowActivated = false
                };

                // The view model exists only from this point on, so Update calls that run before
                // Loaded return false even though IsActive is already true.
                infoBarWindow.Loaded += (sender, args) =>
                {
                    informationBarViewModel = new GenericInformationBarViewModel(
                        leftAchorSettings,
                        rightAnchorSettings,
                        new ObservableCollection<ToolBarElementSettings>(actionsParams));
                    infoBarWindow.DataContext = informationBarViewModel;
                };

                infoBarWindow.SourceInitialized += (sender, args) =>
                {
                    // A new bar starts centered, so the first resize places it in the middle of
                    // the free width.
                    infoBarPositionRatio = 0.5;

                    // The drag limits are the border's left and right edges, in the border's own
                    // units.
                    infoBarWindow.LeftLimit = Convert.ToInt32(border.Left);
                    infoBarWindow.RightLimit = Convert.ToInt32(border.Left + border.ActualWidth);

                    IntPtr handle = new WindowInteropHelper(infoBarWindow).Handle;
                    // These are ratios of work-area pixels to the border's size in its own units.
                    // For example, a 3840-pixel-wide work area and a 1920-wide border give a scale
                    // of 2.
                    var scale = monitor.Info.WorkArea.Width / border.ActualWidth;
                    var scalingHeight = monitor.Info.WorkArea.Height / border.ActualHeight;

                    // offset by 1 tallness of the black border and a margin offset
                    var top = monitor.Info.WorkArea.Top + ((border.OverlayBorderThickness + border.OverlayBorderMargin.Top) * scalingHeight);
                    // The bar's centered left edge is multiplied by the scale, so with a scale of
                    // 2 a left of 600 becomes 1200 pixels.
                    var left = infoBarWindow.Left * scale;

                    // Moves the bar through its window handle to the computed pixel position,
                    // keeping its size and z-order and not activating it.
                    WindowNativeMethods.SetWindowPos(
                        handle,
                        IntPtr.Zero,
                        (int)left,
                        (int)top,
                        0, 0,
                        SWP.NOZORDER | SWP.NOSIZE | SWP.NOACTIVATE);
                };

                infoBarWindow.OnDragCompleted += InfoBarWindowOnDragCompleted;

                infoBarWindow.SourceInitialized +=
                    (object o, EventArgs args) =>
                    {
                        // Unlike the border, the bar is excluded only when asked. When it is, the
                        // flags also cover screen sharing and the cursor.
                        if (excludeFromCapture)
                        {
                            ServiceLocator<IContentShareWindowExclusionService>
                                .Instance
                                .SetExclusionFlags(
                                    infoBarWindow,
                                    ContentShareExclusionFlags.ExcludeFromCapture
                                    | ContentShareExclusionFlags.ExcludeFromCaptureDuringScreenSharing
                                    | ContentShareExclusionFlags.ExcludeCursor);
                        }
                    };

                infoBarWindow.Show();
                // The flag is set only after every window is built and shown.
                isActive = true;
                return true;
            });
        }

        /// <summary>
        /// The bar raises this at the end of a drag. The handler does nothing when either window is
        /// gone.
        /// </summary>
        private void InfoBarWindowOnDragCompleted(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            if (border != null && infoBarWindow != null)
            {
                // Stores the bar's position as a fraction of the free width so it survives
                // resizes. For example, a bar 300 from the border's left edge with a 1920 border and
                // a 720 bar gives 300 / 1200 = 0.25.
                this.infoBarPositionRatio = (infoBarWindow.Left - border.Left) / (border.ActualWidth - infoBarWindow.ActualWidth);
            }
        }

        /// <summary>
        /// Runs whenever the border changes size, including its first maximize, and keeps the bar
        /// at its stored fraction within the new width.
        /// </summary>
        private void BorderSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (border != null && infoBarWindow != null)
            {
                infoBarWindow.LeftLimit = Convert.ToInt32(border.Left);
                infoBarWindow.RightLimit = Convert.ToInt32(border.Left + border.ActualWidth);

                var infoBarWindowHandle = new WindowInteropHelper(infoBarWindow).Handle;
                // Reapplies the stored fraction to the new free width. For example, 0.25 of (2560
                // - 720) puts the left edge 460 past the border's left edge, then converts to pixels.
                var left = border.Left + this.infoBarPositionRatio * (border.ActualWidth - infoBarWindow.ActualWidth);
                // Converts the position from the bar's units to device pixels for SetWindowPos.
                // With no presentation source, the identity matrix leaves it unchanged. At 150%
                // scaling, a left of 460 becomes 690.
                var toDevice = PresentationSource.FromVisual(infoBarWindow)?.CompositionTarget?.TransformToDevice ?? Matrix.Identity;
                var position = toDevice.Transform(new Point(left, infoBarWindow.Top));

                WindowNativeMethods.SetWindowPos(
                    infoBarWindowHandle,
                    IntPtr.Zero,
                    (int)position.X,
                    (int)position.Y,
                    0, 0,
                    SWP.NOZORDER | SWP.NOSIZE | SWP.NOACTIVATE);
            }
        }

        #region IDisposable Support

        /// <summary>
        /// This flag makes Dispose do its work only once.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Only the disposing path does work: it removes the bar through the dispatcher. Later
        /// calls return at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            if (disposing)
            {
                RemoveInfoBar();
            }

            disposedValue = true;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
