namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;
    using DTOs;
    using Interfaces;

    /// <summary>
    /// Basic command class with Media Client Event mechanics applied.
    /// </summary>
    public abstract class MediaClientAsyncCommandBaseImpl<TReturn> : MediaClientAsyncCommand<TReturn>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientAsyncCommandBaseImpl{TReturn}" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        protected MediaClientAsyncCommandBaseImpl(IMediaClient mediaClient)
            : base(mediaClient)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command name to be used in logs.
        /// </summary>
        protected abstract string CommandName { get; }

        #endregion

        /// <summary>
        /// Performs the actual service call implementation.
        /// </summary>
        /// <returns>The service call result.</returns>
        protected abstract Task<TReturn> InvokeAsyncImpl();

        /// <summary>
        /// Command asynchronous execution method.
        /// </summary>
        /// <returns>Operation execution result.</returns>
        public sealed override async Task<IResult<TReturn>> InvokeAsync()
        {
            // Both checks run before SetInvoked, so a repeated call throws to the caller rather
            // than producing a result.
            AssertMediaClient();
            AssertIsInvoked();
        
            // The value is assigned only on the success path.
            TReturn returnValue;

            try
            {
                // Mark command invoked
                SetInvoked();

                // Subscribe to media client events
                SubscribeToEvents();

                // Call actual service implementation
                returnValue = await InvokeAsyncImpl();

                // Unsubscribe from media client events
                UnsubscribeFromEvents();

                // This runs only after the unsubscribe above, so events stop before callers
                // observe completion.
                SetResult(new Result<TReturn>(returnValue));
            }
            catch (Exception ex)
            {
                // Unsubscribe from media client events
                UnsubscribeFromEvents();
                // Unsubscribe also runs on failure, so events never stay attached after a failed
                // call.
                SetResult($"Failed to {CommandName}", ex);
            }

            // The result is always set by this point, so this await completes without waiting.
            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Basic command class with Media Client Event mechanics applied.
    /// </summary>
    public abstract class MediaClientAsyncCommandBaseImpl : MediaClientAsyncCommand
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientAsyncCommandBaseImpl" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        protected MediaClientAsyncCommandBaseImpl(IMediaClient mediaClient)
            : base(mediaClient)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command name to be used in logs.
        /// </summary>
        protected abstract string CommandName { get; }

        #endregion

        /// <summary>
        /// Performs the actual service call implementation.
        /// </summary>
        /// <returns>The service call task.</returns>
        protected abstract Task InvokeAsyncImpl();

        /// <summary>
        /// Command asynchronous execution method.
        /// </summary>
        /// <returns>Operation execution result.</returns>
        public sealed override async Task<IResult> InvokeAsync()
        {
            // Both checks run before SetInvoked, so a repeated call throws to the caller.
            AssertMediaClient();
            AssertIsInvoked();
           
            try
            {
                // Mark command invoked
                SetInvoked();

                // Subscribe to media client events
                SubscribeToEvents();

                // Call actual service implementation
                await InvokeAsyncImpl();

                // Unsubscribe from media client events
                UnsubscribeFromEvents();

                // Success carries no value; completing without an exception is the only signal.
                SetResult(true);
            }
            catch (Exception ex)
            {
                // Unsubscribe from media client events
                UnsubscribeFromEvents();
                // The message is built from CommandName, for example "Failed to
                // MuteHardwareDeviceAsync".
                SetResult($"Failed to {CommandName}", ex);
            }

            // The result is always set by this point, so this await completes without waiting.
            return await TaskCompletionSource.Task.ConfigureAwait(false);
        }
    }
}
