/*
 * Applies a MediaFlowState through the client as a command and sets the result as soon as
 * UpdateMediaFlowStateAsync returns, reporting the requested state rather than one read back from
 * the client. A throw fails the command with a fixed message.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Events;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
    public sealed class MediaClientUpdateMediaFlowStateCommand : MediaClientAsyncCommand<MediaFlowState>
    {
        private readonly MediaFlowState mediaFlowState;

        /// <summary>
        /// Returns the DeepCopy result on each read rather than the stored field.
        /// </summary>
        public MediaFlowState Value => mediaFlowState.DeepCopy();

		public MediaClientUpdateMediaFlowStateCommand(IMediaClient mediaClient, MediaFlowState settings) : base(mediaClient)
        {
			// Unlike the settings of the other commands, a null state is rejected at construction,
			// so mediaFlowState is never null afterwards.
			if(null == settings)
			{
				throw new ArgumentNullException(nameof(settings), "Settings argument is required!");
			}

			mediaFlowState = settings.DeepCopy();
        }

        public override async Task<IResult<MediaFlowState>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();

				SubscribeToEvents();

                await GetMediaClient().UpdateMediaFlowStateAsync(mediaFlowState).ConfigureAwait(false);

                // The result is a new MediaFlowState built from the five flags that were sent, so
                // it mirrors the request: sending OutgoingAudioMuted true reports true whatever
                // the client did.
                SetResult(new Result<MediaFlowState>
                (
                    true, string.Empty, new MediaFlowState
                    {
                        OutgoingAudioMuted = mediaFlowState.OutgoingAudioMuted,
                        OutgoingVideoMuted = mediaFlowState.OutgoingVideoMuted,
                        RemoteAudioEnabled = mediaFlowState.RemoteAudioEnabled,
                        RemoteVideoEnabled = mediaFlowState.RemoteVideoEnabled,
                        ContentStreamEnabled = mediaFlowState.ContentStreamEnabled
                    }
                ));
            }
            catch (Exception e)
            {
				UnsubscribeFromEvents();
                SetResult(false, "Failed to update media flow state", e);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
#pragma warning restore CS1591
}
