using System;
using System.Threading.Tasks;
using SeldaNix.Logging;
using SeldaNix.Logging.Interfaces;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaFacade.Interfaces;
using IMediaFacade = SeldaNix.MediaFacade.Interfaces.IMediaFacade;
using SeldaNix.MediaClient.DTOs;
using Newtonsoft.Json;

namespace SeldaNix.MediaClient.Core
{
	/// <summary>
	/// This component manages the media video share session.
	/// </summary>
	public sealed class VideoShareSessionManager : MediaFacadeHost, IVideoShareSessionManager
	{
		#region Fields

		/// <summary>
		/// The logger.
		/// </summary>
		private readonly ILogger logger;

		#endregion


		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the <see cref="VideoShareSessionManager"/> class.
		/// </summary>
		/// <param name="mediaFacade">The media facade.</param>
		/// <param name="loggerFacade">The logger facade.</param>
		public VideoShareSessionManager(IMediaFacade mediaFacade, ILoggerFacade loggerFacade)
			: base(mediaFacade)
		{
			// Wraps the facade so the logger is only resolved on first use; every later step in
			// this class logs through it.
			this.logger = new LazyLogger<VideoShareSessionManager>(loggerFacade);

			// Subscribing here means the instance can receive events before the constructor
			// finishes logging, so handlers must not rely on anything set after this call.
			this.SubscribeToMediaSessionEvents();

			this.logger.Info("Created");
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// A second Dispose only forwards to the base class, so unsubscribing is never
			// attempted twice.
			if (base.CheckDisposed())
			{
				base.Dispose(disposing);
				return;
			}

			try
			{
				this.logger.Trace("Disposing");
				// Set before unsubscribing so the base class can tell teardown is in progress
				// while handlers may still be running.
				base.IsDisposing = true;
				if (disposing)
				{
					// Only on explicit disposal: from a finalizer the event source may already be
					// gone.
					this.UnsubscribeFromMediaSessionEvents();
					// Fire-and-forget; Dispose returns before the facade has finished
					// unsubscribing, and any failure surfaces only inside that task.
					this.UnsubscribeFromVideoShareSession();
				}
			}
			catch (Exception e)
			{
				// Exceptions are logged and swallowed so the finally block still disposes the base
				// class.
				this.logger.Error($"An exception occurred while disposing component - {e}");
			}
			finally
			{
				this.logger.Trace("Disposed");
				// Runs on both success and failure, so base disposal always happens exactly once
				// per call path.
				base.Dispose(disposing);
			}
		}

		#endregion


		#region IVideoShareSessionManager Implementation

		/// <summary>
		/// Indicates that the media session is opened.
		/// </summary>
		public event EventHandler<VideoShareSessionOpenEventArgs> Open;

		/// <summary>
		/// Indicates that the video share session is closed.
		/// </summary>
		public event EventHandler<VideoShareSessionCloseEventArgs> Close;

		/// <summary>
		/// Indicates that play command is received from share transport provider.
		/// </summary>
		public event EventHandler<VideoShareSessionPlayEventArgs> Play;

		/// <summary>
		/// Indicates that pause command is received from share transport provider.
		/// </summary>
		public event EventHandler<VideoShareSessionPauseEventArgs> Pause;

		/// <summary>
		/// Gets the current <see cref="VideoShareSessionState" />
		/// </summary>
		public VideoShareSessionState State { get; private set; }

		/// <summary>
		/// Gets the video share session position.
		/// </summary>
		/// <returns>The position</returns>
		public double Position { get; private set; }

		#endregion

		#region Helper Methods

		/// <summary>
		/// Subscribe to the events from the media session.
		/// </summary>
		private void SubscribeToMediaSessionEvents()
		{
			var mediaEventSource = this.MediaFacade.MediaEventSource;

			// Each handler added here must be removed in UnsubscribeFromMediaSessionEvents with
			// the same delegate, or the event source keeps this instance alive.
			mediaEventSource.ConnectedEvent += this.OnMediaSessionConnectedEvent;
			mediaEventSource.DisconnectedEvent += this.OnMediaSessionDisconnectedEvent;
			mediaEventSource.VideoShareSessionOpened += this.OnVideoShareSessionOpened;
			mediaEventSource.VideoShareSessionClosed += this.OnVideoShareSessionClosed;
			mediaEventSource.VideoShareSessionPlay += this.OnVideoShareSessionPlay;
			mediaEventSource.VideoShareSessionPause += this.OnVideoShareSessionPause;

			this.logger.Trace("Subscribed to media session events...");
		}

