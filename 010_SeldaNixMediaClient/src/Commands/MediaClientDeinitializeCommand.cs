/*
 * Runs a media client deinitialize as a command whose result is set directly from whether
 * DeinitializeAsync completed or threw, with no event subscription.
 */
using System;
using System.Threading.Tasks;

using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
#pragma warning disable CS1591
	public sealed class MediaClientDeinitializeCommand : MediaClientAsyncCommand
	{
		public MediaClientDeinitializeCommand(IMediaClient mediaClient)
			: base(mediaClient)
		{
		}

		public override async Task<IResult> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();

				await GetMediaClient().DeinitializeAsync().ConfigureAwait(false);

				SetResult(true, null);
            }
            catch (Exception e)
            {
	            UnsubscribeFromEvents();
                SetResult(false, e);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

		private void SetResult(bool success, Exception error = null)
		{
			// Success yields an empty message and failure the fixed text plus the caught
			// exception, so SetResult(true, null) gives Result(true, "", null).
			string message = success ? string.Empty : "Failed to deinitialize media client";
			SetResult(new Result(success, message, error));
		}
	}
#pragma warning restore CS1591
}
