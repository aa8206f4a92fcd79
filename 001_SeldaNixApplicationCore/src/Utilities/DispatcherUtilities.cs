using System;
using System.Windows;

namespace SeldaNix.ApplicationCore.Utilities
{
    /// <summary>
    /// Runs work on the application's UI thread.
    /// </summary>
    public static class DispatcherUtilities
    {
        /// <summary>
        /// Runs <paramref name="callback"/> on the application's dispatcher and waits for it; inline
        /// when already on that thread.
        /// </summary>
        public static void ExecuteOnDispatcher(Action callback)
        {
            var dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                callback();
            }
            else
            {
                dispatcher.Invoke(callback);
            }
        }
    }
}
