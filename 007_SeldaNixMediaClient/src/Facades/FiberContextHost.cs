using System;

namespace SeldaNix.MediaClient.Facades
{
    /// <summary>
    /// Base of the objects that work over one <see cref="FiberContext"/> (the native engine handle):
    /// holds the context and the disposed state, and checks both before the engine is called.
    /// </summary>
    internal abstract class FiberContextHost
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance over the given fiber context; a null context is kept and
        /// reported by <see cref="AssertFiberContext"/> when the engine is first needed.
        /// </summary>
        protected FiberContextHost(FiberContext fiberContext)
        {
            FiberContext = fiberContext;
            ObjectId = Core.ObjectIDGenerator.GetNext();
            ObjectName = ObjectId.ToString();
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// The fiber context (native engine handle) this object works over.
        /// </summary>
        protected FiberContext FiberContext { get; }

        /// <summary>
        /// The object's id, unique in the process.
        /// </summary>
        public uint ObjectId { get; }

        /// <summary>
        /// The object's name in the log; the id unless the object names itself.
        /// </summary>
        public string ObjectName { get; protected set; }

        /// <summary>
        /// Indicates if the object has been disposed.
        /// </summary>
        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// Indicates if the object is in the process of becoming disposed.
        /// </summary>
        public bool IsDisposing { get; protected set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Throws ObjectDisposedException if the object is disposed.
        /// </summary>
        protected void AssertDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name, "The object is already disposed.");
            }
        }

        /// <summary>
        /// True once the object is disposed. An object that is still disposing answers false, so its
        /// teardown can still reach the engine.
        /// </summary>
        protected bool CheckDisposed()
        {
            return IsDisposed;
        }

        /// <summary>
        /// Throws InvalidOperationException if the fiber context is missing or its handle is no longer valid.
        /// </summary>
        protected void AssertFiberContext()
        {
            if (CheckFiberContext())
            {
                throw new InvalidOperationException("The fiber context is missing or its native handle is invalid.");
            }
        }

        /// <summary>
        /// True if the fiber context is missing or its handle is no longer valid, so the engine must not be called.
        /// </summary>
        protected bool CheckFiberContext()
        {
            return FiberContext == null || !FiberContext.IsValid;
        }

        #endregion methods
    }
}
