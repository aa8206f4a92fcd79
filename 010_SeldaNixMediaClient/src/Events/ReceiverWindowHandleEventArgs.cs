/*
 * Event payload handing a native window handle wrapper to handlers; the wrapper is stored as
 * given, without a null check.
 */
using SeldaNix.MediaClient.Utilities;
using System;

namespace SeldaNix.MediaClient.Events
{
    public sealed class ReceiverWindowHandleEventArgs : EventArgs
    {
        public ReceiverWindowHandleEventArgs(HWNDWrapper window)
        {
            Window = window;
        }

        /// <summary>
        /// Native window handle wrapper.
        /// </summary>
        public HWNDWrapper Window { get; }
    }
}
