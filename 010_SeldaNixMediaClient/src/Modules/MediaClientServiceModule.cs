/*
 * Bridges a webapp-facing message protocol and a local media client service. Incoming
 * ProtocolRequestEvent messages are routed by MessageType through a lookup table to handlers that
 * run media client commands and answer with a response or an error keyed by the request id.
 * Incoming window notifications are routed the same way to the video window service. In the other
 * direction, once the service reports a new media client, events from the client and its
 * sub-managers are logged and re-dispatched as protocol notifications, with per-stream
 * FrameArrived notifications throttled. Protocol subscriptions start in the constructor, service
 * and window subscriptions start in OnInitialized, and Dispose removes them.
 */
#region [ Namespace Inclusions ]

using SeldaNix.AudioDriver.Utilities;
using SeldaNix.Logging;
using SeldaNix.MediaClient.Commands;
using SeldaNix.MediaClient.Configuration;
using SeldaNix.MediaClient.Core;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.DTOs.Extensions;
using SeldaNix.MediaClient.DTOs.Rdc;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Exceptions;
using SeldaNix.MediaClient.Extensions;
using SeldaNix.MediaClient.Interfaces;
using SeldaNix.MediaClient.Properties;
using SeldaNix.MediaClient.Protocol.DTOs;
using SeldaNix.MediaClient.Protocol.Messages;
using SeldaNix.MediaClient.Protocol.Packet;
using SeldaNix.MediaClient.Protocol.Services;
using SeldaNix.MediaClient.Protocol.Services.Events;
using SeldaNix.MediaClient.Protocol.Services.Interfaces;
using SeldaNix.MediaClient.Protocol.Session;
using SeldaNix.MediaClient.Utilities;
using SeldaNix.MediaClient.Utilities.WPF;
using SeldaNix.Logging.Interfaces;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using System.Runtime.InteropServices;
using System.Diagnostics;
using MessageType = SeldaNix.MediaClient.Protocol.Packet.MessageType;
using MediaDegradationEvent = SeldaNix.MediaClient.Protocol.Messages.MediaDegradationEvent;

#endregion

namespace SeldaNix.MediaClient.Modules
{
	#region [ Public Class(es) ]

	/// <summary>
	/// The MediaClient service module.
	/// </summary>
	public class MediaClientServiceModule
		: Disposable, IModule
	{
		#region [ Public Constructor(s) ]

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="mediaClientService">
		/// Media client service.
		/// </param>
		/// <param name="videoWindowService">
		/// Video window service.
		/// </param>
		/// <param name="configuration">
		/// Media client service configuration.
		/// </param>
		/// <param name="protocolDispatcherService">
		/// Protocol dispatcher service.
		/// </param>
		/// <param name="loggerFacade">
		/// Logger facade.
		/// </param>
		public MediaClientServiceModule(
			IMediaClientService mediaClientService,
			IVideoWindowService videoWindowService,
			IMediaClientServiceConfiguration configuration,
			IProtocolDispatcherService protocolDispatcherService,
			ILoggerFacade loggerFacade)
		{
			// Each dependency is required. A null argument throws before any subscription is made,
			// so a module that fails construction holds no event handlers.
			MediaClientService = mediaClientService
				?? throw new ArgumentNullException(nameof(mediaClientService), "Media client service argument is required!");

			VideoWindowService = videoWindowService
				?? throw new ArgumentNullException(nameof(videoWindowService), "Video window service argument is required!");

			MediaClientServiceConfiguration = configuration
				?? throw new ArgumentNullException(nameof(configuration), "Media client service configuration argument is required!");

			ProtocolDispatcherService = protocolDispatcherService
				?? throw new ArgumentNullException(nameof(protocolDispatcherService), "Protocol dispatcher service argument is required!");

			// Only protocol request and window notification routing is set up here; media client
			// and video window subscriptions wait for OnInitialized. EventAggregator is read
			// through ProtocolDispatcherService, so that property must already be assigned above.
			SubscribeToProtocolRequestEvents();

			// logger is readonly and assigned only here; every handler, CleanupTempFolders and
			// Dispose write through it.
			logger = new LazyLogger<MediaClientServiceModule>(loggerFacade);
			logger.Info("Created");

			// Temporary folders are cleaned when the module is built and again on each Dispose
			// call. CleanupTempFolders logs and swallows any exception, so neither path fails
			// because of it.
			CleanupTempFolders();
		}

		#endregion
		#region [ Public Method(s) ]

		/// <summary>
		/// Dispose pattern - dispose of any managed and unmanaged resources.
		/// </summary>
		/// <param name="disposing">If disposing equals true, managed resources
		/// should be disposed.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Runs before the disposed check, so the cleanup repeats on every Dispose call,
			// including calls made after the module is already disposed.
			CleanupTempFolders();

			// When CheckDisposed reports true, the unsubscription steps are skipped, but
			// base.Dispose is still called before returning.
			if (CheckDisposed())
			{
				base.Dispose(disposing);
				return;
			}

			try
			{
				// IsDisposing is raised before any handler is detached, so code that reads it
				// during teardown can tell the module is going away.
				IsDisposing = true;
				logger?.Trace("Disposing...");

				// Event handlers are managed references, so they are detached only on the
				// disposing path; when disposing is false they are left in place.
				if (disposing)
				{
					UnsubscribeFromVideoWindowEvents();
					UnsubscribeFromProtocolRequestEvents();
					UnsubscribeFromMediaClientServiceEvents();
				}
			}

			finally
			{
				// finally makes base.Dispose run even if one of the unsubscribe calls throws; that
				// exception still propagates after it.
				base.Dispose(disposing);
				logger?.Trace("Disposed...");
			}
		}

		/// <summary>
		/// Registers a module's types in the <see cref="IContainerRegistry"/>.
		/// </summary>
		/// <param name="containerRegistry">
		/// Container registry.
		/// </param>
		/// <remarks>
		/// <b>This method is called before
		/// <see cref="IModule.OnInitialized"/>.</b>
		/// </remarks>
		/// <seealso cref="IModule.RegisterTypes"/>
		public void RegisterTypes(
			IContainerRegistry containerRegistry)
		{ }

		/// <summary>
		/// Notifies the module that initialization has been completed
		/// such that dependencies from other modules will be available.
		/// </summary>
		/// <param name="containerProvider">
		/// Container provider.
		/// </param>
		/// <remarks>
		/// <b>This method is called after
		/// <see cref="IModule.RegisterTypes"/>.</b>
		/// </remarks>
		/// <seealso cref="IModule.OnInitialized"/>
		public void OnInitialized(
			IContainerProvider containerProvider)
		{
			// Media client service events are hooked first, so any media client created from now
			// on gets its events forwarded; the screen-changed event follows. Both subscribe
			// methods unsubscribe first, so a repeated call does not double the handlers.
			SubscribeToMediaClientServiceEvents();
			SubscribeToVideoWindowEvents();
		}

		#endregion
		#region [ Private Method(s) ]

		#region [ Protocol Event Related ]

		/// <summary>
		/// Subscribes to the required protocol request events.
		/// </summary>
		private void SubscribeToProtocolRequestEvents()
		{
			// Unsubscribe from events first.
			UnsubscribeFromProtocolRequestEvents();

			// Subscribe to Media Client requests from webapp.
			SubscribeToMediaClientRequestEvents();

			// Subscribe to Media Client window notifications from webapp.
			SubscribeToMediaClientWindowEvents();
		}

		/// <summary>
		/// Unsubscribes from required protocol request events.
		/// </summary>
		private void UnsubscribeFromProtocolRequestEvents()
		{
			// Unsubscribe from Media Client requests.
			UnsubscribeFromMediaClientRequestEvents();

			// Unsubscribe from Media Client window notifications.
			UnsubscribeFromMediaClientWindowEvents();
		}

		#region [ MediaClient Related ]

		/// <summary>
		/// Subscribes to the <see cref="ProtocolRequestEvent"/>.
		/// </summary>
		private void SubscribeToMediaClientRequestEvents()
		{
			// The request-to-handler map is built once and kept across resubscriptions. Each
			// MessageType key must appear once, because a duplicate key in a Dictionary collection
			// initializer throws ArgumentException when it is added.
			if (mediaClientRequests == null)
			{
				mediaClientRequests = new Dictionary<MessageType, RequestHandler>
				{
					{ MessageType.CreateMediaClientRequest, HandleCreateMediaClientRequest },
					{ MessageType.DestroyMediaClientRequest, HandleDestroyMediaClientRequest },
					{ MessageType.InitializeMediaClientRequest, HandleInitializeMediaClientRequest },
					{ MessageType.DeinitializeMediaClientRequest, HandleDeinitializeMediaClientRequest },
					{ MessageType.ToggleVideoPreviewRequest, HandleToggleVideoPreviewRequest },
					{ MessageType.GetMediaDevicesRequest, HandleGetMediaDevicesRequest },
					{ MessageType.SelectMediaDevicesRequest, HandleSelectMediaDevicesRequest },
					{ MessageType.GetDisplayDevicesRequest, HandleGetDisplayDevicesRequest },
					{ MessageType.ActivateHardwareDeviceRequest, HandleActivateHardwareDeviceRequest },
					{ MessageType.DeactivateHardwareDeviceRequest, HandleDeactivateHardwareDeviceRequest },
					{ MessageType.MuteHardwareDeviceRequest, HandleMuteHardwareDeviceRequest },
					{ MessageType.SetAudioDebuggingModeRequest, HandleSetAudioDebuggingModeRequest },
					{ MessageType.SetAudioStateDumpingModeRequest, HandleSetAudioStateDumpingModeRequest },
					{ MessageType.SetAudioCaptureModeRequest, HandleSetAudioCaptureModeRequest },
					{ MessageType.StartAudioFilePlaybackRequest, HandleStartAudioFilePlaybackRequest },
					{ MessageType.StopAudioFilePlaybackRequest, HandleStopAudioFilePlaybackRequest },
					{ MessageType.ConnectMediaSessionRequest, HandleConnectMediaSessionRequest },
					{ MessageType.DisconnectMediaSessionRequest, HandleDisconnectMediaSessionRequest },
					{ MessageType.UpdateMediaFlowStateRequest, HandleUpdateMediaFlowStateRequest },
					{ MessageType.MuteAudioRequest, HandleMuteAudioRequest },
					{ MessageType.MuteVideoRequest, HandleMuteVideoRequest },
					{ MessageType.GetMaxVideoQualityIndexRequest, HandleGetMaxVideoQualityIndexRequest },
					{ MessageType.UpdateVideoStreamLayoutSettingsRequest, HandleUpdateVideoStreamLayoutSettingsRequest },
					{ MessageType.GetMediaConstraintsRequest, HandleGetMediaConstraintsRequest },
					{ MessageType.SetMediaConfigurationRequest, HandleSetMediaConfigurationRequest },
					{ MessageType.ResetMediaConfigurationRequest, HandleResetMediaConfigurationRequest },
					{ MessageType.StartContentShareRequest, HandleStartContentShareRequest },
					{ MessageType.StopContentShareRequest, HandleStopContentShareRequest },
					{ MessageType.PauseContentShareRequest, HandlePauseContentShareRequest },
					{ MessageType.ResumeContentShareRequest, HandleResumeContentShareRequest },
					{ MessageType.ReleaseCollaborationTokenRequest, HandleReleaseCollaborationTokenRequest },
					{ MessageType.RevokeCollaborationTokenRequest, HandleRevokeCollaborationTokenRequest },
					{ MessageType.StartContentShareReflectionRequest, HandleStartContentShareReflectionRequest },
					{ MessageType.StopContentShareReflectionRequest, HandleStopContentShareReflectionRequest },
					{ MessageType.StartAudioContentShareRequest, HandleStartAudioContentShareRequest },
					{ MessageType.StopAudioContentShareRequest, HandleStopAudioContentShareRequest },
					{ MessageType.RdcRequestRequest, HandleRdcRequestRequest },
					{ MessageType.RdcReleaseRequest, HandleRdcReleaseRequest },
					{ MessageType.RdcGrantStatusRequest, HandleRdcGrantStatusRequest },
					{ MessageType.SendCollaborationEventsRequest, HandleSendCollaborationEventsRequest },
					{ MessageType.SetVideoReceiveQualityRequest, HandleSetVideoReceiveQualityRequest },
					{ MessageType.ResetMediaStreamRequest, HandleResetMediaStreamRequest },
					{ MessageType.ResetAllMediaStreamsRequest, HandleResetAllMediaStreamsRequest },
					{ MessageType.SetStreamPropertyRequest, HandleSetStreamPropertyRequest },
					{ MessageType.SetPropertyRequest, HandleSetPropertyRequest },
					{ MessageType.SendCommandRequest, HandleSendCommandRequest },
					{ MessageType.RequestMediaSessionStatisticsRequest, HandleRequestMediaSessionStatisticsRequest },
					{ MessageType.SendAudioDeviceStatisticsRequest, HandleSendAudioDeviceStatisticsRequest },
					{ MessageType.SetVideoPreviewMirrorModeRequest, HandleSetVideoPreviewMirrorModeRequest },
					{ MessageType.SelectAudioConferenceRequest, HandleSelectAudioConferenceRequest },
					{ MessageType.UpdateVideoFrameCacheSettingsRequest, HandleUpdateVideoFrameCacheSettingsRequest },
					{ MessageType.GetLastFrameForMediaStreamRequest, HandleGetLastFrameForMediaStreamRequest },
					{ MessageType.GetLastFrameForParticipantRequest, HandleGetLastFrameForParticipantRequest },
					{ MessageType.ClearVideoFrameCacheRequest, HandleClearVideoFrameCacheRequest },
					{ MessageType.CameraPhotoCaptureToFileRequest, HandleCameraPhotoCaptureToFileRequest },
					{ MessageType.CameraPhotoGetChunkRequest, HandleCameraPhotoGetChunkRequest },
					{ MessageType.SetLightingVideoEffectRequest, HandleSetLightingVideoEffectRequest }
				};
			}

			// Unsubscribe from events first.
			UnsubscribeFromMediaClientRequestEvents();

			// Subscribe to Media Client related Request Events.
			mediaClientRequestEventSubscriptionToken = EventAggregator
					.GetEvent<ProtocolRequestEvent>()
					.Subscribe(OnMediaClientRequestEvent, ThreadOption.BackgroundThread, true, request =>
					{
						// Prism evaluates this filter before delivery, so only message types
						// present in the map reach OnMediaClientRequestEvent. BackgroundThread
						// delivery runs the handler on a thread-pool thread, and the true argument
						// keeps a strong reference to the handler until the token is unsubscribed.
						return mediaClientRequests.ContainsKey(request.MessageType);
					});
		}

