using System;

namespace SeldaNix.MediaClient.Core
{
    /// <summary>
    /// Wrapper for .NET IDisposable object with helpers.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        /// <summary>
        /// Indicates if the object is in the process of becoming disposed.
        /// </summary>
        public bool IsDisposing { get; protected set; }
        /// <summary>
        /// Indicates if the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; protected set; }

        #region Dispose Support Methods

        /// <summary>
        /// Disposes of object if it has not been disposed previously.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization after a full dispose stops the finalizer from running
            // Dispose(false) a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all resources used by this instance. To be overriden by implementing class to control proper disposal of this object.
        /// </summary>
        /// <param name="disposing">Indicates whether disposing was called explicitly or via finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            //Indicate that object is not being diposed any more.
            IsDisposing = false;

            //Indicate that we are disposed.
            IsDisposed = true;
        }

        /// <summary>
        /// Runs only when Dispose was never called; the argument false tells overrides not to touch
        /// other managed objects.
        /// </summary>
        ~Disposable()
        {
            Dispose(false);
        }

        /// <summary>
        /// Asserts if disposed.
        /// ObjectDisposedException is thrown if object is already disposed.
        /// InvalidOperationException is thrown if object is in disposing state.
        /// </summary>
        protected void AssertDisposed()
        {
            //Check if the object has been disposed.
            if (IsDisposed)
            {
                // Checked before IsDisposing so a finished disposal reports
                // ObjectDisposedException rather than InvalidOperationException.
                throw new ObjectDisposedException("The object is already disposed.");
            }

            //Check if object is in the progress of disposing.
            if (IsDisposing)
            {
                throw new InvalidOperationException("The object is disposing.");
            }
        }

        /// <summary>
        /// Checks if this object is already disposed or in the process of diposing.
        /// </summary>
        /// <returns>True if already disposed or in the progress of disposing else False.</returns>
        protected bool CheckDisposed()
        {
            // True while disposal is under way as well as after it, so a caller can bail out
            // quietly without the exceptions that AssertDisposed throws.
            return IsDisposed || IsDisposing;
        }
        #endregion Dispose Support Methods
    }
}
