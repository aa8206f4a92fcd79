namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// The select audio conference command.
    /// </summary>
    public sealed class SelectAudioConferenceCommand : MediaClientAsyncCommand<bool>
    {
        #region Fields

        /// <summary>
        /// The audio conference request.
        /// </summary>
        private readonly AudioConferenceRequest request;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectAudioConferenceCommand"/> class.
        /// </summary>
        /// <param name="mediaClient">
        /// The media client.
        /// </param>
        /// <param name="request">
        /// The request.
        /// </param>
        public SelectAudioConferenceCommand(IMediaClient mediaClient, AudioConferenceRequest request)
            : base(mediaClient)
        {
            // The request is not validated at construction.
            this.request = request;
        }

        /// <summary>
        /// The invoke async.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public override async Task<IResult<bool>> InvokeAsync()
        {
            this.AssertMediaClient();
            this.AssertIsInvoked();

            try
            {
                this.SetInvoked();

                // The manager's boolean reply becomes the result value; the result is successful
                // even when that value is false.
                var res = await this.GetMediaClient().AudioConferenceManager.SelectAudioConferenceAsync(this.request).ConfigureAwait(false);

                // Success and value are separate: true/empty means the call completed, and res
                // carries the manager's answer.
                this.SetResult(new Result<bool>(true, string.Empty, res));
            }
            catch (Exception ex)
            {
                // Unlike the RDC commands, the exception's own message is reported.
                this.SetResult(new Result<bool>(false, ex.Message, ex, false));
            }

            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
}