		/// <summary>
		/// Unsubscribes from the <see cref="ProtocolRequestEvent"/>.
		/// </summary>
		private void UnsubscribeFromMediaClientRequestEvents()
		{
			// Prism's Unsubscribe is skipped for a null token, and the token is cleared
			// afterwards. This method can therefore run any number of times, including before the
			// first subscription.
			if (mediaClientRequestEventSubscriptionToken != null)
			{
				EventAggregator
					.GetEvent<ProtocolRequestEvent>()
					.Unsubscribe(mediaClientRequestEventSubscriptionToken);
				mediaClientRequestEventSubscriptionToken = null;
			}
		}

		/// <summary>
		/// Central dispatcher for request events: it looks the message type up in
		/// mediaClientRequests and invokes the handler. The handlers are async void, so this
		/// try/catch only sees exceptions thrown before a handler's first await; later failures are
		/// caught and reported inside each handler.
		/// </summary>
		private void OnMediaClientRequestEvent(
			ProtocolRequest request)
		{
			try
			{
				// A null request is dropped silently; no error can be dispatched because there is
				// no request id to answer.
				if (request == null)
				{
					return;
				}

				// The subscription filter already limits types to the map, so this lookup repeats
				// that check and also guards against an entry whose handler is null.
				if (!mediaClientRequests.TryGetValue(request.MessageType, out var requestHandler))
				{
					logger.Warn($"Couldn't handle {request.MessageType} ({(int)request.MessageType}) request. The handler is not set.");
					return;
				}

				if (requestHandler == null)
				{
					logger.Warn($"Couldn't handle {request.MessageType} ({(int)request.MessageType}) request. The handler is null.");
					return;
				}

				requestHandler.Invoke(request);
			}
			catch (Exception e)
			{
				// Only the exception message is logged here and no error response is dispatched,
				// so the webapp gets no reply for a request that fails at this level.
				logger.Error($"Failed to handle {request?.MessageType}\n{e.Message}");
			}
		}

		/// <summary>
		/// Create differs from most requests. It merges the remote settings with local
		/// configuration first, and on failure it dispatches its own MediaClientException directly
		/// rather than the doubly wrapped error that HandleRequestAsync produces.
		/// </summary>
		private async void HandleCreateMediaClientRequest(
			ProtocolRequest request)
		{
			try
			{
				var createRequest = request.GetMessage<CreateMediaClientRequest>();
				var remoteMediaClientSettings = createRequest.Settings;
				// The local configuration is the base, and only selected fields from the remote
				// settings override it; see MergeMediaClientSettings.
				var mediaClientSettings = MergeMediaClientSettings(remoteMediaClientSettings);
				var result = await MediaClientService.CreateMediaClientAsync(mediaClientSettings);
				if (result.Success)
				{
					ProtocolDispatcherService.DispatchSuccess(request.RequestId);
				}
				else
				{
					// Throwing here routes the failure into the catch below. A failed result and
					// any thrown exception therefore both end in one logged error and one
					// DispatchError with the request id.
					throw new MediaClientException("Failed to create media client", result.Exception);
				}
			}
			catch (Exception e)
			{
				logger.Error($"Failed to handle create media client request - {e}");
				ProtocolDispatcherService.DispatchError(request.RequestId, e);
			}
		}

		/// <summary>
		/// Destroy runs synchronously on the event delivery thread. A failed result adds no inner
		/// exception to the error.
		/// </summary>
		private void HandleDestroyMediaClientRequest(
			ProtocolRequest request)
		{
			try
			{
				var result = MediaClientService.DestroyMediaClient();
				if (result.Success)
				{
					ProtocolDispatcherService.DispatchSuccess(request.RequestId);
				}
				else
				{
					throw new MediaClientException("Failed to destroy media client");
				}
			}
			catch (Exception e)
			{
				logger.Error($"Failed to handle destroy media client request - {e}");
				ProtocolDispatcherService.DispatchError(request.RequestId, e);
			}
		}

		/// <summary>
		/// Errors are collected in error and reported once in finally. A failed result and a thrown
		/// exception both produce exactly one logged error and one DispatchError; on success error
		/// stays null and finally does nothing.
		/// </summary>
		private async void HandleInitializeMediaClientRequest(
			ProtocolRequest request)
		{
			Exception error = null;

			try
			{
				var initializeRequest = request.GetMessage<InitializeMediaClientRequest>();
				var settings = initializeRequest.Settings;
				// Any screen capture settings sent with the request are replaced by a new
				// ScreenCaptureSettings before initialization. If Settings is null this line
				// throws, and the catch turns that into an error response.
				settings.ScreenCaptureSettings = new ScreenCaptureSettings();
				// ConfigureAwait(false) lets the continuation, including DispatchSuccess, run on a
				// thread-pool thread rather than on a captured context.
				var result = await MediaClientService.InitializeAsync(settings).ConfigureAwait(false);
				if (result.Success)
				{
					ProtocolDispatcherService.DispatchSuccess(request.RequestId);
				}
				else
				{
					error = new MediaClientException("Failed to initialize media client", result.Exception);
				}
			}
			catch (Exception e)
			{
				error = new MediaClientException("Failed to initialize media client", e);
			}
			finally
			{
				if (error != null)
				{
					logger.Error($"Failed to handle initialize media client request - {error}");
					ProtocolDispatcherService.DispatchError(request.RequestId, error);
				}
			}
		}

		private async void HandleDeinitializeMediaClientRequest(
			ProtocolRequest request)
		{
			Exception error = null;

			try
			{
				// ConfigureAwait(true) resumes on the captured synchronization context when one is
				// present, unlike the Initialize handler above.
				var result = await MediaClientService.DeinitializeAsync().ConfigureAwait(true);
				if (result.Success)
				{
					ProtocolDispatcherService.DispatchSuccess(request.RequestId);
				}
				else
				{
					error = new MediaClientException("Failed to deinitialize media client", result.Exception);
				}
			}
			catch (Exception ex)
			{
				error = new MediaClientException("Failed to deinitialize media client", ex);
			}
			finally
			{
				if (error != null)
				{
					logger.Error($"Failed to handle deinitialize media client request - {error}");
					ProtocolDispatcherService.DispatchError(request.RequestId, error);
				}
			}
		}

