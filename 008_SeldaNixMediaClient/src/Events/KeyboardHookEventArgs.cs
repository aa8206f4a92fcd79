/*
 * Event data carrying a single key value that is fixed at construction.
 */
#region Using Directives

using SeldaNix.MediaClient.DTOs;
using System;

#endregion

namespace SeldaNix.MediaClient.Events
{

    public sealed class KeyboardHookEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Get-only, so only the constructor can assign it; the qualified name pins the DTOs Keys
        /// type.
        /// </summary>
        public SeldaNix.MediaClient.DTOs.Keys Key
        {
            get;
        }
        #endregion

        #region Constructors

        public KeyboardHookEventArgs(Keys key)
        {
            Key = key;
        }

        #endregion
    }
}
