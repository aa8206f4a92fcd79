using System;
using System.Collections.Concurrent;
using System.Linq;
using Microsoft.Win32;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Utilities;

namespace SeldaNix.MediaClient.Services
{
    /// <summary>
    /// Owns the video windows that the media client module asks for, one per view id, each over
    /// its media stream and parented to the receiver window.
    /// </summary>
    public sealed class VideoWindowService : Disposable, IVideoWindowService
    {
        private readonly ILogger logger;

        private readonly ReceiverWindow receiverWindow = new ReceiverWindow();

        private readonly ConcurrentDictionary<string, IVideoWindow> videoWindows = new ConcurrentDictionary<string, IVideoWindow>();

        public VideoWindowService(IVideoWindowFactory videoWindowFactory, IMediaClientService mediaClientService, ILoggerFacade loggerFacade)
        {
            VideoWindowFactory = videoWindowFactory ?? throw new ArgumentNullException(nameof(videoWindowFactory), "Video window factory argument is required!");
            MediaClientService = mediaClientService ?? throw new ArgumentNullException(nameof(mediaClientService), "Media client service argument is required!");
            logger = new LazyLogger<VideoWindowService>(loggerFacade);

            SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
        }

        #region IVideoWindowService

        public IReceiverWindow ReceiverWindow => receiverWindow;

        public event EventHandler ScreenChangedEvent;

        /// <summary>
        /// Takes the new receiver window and moves every video window under it.
        /// </summary>
        public void UpdateParentWindow(IReceiverWindowInfo receiverWindowInfo)
        {
            receiverWindow.Update(receiverWindowInfo);

            foreach (IVideoWindow videoWindow in videoWindows.Values)
            {
                videoWindow.SetParent(receiverWindow.Window);
            }
        }

        /// <summary>
        /// Opens a window over the stream of <paramref name="videoWindowInfo"/>; a view id that has a window already is only updated.
        /// </summary>
        public async void CreateWindow(IVideoWindowInfo videoWindowInfo)
        {
            if (videoWindows.ContainsKey(videoWindowInfo.ViewID))
            {
                UpdateWindow(videoWindowInfo);
                return;
            }

            try
            {
                IMediaStream mediaStream = await MediaClientService.MediaClient.FindStreamAsync(videoWindowInfo.StreamKey);
                IVideoWindow videoWindow = VideoWindowFactory.CreateWindow(mediaStream, receiverWindow.Window);
                if (!videoWindows.TryAdd(videoWindowInfo.ViewID, videoWindow))
                {
                    videoWindow.Close();
                    return;
                }

                UpdateWindow(videoWindowInfo);
            }
            catch (Exception ex)
            {
                logger.Error($"Failed to create video window {videoWindowInfo.ViewID} - {ex}");
            }
        }

        public void DestroyWindow(IVideoWindowInfo videoWindowInfo)
        {
            if (videoWindows.TryRemove(videoWindowInfo.ViewID, out IVideoWindow videoWindow))
            {
                videoWindow.Close();
            }
        }

        /// <summary>
        /// Applies the view's geometry: position, clip regions, scale and offsets, and visibility.
        /// </summary>
        public void UpdateWindow(IVideoWindowInfo updatedVideoWindowInfo)
        {
            if (!videoWindows.TryGetValue(updatedVideoWindowInfo.ViewID, out IVideoWindow videoWindow))
            {
                return;
            }

            VideoViewGeometry geometry = updatedVideoWindowInfo.VideoViewGeometry;
            if (geometry == null)
            {
                return;
            }

            GeometryRect position = geometry.Position ?? new GeometryRect();
            videoWindow.Move(position.Left, position.Top, position.Right - position.Left, position.Bottom - position.Top);

            GeometryRect bound = geometry.Bound ?? position;
            videoWindow.SetClipRegion(new RegionData(
                new RECT(bound.Left, bound.Top, bound.Right, bound.Bottom),
                (geometry.ClipRegions ?? Enumerable.Empty<GeometryRect>()).Select(r => new RECT(r.Left, r.Top, r.Right, r.Bottom))));
            videoWindow.SetVideoScaleAndOffset(geometry.Scale, geometry.HorizontalOffset, geometry.VerticalOffset);

            if (geometry.IsVisible)
            {
                videoWindow.Show();
            }
            else
            {
                videoWindow.Hide();
            }
        }

        #endregion // IVideoWindowService

        private IVideoWindowFactory VideoWindowFactory { get; }

        private IMediaClientService MediaClientService { get; }

        private void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            ScreenChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                SystemEvents.DisplaySettingsChanged -= OnDisplaySettingsChanged;
                foreach (string viewId in videoWindows.Keys.ToList())
                {
                    if (videoWindows.TryRemove(viewId, out IVideoWindow videoWindow))
                    {
                        videoWindow.Close();
                    }
                }
            }

            base.Dispose(disposing);
        }
    }
}