		/// <summary>
		/// Preview is toggled by choosing one of two parameterless commands from message.Enable.
		/// The single-type-argument HandleRequestAsync overload answers with the generic success
		/// response.
		/// </summary>
		private async void HandleToggleVideoPreviewRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<ToggleVideoPreviewRequest>(request, message =>
			{
				if (message.Enable)
				{
					return MediaClientService.InvokeCommandAsync<MediaClientStartLocalVideoPreviewCommand>();
				}

				return MediaClientService.InvokeCommandAsync<MediaClientStopLocalVideoPreviewCommand>();
			});
		}

		/// <summary>
		/// Uses the HandleNoParamRequestAsync overload that takes a response factory, so the
		/// returned device collection is sent back inside a GetMediaDevicesResponse instead of the
		/// generic success message.
		/// </summary>
		private async void HandleGetMediaDevicesRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientGetMediaDevicesCommand, MediaDeviceCollection>(request, result =>
			{
				var response = new Protocol.Messages.GetMediaDevicesResponse
				{
					Result = result
				};
				return response;
			});
		}

		/// <summary>
		/// The selection object is passed to the command as received; the webapp only learns
		/// success or failure.
		/// </summary>
		private async void HandleSelectMediaDevicesRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SelectMediaDevicesRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientSelectMediaDevicesCommand, MediaDeviceSelection>(message.Selection);
			});
		}

		private async void HandleGetDisplayDevicesRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientGetDisplayDevicesCommand, DisplayDeviceSet>(request, result =>
			{
				var response = new GetDisplayDevicesResponse
				{
					Result = result
				};
				return response;
			});
		}

		/// <summary>
		/// Activation passes the requested MuteState to the command. The reply is the generic
		/// success message, so nothing beyond success or failure is returned.
		/// </summary>
		private async void HandleActivateHardwareDeviceRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<ActivateHardwareDeviceRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientActivateHardwareDeviceCommand, bool>(message.MuteState);
			});
		}

		/// <summary>
		/// No fields of the incoming message are read, but HandleNoParamRequestAsync still parses
		/// it as IMessage before invoking the command, so a parse failure becomes an error
		/// response.
		/// </summary>
		private async void HandleDeactivateHardwareDeviceRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientDeactivateHardwareDeviceCommand>(request);
		}

		private async void HandleMuteHardwareDeviceRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<MuteHardwareDeviceRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientMuteHardwareDeviceCommand, bool>(message.MuteState);
			});
		}

		private async void HandleSetAudioDebuggingModeRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetAudioDebuggingModeRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientSetAudioDebuggingModeCommand, bool>(message.Enable);
			});
		}

		private async void HandleSetAudioStateDumpingModeRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetAudioStateDumpingModeRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientSetAudioStateDumpingModeCommand, bool>(message.Enable);
			});
		}

		private async void HandleSetAudioCaptureModeRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetAudioCaptureModeRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientSetAudioCaptureModeCommand, AudioCaptureMode>(message.AudioCaptureMode);
			});
		}

		private async void HandleStartAudioFilePlaybackRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<StartAudioFilePlaybackRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientStartAudioFilePlaybackCommand, AudioFilePlaybackSettings>(message.AudioFilePlaybackSettings);
			});
		}

		private async void HandleStopAudioFilePlaybackRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientStopAudioFilePlaybackCommand>(request);
		}

		/// <summary>
		/// Two type arguments with no response factory select the overload that pairs
		/// IResult&lt;TResultType&gt; with successfulResponse. The connected IMediaSession is
		/// therefore not returned to the webapp; only success or an error is sent.
		/// </summary>
		private async void HandleConnectMediaSessionRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<ConnectMediaSessionRequest, IMediaSession>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientConnectCommand, IMediaSession, MediaSessionConnectSettings>(message.Settings);
			});
		}

		private async void HandleDisconnectMediaSessionRequest(ProtocolRequest request)
		{
			// The disconnect info produced by the command is also dropped in favour of the generic
			// success response.
			await HandleNoParamRequestAsync<MediaClientDisconnectCommand, MediaSessionDisconnectInfo>(request);
		}

		/// <summary>
		/// The media flow state returned by the command is discarded; the webapp receives the
		/// generic success response.
		/// </summary>
		private async void HandleUpdateMediaFlowStateRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<UpdateMediaFlowStateRequest, MediaFlowState>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientUpdateMediaFlowStateCommand, MediaFlowState, MediaFlowState>(message.MediaFlowState);
			});
		}

		/// <summary>
		/// Mute and unmute are separate commands chosen from message.Mute. Their bool result only
		/// decides success, and the reply is the generic success response.
		/// </summary>
		private async void HandleMuteAudioRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<MuteAudioRequest, bool>(request, message =>
			{
				if (message.Mute)
				{
					return MediaClientService.InvokeCommandWithReturnAsync<MediaClientMuteAudioCommand, bool>();
				}

				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientUnmuteAudioCommand, bool>();
			});
		}

		private async void HandleMuteVideoRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<MuteVideoRequest, bool>(request, message =>
			{
				if (message.Mute)
				{
					return MediaClientService.InvokeCommandWithReturnAsync<MediaClientMuteVideoCommand, bool>();
				}

				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientUnmuteVideoCommand, bool>();
			});
		}

		/// <summary>
		/// IMessage is used as the request type because the command takes no parameters. The lambda
		/// ignores the message, and the result object itself is wrapped in
		/// GetMaxVideoQualityIndexResponse.
		/// </summary>
		private async void HandleGetMaxVideoQualityIndexRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<IMessage, IResult<VideoQualityIndex>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientGetMaxVideoQualityIndexCommand, VideoQualityIndex>();
			}, result =>
			{
				var response = new GetMaxVideoQualityIndexResponse
				{
					Result = result
				};
				return response;
			});
		}

		private async void HandleUpdateVideoStreamLayoutSettingsRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<UpdateVideoStreamLayoutSettingsRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientUpdateVideoStreamLayoutCommand, VideoStreamLayoutSettings>(message.VideoStreamLayoutSettings);
			});
		}

		private async void HandleGetMediaConstraintsRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<GetMediaConstraintsRequest, IResult<MediaConstraints>>(request, message =>
			{
				// The MediaArchitecture in the request is the only input to the constraints
				// command.
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientGetMediaConstraintsCommand, MediaConstraints, MediaArchitectureType>(message.MediaArchitecture);
			}, result =>
			{
				var response = new GetMediaConstraintsResponse
				{
					Result = result.DeepCopy()
				};
				return response;
			});
		}

		/// <summary>
		/// Result in the response is fixed to Result.SuccessfulResult because this factory runs
		/// only on the success path. The command's bool is reported separately as Handled, so true
		/// and false both arrive as successful responses.
		/// </summary>
		private async void HandleSetMediaConfigurationRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetMediaConfigurationRequest, IResult<bool>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientSetMediaConfigurationCommand, bool, MediaConfigSettings>(message.MediaConfigSettings);
			}, result =>
			{
				var response = new SetMediaConfigurationResponse
				{
					Result = Result.SuccessfulResult,
					Handled = result.Value
				};

				return response;
			});
		}

		private async void HandleResetMediaConfigurationRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientResetMediaConfigurationCommand>(request);
		}

		/// <summary>
		/// Settings are adorned in place before the command runs. Depending on the configured
		/// strategy and the receiver window, the share type, monitor and sharing targets may be
		/// rewritten; see AdornContentShareSettings.
		/// </summary>
		private async void HandleStartContentShareRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<StartContentShareRequest, IResult<ContentShareInfo>>(request, message =>
			{
				AdornContentShareSettings(message.Settings);

				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientStartContentShareCommand, ContentShareInfo, ContentShareSettings>(message.Settings);
			}, result =>
			{
				var response = new StartContentShareResponse
				{
					Result = result.DeepCopy()
				};
				return response;
			});
		}

		private async void HandleStopContentShareRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientStopContentShareCommand>(request);
		}

		private async void HandlePauseContentShareRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientPauseContentShareCommand>(request);
		}

		private async void HandleResumeContentShareRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientResumeContentShareCommand>(request);
		}

		private async void HandleReleaseCollaborationTokenRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientReleaseCollaborationTokenCommand>(request);
		}

		/// <summary>
		/// Revoke returns its IResult&lt;bool&gt; inside RevokeCollaborationTokenResponse, unlike
		/// the Release request above, which answers with the generic success response.
		/// </summary>
		private async void HandleRevokeCollaborationTokenRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<IMessage, IResult<bool>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientRevokeCollaborationTokenCommand, bool>();
			}, result =>
			{
				var response = new RevokeCollaborationTokenResponse {
					Result = result
				};
				return response;
			});
		}

		private async void HandleStartContentShareReflectionRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientStartContentShareReflectionCommand>(request);
		}

		private async void HandleStopContentShareReflectionRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientStopContentShareReflectionCommand>(request);
		}

		private async void HandleStartAudioContentShareRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<StartAudioContentShareRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientStartAudioContentShareCommand, AudioContentShareSettings>(message.Settings);
			});
		}

		private async void HandleStopAudioContentShareRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientStopAudioContentShareCommand>(request);
		}

		private async void HandleRdcRequestRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<RdcRequestRequest>(request, message =>
			{
				// A missing Settings object yields a null Guid, which is passed to the command as
				// is.
				return MediaClientService.InvokeCommandAsync<RdcRequestCommand, string>(message.Settings?.Guid);
			});
		}

		private async void HandleRdcReleaseRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<RdcReleaseRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<RdcReleaseCommand, string>(message.Guid);
			});
		}

		private async void HandleRdcGrantStatusRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<RdcGrantStatusRequest>(request, message =>
			{
				// With Settings null, the Guid falls back to null and the status to the enum's
				// default value, so nothing throws here.
				return MediaClientService.InvokeCommandAsync<RdcGrantStatusCommand, string, ControlGrantStatusType>(message.Settings?.Guid, message.Settings?.Status ?? default);
			});
		}

		private async void HandleSendCollaborationEventsRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SendCollaborationEventsRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<RdcSendCollaborationEventsCommand, System.Collections.ObjectModel.Collection<CollaborationObject>>(message.CollaborationObjects);
			});
		}

		private async void HandleSetVideoReceiveQualityRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetVideoReceiveQualityRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientSetVideoReceiveQualityCommand, VideoQuality>(message.VideoReceiveQuality);
			});
		}

		private async void HandleResetMediaStreamRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<ResetMediaStreamRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientResetMediaStreamCommand, MediaStreamKey>(message.MediaStreamKey);
			});
		}

		private async void HandleResetAllMediaStreamsRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientResetAllMediaStreamsCommand>(request);
		}

		/// <summary>
		/// The property requests and SendCommand below share one pattern: the command's whole
		/// IResult&lt;bool&gt; is handed back in a typed response, so the bool value reaches the
		/// webapp.
		/// </summary>
		private async void HandleSetStreamPropertyRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetStreamPropertyRequest, IResult<bool>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientSetStreamPropertyCommand, bool, MediaStreamKey, PropertyObject>(message.MediaStreamKey, message.PropertyObject);
			}, result =>
			{
				var response = new SetStreamPropertyResponse
				{
					Result = result
				};
				return response;
			});
		}

		private async void HandleSetPropertyRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetPropertyRequest, IResult<bool>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientSetPropertyCommand, bool, PropertyObject>(message.PropertyObject);
			}, result =>
			{
				var response = new SetPropertyResponse
				{
					Result = result
				};
				return response;
			});
		}

		private async void HandleSendCommandRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SendCommandRequest, IResult<bool>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientSendCommandCommand, bool, string, VariantObject>(message.Command, message.CommandParameter);
			}, result =>
			{
				var response = new SendCommandResponse
				{
					Result = result
				};
				return response;
			});
		}

		private async void HandleRequestMediaSessionStatisticsRequest(ProtocolRequest request)
		{
			await HandleNoParamRequestAsync<MediaClientRequestMediaSessionStatisticsCommand>(request);
		}

		private async void HandleSendAudioDeviceStatisticsRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SendAudioDeviceStatisticsRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientSendAudioDeviceStatisticsCommand, AudioDeviceStats>(message.AudioDeviceStats);
			});
		}

		private async void HandleSetVideoPreviewMirrorModeRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetVideoPreviewMirrorModeRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientSetVideoPreviewMirrorModeCommand, MirrorViewMode>(message.MirrorViewMode);
			});
		}

		/// <summary>
		/// The response type is the shared BoolGenericResponse rather than a request-specific one.
		/// </summary>
		private async void HandleSelectAudioConferenceRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SelectAudioConferenceRequest, IResult<bool>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<SelectAudioConferenceCommand, bool, AudioConferenceRequest>(message.AudioConferenceRequest);
			}, result =>
			{
				var response = new BoolGenericResponse
				{
					Result = result
				};
				return response;
			});
		}

		private async void HandleUpdateVideoFrameCacheSettingsRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<UpdateVideoFrameCacheSettingsRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientUpdateVideoFrameCacheSettingsCommand, VideoFrameCacheSettings>(message.VideoFrameCacheSettings);
			});
		}

		/// <summary>
		/// One of two last-frame lookups. This one is keyed by media stream key and the next one by
		/// participant CSRCKey; both place the frame data result into a typed response.
		/// </summary>
		private async void HandleGetLastFrameForMediaStreamRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<GetLastFrameForMediaStreamRequest, IResult<VideoFrameData>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientGetLastFrameForMediaStreamCommand, VideoFrameData, MediaStreamKey> (message.MediaStreamKey);
			}, result =>
			{
				var response = new GetLastFrameForMediaStreamResponse
				{
					Result = result.DeepCopy()
				};
				return response;
			});
		}

		private async void HandleGetLastFrameForParticipantRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<GetLastFrameForParticipantRequest, IResult<VideoFrameData>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientGetLastFrameForParticipantCommand, VideoFrameData, CSRCKey> (message.ParticipantKey);
			}, result =>
			{
				var response = new GetLastFrameForParticipantResponse
				{
					Result = result.DeepCopy()
				};
				return response;
			});
		}

		/// <summary>
		/// A concrete request type is used even though no fields are read, so the message is still
		/// parsed as ClearVideoFrameCacheRequest and a parse failure becomes an error response.
		/// </summary>
		private async void HandleClearVideoFrameCacheRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<ClearVideoFrameCacheRequest>(request, message =>
			{
				return MediaClientService.InvokeCommandAsync<MediaClientClearVideoFrameCacheCommand>();
			});
		}

		/// <summary>
		/// Returns a CapturedPhotoFile; the next handler returns byte arrays for a
		/// CapturedPhotoChunkDescriptor.
		/// </summary>
		private async void HandleCameraPhotoCaptureToFileRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<CameraPhotoCaptureToFileRequest, IResult<CapturedPhotoFile>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientCameraPhotoCaptureToFileCommand, CapturedPhotoFile, PhotoCaptureSettings>(message.PhotoCaptureSettings);
			}, result =>
			{
				var response = new CameraPhotoCaptureToFileResponse
				{
					Result = result.DeepCopy()
				};
				return response;
			});
		}

		private async void HandleCameraPhotoGetChunkRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<CameraPhotoGetChunkRequest, IResult<byte[]>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientCameraPhotoGetChunkCommand, byte[], CapturedPhotoChunkDescriptor>(message.CapturedPhotoChunkDescriptor);
			}, result =>
			{
				var response = new CameraPhotoGetChunkResponse
				{
					Result = result.DeepCopy()
				};
				return response;
			});
		}

		private async void HandleSetLightingVideoEffectRequest(ProtocolRequest request)
		{
			await HandleRequestAsync<SetLightingVideoEffectRequest, IResult<bool>>(request, message =>
			{
				return MediaClientService.InvokeCommandWithReturnAsync<MediaClientSetLightingVideoEffectCommand, bool, VideoLightingEffectSettings>(message.Settings);
			}, result =>
			{
				var response = new SetLightingVideoEffectResponse
				{
					Result = result
				};
				return response;
			});
		}

		#endregion   

		#region [ Window Related ]

		/// <summary>
		/// Subscribes to the <see cref="ProtocolNotificationEvent"/>.
		/// </summary>
		private void SubscribeToMediaClientWindowEvents()
		{
			// Same build-once map pattern as the request map, keyed by the notification
			// MessageType.
			if (mediaClientWindowEvents == null)
			{
				mediaClientWindowEvents = new Dictionary<MessageType, NotificationHandler>
				{
					{ MessageType.AddVideoViewCommand, HandleAddVideoViewCommand },
					{ MessageType.RemoveVideoViewCommand, HandleRemoveVideoViewCommand },
					{ MessageType.UpdateVideoViewCommand, HandleUpdateVideoViewCommand },
					{ MessageType.ICAWindowChangedEvent, HandleICAWindowChangedEvent }
				};
			}

			// Unsubscribe from events first.
			UnsubscribeFromMediaClientWindowEvents();

			// Subscribe to Window Commands from client (webapp)
			mediaClientWindowEventSubscriptionToken = EventAggregator
					.GetEvent<ProtocolNotificationEvent>()
					.Subscribe(OnMediaClientWindowEvent, ThreadOption.PublisherThread, true, notification =>
					{
						// Only notifications whose Direction is Receiving and whose type is in the
						// map pass. PublisherThread delivery runs the handlers synchronously on
						// the publishing thread, so a slow window operation delays the publisher.
						return notification.Direction == ProtocolDirection.Receiving && mediaClientWindowEvents.ContainsKey(notification.MessageType);
					});
		}

		/// <summary>
		/// Unsubscribes from the <see cref="ProtocolNotificationEvent"/>.
		/// </summary>
		private void UnsubscribeFromMediaClientWindowEvents()
		{
			// As with the request token, a null token means not subscribed, and the token is
			// cleared so repeated calls are harmless.
			if (mediaClientWindowEventSubscriptionToken != null)
			{
				EventAggregator
					.GetEvent<ProtocolNotificationEvent>()
					.Unsubscribe(mediaClientWindowEventSubscriptionToken);
				mediaClientWindowEventSubscriptionToken = null;
			}
		}

		/// <summary>
		/// Mirrors OnMediaClientRequestEvent, but its handlers are synchronous and send nothing
		/// back to the webapp, so failures here are only logged.
		/// </summary>
		private void OnMediaClientWindowEvent(
			ProtocolNotification notification)
		{
			try
			{
				if (notification == null)
				{
					return;
				}

				if (!mediaClientWindowEvents.TryGetValue(notification.MessageType, out var notificationHandler))
				{
					logger.Warn($"Couldn't handle {notification.MessageType} ({(int)notification.MessageType}) notification. The handler is not set.");
					return;
				}

				if (notificationHandler == null)
				{
					logger.Warn($"Couldn't handle {notification.MessageType} ({(int)notification.MessageType}) notification. The handler is null.");
					return;
				}

				notificationHandler.Invoke(notification);
			}
			catch (Exception e)
			{
				logger.Error($"Failed to handle {notification?.MessageType}\n{e.Message}");
			}
		}

		/// <summary>
		/// A view is created from its id and stream key alone; geometry is only passed on update.
		/// </summary>
		private void HandleAddVideoViewCommand(
			ProtocolNotification notification)
		{
			try
			{
				var addVideoViewCommand = notification.GetMessage<AddVideoViewCommand>();
				var videoView = addVideoViewCommand.VideoView;
				var viewId = videoView.ViewId;
				var streamKey = videoView.StreamKey;
				var videoWindowInfo = new VideoWindowInfo(viewId, streamKey);
				VideoWindowService.CreateWindow(videoWindowInfo);
			}
			catch (Exception e)
			{
				logger.Error($"Failed to handle add video view request - {e}");
			}
		}

		private void HandleUpdateVideoViewCommand(
			ProtocolNotification notification)
		{
			try
			{
				var updateVideoViewCommand = notification.GetMessage<UpdateVideoViewCommand>();
				var videoView = updateVideoViewCommand.VideoView;
				var geometry = updateVideoViewCommand.VideoViewGeometry;
				var viewId = videoView.ViewId;
				var streamKey = videoView.StreamKey;
				var videoWindowInfo = new VideoWindowInfo(viewId, streamKey, geometry);
				VideoWindowService.UpdateWindow(videoWindowInfo);

				// After a geometry change, the stream's next frame is forced through the
				// FrameArrived throttle. The webapp is then notified promptly instead of waiting
				// for the next periodic notification.
				if (streamKey.IsValid())
				{
					ForceFrameArrived(streamKey);
				}
			}
			catch (Exception e)
			{
				logger.Error($"Failed to handle update video view request - {e}");
			}
		}

		private void HandleRemoveVideoViewCommand(
			ProtocolNotification notification)
		{
			try
			{
				var removeVideoViewCommand = notification.GetMessage<RemoveVideoViewCommand>();
				var videoView = removeVideoViewCommand.VideoView;
				var viewId = videoView.ViewId;
				// Removal needs only the view id.
				var videoWindowInfo = new VideoWindowInfo(viewId);
				VideoWindowService.DestroyWindow(videoWindowInfo);
			}
			catch (Exception e)
			{
				logger.Error($"Failed to handle remove video view request - {e}");
			}
		}

		private void HandleICAWindowChangedEvent(
			ProtocolNotification notification)
		{
			try
			{
				var icaWindowChangedEvent = notification.GetMessage<ICAWindowChangedEvent>();
				var tempWindowHandle = icaWindowChangedEvent.WindowHandle;
				var windowGeometry = icaWindowChangedEvent.WindowGeometry;
				// A zero handle is ignored, leaving the current parent window unchanged.
				if (tempWindowHandle != IntPtr.Zero)
				{
					var receiverWindowInfo = new ReceiverWindowInfo(new HWNDWrapper(tempWindowHandle), windowGeometry);
					VideoWindowService.UpdateParentWindow(receiverWindowInfo);
				}
			}
			catch (Exception e)
			{
				logger.Error($"Failed to handle ICA window changed event - {e}");
			}
		}

		#endregion

		#endregion

		#region [ Video Window Service Related ]

		/// <summary>
		/// Unsubscribing first keeps the handler attached only once if this runs again; removing a
		/// handler that is not attached is a no-op for C# events.
		/// </summary>
		private void SubscribeToVideoWindowEvents()
		{
			UnsubscribeFromVideoWindowEvents();
			VideoWindowService.ScreenChangedEvent += OnScreenChangedEvent;
		}

		private void UnsubscribeFromVideoWindowEvents()
		{
			VideoWindowService.ScreenChangedEvent -= OnScreenChangedEvent;
		}

		private void OnScreenChangedEvent(object sender, EventArgs e)
		{
			logger.Info("EVENT: SCREEN_CHANGED_EVENT");
			// Serializing an empty anonymous object gives "{}", so the screen-changed notification
			// carries an empty JSON object as its data.
			var data = JObject.FromObject(new { }).ToString();
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new RDCSessionUpdatedEvent
			{
				EventArgs = new RDCSessionUpdatedEventArgs
				{
					MessageType = DTOs.Rdc.MessageType.ScreenChanged,
					Data = data
				}
			}));
		}

		#endregion

		#region [ Media Client Service Related ]

		/// <summary>
		/// These two service events drive the per-client subscriptions: a new media client gets
		/// handlers attached when it is created and detached when destroying is raised.
		/// </summary>
		private void SubscribeToMediaClientServiceEvents()
		{
			UnsubscribeFromMediaClientServiceEvents();
			MediaClientService.MediaClientCreatedEvent += OnMediaClientCreatedEvent;
			MediaClientService.MediaClientDestroyingEvent += OnMediaClientDestroyingEvent;
		}

		private void UnsubscribeFromMediaClientServiceEvents()
		{
			MediaClientService.MediaClientCreatedEvent -= OnMediaClientCreatedEvent;
			MediaClientService.MediaClientDestroyingEvent -= OnMediaClientDestroyingEvent;
		}

		private void OnMediaClientCreatedEvent(object sender, EventArgs e)
		{
			SubscribeToMediaClientEvents();
		}

		private void OnMediaClientDestroyingEvent(object sender, EventArgs e)
		{
			UnsubscribeFromMediaClientEvents();
		}

		/// <summary>
		/// Attaches one handler per media client and sub-manager event. Sub-managers that are null
		/// are skipped with a warning, so a client lacking one still forwards the rest. Each call
		/// adds handlers, so correct pairing with UnsubscribeFromMediaClientEvents relies on the
		/// created and destroying events alternating.
		/// </summary>
		private void SubscribeToMediaClientEvents()
		{
			// The client is read through the service at call time. If the service has none,
			// nothing is attached and the error is only logged.
			if (!MediaClientService.IsMediaClientAvailable)
			{
				logger.Error("Couldn't subscribe to MediaClient events: IMediaClient is null");
				return;
			}

			var mediaClient = MediaClientService.MediaClient;
			mediaClient.InitializedEvent += OnMediaClientInitializedEvent;
			mediaClient.DeinitializedEvent += OnMediaClientDeinitializedEvent;
			mediaClient.CaptureEvent += OnMediaClientCaptureEvent;
			mediaClient.LocalAudioEvent += OnMediaClientLocalAudioEvent;
			mediaClient.LocalVideoEvent += OnMediaClientLocalVideoEvent;
			mediaClient.RemoteAudioEvent += OnMediaClientRemoteAudioEvent;
			mediaClient.RemoteVideoEvent += OnMediaClientRemoteVideoEvent;
			mediaClient.ContentStreamEvent += OnMediaClientContentStreamEvent;

			if (mediaClient.DeviceManager != null)
			{
				mediaClient.DeviceManager.DeviceChangeEvent += OnMediaClientMediaDeviceEvent;
				mediaClient.DeviceManager.HardwareAudioMuteEvent += OnHardwareAudioMuteEvent;
				mediaClient.DeviceManager.HardwareAudioOffHookEvent += OnHardwareAudioOffHookEvent;
				mediaClient.DeviceManager.HidDeviceManagerStateChangedEvent += OnHidDeviceManagerStateChangedEvent;
			}
			else
			{
				logger.Warn("Couldn't subscribe to DeviceManager events: DeviceManager is null");
			}

			mediaClient.MediaDeviceAttachedEvent += OnMediaClientMediaDeviceAttachedEvent;
			mediaClient.MediaDeviceErrorEvent += OnMediaClientMediaDeviceErrorEvent;

			if (mediaClient.MediaStreamManager != null)
			{
				mediaClient.MediaStreamManager.StreamAttachEvent += OnMediaStreamAttachEvent;
				mediaClient.MediaStreamManager.StreamErrorEvent += OnMediaStreamErrorEvent;
				mediaClient.MediaStreamManager.StreamDetachEvent += OnMediaStreamDetachEvent;
			}
			else
			{
				logger.Warn("Couldn't subscribe to MediaStreamManager events: MediaStreamManager is null");
			}

			mediaClient.ConnectedEvent += OnMediaSessionConnectedEvent;
			mediaClient.DisconnectedEvent += OnMediaSessionDisconnectedEvent;
			mediaClient.MediaLostEvent += OnMediaClientMediaLostEvent;
			mediaClient.MediaRecoveredEvent += OnMediaClientMediaRecoveredEvent;
			mediaClient.MediaDegradationEvent += OnMediaClientMediaDegradationEvent;

			if (mediaClient.ContentShareManager != null)
			{
				mediaClient.ContentShareManager.DisplayDeviceChangeEvent += OnDisplayDeviceEvent;
				mediaClient.ContentShareManager.ContentShareEvent += OnMediaClientContentShareEvent;
				mediaClient.ContentShareManager.AudioContentShareEvent += OnMediaClientAudioContentShareEvent;
				mediaClient.ContentShareManager.CollaborationTokenEvent += OnCollaborationTokenEvent;
				mediaClient.ContentShareManager.CollaborationTokenRevokeCompletedEvent += OnCollaborationTokenRevokeCompletedEvent;
			}
			else
			{
				logger.Warn("Couldn't subscribe to ContentShareManager events: ContentShareManager is null");
			}

			// The RdcManager handler is attached inside this same check, so it is attached only
			// when VideoShareSessionManager exists.
			if (mediaClient.CollaborationManager?.VideoShareSessionManager != null)
			{
				mediaClient.CollaborationManager.VideoShareSessionManager.Open += OnVideoShareSessionOpened;
				mediaClient.CollaborationManager.VideoShareSessionManager.Close += OnVideoShareSessionClosed;
				mediaClient.CollaborationManager.VideoShareSessionManager.Play += OnVideoShareSessionPlay;
				mediaClient.CollaborationManager.VideoShareSessionManager.Pause += OnVideoShareSessionPause;
				mediaClient.CollaborationManager.RdcManager.SessionUpdated += OnRdcManager_SessionUpdated;
			}
			else
			{
				logger.Warn("Couldn't subscribe to VideoShareSessionManager events: VideoShareSessionManager is null");
			}

			if (mediaClient.DiagnosticsManager != null)
			{
				mediaClient.DiagnosticsManager.MediaSessionStatsReceived += OnMediaSessionStatsReceived;
			}
			else
			{
				logger.Warn("Couldn't subscribe to DiagnosticsManager events: DiagnosticsManager is null");
			}

			mediaClient.VideoResourcesLimitedEvent += OnVideoResourcesLimitedEvent;
			mediaClient.VideoQualityIndexChangedEvent += OnVideoQualityIndexChangedEvent;

			if (mediaClient.VideoEffectsManager != null)
			{
				mediaClient.VideoEffectsManager.VideoEffectsEvent += OnVideoEffectsEvent;
			}
			else
			{
				logger.Warn("Couldn't subscribe to VideoEffectsManager events: VideoEffectsManager is null");
			}

			if (mediaClient.AudioConferenceManager != null)
			{
				mediaClient.AudioConferenceManager.AudioConferenceEvent += OnAudioConferenceEvent;
			}
			else
			{
				logger.Warn("Couldn't subscribe to AudioConferenceManager events: AudioConferenceManager is null");
			}

			mediaClient.AnalyticsDataEvent += OnAnalyticsDataEvent;
		}

		/// <summary>
		/// Detaches the handlers that SubscribeToMediaClientEvents attached, reading each
		/// sub-manager again at call time. A sub-manager that is null now is skipped with a
		/// warning, and nothing is detached when the service reports no client.
		/// </summary>
		private void UnsubscribeFromMediaClientEvents()
		{
			if (!MediaClientService.IsMediaClientAvailable)
			{
				logger.Error("Couldn't unsubscribe from MediaClient events: IMediaClient is not available");
				return;
			}

			var mediaClient = MediaClientService.MediaClient;
			mediaClient.InitializedEvent -= OnMediaClientInitializedEvent;
			mediaClient.DeinitializedEvent -= OnMediaClientDeinitializedEvent;
			mediaClient.CaptureEvent -= OnMediaClientCaptureEvent;
			mediaClient.LocalAudioEvent -= OnMediaClientLocalAudioEvent;
			mediaClient.LocalVideoEvent -= OnMediaClientLocalVideoEvent;
			mediaClient.RemoteAudioEvent -= OnMediaClientRemoteAudioEvent;
			mediaClient.RemoteVideoEvent -= OnMediaClientRemoteVideoEvent;
			mediaClient.ContentStreamEvent -= OnMediaClientContentStreamEvent;

			if (mediaClient.DeviceManager != null)
			{
				mediaClient.DeviceManager.DeviceChangeEvent -= OnMediaClientMediaDeviceEvent;
				mediaClient.DeviceManager.HardwareAudioMuteEvent -= OnHardwareAudioMuteEvent;
				mediaClient.DeviceManager.HardwareAudioOffHookEvent -= OnHardwareAudioOffHookEvent;
				mediaClient.DeviceManager.HidDeviceManagerStateChangedEvent -= OnHidDeviceManagerStateChangedEvent;
			}
			else
			{
				logger.Warn("Couldn't unsubscribe from DeviceManager events: DeviceManager is null");
			}

			mediaClient.MediaDeviceAttachedEvent -= OnMediaClientMediaDeviceAttachedEvent;
			mediaClient.MediaDeviceErrorEvent -= OnMediaClientMediaDeviceErrorEvent;

			if (mediaClient.MediaStreamManager != null)
			{
				mediaClient.MediaStreamManager.StreamAttachEvent -= OnMediaStreamAttachEvent;
				mediaClient.MediaStreamManager.StreamDetachEvent -= OnMediaStreamDetachEvent;
			}
			else
			{
				logger.Warn("Couldn't unsubscribe from MediaStreamManager events: MediaStreamManager is null");
			}

			mediaClient.ConnectedEvent -= OnMediaSessionConnectedEvent;
			mediaClient.DisconnectedEvent -= OnMediaSessionDisconnectedEvent;
			mediaClient.MediaLostEvent -= OnMediaClientMediaLostEvent;
			mediaClient.MediaRecoveredEvent -= OnMediaClientMediaRecoveredEvent;
			mediaClient.MediaDegradationEvent -= OnMediaClientMediaDegradationEvent;

			if (mediaClient.ContentShareManager != null)
			{
				mediaClient.ContentShareManager.DisplayDeviceChangeEvent -= OnDisplayDeviceEvent;
				mediaClient.ContentShareManager.ContentShareEvent -= OnMediaClientContentShareEvent;
				mediaClient.ContentShareManager.AudioContentShareEvent -= OnMediaClientAudioContentShareEvent;
				mediaClient.ContentShareManager.CollaborationTokenEvent -= OnCollaborationTokenEvent;
				mediaClient.ContentShareManager.CollaborationTokenRevokeCompletedEvent -= OnCollaborationTokenRevokeCompletedEvent;
			}
			else
			{
				logger.Warn("Couldn't unsubscribe from ContentShareManager events: ContentShareManager is null");
			}

			if (mediaClient.CollaborationManager?.VideoShareSessionManager != null)
			{
				mediaClient.CollaborationManager.VideoShareSessionManager.Open -= OnVideoShareSessionOpened;
				mediaClient.CollaborationManager.VideoShareSessionManager.Close -= OnVideoShareSessionClosed;
				mediaClient.CollaborationManager.VideoShareSessionManager.Play -= OnVideoShareSessionPlay;
				mediaClient.CollaborationManager.VideoShareSessionManager.Pause -= OnVideoShareSessionPause;
				mediaClient.CollaborationManager.RdcManager.SessionUpdated -= OnRdcManager_SessionUpdated;
			}
			else
			{
				logger.Warn("Couldn't unsubscribe from VideoShareSessionManager events: VideoShareSessionManager is null");
			}

			if (mediaClient.DiagnosticsManager != null)
			{
				mediaClient.DiagnosticsManager.MediaSessionStatsReceived -= OnMediaSessionStatsReceived;
			}
			else
			{
				logger.Warn("Couldn't unsubscribe from DiagnosticsManager events: DiagnosticsManager is null");
			}

			mediaClient.VideoResourcesLimitedEvent -= OnVideoResourcesLimitedEvent;
			mediaClient.VideoQualityIndexChangedEvent -= OnVideoQualityIndexChangedEvent;

			if (mediaClient.VideoEffectsManager != null)
			{
				mediaClient.VideoEffectsManager.VideoEffectsEvent -= OnVideoEffectsEvent;
			}
			else
			{
				logger.Warn("Couldn't unsubscribe from VideoEffectsManager events: VideoEffectsManager is null");
			}

			if (mediaClient.AudioConferenceManager != null)
			{
				mediaClient.AudioConferenceManager.AudioConferenceEvent -= OnAudioConferenceEvent;
			}
			else
			{
				logger.Warn("Couldn't unsubscribe from AudioConferenceManager events: AudioConferenceManager is null");
			}

			mediaClient.AnalyticsDataEvent -= OnAnalyticsDataEvent;
		}

		#endregion

		#region [ Media Client Event Handlers ]

		/// <summary>
		/// Logs success or failure, then forwards new args with adjusted capabilities built from
		/// the incoming ones, not the original object; see AdornMediaClientInitializedEventArgs.
		/// </summary>
		private void OnMediaClientInitializedEvent(object sender, MediaClientInitializedEventArgs e)
		{
			if (e.Result.Success)
			{
				logger.Info("EVENT: MEDIA_CLIENT_INITIALIZED");
			}
			else
			{
				logger.Error($"EVENT: MEDIA_CLIENT_INITIALIZATION_FAILED - {e.Result.Exception}");
			}

			var eventArgs = AdornMediaClientInitializedEventArgs(e);
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaClientInitializedEvent
			{
				EventArgs = eventArgs
			}));
		}

		private void OnMediaClientDeinitializedEvent(object sender, MediaClientDeinitializedEventArgs e)
		{
			if (e.Result.Success)
			{
				logger.Info("EVENT: MEDIA_CLIENT_DEINITIALIZED");
			}
			else
			{
				logger.Error($"EVENT: MEDIA_CLIENT_DEINITIALIZATION_FAILED - {e.Result.Exception}");
			}

			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaClientDeinitializedEvent
			{
				EventArgs = new MediaClientDeinitializedEventArgs(e)
			}));
		}

		private void OnMediaClientCaptureEvent(object sender, VideoCaptureEventArgs e)
		{
			var captureInfo = e.CaptureInfo;
			// Every capture state is forwarded. The switch only chooses the log level and fields,
			// and unknown states are logged as errors.
			switch (captureInfo.CaptureState)
			{
				case VideoCaptureState.Started:
					logger.Info($"EVENT: MEDIA_CAPTURER_STARTED [{captureInfo.VideoCaptureFramework}, {captureInfo.FallbackState}, {captureInfo.Resolution}, {captureInfo.DeviceId}]");
					break;

				case VideoCaptureState.Stopped:
					logger.Info($"EVENT: MEDIA_CAPTURER_STOPPED [{captureInfo.DeviceId}]");
					break;

				case VideoCaptureState.Failed:
					logger.Error($"EVENT: MEDIA_CAPTURER_FAILED [{captureInfo.CaptureError}, {captureInfo.VideoCaptureFramework}, {captureInfo.Resolution}, {captureInfo.DeviceId}]]");
					break;

				default:
					logger.Error($"EVENT: MEDIA_CAPTURER_UNKNOWN [{captureInfo.CaptureError}]");
					break;
			}

			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new VideoCaptureEvent
			{
				EventArgs = new VideoCaptureEventArgs(e)
			}));
		}

		/// <summary>
		/// Like most handlers below, this wraps a new protocol-side args object built from e in a
		/// typed event and dispatches it as a notification; only the log line differs.
		/// </summary>
		private void OnMediaClientLocalAudioEvent(object sender, LocalAudioEventArgs e)
		{
			logger.Info(e.IsMuted ? "EVENT: LOCAL_AUDIO_MUTED" : "EVENT: LOCAL_AUDIO_UNMUTED");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new LocalAudioEvent
			{
				EventArgs = new LocalAudioEventArgs(e)
			}));
		}

		private void OnMediaClientLocalVideoEvent(object sender, LocalVideoEventArgs e)
		{
			logger.Info(e.IsMuted ? "EVENT: LOCAL_VIDEO_MUTED" : "EVENT: LOCAL_VIDEO_UNMUTED");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new LocalVideoEvent
			{
				EventArgs = new LocalVideoEventArgs(e)
			}));
		}

		private void OnMediaClientRemoteAudioEvent(object sender, RemoteAudioEventArgs e)
		{
			logger.Info(e.Enabled ? "EVENT: REMOTE_AUDIO_ENABLED" : "EVENT: REMOTE_AUDIO_DISABLED");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new RemoteAudioEvent
			{
				EventArgs = new RemoteAudioEventArgs(e)
			}));
		}

		private void OnMediaClientRemoteVideoEvent(object sender, RemoteVideoEventArgs e)
		{
			logger.Info(e.Enabled ? "EVENT: REMOTE_VIDEO_ENABLED" : "EVENT: REMOTE_VIDEO_DISABLED");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new RemoteVideoEvent
			{
				EventArgs = new RemoteVideoEventArgs(e)
			}));
		}

		private void OnMediaClientContentStreamEvent(object sender, ContentStreamEventArgs e)
		{
			logger.Info(e.Enabled ? "EVENT: CONTENT_STREAM_ENABLED" : "EVENT: CONTENT_STREAM_DISABLED");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new ContentStreamEvent
			{
				EventArgs = new ContentStreamEventArgs(e)
			}));
		}

		private void OnMediaClientMediaDeviceEvent(object sender, MediaDeviceEventArgs e)
		{
			logger.Info("EVENT: MEDIA_DEVICE_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaDeviceEvent
			{
				EventArgs = new MediaDeviceEventArgs(e)
			}));
		}

		private void OnHardwareAudioMuteEvent(object sender, HardwareAudioMuteEventArgs e)
		{
			logger.Info("EVENT: HARDWARE_AUDIO_MUTE_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new HardwareAudioMuteEvent
			{
				EventArgs = new HardwareAudioMuteEventArgs(e)
			}));
		}

		private void OnHardwareAudioOffHookEvent(object sender, HardwareAudioOffHookEventArgs e)
		{
			logger.Info("EVENT: HARDWARE_AUDIO_OFF_HOOK_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new HardwareAudioOffHookEvent
			{
				EventArgs = new HardwareAudioOffHookEventArgs(e)
			}));
		}

		private void OnHidDeviceManagerStateChangedEvent(object sender, HidDeviceManagerStateChangedEventArgs e)
		{
			logger.Info("EVENT: HID_DEVICE_MANAGER_STATE_CHANGED_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new HidDeviceManagerStateChangedEvent
			{
				EventArgs = new HidDeviceManagerStateChangedEventArgs(e)
			}));
		}

		private void OnMediaClientMediaDeviceAttachedEvent(object sender, MediaDeviceAttachedEventArgs e)
		{
			logger.Info($"EVENT: MEDIA_DEVICE_ATTACHED[{e.DeviceType}, {e.DeviceName}, {e.DeviceAttachResult}, {e.DeviceAttachError}]");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaDeviceAttachedEvent
			{
				EventArgs = new MediaDeviceAttachedEventArgs(e)
			}));
		}

		private void OnMediaClientMediaDeviceErrorEvent(object sender, MediaDeviceErrorEventArgs e)
		{
			logger.Info($"EVENT: MEDIA_DEVICE_ERROR[{e.DeviceType}, {e.DeviceName}, {e.DeviceError}]");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaDeviceErrorEvent
			{
				EventArgs = new MediaDeviceErrorEventArgs(e)
			}));
		}

		/// <summary>
		/// The attach notification is dispatched before the stream is registered for frame events.
		/// Frames raised before registration find no handler or entry and are not forwarded.
		/// </summary>
		private void OnMediaStreamAttachEvent(object sender, MediaStreamAttachEventArgs e)
		{
			logger.Info($"EVENT: MEDIA_STREAM_ATTACHED [{e.StreamInfo}, {e.SequenceNumber}]");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaStreamAttachedEvent
			{
				MediaStreamKey = e.StreamInfo.MediaStreamKey
			}));
			SubscribeToMediaStreamEvents(e.StreamInfo);
		}

		private void OnMediaStreamErrorEvent(object sender, MediaStreamErrorEventArgs e)
		{
			logger.Info($"EVENT: MEDIA_STREAM_ERROR [{e.StreamInfo}] - {e.ErrorMessage}");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaStreamErrorEvent
			{
				MediaStreamKey = e.StreamInfo.MediaStreamKey,
				ErrorCode = e.ErrorCode,
				ErrorMessage = e.ErrorMessage
			}));
		}

		/// <summary>
		/// The detach notification is dispatched first, then the frame-event registration and the
		/// frame-tracking entry are removed.
		/// </summary>
		private void OnMediaStreamDetachEvent(object sender, MediaStreamDetachEventArgs e)
		{
			logger.Info($"EVENT: MEDIA_STREAM_DETACHED [{e.StreamInfo}, {e.SequenceNumber}]");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaStreamDetachedEvent
			{
				MediaStreamKey = e.StreamInfo.MediaStreamKey
			}));
			UnsubscribeFromMediaStreamEvents(e.StreamInfo);
		}

		private void OnMediaSessionConnectedEvent(object sender, MediaSessionConnectedEventArgs e)
		{
			// A missing SessionInfo or an empty MeetingUri is logged as "Unknown".
			var meetingUri = !string.IsNullOrEmpty(e.SessionInfo?.MeetingUri) ? e.SessionInfo?.MeetingUri : "Unknown";
			if (e.Result.Success)
			{
				// The screen saver is disabled only on a successful connect. A failed connect
				// re-enables it, as does every disconnect below.
				ScreenSaverUtilities.DisableScreenSaver();

				// The null-conditional short-circuits the whole chain, so when Settings is null
				// the profile is null and logs as empty text.
				var mediaFlowProfile = e.Settings?.MediaFlowState.ToMediaFlowProfile();
				var videoLayoutAuthority = e.SessionInfo?.VideoLayoutAuthority;
				// Layout profile and quality index are logged only when the client holds layout
				// authority; other authorities log just the authority value.
				if (videoLayoutAuthority == VideoStreamLayoutAuthority.Client)
				{
					var videoLayoutProfile = e.Settings?.VideoStreamLayoutSettings.ToVideoLayoutProfile();
					var videoQualityIndex = e.Settings?.VideoStreamLayoutSettings.ToVideoQualityIndex();
					logger.Info($"EVENT: MEDIA_SESSION_CONNECTED [{meetingUri},  MediaFlow: {mediaFlowProfile}, Layout: [{videoLayoutAuthority}, {videoLayoutProfile}, {videoQualityIndex}]]");
				}
				else
				{
					logger.Info($"EVENT: MEDIA_SESSION_CONNECTED [{meetingUri}, MediaFlow: {mediaFlowProfile}, Layout: {videoLayoutAuthority}]");
				}
			}
			else
			{
				ScreenSaverUtilities.EnableScreenSaver();
				logger.Error(e.Result.Exception != null
					? $"EVENT: MEDIA_SESSION_CONNECTED_FAILED [{meetingUri}] - {e.Result.Exception}"
					: $"EVENT: MEDIA_SESSION_CONNECTED_FAILED [{meetingUri}] - Unknown Error");
			}

			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaSessionConnectedEvent
			{
				EventArgs = new MediaSessionConnectedEventArgs(e)
			}));
		}

		private void OnMediaSessionDisconnectedEvent(object sender, MediaSessionDisconnectedEventArgs e)
		{
			// Re-enabled first, whatever the disconnect result.
			ScreenSaverUtilities.EnableScreenSaver();

			var disconnectInfo = e.DisconnectInfo;
			var meetingUri = disconnectInfo.MediaSessionInfo.MeetingUri;
			// The reason message is appended after a " - " separator only when it is not blank. A
			// message of "timeout" logs as "Reason: <reason> - timeout"; a blank message logs just
			// the reason.
			var reasonMessage = !string.IsNullOrWhiteSpace(disconnectInfo.ReasonMessage) ? " - " + disconnectInfo.ReasonMessage : string.Empty;
			if (e.Result.Success)
			{
				logger.Info($"EVENT: MEDIA_SESSION_DISCONNECTED [{meetingUri}] [Direction: {disconnectInfo.Direction}, Reason: {disconnectInfo.Reason}{reasonMessage}]");
			}
			else
			{
				// Error text prefers Result.Message, then the exception's message, then "Unknown
				// Error". For example, a blank message with an exception logs the exception's
				// message.
				var errorMessage = !string.IsNullOrWhiteSpace(e.Result.Message)
					? e.Result.Message
					: e.Result.Exception != null ? e.Result.Exception.Message : "Unknown Error";
				logger.Error($"EVENT: MEDIA_SESSION_DISCONNECTED_FAILED [{meetingUri}] - {errorMessage}");
			}

			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaSessionDisconnectedEvent
			{
				EventArgs = new MediaSessionDisconnectedEventArgs(e)
			}));
		}

		private void OnMediaClientMediaLostEvent(object sender, MediaLostEventArgs e)
		{
			logger.Info($"EVENT: MEDIA_LOST : {e.EventType}");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaLostEvent
			{
				EventArgs = new MediaLostEventArgs(e)
			}));
		}

		private void OnMediaClientMediaRecoveredEvent(object sender, MediaRecoveredEventArgs e)
		{
			logger.Info($"EVENT: MEDIA_RECOVERED: {e.EventType}");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaRecoveredEvent
			{
				EventArgs = new MediaRecoveredEventArgs(e)
			}));
		}

		private void OnMediaClientMediaDegradationEvent(object sender, MediaDegradationEventArgs e)
		{
			// With two degradation entries A and B the log reads "[A, B]"; a null list logs "[]".
			var degradations = e?.Degradations != null ? string.Join(", ", e.Degradations) : string.Empty;
			logger.Info($"EVENT: MEDIA_DEGRADATION: [{degradations}]");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaDegradationEvent
			{
				EventArgs = new MediaDegradationEventArgs(e)
			}));
		}

		private void OnDisplayDeviceEvent(object sender, DisplayDeviceEventArgs e)
		{
			logger.Info($"EVENT: DISPLAY_DEVICE_CHANGED [{e.LayoutChanged}, {e.EndSharing}]");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new DisplayDeviceEvent
			{
				EventArgs = new DisplayDeviceEventArgs(e)
			}));
		}

		private void OnMediaClientContentShareEvent(object sender, ContentShareEventArgs e)
		{
			logger.Info($"EVENT: CONTENT_SHARE_EVENT: {e.EventType}");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new ContentShareEvent
			{
				EventArgs = new ContentShareEventArgs(e)
			}));
		}

		private void OnMediaClientAudioContentShareEvent(object sender, AudioContentShareEventArgs e)
		{
			logger.Info($"EVENT: AUDIO_CONTENT_SHARE_EVENT: Type[{e.EventType}], ErrorCode[{e.ErrorCode}]");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new AudioContentShareEvent
			{
				EventArgs = new AudioContentShareEventArgs(e)
			}));
		}

		private void OnVideoShareSessionOpened(object sender, VideoShareSessionOpenEventArgs e)
		{
			logger.Info("EVENT: VIDEO_SHARE_SESSION_OPENED_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new VideoShareSessionOpenEvent
			{
				EventArgs = new VideoShareSessionOpenEventArgs(e)
			}));
		}

		private void OnVideoShareSessionClosed(object sender, VideoShareSessionCloseEventArgs e)
		{
			logger.Info("EVENT: VIDEO_SHARE_SESSION_CLOSED_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new VideoShareSessionCloseEvent
			{
				EventArgs = new VideoShareSessionCloseEventArgs(e)
			}));
		}

		private void OnVideoShareSessionPlay(object sender, VideoShareSessionPlayEventArgs e)
		{
			logger.Info("EVENT: VIDEO_SHARE_SESSION_PLAY_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new VideoShareSessionPlayEvent
			{
				EventArgs = new VideoShareSessionPlayEventArgs(e)
			}));
		}

		private void OnVideoShareSessionPause(object sender, VideoShareSessionPauseEventArgs e)
		{
			logger.Info("EVENT: VIDEO_SHARE_SESSION_PAUSE_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new VideoShareSessionPauseEvent
			{
				EventArgs = new VideoShareSessionPauseEventArgs(e)
			}));
		}

		private void OnRdcManager_SessionUpdated(object sender, RdcEventArgs e)
		{
			logger.Info("EVENT: RDC_MANAGER_SESSION_UPDATED");
			// Data is converted to its string form for the protocol and stays null when absent;
			// MessageType is copied through unchanged.
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new RDCSessionUpdatedEvent
			{
				EventArgs = new RDCSessionUpdatedEventArgs
				{
					MessageType = e.MessageType,
					Data = e.Data?.ToString()
				}
			}));
		}

		private void OnCollaborationTokenEvent(object sender, CollaborationTokenEventArgs args)
		{
			logger.Info("EVENT: COLLABORATION_TOKEN_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new CollaborationTokenEvent
			{
				EventArgs = new CollaborationTokenEventArgs(args)
			}));
		}

		private void OnCollaborationTokenRevokeCompletedEvent(object sender, CollaborationTokenRevokeCompletedEventArgs args)
		{
			logger.Info("EVENT: COLLABORATION_TOKEN_REVOKE_COMPLETE");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new CollaborationTokenRevokeCompletedEvent
			{
				EventArgs = new CollaborationTokenRevokeCompletedEventArgs(args)
			}));
		}

		/// <summary>
		/// Statistics are forwarded without a log line, unlike the other handlers.
		/// </summary>
		private void OnMediaSessionStatsReceived(object sender, MediaSessionStatisticsEventArgs e)
		{
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new MediaSessionStatsReceivedEvent
			{
				EventArgs = new MediaSessionStatisticsEventArgs(e)
			}));
		}

		private void OnVideoResourcesLimitedEvent(object sender, VideoResourcesLimitedEventArgs e)
		{
			logger.Info("EVENT: VIDEO_RESOURCES_LIMITED");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new VideoResourcesLimitedEvent
			{
				EventArgs = new VideoResourcesLimitedEventArgs(e)
			}));
		}

		private void OnVideoQualityIndexChangedEvent(object sender, VideoQualityIndexChangedEventArgs e)
		{
			logger.Info("EVENT: VIDEO_QUALITY_INDEX_CHANGED");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new VideoQualityIndexChangedEvent
			{
				EventArgs = new VideoQualityIndexChangedEventArgs(e)
			}));
		}

		/// <summary>
		/// Video effects events are only logged; no protocol notification is dispatched for them.
		/// </summary>
		private void OnVideoEffectsEvent(object sender, VideoEffectsEventArgs e)
		{
			logger.Info("EVENT: VIDEO_EFFECTS_ERROR - Protocol event not sent.");
		}

		private void OnAudioConferenceEvent(object sender, AudioConferenceEventArgs e)
		{
			logger.Info("EVENT: AUDIO_CONFERENCE_EVENT");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new AudioConferenceEvent
			{
				EventArgs = new AudioConferenceEventArgs(e)
			}));
		}

		private void OnAnalyticsDataEvent(object sender, AnalyticsDataEventArgs e)
		{
			logger.Info("EVENT: ANALYTICS_DATA");
			ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new AnalyticsDataEvent
			{
				EventArgs = new AnalyticsDataEventArgs(e)
			}));
		}

		#endregion

		#region [ Media Stream Related ]

		/// <summary>
		/// Registers a newly attached stream. The stream object is looked up by key through the
		/// current client's MediaStreamManager, a frame-tracking entry is stored under the stream's
		/// key, and OnMediaStreamFrameArrived is attached to its FrameArrived event.
		/// </summary>
		private void SubscribeToMediaStreamEvents(
			IMediaStreamInfo streamInfo)
		{
			if (streamInfo == null)
			{
				logger.Error("Failed to subscribe to media stream events - Media stream information is not available!");
				return;
			}

			// A null MediaStreamManager makes the null-conditional yield null, which is logged as
			// stream not found.
			var mediaStream = MediaClientService.MediaClient.MediaStreamManager?.FindStream(streamInfo.MediaStreamKey);
			if (mediaStream == null)
			{
				logger.Error($"Failed to subscribe to media stream events - Media stream[{streamInfo}] was not found!");
				return;
			}

			var mediaStreamFrameInfo = new MediaStreamFrameInfo(streamInfo);
			// TryAdd keeps any entry already stored under this key, so that entry's counter and
			// mark are not reset.
			mediaStreams.TryAdd(mediaStream.MediaStreamKey, mediaStreamFrameInfo);
			mediaStream.FrameArrived += OnMediaStreamFrameArrived;
		}

		private void UnsubscribeFromMediaStreamEvents(
			IMediaStreamInfo streamInfo)
		{
			if (streamInfo == null)
			{
				return;
			}

			// The entry is removed before the handler is detached, so a frame raised in between
			// finds no entry and is ignored with a warning rather than dispatched.
			mediaStreams.TryRemove(streamInfo.MediaStreamKey, out _);

			var mediaStream = MediaClientService.MediaClient.MediaStreamManager?.FindStream(streamInfo.MediaStreamKey);
			if (mediaStream != null)
			{
				mediaStream.FrameArrived -= OnMediaStreamFrameArrived;
			}
		}

		/// <summary>
		/// Runs for every frame of every registered stream. Each frame bumps the stream's counter,
		/// and a notification is dispatched when the throttle allows it or when the format and
		/// contributing source check reports true. Failures are logged and swallowed, so nothing
		/// propagates back to the stream that raised the event.
		/// </summary>
		private void OnMediaStreamFrameArrived(object sender, EventArgs e)
		{
			// Frames that arrive after disposal are dropped before any lookup.
			if (CheckDisposed())
			{
				return;
			}

			try
			{
				var mediaStream = sender as IMediaStream;
				if (mediaStream == null)
				{
					throw new ArgumentException("Failed to raise FrameArrived event - Media stream is not available", nameof(sender));
				}

				if (!mediaStreams.TryGetValue(mediaStream.MediaStreamKey, out var mediaStreamFrameInfo))
				{
					logger.Warn("Media stream was not found - Frame arrived event will be ignored");
					return;
				}

				mediaStreamFrameInfo.IncrementFrameCounter();
				// Because || short-circuits, CheckFormatAndCSRCAndUpdate is not called at all on
				// frames the throttle already lets through.
				if (ShouldSendFrameArrivedNotification(mediaStreamFrameInfo) || mediaStreamFrameInfo.CheckFormatAndCSRCAndUpdate(mediaStream.StreamInfo))
				{
					// The mark is cleared once a notification is chosen, so a mark set by
					// ForceFrameArrived forces only the next qualifying frame.
					mediaStreamFrameInfo.IsFrameMarked = false;
					var streamInfo = mediaStream.StreamInfo;
					ProtocolDispatcherService.DispatchNotification(new ProtocolNotification(new FrameArrivedEvent
					{
						MediaStreamKey = streamInfo.MediaStreamKey,
						VideoFrameFormat = streamInfo.VideoFrameFormat,
						ContributingSource = streamInfo.ContributingSource.Value
					}));
				}
			}
			catch (Exception ex)
			{
				logger.Error($"Failed to handle frame arrived event - {ex}");
			}
		}

		/// <summary>
		/// Throttle for FrameArrived notifications. With unrestricted notifications enabled in
		/// settings every frame passes. Otherwise a marked frame passes, as do counters 1 through 5
		/// and every multiple of 1000. Trace: counter 3 passes, 6 and 999 do not, and 1000 and 2000
		/// pass.
		/// </summary>
		private static bool ShouldSendFrameArrivedNotification(
			MediaStreamFrameInfo frameInfo)
		{
			if (Settings.Default.AllowUnrestrictedFrameArrivedNotifications)
			{
				return true;
			}

			// Checked after the unrestricted setting, so with that setting on even a null frame
			// info returns true.
			if (frameInfo == null)
			{
				return false;
			}

			if (frameInfo.IsFrameMarked)
			{
				return true;
			}

			// Always notify for the first few frames, then only periodically.
			if (frameInfo.FrameCounter > 0 && frameInfo.FrameCounter <= 5)
			{
				return true;
			}

			// A counter of 0 also reaches this line and passes, since 0 % 1000 is 0.
			return frameInfo.FrameCounter % 1000 == 0;
		}

		#endregion

		/// <summary>
		/// Starts from a DeepCopy of the locally configured settings, or new defaults if the
		/// configuration is null. It then overwrites only the platform settings, the exception
		/// handling and crash dump flags, the dump type, the crash reporting flag, and the media
		/// log enable flag and prefix with remote values. All other fields keep their local values,
		/// and a null remote leaves the local copy unchanged.
		/// </summary>
		private MediaClientSettings MergeMediaClientSettings(
			MediaClientSettings remoteMediaClientSettings)
		{
			var mediaClientSettings = MediaClientServiceConfiguration?.MediaClientSettings.DeepCopy() ?? new MediaClientSettings();
			if (remoteMediaClientSettings != null)
			{
				// The remote object's nested settings are dereferenced directly. A remote object
				// lacking CrashHandlerSettings or MediaLogSettings throws here, and the create
				// handler turns that into an error response.
				mediaClientSettings.MediaPlatformSettings = remoteMediaClientSettings.MediaPlatformSettings.DeepCopy();
				mediaClientSettings.CrashHandlerSettings.EnableExceptionHandling = remoteMediaClientSettings.CrashHandlerSettings.EnableExceptionHandling;
				mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration = remoteMediaClientSettings.CrashHandlerSettings.CrashDumpSettings.EnableCrashDumpGeneration;
				mediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpType = remoteMediaClientSettings.CrashHandlerSettings.CrashDumpSettings.CrashDumpType;
				mediaClientSettings.CrashHandlerSettings.CrashReporterSettings.EnableCrashReporting = remoteMediaClientSettings.CrashHandlerSettings.CrashReporterSettings.EnableCrashReporting;
				mediaClientSettings.MediaLogSettings.EnableLogging = remoteMediaClientSettings.MediaLogSettings.EnableLogging;
				mediaClientSettings.MediaLogSettings.LogPrefix = remoteMediaClientSettings.MediaLogSettings.LogPrefix;

				// This is a temporary hack. If Chrome didn't send over log prefix, then set it to the correct default value.
				if (string.IsNullOrWhiteSpace(mediaClientSettings.MediaLogSettings.LogPrefix))
				{
					// Whitespace-only counts as missing too: a prefix of "  " is replaced, while
					// "abc" is kept.
					mediaClientSettings.MediaLogSettings.LogPrefix = "SeldaNix-Win-Media";
				}
			}

			return mediaClientSettings;
		}

		/// <summary>
		/// Rewrites the settings in place before a content share starts. Nothing changes for null
		/// settings, or when the receiver window is missing or its handle is no longer a window.
		/// Otherwise a monitor is derived from the sharing geometry when one is given, and the
		/// configured strategy selects desktop, application or receiver-window sharing.
		/// </summary>
		private void AdornContentShareSettings(
			ContentShareSettings contentShareSettings)
		{
			if (contentShareSettings == null)
			{
				return;
			}

			var receiverWindow = VideoWindowService.ReceiverWindow;
			if (receiverWindow?.Window == null)
			{
				logger.Info("Receiver window is not specified - No adornment to the content share settings will be made.");
				return;
			}

			if (!WindowUtilities.IsWindow(receiverWindow.Window.HWND))
			{
				logger.Warn("Receiver window is not a valid window - No adornment to the content share settings will be made.");
				return;
			}

			logger.Info($"Adorning content share settings with source settings - {contentShareSettings}");

			MonitorInfo monitorInfo = null;
			// Without geometry, monitorInfo stays null, and each Adorn method then derives the
			// monitor from a window handle instead.
			if (contentShareSettings.SharingGeometry != null)
			{
				var bounds = contentShareSettings.SharingGeometry.Bounds;
				monitorInfo = MonitorUtilities.GetMonitorFromRect(bounds.ToRECT());
			}

			// Default content share type adornment is to give the user the option to share the window.
			if (!Enum.TryParse<ContentShareType>(Properties.Settings.Default.ContentShareTypeAdornmentStrategy, out var mediaProjectionManagerType))
			{
				// Enum.TryParse also accepts numeric strings, so a value such as "42" parses to an
				// undefined ContentShareType and reaches the default case below. Only null, empty
				// or non-matching text lands here.
				logger.Warn("An invalid content share adornment override type was specified - Reverting to window sharing");
				mediaProjectionManagerType = ContentShareType.Window;
			}

			// Switch on the override value for content share type adornment - to honor the specified strategy
			switch (mediaProjectionManagerType)
			{
				case ContentShareType.Desktop:
					AdornWithDesktopSharing(contentShareSettings, receiverWindow, monitorInfo);
					break;

				case ContentShareType.Application:
					AdornWithApplicationSharing(contentShareSettings, receiverWindow, monitorInfo);
					break;

				// Whiteboard, Device, Window and any undefined value all share the receiver
				// window.
				case ContentShareType.Whiteboard:
				case ContentShareType.Device:
				default:
					AdornWithReceiverWindowSharing(contentShareSettings, receiverWindow, monitorInfo);
					break;
			}

			logger.Info($"Adorned content share settings - {contentShareSettings}");
		}

		/// <summary>
		/// Desktop sharing names a monitor and clears the application, window and device targets,
		/// so only one sharing mode is set. Without a monitor from geometry, it uses the monitor of
		/// the receiver window's root owner ancestor.
		/// </summary>
		private void AdornWithDesktopSharing(
			ContentShareSettings contentShareSettings,
			IReceiverWindow receiverWindow,
			MonitorInfo monitorInfo)
		{
			if (contentShareSettings == null)
			{
				return;
			}

			if (monitorInfo == null)
			{
				var ancestorRootWindow = receiverWindow.RootOwnerAncestorWindow;
				var tempWindowHandle = ancestorRootWindow.HWND;
				monitorInfo = MonitorUtilities.GetMonitorFromWindow(tempWindowHandle);
			}

			contentShareSettings.ShareType = ContentShareType.Desktop;
			contentShareSettings.MonitorDeviceName = monitorInfo.DeviceName;
			contentShareSettings.AppSharing = null;
			contentShareSettings.WinSharing = null;
			contentShareSettings.DeviceSharing = null;
			logger.Info("Content share settings adorned with desktop sharing - " +
			    "MonitorDeviceName[" + contentShareSettings.MonitorDeviceName + "]");
		}

		private void AdornWithApplicationSharing(
			ContentShareSettings contentShareSettings,
			IReceiverWindow receiverWindow,
			MonitorInfo monitorInfo)
		{
			// The setting picks between the receiver window's own process (direct) and the process
			// of its root owner ancestor window (indirect).
			if (Settings.Default.ForceReceiverWindowApplicationSharing)
			{
				AdornWithDirectApplicationSharing(contentShareSettings, receiverWindow, monitorInfo);
			}
			else
			{
				AdornWithIndirectApplicationSharing(contentShareSettings, receiverWindow, monitorInfo);
			}
		}

		/// <summary>
		/// Shares the process that owns the receiver window. The monitor falls back to the one
		/// holding that process's main window, and the window and device targets are cleared.
		/// </summary>
		private void AdornWithDirectApplicationSharing(
			ContentShareSettings contentShareSettings,
			IReceiverWindow receiverWindow,
			MonitorInfo monitorInfo)
		{
			if (contentShareSettings == null)
			{
				return;
			}

			var process = receiverWindow.Process;
			var tempProcessId = process.Id;
			var tempProcessName = process.ProcessName;
			if (monitorInfo == null)
			{
				var mainWindowHandle = process.MainWindowHandle;
				monitorInfo = MonitorUtilities.GetMonitorFromWindow(mainWindowHandle);
			}

			contentShareSettings.ShareType = ContentShareType.Application;
			contentShareSettings.MonitorDeviceName = monitorInfo.DeviceName;
			contentShareSettings.AppSharing = new ApplicationSharingSettings(tempProcessId, tempProcessName);
			contentShareSettings.WinSharing = null;
			contentShareSettings.DeviceSharing = null;
			logger.Info($"Content share settings adorned with application sharing - " +
			    $"ReceiverWindowProcessId[{tempProcessId}], " +
			    $"ReceiverWindowProcessName[{tempProcessName}], " +
			    $"MonitorInfo[{monitorInfo}]");
		}

		/// <summary>
		/// Prefers the root owner ancestor window when its handle is still a window, using that
		/// window's process and handle. Otherwise it falls back to the receiver window's process
		/// and that process's main window handle. A missing id or name becomes 0 or an empty
		/// string.
		/// </summary>
		private void AdornWithIndirectApplicationSharing(
			ContentShareSettings contentShareSettings,
			IReceiverWindow receiverWindow,
			MonitorInfo monitorInfo)
		{
			if (contentShareSettings == null)
			{
				return;
			}

			var ancestorRootWindow = receiverWindow.RootOwnerAncestorWindow;
			var tempWindowHandle = ancestorRootWindow.HWND;
			Process tempProcess;
			int tempProcessId;
			string tempProcessName;
			IntPtr tempMainWindowHandle;

			if (WindowUtilities.IsWindow(tempWindowHandle))
			{
				tempProcess = ancestorRootWindow.Process;
				tempProcessId = tempProcess?.Id ?? 0;
				tempProcessName = tempProcess?.ProcessName ?? string.Empty;
				tempMainWindowHandle = tempWindowHandle;
			}
			else
			{
				tempProcess = receiverWindow.Process;
				tempProcessId = tempProcess?.Id ?? 0;
				tempProcessName = tempProcess?.ProcessName ?? string.Empty;
				tempMainWindowHandle = tempProcess?.MainWindowHandle ?? IntPtr.Zero;
			}

			// With no process found, this method returns before setting any field, so the settings
			// stay as they arrived and only a warning is logged.
			if (tempProcess == null)
			{
				logger.Warn("Failed to determine the correct process for application sharing adornment.");
				return;
			}

			if (monitorInfo == null)
			{
				monitorInfo = MonitorUtilities.GetMonitorFromWindow(tempMainWindowHandle);
			}

			contentShareSettings.ShareType = ContentShareType.Application;
			contentShareSettings.MonitorDeviceName = monitorInfo.DeviceName;
			contentShareSettings.AppSharing = new ApplicationSharingSettings(tempProcessId, tempProcessName);
			contentShareSettings.WinSharing = null;
			contentShareSettings.DeviceSharing = null;
			logger.Info($"Content share settings adorned with application sharing - " +
			    $"ProcessId[{tempProcessId}], " +
			    $"ProcessName[{tempProcessName}], " +
			    $"MonitorInfo[{monitorInfo}]");
		}

		/// <summary>
		/// Window sharing targets the receiver window by its handle, converted to ulong, and by its
		/// title or an empty string; the application and device targets are cleared.
		/// </summary>
		private void AdornWithReceiverWindowSharing(
			ContentShareSettings contentShareSettings,
			IReceiverWindow receiverWindow,
			MonitorInfo monitorInfo)
		{
			if (contentShareSettings == null || receiverWindow?.Window == null)
			{
				return;
			}

			var receiverWindowPtr = receiverWindow.Window.HWND;
			var receiverWindowTitle = receiverWindow.Title ?? string.Empty;
			if (monitorInfo == null)
			{
				monitorInfo = MonitorUtilities.GetMonitorFromWindow(receiverWindowPtr);
			}

			contentShareSettings.ShareType = ContentShareType.Window;
			contentShareSettings.MonitorDeviceName = monitorInfo.DeviceName;
			contentShareSettings.AppSharing = null;
			contentShareSettings.WinSharing = new WindowSharingSettings((ulong)receiverWindowPtr, receiverWindowTitle, false);
			contentShareSettings.DeviceSharing = null;
			logger.Info($"Content share settings adorned with window sharing - " +
			    $"ReceiverWindowHandle[{receiverWindowPtr}], " +
			    $"ReceiverWindowTitle[{receiverWindowTitle}], " +
			    $"MonitorInfo[{monitorInfo}]");
		}

		/// <summary>
		/// Core request pipeline used by all the helper overloads. It parses the message as
		/// TRequestType, awaits the command, and on success dispatches createResponse's message
		/// with the request id. A failed result is turned into an exception, so every failure,
		/// including parse or executor exceptions, reaches the catch and produces one logged error
		/// and one DispatchError.
		/// </summary>
		private async Task HandleRequestAsync<TRequestType, TResultType>(
			ProtocolRequest request,
			Func<TRequestType, Task<TResultType>> invokeCommandExecutor,
			Func<TResultType, IMessage> createResponse)
			where TRequestType : class, IMessage
			where TResultType : class, IResult
		{
			try
			{
				var parameterRequest = request.GetMessage<TRequestType>();
				var result = await invokeCommandExecutor.Invoke(parameterRequest);
				if (result.Success)
				{
					var response = createResponse.Invoke(result);
					ProtocolDispatcherService.DispatchResponse(new ProtocolResponse(request.RequestId, response));
					return;
				}

				// A failure that carries an exception keeps it as the inner exception; a failure
				// without one gets a plain message.
				if (result.Exception != null)
				{
					throw new MediaClientException($"Command invocation for {typeof(TRequestType).Name} has failed due to exception", result.Exception);
				}

				throw new MediaClientException($"Command invocation for {typeof(TRequestType).Name} has failed");
			}
			catch (Exception ex)
			{
				// The dispatched error is another wrapper around the thrown one. For
				// SelectMediaDevicesRequest whose result carries an exception, the chain is
				// "Failed to process SelectMediaDevicesRequest", then "Command invocation ... has
				// failed due to exception", then the command's own exception.
				var error = new MediaClientException($"Failed to process {typeof(TRequestType).Name}", ex);
				logger.Error($"{error}");
				ProtocolDispatcherService.DispatchError(request.RequestId, error);
			}
		}

		/// <summary>
		/// Adapter for commands returning IResult&lt;TResultType&gt;. Success is answered with the
		/// generic success response, and the typed value is not sent.
		/// </summary>
		private async Task HandleRequestAsync<TRequestType, TResultType>(
			ProtocolRequest request,
			Func<TRequestType, Task<IResult<TResultType>>> invokeCommandExecutor)
			where TRequestType : class, IMessage
		{
			await HandleRequestAsync<TRequestType, IResult<TResultType>>(request, invokeCommandExecutor, successfulResponse);
		}

		/// <summary>
		/// Adapter for commands returning a plain IResult, also answered with the generic success
		/// response.
		/// </summary>
		private async Task HandleRequestAsync<TRequestType>(
			ProtocolRequest request,
			Func<TRequestType, Task<IResult>> invokeCommandExecutor)
			where TRequestType : class, IMessage
		{
			await HandleRequestAsync<TRequestType, IResult>(request, invokeCommandExecutor, successfulResponse);
		}

		/// <summary>
		/// For commands that need no request data. The message is parsed as IMessage only so the
		/// pipeline can run, and the lambda ignores it.
		/// </summary>
		private async Task HandleNoParamRequestAsync<TCommand>(
			ProtocolRequest request)
			where TCommand : MediaClientAsyncCommand
		{
			await HandleRequestAsync<IMessage, IResult>(
				request, message => MediaClientService.InvokeCommandAsync<TCommand>(), successfulResponse);
		}

		private async Task HandleNoParamRequestAsync<TCommand, TResultType>(
			ProtocolRequest request)
			where TCommand : MediaClientAsyncCommand<TResultType>
		{
			await HandleRequestAsync<IMessage, IResult<TResultType>>(
				request, message => MediaClientService.InvokeCommandWithReturnAsync<TCommand, TResultType>(), successfulResponse);
		}

		/// <summary>
		/// Same as the previous overload but with a caller-supplied response factory, used when the
		/// command's value must reach the webapp.
		/// </summary>
		private async Task HandleNoParamRequestAsync<TCommand, TResultType>(
			ProtocolRequest request,
			Func<IResult<TResultType>, IMessage> createResponse)
			where TCommand : MediaClientAsyncCommand<TResultType>
		{
			await HandleRequestAsync<IMessage, IResult<TResultType>>(
				request, message => MediaClientService.InvokeCommandWithReturnAsync<TCommand, TResultType>(), createResponse);
		}

		/// <summary>
		/// Marks frame info so the next frame from matching streams passes the FrameArrived
		/// throttle. The key is first tried as a media stream key, marking one stream. If that is
		/// invalid, it is tried as a participant key, marking every registered stream whose
		/// contributing source equals it. A key that is valid as neither changes nothing.
		/// </summary>
		private void ForceFrameArrived(
			StreamKey streamKey)
		{
			// Try as Media Stream Key
			MediaStreamKey mediaStreamKey = StreamKey.GetMediaStreamKey(streamKey);
			if (mediaStreamKey != MediaStreamKey.Invalid)
			{
				// An unregistered media stream key is logged and nothing is marked; the
				// participant branch is not tried in that case.
				if (!mediaStreams.TryGetValue(mediaStreamKey, out var mediaStreamFrameInfo))
				{
					logger.Warn($"Media stream key ({mediaStreamKey}) was not found - cannot force frame arrive event");
					return;
				}
				if (mediaStreamFrameInfo != null)
				{
					mediaStreamFrameInfo.IsFrameMarked = true;
				}
			}

			// Try as Participant Key
			else
			{
				CSRCKey participantKey = StreamKey.GetParticipantKey(streamKey);
				if (participantKey != CSRCKey.Invalid)
				{
					// Enumerating a ConcurrentDictionary does not throw if streams are attached or
					// detached during the loop, although such changes may or may not be seen.
					var mediaStreamFrameInfos = mediaStreams.GetEnumerator();
					while (mediaStreamFrameInfos.MoveNext())
					{
						var mediaStreamFrameInfo = mediaStreamFrameInfos.Current;
						if (mediaStreamFrameInfo.Value.MediaStream.ContributingSource == participantKey)
						{
							mediaStreamFrameInfo.Value.IsFrameMarked = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds new args from the incoming ones and makes sure the capability objects exist. It
		/// then overrides four collaboration flags: application, window and video clip sharing are
		/// reported false, and system audio sharing is reported only when the audio driver helper
		/// says the driver is installed.
		/// </summary>
		private MediaClientInitializedEventArgs AdornMediaClientInitializedEventArgs(
			MediaClientInitializedEventArgs mediaClientInitializedEventArgs)
		{
			var eventArgs = new MediaClientInitializedEventArgs(mediaClientInitializedEventArgs);

			if (eventArgs.MediaClientCapabilities == null)
			{
				eventArgs.MediaClientCapabilities = new MediaClientCapabilities();
			}

			if (eventArgs.MediaClientCapabilities.CollaborationCapabilities == null)
			{
				eventArgs.MediaClientCapabilities.CollaborationCapabilities = new CollaborationCapabilities();
			}

			eventArgs.MediaClientCapabilities.CollaborationCapabilities.CanShareApplications = false;
			eventArgs.MediaClientCapabilities.CollaborationCapabilities.CanShareWindows = false;
			eventArgs.MediaClientCapabilities.CollaborationCapabilities.CanShareVideoClip = false;
			eventArgs.MediaClientCapabilities.CollaborationCapabilities.CanShareSystemAudio = SeldaNixAudioDriverHelper.IsInstalled();

			return eventArgs;
		}

		/// <summary>
		/// A false cleanup result is logged as a warning, and any exception is logged as an error
		/// and not rethrown, so the constructor and Dispose can call this unconditionally.
		/// </summary>
		private void CleanupTempFolders()
		{
			try
			{
				if (!FileUtilities.CleanupTempFolders())
				{
					logger.Warn("Some temporary files were not deleted.");
				}
			}
			catch (Exception e)
			{
				logger.Error($"Failed to clean up temporal folder - {e}");
			}
		}
		#endregion

		#region [ Private Field(s) ]
		/// <summary>
		/// Shared response factory that ignores its argument and returns
		/// GenericResponse.SuccessfullResponse. It is invoked only after a successful command, so
		/// failures never reach it.
		/// </summary>
		private static readonly Func<IResult, IMessage> successfulResponse = r => GenericResponse.SuccessfullResponse;
		/// <summary>
		/// Built on first subscription and then reused; read by the window notification filter and
		/// by OnMediaClientWindowEvent.
		/// </summary>
		private Dictionary<MessageType, NotificationHandler> mediaClientWindowEvents;
		/// <summary>
		/// Null whenever not subscribed; the unsubscribe method relies on that to skip Prism's
		/// Unsubscribe.
		/// </summary>
		private Prism.Events.SubscriptionToken mediaClientWindowEventSubscriptionToken;
		/// <summary>
		/// Request type to handler map, built once; read by the request subscription filter and by
		/// OnMediaClientRequestEvent.
		/// </summary>
		private Dictionary<MessageType, RequestHandler> mediaClientRequests;
		private Prism.Events.SubscriptionToken mediaClientRequestEventSubscriptionToken;
		#endregion

		#region [ Private Property(s) ]

		/// <summary>
		/// Protocol dispatcher service.
		/// </summary>
		private IProtocolDispatcherService ProtocolDispatcherService { get; }

		/// <summary>
		/// Event aggregator.
		/// </summary>
		private IEventAggregator EventAggregator => ProtocolDispatcherService?.EventAggregator;
		/// <summary>
		/// Source of the local media client settings that MergeMediaClientSettings uses as its
		/// base.
		/// </summary>
		private IMediaClientServiceConfiguration MediaClientServiceConfiguration { get; }
		/// <summary>
		/// Runs all commands and raises the created and destroying events that drive the per-client
		/// subscriptions.
		/// </summary>
		private IMediaClientService MediaClientService { get; }
		/// <summary>
		/// Provides the video views, the receiver window used by content share adornment, and the
		/// screen-changed event.
		/// </summary>
		private IVideoWindowService VideoWindowService { get; }
		#endregion
		
		#region [ Private Field(s) ]

		/// <summary>
		/// The logger.
		/// </summary>
		private readonly ILogger logger;

		/// <summary>
		/// Frame-tracking state per registered stream, keyed by MediaStreamKey. It is written on
		/// stream attach and detach, and read and updated per frame and by ForceFrameArrived. A
		/// ConcurrentDictionary lets these paths use it without a separate lock.
		/// </summary>
		private readonly ConcurrentDictionary<MediaStreamKey, MediaStreamFrameInfo> mediaStreams
			= new ConcurrentDictionary<MediaStreamKey, MediaStreamFrameInfo>();
		#endregion
	}
	#endregion
}
