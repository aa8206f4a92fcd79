using System;
using System.Windows;

namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// Custom TrayMenuItem Click Event Arguments
    /// </summary>
    public class TrayMenuEventArgs : EventArgs
    {
        /// <summary>
        /// The parameterless form sets CommandName to an empty string, not null.
        /// </summary>
        public TrayMenuEventArgs() : this(String.Empty) { }

        public TrayMenuEventArgs(string commandName)
        {
            this.CommandName = commandName;
        }

        /// <summary>
        /// Get or Set the CommandName being clicked
        /// </summary>
        public string CommandName { get; set; }
    }
}
