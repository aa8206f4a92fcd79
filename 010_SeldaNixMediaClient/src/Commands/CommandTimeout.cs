namespace SeldaNix.MediaClient.Commands
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using SeldaNix.MediaClient.Core;

    /// <summary>
    /// Command Timeout class to set the timeout and send default error response.
    /// </summary>
    public sealed class CommandTimeout : Disposable
    {
        /// <summary>
        /// Cancellation token source.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// Cancellation token registration handle.
        /// </summary>
        private CancellationTokenRegistration cancellationTokenRegistration;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // If the object is already disposed, only the base dispose runs, so the token source
            // is not disposed twice.
            if (CheckDisposed())
            {
                base.Dispose(disposing);
                return;
            }

            try
            {
                if (disposing)
                {
                    if (this.cancellationTokenSource != null)
                    {
                        // The registration field is not disposed here. Disposing the source stops
                        // any pending timeout callback from firing afterwards.
                        this.cancellationTokenSource.Dispose();
                    }
                }
            }
            finally
            {
                // The base dispose runs even if disposing the source throws.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Initiates command running under timeout.
        /// </summary>
        /// <param name="timeout">Given time span to wait for completion of the timeout operation.</param>
        /// <param name="timeoutAction">Action to be performed if work isn't completed by the given moment.</param>
        public void Start(TimeSpan timeout, Action timeoutAction)
        {
            // Reset the cancellation task
            this.cancellationTokenSource = Debugger.IsAttached ? 
                new CancellationTokenSource(TimeSpan.FromMinutes(5)) : 
                new CancellationTokenSource(timeout);

            // The callback runs on the timer's thread when the source cancels, not on the thread
            // that called Start.
            this.cancellationTokenRegistration = this.cancellationTokenSource.Token.Register(() =>
            {
                // A null action is allowed, in which case the timeout fires with no effect.
                if (timeoutAction != null)
                {
                    timeoutAction();
                }
            });
        }
    }
}
