namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// The rdc release command.
    /// </summary>
    public sealed class RdcReleaseCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RdcReleaseCommand"/> class.
        /// </summary>
        /// <param name="mediaClient">
        /// The media client.
        /// </param>
        /// <param name="guid">
        /// The guid.
        /// </param>
        public RdcReleaseCommand(IMediaClient mediaClient, string guid)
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

                // The call is awaited; only the absence of an exception counts as success.
                await this.GetMediaClient().CollaborationManager.RdcManager.ReleaseAsync(this.Guid).ConfigureAwait(false);

                // This is reached only if the release call did not throw.
                this.SetResult(true);
            }
            catch (Exception ex)
            {
                // The fixed message replaces the exception's text; the exception is kept in the
                // result.
                this.SetResult(new Result(false,"Failed to release RDC session", ex));
            }

            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
}
