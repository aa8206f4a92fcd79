namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.DTOs.Rdc;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// The rdc send collaboration events command.
    /// </summary>
    public sealed class RdcSendCollaborationEventsCommand : MediaClientAsyncCommand
    {
        /// <summary>
        /// The collaboration objects.
        /// </summary>
        private Collection<CollaborationObject> collaborationObjects;

        /// <summary>
        /// Initializes a new instance of the <see cref="RdcSendCollaborationEventsCommand"/> class.
        /// </summary>
        /// <param name="mediaClient">
        /// The media client.
        /// </param>
        /// <param name="collaborationObjects">
        /// The collaboration objects.
        /// </param>
        public RdcSendCollaborationEventsCommand(IMediaClient mediaClient, Collection<CollaborationObject> collaborationObjects)
            : base(mediaClient)
        {
            // The caller's collection is stored by reference, so changes made before invocation
            // are sent.
            this.collaborationObjects = collaborationObjects;
        }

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

                // Success is decided only by whether this awaited call throws.
                await this.GetMediaClient().CollaborationManager.RdcManager.SendCollaborationEvents(
                    this.collaborationObjects).ConfigureAwait(false);

                // This is reached only if sending did not throw.
                this.SetResult(true);
            }
            catch (Exception ex)
            {
                // The fixed message is used, and the exception is kept in the result.
                this.SetResult(new Result(false, "Failed to send RDC collaboration events", ex));
            }

            return await this.TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
}
