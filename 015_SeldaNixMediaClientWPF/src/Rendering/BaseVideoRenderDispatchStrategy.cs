namespace SeldaNix.MediaClient.WPF.Rendering
{
    using SeldaNix.MediaClient.WPF.Utilities;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents a base class for a video render dispatch strategy.
    /// </summary>
    public abstract class BaseVideoRenderDispatchStrategy : IDisposable, IVideoRenderDispatchStrategy
    {
        // Flag to indicate that the object has been disposed
        private bool disposedValue;

        #region Methods

        /// <summary>
        /// Dispatches the dispatch method synchronously.
        /// </summary>
        public abstract void Dispatch();

        /// <summary>
        /// Dispatches the dispatch method asynchronously.
        /// </summary>
        /// <returns></returns>
        public abstract Task DispatchAsync();

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the dispatch method.
        /// </summary>
        /// <returns></returns>
        protected Action DispatchMethod
        {
            get; private set;
        }

        /// <summary>
        /// Gets the dispatcher.
        /// </summary>
        /// <returns></returns>
        protected DispatcherProxy Dispatcher
        {
            get; private set;
        }

        /// <summary>
        /// Gets the dispatch strategy for the current instance.
        /// </summary>
        /// <returns></returns>
        public abstract VideoRenderDispatchStrategy DispatchStrategy { get; }

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SeldaNix.MediaClient.WPF.Rendering.BaseVideoRenderDispatchStrategy" /> class.
        /// </summary>
        /// <param name="dispatcher">A dispatcher proxy.</param>
        /// <param name="dispatchMethod">A dispatch method.</param>
        /// <exception cref="ArgumentNullException">Thrown when either <paramref name="dispatcher" /> or <paramref name="dispatchMethod" /> is null.</exception>
        protected BaseVideoRenderDispatchStrategy(DispatcherProxy dispatcher, Action dispatchMethod)
        {
            // Both arguments are required. Construction fails with ArgumentNullException, so
            // derived Dispatch and DispatchAsync can use them without null checks until disposal.
            Dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
            DispatchMethod = dispatchMethod ?? throw new ArgumentNullException(nameof(dispatchMethod));
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Disposes the allocated resources for the current instance.
        /// </summary>
        /// <param name="disposing">If true, explicit disposal of allocated resources should be performed.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // Dispose managed state (managed objects).
                    this.Dispatcher = null;
                    // After disposal DispatchMethod is a no-op delegate rather than null, so a
                    // late call to it does nothing instead of throwing. Dispatcher, however,
                    // becomes null.
                    this.DispatchMethod = () => { };
                }

                // This is set outside the disposing branch so the finalizer path also marks the
                // instance, and any later Dispose call does nothing.
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// Finalizes the current instance (destructor).
        /// </summary>
        ~BaseVideoRenderDispatchStrategy()
        {
            // Passing false leaves the managed fields alone. Only an explicit Dispose replaces
            // them.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the allocated resources for the current instance.
        /// </summary>
        public void Dispose()
        {
            // Note: change _this_ code if Dispose(bool disposing) code is updated
            Dispose(true);
            // Explicit disposal has already done the work, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
