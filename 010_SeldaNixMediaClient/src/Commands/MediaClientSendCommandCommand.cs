using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The send command command.
    /// </summary>
    public sealed class MediaClientSendCommandCommand : MediaClientAsyncCommand<bool>
    {
        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public string Command { get; }

        /// <summary>
        /// Gets the command parameter.
        /// </summary>
        /// <value>
        /// The command parameter.
        /// </value>
        public VariantObject CommandParameter { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientSendCommandCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="command">The command.</param>
        /// <param name="commandParameter">The command parameter.</param>
        public MediaClientSendCommandCommand(IMediaClient mediaClient, string command, VariantObject commandParameter) : base(mediaClient)
        {
            // Validate the argument ...
            if (string.IsNullOrEmpty(command))
            {
                // This throws for both null and empty strings, since IsNullOrEmpty covers both.
                throw new ArgumentNullException(nameof(command), "Command argument is required!");
            }

            // Copy arguments
            // This is required to prevent hard to track changes !!!
            Command = command;
            // A missing parameter becomes an explicit Null-typed variant, so the media client
            // never receives null.
            CommandParameter = commandParameter?.DeepCopy() ?? new VariantObject { VariantType = VariantObjectType.Null };
        }

        /// <summary>
        /// Invokes this instance.
        /// </summary>
        /// <returns>The invoked outcome.</returns>
        public override async Task<IResult<bool>> InvokeAsync()
        {
            AssertMediaClient();
            AssertIsInvoked();

            try
            {
                SetInvoked();
                SubscribeToEvents();
                var result = await GetMediaClient().SendCommandAsync(Command, CommandParameter).ConfigureAwait(false);
                // This goes to the bool override, which marks success and passes the client's
                // answer through as the payload.
                SetResult(result);
            }
            catch (Exception error)
            {
                UnsubscribeFromEvents();
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Protected Instance Methods

        /// <summary>
        /// Routes a returned bool into a successful result; handled carries what the media client
        /// reported.
        /// </summary>
        protected override void SetResult(bool handled)
        {
            SetResult(true, null, handled);
        }

        #endregion

        #region Private Instance Methods

        /// <summary>
        /// On failure, handled defaults to false, so a failed send never reads as handled.
        /// </summary>
        private void SetResult(bool success, Exception error, bool handled = false)
        {
            var errorMessage = !success ? "Failed to send command" : string.Empty;
            SetResult(new Result<bool>(success, errorMessage, error, handled));
        }

        #endregion
    }
}
