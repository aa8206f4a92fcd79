using System;
using System.Threading.Tasks;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interfaces;

namespace SeldaNix.MediaClient.Commands
{
    /// <summary>
    /// The set property command.
    /// </summary>
    public sealed class MediaClientSetPropertyCommand : MediaClientAsyncCommand<bool>
    {
        /// <summary>
        /// Gets the property object.
        /// </summary>
        /// <value>
        /// The property object.
        /// </value>
        public PropertyObject PropertyObject { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientSetPropertyCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        /// <param name="propertyObject">The property object.</param>
        public MediaClientSetPropertyCommand(IMediaClient mediaClient, PropertyObject propertyObject) : base(mediaClient)
        {
            // Validate the argument ...
            if (propertyObject == null)
            {
                // Rejecting null here ensures the deep copy below always has an object to copy.
                throw new ArgumentNullException(nameof(propertyObject), "Property object argument is required!");
            }

            // Copy the argument
            // This is required to prevent hard to track changes !!!
            PropertyObject = propertyObject.DeepCopy();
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
                // The client's bool is returned as the payload, while success only means that no
                // exception was thrown.
                var outcome = await GetMediaClient().SetPropertyAsync(PropertyObject).ConfigureAwait(false);
                // A success whose payload is false still has an empty error message.
                SetResult(new Result<bool>(true, string.Empty, null, outcome));
            }
            catch (Exception error)
            {
                UnsubscribeFromEvents();
                SetResult(false, error);
            }

            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }

        #region Private Instance Methods

        private void SetResult(bool success, Exception error)
        {
            var errorMessage = !success ? "Failed to set property" : string.Empty;
            // Used only for the failure path; the payload is forced to false.
            SetResult(new Result<bool>(success, errorMessage, error, false));
        }

        #endregion
    }
}
