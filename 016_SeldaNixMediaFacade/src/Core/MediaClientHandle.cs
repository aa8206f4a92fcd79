using System;
using System.Diagnostics;
using SeldaNix.MediaClient.DTOs;
using SeldaNix.MediaFacade.Interop;

namespace SeldaNix.MediaFacade.Core
{
    /// <summary>
    /// The media client context of a facade: it creates the native media client handle from the
    /// media client settings and releases it when disposed (as FiberContext does for the fiber
    /// facade of SeldaNix.MediaClient).
    /// </summary>
    public sealed class MediaClientHandle : IDisposable
    {
        private readonly MediaClientInteropTypes.MediaClientHandle nativeHandle;
        private bool disposedValue;

        #region [Ctor, Dtor]

        /// <summary>
        /// Creates the native media client handle.
        /// </summary>
        /// <param name="settings">The media client settings.</param>
        public MediaClientHandle(MediaClientSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "Failed to create media client handle");
            }

            // CreateHandle throws when the native side hands back no valid handle.
            nativeHandle = MediaClientAPI.CreateHandle(settings.ToInteropType());
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~MediaClientHandle()
        {
            Dispose(false);
        }

        #endregion [Ctor, Dtor]

        #region [Properties]

        /// <summary>
        /// Gets the native media client handle.
        /// </summary>
        internal MediaClientInteropTypes.MediaClientHandle Handle => nativeHandle;

        /// <summary>
        /// Gets a value indicating whether the native handle is present, valid and open.
        /// </summary>
        public bool IsValid => !disposedValue && nativeHandle != null && !nativeHandle.IsInvalid && !nativeHandle.IsClosed;

        #endregion [Properties]

        #region [Dispose]

        /// <summary>
        /// Releases the native media client handle.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposedValue) return;

            try
            {
                MediaClientAPI.DestroyHandle(nativeHandle);
            }
            catch (Exception exception)
            {
                Trace.WriteLine($"[{nameof(MediaClientHandle)}] ---> An exception occurred while disposing component - {exception}");
            }
            finally
            {
                disposedValue = true;
            }
        }

        #endregion [Dispose]
    }
}
