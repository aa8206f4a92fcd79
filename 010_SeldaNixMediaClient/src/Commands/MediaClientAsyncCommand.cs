namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Threading.Tasks;
    using SeldaNix.MediaClient.DTOs;
    using SeldaNix.MediaClient.Interfaces;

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
