namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.DTOs.Rdc;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// The rdc request command.
    /// </summary>
    public sealed class RdcRequestCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RdcRequestCommand"/> class.
        /// </summary>
        /// <param name="mediaClient">
        /// The media client.
        /// </param>
        /// <param name="guid">
        /// The guid.
        /// </param>
        public RdcRequestCommand(IMediaClient mediaClient, string guid)
            : base(mediaClient)
        {
            // The GUID is not validated here.
            this.Guid = guid;
        }

        /// <summary>
        /// Gets the guid.
        /// </summary>
        public string Guid { get; }

        /// <summary>
        /// The invoke async.
        /// </summary>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public override async Task<IResult> InvokeAsync()
        {
            this.AssertMediaClient();
            this.AssertIsInvoked();

            try
            {
                this.SetInvoked();

                // Success means only that the request call did not throw; no reply is inspected.
                await this.GetMediaClient().CollaborationManager.RdcManager.RequestAsync(new RdcRequestSettings { Guid = this.Guid }).ConfigureAwait(false);

                this.SetResult(true);
            }
            catch (Exception ex)
            {
                // The fixed message is used, and the exception is kept in the result.
                this.SetResult(new Result(false, "Failed to request RDC session", ex));
            }

            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
}
