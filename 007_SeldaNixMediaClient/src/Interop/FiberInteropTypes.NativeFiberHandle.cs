namespace SeldaNix.MediaClient.Interop
{
    using System;
    using System.Runtime.InteropServices;

    internal static partial class FiberInteropTypes
    {
        /// <summary>
        /// An SafeHandle instance that represents a native handle for Fiber.
        /// </summary>
        internal sealed class NativeFiberHandle : SafeHandle
        {
            /// <summary>
            /// Initializes a new instance of the NativeFiberHandle class to 
            /// invalid. This ctor is default for Marshaling.
            /// </summary>
            private NativeFiberHandle()
                : base(IntPtr.Zero, true)
            {
            }

            /// <summary>
            /// Gets a value indicating whether we own a valid handle.
            /// </summary>
            public override bool IsInvalid
            {
                // Zero is the only value treated as invalid, so the runtime never calls
                // ReleaseHandle for a handle that was never set by the marshaler.
                get { return this.handle == IntPtr.Zero; }
            }

            /// <summary>
            /// Releases the Fiber wrapper marshaling object.
            /// </summary>
            /// <returns>True if successful, otherwise false if further work 
            /// needs to be performed.</returns>
            protected override bool ReleaseHandle()
            {
                // Runs once per valid handle during finalization or Dispose; returning true tells
                // the runtime the release is complete.
                FiberNativeMethods.BJN_DestroyHandle(this.handle);
                return true;
            }
        }
    }
}
