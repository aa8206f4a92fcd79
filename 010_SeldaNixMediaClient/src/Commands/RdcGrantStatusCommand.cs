namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.DTOs.Rdc;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// The rdc grant status command.
    /// </summary>
    public sealed class RdcGrantStatusCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RdcGrantStatusCommand"/> class.
        /// </summary>
        /// <param name="mediaClient">
        /// The media client.
        /// </param>
        /// <param name="guid">
        /// The guid.
        /// </param>
        /// <param name="statusType">
        /// The status Type.
        /// </param>
        public RdcGrantStatusCommand(IMediaClient mediaClient, string guid, ControlGrantStatusType statusType)
            : base(mediaClient)
        {
            // Neither argument is validated; they are passed as given to the RDC manager.
            this.Guid = guid;
            this.StatusType = statusType;
        }

        /// <summary>
        /// Gets the status type.
        /// </summary>
        public ControlGrantStatusType StatusType { get; }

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

                // The manager call is awaited; it returns no value, so success means it did not
                // throw.
                await this.GetMediaClient().CollaborationManager.RdcManager.GrantStatusAsync(new RdcGrantSettings { Guid = this.Guid, Status = this.StatusType }).ConfigureAwait(false);

                // This is reached only if the grant call did not throw.
                this.SetResult(true);
            }
            catch (Exception ex)
            {
                // The fixed message replaces the exception's text; the exception itself is
                // attached to the result.
                this.SetResult(new Result(false, "Failed to grant RDC status", ex));
            }

            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
}
