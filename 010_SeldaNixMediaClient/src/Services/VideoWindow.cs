/*
 * Wraps a WPF host window that shows one media stream's video and lets callers on any thread show,
 * hide, move, clip, reparent and close it. Most window work is queued on the application
 * dispatcher and tracked in a shared set, so a close can abort whatever is still pending. The
 * constructor queues window creation and then native handle creation; later calls read their
 * results through Window and HWND. Closing moves from IsClosing to IsClosed, and the window's
 * Closed event disposes this object and its view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.MediaClient.ViewModels;
using SeldaNix.MediaClient.Views;
using SeldaNix.MediaClient.Properties;

namespace SeldaNix.MediaClient.Services
{
    public class VideoWindow : DisposableObject, IVideoWindow
    {
        private readonly ILogger logger;
        private readonly Dispatcher dispatcher;
        /// <summary>
        /// Operations still queued or running. The set is guarded by locking itself, because caller
        /// threads and the dispatcher thread both change it.
        /// </summary>
        private readonly HashSet<DispatcherOperation> dispatcherOperations = new HashSet<DispatcherOperation>();

        /// <summary>
        /// Creation results, read through the HWND and Window properties.
        /// </summary>
        private DispatcherOperation<HWNDWrapper> hwndDispatcherOperation;
        private DispatcherOperation<VideoControlHostWindow> windowDispatcherOperation;
        /// <summary>
        /// Assigned inside the dispatcher callback, so it stays null until window creation has run,
        /// and after creation failed.
        /// </summary>
        private VideoControlHostWindowViewModel viewModel;

        public VideoWindow
        (
            IMediaStream mediaStream,
            HWNDWrapper parentWindow,
            ILoggerFacade loggerFacade
        )
        {
            if (mediaStream == null)
            {
                throw new ArgumentNullException(nameof(mediaStream));
            }

            // The stream key becomes ObjectName, which ToString and every log line here show.
            ObjectName = mediaStream.MediaStreamKey.ToString();

            logger = new LazyLogger<VideoWindow>($"{nameof(VideoWindow)}[{mediaStream.ObjectName}][{GetHashCode()}]", loggerFacade);

            // Requires a running WPF Application; all queued work goes to its dispatcher.
            dispatcher = Application.Current.Dispatcher;

            // Window creation is queued before handle creation, so the handle callback reads a
            // window that has already been built.
            CreateWindowInternal(mediaStream, loggerFacade);

            CreateHWNDWrapperInternal(parentWindow);
        }

        protected override void Dispose(bool disposing)
        {
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                logger.Trace($"Disposing: {this}");

                IsDisposing = true;

                // Only the view model is released here; the window itself is closed through Close
                // or by its own close.
                viewModel?.Dispose();

                logger.Trace("Disposing");
            }
            catch (Exception exception)
            {
                logger.Error($"An exception occurred while disposing video window {this}\n{exception}");
            }
            finally
            {
                base.Dispose(disposing);
                logger.Trace($"Disposed: {this}");
            }
        }

        public override string ToString()
        {
            return ObjectName;
        }

        #region IWindow Implementation

        /// <summary>
        /// Result of the queued creation operation; null when creation threw.
        /// </summary>
        public Window Window => windowDispatcherOperation.Result;

        /// <summary>
        /// Returns null while closing or closed, so queued Move, SetClipRegion and SetParent skip
        /// the native call through the null-conditional.
        /// </summary>
        public HWNDWrapper HWND => IsClosing || IsClosed ? null : hwndDispatcherOperation.Result;

        /// <summary>
        /// IsClosing is set on the caller's thread by Close or on the dispatcher by OnClosing;
        /// IsVisible changes only inside dispatcher callbacks.
        /// </summary>
        public bool IsClosing { get; private set; }

        public bool IsClosed { get; private set; }

        public bool IsVisible { get; private set; }

        public void Close()
        {
            logger.Trace($"Close video window: {this}");

            // A repeated Close is ignored with a warning.
            if (IsClosing || IsClosed)
            {
                logger.Warn($"Failed to close the video window: {this} because it is closing or has already been closed.");
                return;
            }

            IsClosing = true;

            // Pending operations are aborted before the close is queued, so the close callback
            // itself is not among those aborted.
            AbortDispatcherOperations();

            InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    logger.Trace($"Close video window begin: {this}");

                    // Window is null when creation failed, and no Closed event will come, so
                    // disposal happens here. Otherwise OnClosing and OnClosed finish the close;
                    // OnClosing sees IsClosing already set and does not abort again.
                    if (Window != null)
                    {
                        Window.Close();
                    }
                    else
                    {
                        Dispose(true);
                    }

                    logger.Trace($"Close video window end: {this}");
                }
                catch (Exception exception)
                {
                    logger.Error($"Failed to close video window gracefully: {this}\n{exception}");
                }
            });
        }

        public void Show()
        {
            logger.Trace($"Show video window: {this}");

            // Visibility and the closing flags are checked here and again in the callback, because
            // the state can change between queuing and running.
            if (IsVisible)
            {
                return;
            }

            if (IsClosing || IsClosed)
            {
                logger.Warn($"Failed to show the video window: {this} due to closing or closed state.");
                return;
            }

            InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    if (IsVisible)
                    {
                        return;
                    }

                    if (IsClosing || IsClosed)
                    {
                        logger.Warn($"Failed to show the video window: {this} due to closing or closed state.");
                        return;
                    }

                    logger.Trace($"Show video window begin: {this}");
                    Window?.Show();
                    // The flag is set only after the show call returns without throwing.
                    IsVisible = true;
                    logger.Trace($"Show video window end: {this}");
                }
                catch (Exception exception)
                {
                    logger.Warn($"Failed to show video window: {this}\n{exception}");
                }
            });
        }

        public void Hide()
        {
            logger.Trace($"Hide video window: {this}");

            if (!IsVisible)
            {
                return;
            }

            if (IsClosing || IsClosed)
            {
                logger.Warn($"Failed to hide the video window: {this} due to closing or closed state.");
                return;
            }

            InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    if (!IsVisible)
                    {
                        return;
                    }

                    if (IsClosing || IsClosed)
                    {
                        logger.Warn($"Failed to hide the video window: {this} due to closing or closed state.");
                        return;
                    }

                    logger.Trace($"Hide video window begin: {this}");
                    // Hide clears the flag before hiding, the reverse of the order Show uses.
                    IsVisible = false;
                    Window?.Hide();
                    logger.Trace($"Hide video window end: {this}");
                }
                catch (Exception exception)
                {
                    logger.Error($"Failed to hide video window: {this}\n{exception}");
                }
            });
        }

        public void Move(int left, int top, int width, int height)
        {
            logger.Trace($"Move video window: {this} {left}, {top}, {width}, {height}");

            if (IsClosing || IsClosed)
            {
                logger.Warn($"Failed to move the video window: {this} due to closing or closed state.");
                return;
            }

            InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    if (IsClosing || IsClosed)
                    {
                        logger.Warn($"Failed to move the video window: {this} due to closing or closed state.");
                        return;
                    }

                    logger.Trace($"Move video window begin: {this}");
                    HWND?.MoveWindow(left, top, width, height);
                    logger.Trace($"Move video window end: {this}");
                }
                catch (Exception exception)
                {
                    logger.Warn($"Failed to move video window: {this}\n{exception}");
                }
            });
        }

        public void SetClipRegion(RegionData regionData)
        {
            logger.Trace($"Set clip region for video window: {this}");

            if (IsClosing || IsClosed)
            {
                logger.Warn($"Failed to set clip region for video window: {this} due to closing or closed state.");
                return;
            }

            InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    if (IsClosing || IsClosed)
                    {
                        logger.Warn($"Failed to set clip region for video window: {this} due to closing or closed state.");
                        return;
                    }

                    logger.Trace($"Set clip region for video window begin: {this}");

                    // The region wrapper is disposed right after being applied, so it only has to
                    // live for the SetClipRegion call.
                    using (var clipRegion = new HRGNWrapper(regionData))
                    {
                        HWND?.SetClipRegion(clipRegion.HRGN);
                    }

                    logger.Trace($"Set clip region for video window end: {this}");
                }
                catch (Exception exception)
                {
                    logger.Warn($"Failed to set clip region for video window: {this}\n{exception}");
                }
            });
        }

        public void SetParent(HWNDWrapper parent)
        {
            logger.Trace($"Set parent for video window: {this}");

            if (IsClosing || IsClosed)
            {
                logger.Warn($"Failed to set parent for video window: {this} due to closing or closed state.");
                return;
            }

            InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    if (IsClosing || IsClosed)
                    {
                        logger.Warn($"Failed to set parent for video window: {this} due to closing or closed state.");
                        return;
                    }

                    logger.Trace($"Set parent for video window begin: {this}");
                    HWND?.SetParent(parent);
                    logger.Trace($"Set parent for video window end: {this}");
                }
                catch (Exception exception)
                {
                    logger.Warn($"Failed to set parent for video window: {this}\n{exception}");
                }
            });
        }

        /// <summary>
        /// Runs on the caller's thread, not through the dispatcher, and does nothing until window
        /// creation has assigned the view model. A scale of 0 turns scale mode off with zoom 1: (0,
        /// 5, 5) gives EnableScaleMode false and ZoomFactor 1, while (1.5, 0, 0) gives true and
        /// 1.5. Offsets are applied in both cases.
        /// </summary>
        public void SetVideoScaleAndOffset(double scale, double horizontalOffset, double verticalOffset)
        {
            if (viewModel == null)
            {
                return;
            }

            var zoomFactor = scale == 0 ? 1d : scale;
            viewModel.Video.EnableScaleMode = scale != 0;
            viewModel.Video.ZoomFactor = zoomFactor;
            viewModel.Video.HorizontalOffset = horizontalOffset;
            viewModel.Video.VerticalOffset = verticalOffset;
        }

        #endregion

        #region Dispatcher Members

        private DispatcherOperation InvokeOnDispatcherAsync(Action callback)
        {
            // Queued at Inactive so the dispatcher cannot run the callback before it is registered
            // and its handlers are attached; raising it to Normal inside the lock releases it.
            // Otherwise a fast completion could fire before Add and leave a stale entry in the
            // set.
            var dispatcherOperation = dispatcher.InvokeAsync(callback, DispatcherPriority.Inactive);

            dispatcherOperation.Completed += OnDispatcherOperationCompleteOrAbort;
            dispatcherOperation.Aborted += OnDispatcherOperationCompleteOrAbort;

            lock (dispatcherOperations)
            {
                dispatcherOperations.Add(dispatcherOperation);
                dispatcherOperation.Priority = DispatcherPriority.Normal;
                return dispatcherOperation;
            }
        }

        /// <summary>
        /// Same as the action overload, but for callbacks that produce a value; used for window and
        /// handle creation.
        /// </summary>
        private DispatcherOperation<TResult> InvokeOnDispatcherAsync<TResult>(Func<TResult> callback)
        {
            var dispatcherOperation = dispatcher.InvokeAsync(callback, DispatcherPriority.Inactive);

            dispatcherOperation.Completed += OnDispatcherOperationCompleteOrAbort;
            dispatcherOperation.Aborted += OnDispatcherOperationCompleteOrAbort;

            lock (dispatcherOperations)
            {
                dispatcherOperations.Add(dispatcherOperation);
                dispatcherOperation.Priority = DispatcherPriority.Normal;
                return dispatcherOperation;
            }
        }

        private void AbortDispatcherOperations()
        {
            lock (dispatcherOperations)
            {
                // Iterates over a copy while detaching the handlers from each operation and
                // aborting it, then empties the set, so completion handlers cannot change the set
                // during the loop.
                dispatcherOperations.ToList().ForEach(op =>
                {
                    op.Completed -= OnDispatcherOperationCompleteOrAbort;
                    op.Aborted -= OnDispatcherOperationCompleteOrAbort;
                    op.Abort();
                });

                dispatcherOperations.Clear();
            }
        }

        /// <summary>
        /// Removes a finished or aborted operation from the tracking set and detaches both handlers
        /// from it.
        /// </summary>
        private void OnDispatcherOperationCompleteOrAbort(object sender, EventArgs e)
        {
            if (sender is DispatcherOperation dispatcherOperation)
            {
                dispatcherOperation.Completed -= OnDispatcherOperationCompleteOrAbort;
                dispatcherOperation.Aborted -= OnDispatcherOperationCompleteOrAbort;

                lock (dispatcherOperations)
                {
                    dispatcherOperations.Remove(dispatcherOperation);
                }
            }
        }

        #endregion

        /// <summary>
        /// Only reads the application setting; the caller assigns the value to ShowInTaskbar.
        /// </summary>
        private bool SetShowInTaskBar()
        {
            return Settings.Default.AllowVideoShowInTaskbar;
        }

        #region Events

        /// <summary>
        /// Covers closes that Close did not start: it marks the window as closing and aborts
        /// pending work. When Close started the close, IsClosing is already true and this does
        /// nothing.
        /// </summary>
        private void OnClosing(object sender, EventArgs e)
        {
            if (IsClosing == false)
            {
                IsClosing = true;

                AbortDispatcherOperations();
            }
        }

        /// <summary>
        /// Final state: clears IsClosing, sets IsClosed, and disposes this object, which releases
        /// the view model.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            IsClosing = false;
            IsClosed = true;
            Dispose(true);
        }

        #endregion

        #region Others

        private void CreateWindowInternal(IMediaStream mediaStream, ILoggerFacade loggerFacade)
        {
            logger.Trace($"Create window: {this}");

            // On failure the view model is disposed and the operation yields null, so Window stays
            // null and Close falls back to disposing directly.
            windowDispatcherOperation = InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    logger.Trace($"Create window begin: {this}");

                    viewModel = new VideoControlHostWindowViewModel(mediaStream, loggerFacade);
                    viewModel.Start();

                    var window = new VideoControlHostWindow(viewModel) { ShowInTaskbar = SetShowInTaskBar() };
                    window.Closing += OnClosing;
                    window.Closed += OnClosed;

                    logger.Trace($"Create window end: {this}");

                    return window;
                }
                catch (Exception exception)
                {
                    viewModel?.Dispose();
                    logger.Error($"Failed to create window \n{exception}");
                    return null;
                }
            });
        }

        private void CreateHWNDWrapperInternal(HWNDWrapper parentWindow)
        {
            logger.Trace($"Create video window HWND wrapper: {this}");

            hwndDispatcherOperation = InvokeOnDispatcherAsync(() =>
            {
                try
                {
                    // A null Window means creation failed; no wrapper is made, and HWND stays
                    // null.
                    if (Window == null)
                    {
                        return null;
                    }

                    logger.Trace($"Create HWND wrapper begin: {this}");

                    var wrapper = HWNDWrapperFactory.Create(Window);

                    // The video window is made click-through; with a parent it becomes that
                    // window's child, and without one it is placed topmost.
                    wrapper.SetClickThrough();

                    if (parentWindow != null)
                    {
                        wrapper.SetParent(parentWindow);
                    }
                    else
                    {
                        wrapper.PlaceWindowTopMost();
                    }

                    logger.Trace($"Create HWND wrapper end: {this}");

                    return wrapper;
                }
                catch (Exception exception)
                {
                    logger.Error($"Failed to create window HWND wrapper\n{exception}");
                    return null;
                }
            });
        }

        #endregion
    }
}
