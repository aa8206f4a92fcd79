namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;

    /// <summary>
    /// Async command base class which provides the command timeout support.
    /// </summary>
    public abstract class MediaClientAsyncCommand : MediaClientCommandBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientAsyncCommand" /> class.
        /// </summary>
        /// <param name="mediaClient">The media client.</param>
        protected MediaClientAsyncCommand(IMediaClient mediaClient)
            : base(mediaClient)
        {
            // There is one completion source per instance, so the command completes only once.
            TaskCompletionSource = new TaskCompletionSource<IResult>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command execution result completion source.
        /// </summary>
        protected TaskCompletionSource<IResult> TaskCompletionSource { get; }

        /// <summary>
        /// Gets the timeout object, created when SetTimeLimit is called first time.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        protected CommandTimeout Timeout { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Command asynchronous execution method.
        /// </summary>
        /// <returns>Operation execution result.</returns>
        public abstract Task<IResult> InvokeAsync();

        /// <summary>
        /// Sets a time limit for the command. Timeout separate from the connection timeout.
        /// </summary>
        /// <param name="timeSpan">Time span value to be used for command timeout.</param>
        /// <param name="timeoutAction">Task completion delegate to be used in case of timeout.</param>
        protected void SetTimeLimit(TimeSpan timeSpan, Action timeoutAction)
        {
            // Any earlier timer is disposed before it is replaced, so only the latest limit can
            // fire.
            if (this.Timeout != null)
            {
                this.Timeout.Dispose();
                this.Timeout = null;
            }

            // If the action sets the result after the command already has,
            // TaskCompletionSource.SetResult throws inside the timer callback.
            this.Timeout = new CommandTimeout();
            this.Timeout.Start(timeSpan, timeoutAction);
        }

        /// <summary>
        /// Sets the result asynchronously.
        /// </summary>
        /// <param name="result"> The result. </param>
        protected virtual void SetResult(IResult result)
        {
            // A null result is rejected before it reaches the completion source.
            if (result == null)
            {
                throw new ArgumentNullException("result", "The result argument is required!");
            }

            // This throws if a result was already set.
            TaskCompletionSource.SetResult(result);
        }

        /// <summary>
        /// Sets the result asynchronously.
        /// </summary>
        /// <param name="success"> Indicates whether the operation was successful. </param>
        protected virtual void SetResult(bool success)
        {
            // Success is reported with an empty message and no exception.
            SetResult(new Result(success, string.Empty, null));
        }

        /// <summary>
        /// Sets the result asynchronously.
        /// </summary>
        /// <param name="exception"> The exception. </param>
        protected virtual void SetResult(Exception exception)
        {
            // A null exception gives an empty message.
            this.SetResult(new Result(false, exception?.Message ?? string.Empty, exception));
        }

        /// <summary>
        /// Sets the error asynchronously.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="exception">The exception.</param>
        protected virtual void SetResult(string errorMessage, Exception exception)
        {
            // This always reports failure.
            this.SetResult(new Result(false, errorMessage, exception));
        }

        /// <summary>
        /// Sets the error asynchronously.
        /// </summary>
        /// <param name="success">Indicates whether the operation was successful.</param>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="exception">The exception.</param>
        protected virtual void SetResult(bool success, string errorMessage, Exception exception)
        {
            this.SetResult(new Result(success, errorMessage, exception));
        }
        #endregion
    }

    /// <summary>
    /// Media client command base class with return type handling.
    /// </summary>
    /// <typeparam name="T"> Return value type.</typeparam>
    public abstract class MediaClientAsyncCommand<T> : MediaClientCommandBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaClientAsyncCommand{T}" /> class.
        /// </summary>
        /// <param name="mediaClient"> The media client. </param>
        protected MediaClientAsyncCommand(IMediaClient mediaClient)
            : base(mediaClient)
        {
            // A completion source is created per instance, so each command can complete only once.
            this.TaskCompletionSource = new TaskCompletionSource<IResult<T>>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Command execution result completion source.
        /// </summary>
        protected TaskCompletionSource<IResult<T>> TaskCompletionSource { get; }

        #endregion

        /// <summary>
        /// Implementations must set the result exactly once and then return the completion source's
        /// task.
        /// </summary>
        public abstract Task<IResult<T>> InvokeAsync();

        /// <summary>
        /// Sets the result asynchronously.
        /// </summary>
        /// <param name="result"> The result. </param>
        protected virtual void SetResult(IResult<T> result)
        {
            // A null result is rejected before it reaches the completion source.
            if (result == null)
            {
                throw new ArgumentNullException("result", "The result argument is required!");
            }

            // TaskCompletionSource.SetResult throws if a result was already set, so each path must
            // set it once only.
            this.TaskCompletionSource.SetResult(result);
        }

        /// <summary>
        /// Sets the result asynchronously.
        /// </summary>
        /// <param name="success"> Indicates whether the operation was successful. </param>
        protected virtual void SetResult(bool success)
        {
            // The value is always default(T), even when success is true.
            this.SetResult(new Result<T>(success, string.Empty, null, default(T)));
        }

        /// <summary>
        /// Sets the result asynchronously.
        /// </summary>
        /// <param name="exception"> The exception. </param>
        protected virtual void SetResult(Exception exception)
        {
            // A null exception gives an empty message rather than throwing.
            this.SetResult(new Result<T>(false, exception?.Message ?? string.Empty, exception, default(T)));
        }

        /// <summary>
        /// Sets the result.
        /// </summary>
        /// <param name="errorMessage">
        /// The error message.
        /// </param>
        /// <param name="exception">
        /// The exception.
        /// </param>
        protected virtual void SetResult(string errorMessage, Exception exception)
        {
            // This always reports failure with a default value.
            this.SetResult(new Result<T>(false, errorMessage, exception, default(T)));
        }

        /// <summary>
        /// Sets the result.
        /// </summary>
        /// <param name="success"> Indicates whether the operation was successful. </param>
        /// <param name="errorMessage">
        /// The error message.
        /// </param>
        /// <param name="exception">
        /// The exception.
        /// </param>
        protected virtual void SetResult(bool success, string errorMessage, Exception exception)
        {
            // The value is always default(T) here.
            this.SetResult(new Result<T>(success, errorMessage, exception, default(T)));
        }
    }
}