		/// <summary>
		/// Unsubscribe from the events from the media session.
		/// </summary>
		private void UnsubscribeFromMediaSessionEvents()
		{
			var mediaEventSource = this.MediaFacade.MediaEventSource;

			mediaEventSource.ConnectedEvent -= this.OnMediaSessionConnectedEvent;
			mediaEventSource.DisconnectedEvent -= this.OnMediaSessionDisconnectedEvent;
			mediaEventSource.VideoShareSessionOpened -= this.OnVideoShareSessionOpened;
			mediaEventSource.VideoShareSessionClosed -= this.OnVideoShareSessionClosed;
			mediaEventSource.VideoShareSessionPlay -= this.OnVideoShareSessionPlay;
			mediaEventSource.VideoShareSessionPause -= this.OnVideoShareSessionPause;

			this.logger.Trace("Unsubscribed from media session events...");
		}

		/// <summary>
		/// Handle the media session is connected.
		/// </summary>
		/// <param name="sender">The sender of event</param>
		/// <param name="e"><see cref="MediaSessionConnectedEventArgs"/></param>
		private void OnMediaSessionConnectedEvent(object sender, MediaSessionConnectedEventArgs e)
		{
			// The video share subscription is tied to the media session: it is requested on every
			// connect and dropped on every disconnect.
			this.SubscribeToVideoShareSession();
		}

		/// <summary>
		/// Handle the media session is disconnected.
		/// </summary>
		/// <param name="sender">The sender of event</param>
		/// <param name="e"><see cref="MediaSessionDisconnectedEventArgs"/></param>
		private void OnMediaSessionDisconnectedEvent(object sender, MediaSessionDisconnectedEventArgs e)
		{
			this.UnsubscribeFromVideoShareSession();
		}

		/// <summary>
		/// Handle the video share session is opened.
		/// </summary>
		/// <param name="sender">The sender of event</param>
		/// <param name="e"><see cref="VideoShareSessionOpenEventArgs"/></param>
		private void OnVideoShareSessionOpened(object sender, VideoShareSessionOpenEventArgs e)
		{
			// State and position are updated before subscribers are raised, so a handler reading
			// State or Position sees the new values.
			this.State = VideoShareSessionState.Stopped;
			// A newly opened share always starts at position 0.
			this.Position = 0;
			this.Open?.Invoke(this, e);

			this.logger.Trace("VSS_OPEN");
		}

		/// <summary>
		/// Handle the video share session is closed.
		/// </summary>
		/// <param name="sender">The sender of event</param>
		/// <param name="e"><see cref="VideoShareSessionCloseEventArgs"/></param>
		private void OnVideoShareSessionClosed(object sender, VideoShareSessionCloseEventArgs e)
		{
			// Closing resets the position to 0 as well, so Position is never left at the last
			// played value.
			this.State = VideoShareSessionState.Idle;
			this.Position = 0;
			this.Close?.Invoke(this, e);

			this.logger.Trace("VSS_CLOSE");
		}

		/// <summary>
		/// Handle the video share session is in play state.
		/// </summary>
		/// <param name="sender">The sender of event</param>
		/// <param name="e"><see cref="VideoShareSessionPlayEventArgs"/></param>
		private void OnVideoShareSessionPlay(object sender, VideoShareSessionPlayEventArgs e)
		{
			this.State = VideoShareSessionState.Playing;
			// A null event argument yields position 0 rather than throwing; the same null is still
			// passed on to Play subscribers.
			this.Position = e?.Position ?? 0;
			this.Play?.Invoke(this, e);

			this.logger.Trace("VSS_PLAY");
		}

		/// <summary>
		/// Handle the video share session is pause state.
		/// </summary>
		/// <param name="sender">The sender of event</param>
		/// <param name="e"><see cref="VideoShareSessionPauseEventArgs"/></param>
		private void OnVideoShareSessionPause(object sender, VideoShareSessionPauseEventArgs e)
		{
			this.State = VideoShareSessionState.Paused;
			// Same rule as play: a missing argument reports position 0.
			this.Position = e?.Position ?? 0;
			this.Pause?.Invoke(this, e);

			this.logger.Trace("VSS_PAUSE");
		}

		/// <summary>
		/// Subscribe to the video share session .
		/// </summary>
		private void SubscribeToVideoShareSession()
		{
			this.logger.Info("Subscribing to the video share session...");

			// Runs on the thread pool without awaiting, so the event handler returns at once and
			// exceptions from the facade call are not observed here.
			Task.Run(async () =>
			{
				await this.MediaFacade.SubscribeToVideoShareSessionAsync().ConfigureAwait(false);
			});
		}

		/// <summary>
		/// Unsubscribe from the video share session .
		/// </summary>
		private void UnsubscribeFromVideoShareSession()
		{
			this.logger.Info("Unsubscribe from the video share session...");
			Task.Run(async () =>
			{
				// Also unawaited; a subscribe started on connect and an unsubscribe started on
				// disconnect may complete in either order.
				await this.MediaFacade.UnsubscribeFromVideoShareSessionAsync().ConfigureAwait(false);
			});
		}
		#endregion


	}
}
