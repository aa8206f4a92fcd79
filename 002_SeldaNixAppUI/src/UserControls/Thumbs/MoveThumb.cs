/*
 * A draggable handle that moves a camera overlay over a canvas and turns the overlay's position
 * into fractional video-composition settings for the weather-person mode. On load it takes the
 * moved control from its DataContext, the parent Canvas and the view model from the canvas's
 * DataContext, puts the overlay in the bottom-right corner at a quarter of the canvas width in
 * 16:9, and starts composition. Dragging moves the overlay through Canvas.Right and Canvas.Bottom
 * and stores its offsets in fields; drag completion sends them. Canvas resizes rescale the
 * overlay, content-size and remote-mute events resend, stop or restart composition, and unloading
 * unhooks events and stops composition.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SeldaNix.AppUI.Managers;
using SeldaNix.AppUI.ViewModels.Widget;
using SeldaNix.MediaClient.DTOs;


namespace SeldaNix.AppUI.UserControls.Thumbs
{
    public class MoveThumb : Thumb
    {
        /// <summary>
        /// Fraction of the canvas width given to the overlay; an 800 px canvas gives 200 px wide
        /// and 200 / (16 / 9) = 112.5 px high.
        /// </summary>
        private const double InitialPercentage = 0.25;
        /// <summary>
        /// Positioned only through Canvas.Right and Canvas.Bottom, so every handler measures from
        /// the right and bottom edges.
        /// </summary>
        private Control designerItem;
        private Canvas canvas;
        private WidgetViewModel widgetViewModel;
        /// <summary>
        /// True while composition is running; the mute handler reads it so that it stops or starts
        /// only once per change of mute state.
        /// </summary>
        private bool isWeatherPersonModeStarted;
        /// <summary>
        /// Fields set on each drag delta and read by OnDragCompleted, so only the last delta's
        /// values are sent.
        /// </summary>
        private double left;
        private double top;
        private double width;
        private double height;

        /// <summary>
        /// Initializes a new instance of the <see cref="MoveThumb" /> class.
        /// </summary>
        public MoveThumb()
        {
            // These handlers are attached for the thumb's whole lifetime and are not removed on
            // unload.
            DragDelta += new DragDeltaEventHandler(this.OnMoveThumbDragDelta);
            this.Loaded += new RoutedEventHandler(OnMoveThumbLoaded);
            this.Unloaded += new RoutedEventHandler(OnMoveThumbUnloaded);
            this.DragCompleted += OnDragCompleted;
        }

        private void OnMoveThumbUnloaded(object sender, RoutedEventArgs e)
        {
            // Assumes Loaded has already run, since canvas and widgetViewModel are only set there.
            canvas.SizeChanged -= OnCanvasSizeChanged;
            widgetViewModel.WeatherPersonManager.ContentShareSizeChangedEvent -= OnContentShareSizeChangedEvent;
            widgetViewModel.WeatherPersonManager.VideoRemoteMuteEvent -= OnRemoteVideoMuteEvent;
            // The returned task is not awaited, so unloading goes on before composition has
            // stopped.
            widgetViewModel.WeatherPersonManager.StopVideoCompositionAsync();
            isWeatherPersonModeStarted = false;
        }

        private void OnMoveThumbLoaded(object sender, RoutedEventArgs e)
        {
            // These casts throw if the DataContext is not a Control, the parent is not a Canvas,
            // or the canvas DataContext is not a WidgetViewModel.
            designerItem = (Control)this.DataContext;
            canvas = (Canvas)designerItem.Parent;
            widgetViewModel = (WidgetViewModel)canvas.DataContext;
            canvas.SizeChanged += OnCanvasSizeChanged;
            widgetViewModel.WeatherPersonManager.ContentShareSizeChangedEvent += OnContentShareSizeChangedEvent;
            widgetViewModel.WeatherPersonManager.VideoRemoteMuteEvent += OnRemoteVideoMuteEvent;
            var canvasWidth = canvas.ActualWidth;
            var canvasHeight = canvas.ActualHeight;
            // Width and Height are set here, but ActualWidth and ActualHeight still hold the old
            // values until the next layout pass, so the offsets below use Width and Height.
            designerItem.Width = canvasWidth * InitialPercentage;
            designerItem.Height = designerItem.Width / (16.0 / 9.0);
            Canvas.SetRight(designerItem, 0);
            Canvas.SetBottom(designerItem, 0);
            // With an 800x450 canvas this gives left 600 and top 337.5, so the offsets are 0.75
            // and 0.75 and the size fractions 0.25 and 0.25.
            var leftPixels = canvasWidth - designerItem.Width;
            var topPixels = canvasHeight - designerItem.Height;
            var videoCompositionSettings = new VideoCompositionSettings()
            {
                BaseCompositionLayerType = CompositionLayerType.Content,
                OverlayCompositionConfigs = new OverlayCompositionSettingsCollection()
                {
                    new OverlayCompositionSettings()
                    {
                        Type = CompositionLayerType.PrimaryCamera,
                        Xoffset = (float) (leftPixels / canvasWidth),
                        Yoffset = (float) (topPixels / canvasHeight),
                        Width =  (float) (designerItem.Width / canvasWidth),
                        Height =  (float) (designerItem.Height / canvasHeight),
                        ZOrder = 1,
                        RemoveBackground = true
                    }
                }
            };
            widgetViewModel.WeatherPersonManager.StartVideoCompositionAsync(VideoCompositionMode.WeatherPersonMode, videoCompositionSettings);
            // If video is already remotely muted, the flag stays false, so a later unmute event
            // takes the start path.
            isWeatherPersonModeStarted = !widgetViewModel.WeatherPersonManager.IsVideoRemotelyMuted;
        }

        /// <summary>
        /// Sends the overlay's top-left relative to a content area centred in the canvas; with
        /// canvas width 800, content 640, right 0 and overlay 200 wide, left is 600 - 80 = 520,
        /// which becomes 0.8125 of the content width.
        /// </summary>
        private void OnContentShareSizeChangedEvent(object sender, EventArgs e)
        {
            var rightPixels = Canvas.GetRight(designerItem);
            var bottomPixels = Canvas.GetBottom(designerItem);
            var canvasWidth = canvas.ActualWidth;
            var canvasHeight = canvas.ActualHeight;
            var contentSize = widgetViewModel.WeatherPersonManager.ContentSize;
            var contentWidth = contentSize.Width;
            var contentHeight = contentSize.Height;
            var leftPixels = canvasWidth - rightPixels - designerItem.ActualWidth;
            var topPixels = canvasHeight - bottomPixels - designerItem.ActualHeight;
            leftPixels -= (canvasWidth - contentWidth) / 2;
            topPixels -= (canvasHeight - contentHeight) / 2;
            UpdateVideoComposition(leftPixels, topPixels, contentWidth, contentHeight);
        }

        private void OnCanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Skips the first layout, where the previous width is zero and the ratio below would
            // be infinite.
            if (e.PreviousSize.Width < 0.001) return;

            var rightPixels = Canvas.GetRight(designerItem);
            var bottomPixels = Canvas.GetBottom(designerItem);
            var canvasWidth = canvas.ActualWidth;
            var canvasHeight = canvas.ActualHeight;

            // When the widget window is hidden, the overlay goes back to its default size and
            // corner, and the scaling below is then applied on top of that.
            if (!widgetViewModel.IsWidgetWindowShown)
            {
                designerItem.Width = canvasWidth * InitialPercentage;
                designerItem.Height = designerItem.Width / (16.0 / 9.0);
                rightPixels = 0;
                bottomPixels = 0;
            }

            // Only the width ratio is used, for the size and both offsets, so the overlay keeps
            // 16:9; 800 to 1000 px gives 1.25, turning width 200 into 250 and right 40 into 50.
            var widthRatio = e.NewSize.Width / e.PreviousSize.Width;
            designerItem.Width *= widthRatio;
            designerItem.Height = designerItem.Width / (16.0 / 9.0);
            Canvas.SetRight(designerItem, rightPixels * widthRatio);
            Canvas.SetBottom(designerItem, bottomPixels * widthRatio);
        }

        private void OnMoveThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            // While the warning pop-up is shown, drags are ignored and the stored offsets keep
            // their old values.
            if (widgetViewModel.WeatherPersonManager.IsWarningPopUpVisible) return;

            var rightPixels = Canvas.GetRight(designerItem);
            var bottomPixels = Canvas.GetBottom(designerItem);
            var canvasWidth = canvas.ActualWidth;
            var canvasHeight = canvas.ActualHeight;

            // Right and Bottom grow toward the left and top, so a drag right or down makes them
            // smaller.
            rightPixels -= e.HorizontalChange;
            bottomPixels -= e.VerticalChange;
            // These four clamps let the overlay stick out past any edge by at most half its size;
            // on an 800 px canvas with a 200 px overlay, right stays between -100 and 700.
            if (rightPixels > canvasWidth - designerItem.ActualWidth / 2)
            {
                rightPixels = canvasWidth - designerItem.ActualWidth / 2;
            }

            if (bottomPixels > canvasHeight - designerItem.ActualHeight / 2)
            {
                bottomPixels = canvasHeight - designerItem.ActualHeight / 2;
            }

            if (-rightPixels > designerItem.ActualWidth / 2)
            {
                rightPixels = -designerItem.ActualWidth / 2;
            }

            if (-bottomPixels > designerItem.ActualHeight / 2)
            {
                bottomPixels = -designerItem.ActualHeight / 2;
            }

            Canvas.SetRight(designerItem, rightPixels);
            Canvas.SetBottom(designerItem, bottomPixels);
            //Update video composition settings
            left = canvasWidth - rightPixels - designerItem.ActualWidth;
            top = canvasHeight - bottomPixels - designerItem.ActualHeight;
            var contentSize = widgetViewModel.WeatherPersonManager.ContentSize;
            var contentWidth = contentSize.Width;
            var contentHeight = contentSize.Height;
            left -= (canvasWidth - contentWidth) / 2;
            top -= (canvasHeight - contentHeight) / 2;

            // Drag results are scaled against the reflection image size, whereas the content-size
            // handler uses ContentSize.
            width = widgetViewModel.ContentShareReflectionImageWidth;
            height = widgetViewModel.ContentShareReflectionImageHeight;
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Called before the early returns, so it runs even when nothing moved or the pop-up is
            // shown.
            widgetViewModel.WeatherPersonManager.FinishCompositionDataUpdate(Managers.WeatherPersonMode.CompositionDataUpdateType.Move);
            // A click without movement sends no new settings.
            if (e.HorizontalChange == 0 && e.VerticalChange == 0) return;
            if (widgetViewModel.WeatherPersonManager.IsWarningPopUpVisible) return;
            //Update video composition settings
            UpdateVideoComposition(left, top, width, height);
        }

        /// <summary>
        /// Divides the pixel position and the overlay's ActualWidth and ActualHeight by the given
        /// area size, so a zero width or height gives infinite or NaN fractions.
        /// </summary>
        private void UpdateVideoComposition(double leftComposition, double topComposition, double widthComposition, double heightComposition)
        {
            var videoCompositionSettings = new VideoCompositionSettings()
            {
                BaseCompositionLayerType = CompositionLayerType.Content,
                OverlayCompositionConfigs = new OverlayCompositionSettingsCollection()
                {
                    new OverlayCompositionSettings()
                    {
                        Type = CompositionLayerType.PrimaryCamera,
                        Xoffset = (float) (leftComposition / widthComposition),
                        Yoffset = (float) (topComposition / heightComposition),
                        Width =  (float) (designerItem.ActualWidth / widthComposition),
                        Height =  (float) (designerItem.ActualHeight / heightComposition),
                        ZOrder = 1,
                        RemoveBackground = true
                    }
                }
            };

            // Not awaited; the call returns before the settings are applied.
            widgetViewModel.WeatherPersonManager.UpdateVideoCompositionSettingsAsync(videoCompositionSettings);
        }

        /// <summary>
        /// Canvas size is read before any await, so a restart uses the size from when the event
        /// arrived.
        /// </summary>
        private async void OnRemoteVideoMuteEvent(object sender, EventArgs e)
        {
            var canvasWidth = canvas.ActualWidth;
            var canvasHeight = canvas.ActualHeight;
            if (widgetViewModel.WeatherPersonManager.IsVideoRemotelyMuted)
            {
                if (isWeatherPersonModeStarted)
                {
                    await widgetViewModel.WeatherPersonManager.StopVideoCompositionAsync();
                    isWeatherPersonModeStarted = false;
                }
            }
            else
            {
                if (!isWeatherPersonModeStarted)
                {
                    // Restarts at the default corner placement in whole-canvas fractions, as on
                    // load, whatever the overlay's current position.
                    var weatherPersonWidgetWidth = canvasWidth * InitialPercentage;
                    var weatherPersonWidgetHeight = weatherPersonWidgetWidth / (16.0 / 9.0);
                    var videoCompositionSettings = new VideoCompositionSettings()
                    {
                        BaseCompositionLayerType = CompositionLayerType.Content,
                        OverlayCompositionConfigs = new OverlayCompositionSettingsCollection()
                        {
                            new OverlayCompositionSettings()
                            {
                                Type = CompositionLayerType.PrimaryCamera,
                                Xoffset = (float) ((canvasWidth - weatherPersonWidgetWidth) / canvasWidth),
                                Yoffset = (float) ((canvasHeight - weatherPersonWidgetHeight) / canvasHeight),
                                Width =  (float)(weatherPersonWidgetWidth / canvasWidth),
                                Height =  (float)(weatherPersonWidgetHeight/ canvasHeight),
                                ZOrder = 1,
                                RemoveBackground = true
                            }
                        }
                    };
                    await widgetViewModel.WeatherPersonManager.StartVideoCompositionAsync(VideoCompositionMode.WeatherPersonMode, videoCompositionSettings);
                    // Once composition runs, this resends settings taken from the overlay's actual
                    // position relative to the content area.
                    this.Dispatcher.Invoke(() => OnContentShareSizeChangedEvent(this, EventArgs.Empty));
                    isWeatherPersonModeStarted = true;
                }
            }
        }
    }
}
