using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaClient.Interop;
using System;
using System.Diagnostics;
using Interop = SeldaNix.MediaClient.Interop;

namespace SeldaNix.MediaClient.Facades
{
    /// <summary>
    /// This class represents the client fiber context, It create a native interop type which represent 
    /// the client fiber context in the native side
    /// </summary>
    internal sealed class FiberContext : IDisposable
    {
        private readonly Interop.FiberInteropTypes.NativeFiberHandle nativeFiberHandle;
        private bool disposedValue;
 

        #region [Ctor, Dtor]
        /// <summary>
        /// This constructor is used to create a FiberContext handle instance
        /// </summary>
        internal FiberContext(MediaClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "Failed to create fiber context");
            }

            nativeFiberHandle = Interop.FiberNativeAPI.CreateHandle(settings.ToInteropType());

            if (nativeFiberHandle == null)
            {
                throw new InvalidOperationException("Failed to create native fiber interop handle.");
            }

            // A non-null handle can still be invalid or closed; rejecting it here means every
            // constructed instance starts with a usable handle.
            if (nativeFiberHandle.IsInvalid || nativeFiberHandle.IsClosed)
            {
                throw new InvalidOperationException("The native fiber interop handle is invalid");
            }
        }

        #endregion [Ctor, Dtor]


        #region [Methods]

        /// <summary>
        /// Dispose the native fiber handle
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposedValue) return;

            try
            {
                Trace.WriteLine($"[{nameof(FiberContext)}] ---> Disposing...");

                // Only a handle that is present, valid and not yet closed is disposed; otherwise
                // the step is skipped.
                if (IsValid) nativeFiberHandle?.Dispose();
            }
            catch (Exception exception)
            {
                Trace.WriteLine($"[{nameof(FiberContext)}] ---> An exception occurred while disposing component - {exception}");

            }
            finally
            {
                Trace.WriteLine($"[{nameof(FiberContext)}] ---> Disposed");

                // Set in finally so the instance counts as disposed even when releasing throws;
                // later calls then return at the guard, so a release is attempted at most once.
                disposedValue = true;
            }
        }

        #endregion [Methods]


        #region [Destructor]

        /// <summary>
        /// Destructor
        /// </summary>
        ~FiberContext()
        {
            // The body never reads the disposing flag, so the finalizer releases the handle the
            // same way an explicit Dispose call does.
            Dispose(false);
        }

        #endregion [Destructor]


        #region [Dispose]

        /// <summary>
        /// To disposed the object, don't change this.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The handle has already been released or skipped, so the finalizer has nothing left
            // to do.
            GC.SuppressFinalize(this);
        }

        #endregion [Dispose]


        #region [Helper Methods]

        /// <summary>
        /// this is call to return the interop fiber handle
        /// </summary>
        internal Interop.FiberInteropTypes.NativeFiberHandle Handle => nativeFiberHandle;

        internal bool IsValid
        {
            get
            {
                if (nativeFiberHandle == null) return false;

                if (nativeFiberHandle.IsInvalid) return false;
                
                if (nativeFiberHandle.IsClosed) return false;

                return true;
            }
        }

        #endregion [Helper Methods]



    }
}
