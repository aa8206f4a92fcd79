using System;
using System.Windows.Input;
using SeldaNix.Common.UI.Controls;

namespace SeldaNix.AppUI.Commands
{
    /// <summary>
    /// A shell window toolbar command: a routed command bound on the window, with the visible,
    /// enabled and checked state the title bar shows. Executing the command raises
    /// <see cref="CommandInvoked"/>; it can execute only while visible and enabled.
    /// </summary>
    public abstract class ShellWindowCommandProxy : IShellWindowCommandProxy
    {
        protected ShellWindowCommandProxy(BlueWindow window, RoutedUICommand command)
        {
            Window = window ?? throw new ArgumentNullException(nameof(window));
            Command = command;
            window.CommandBindings.Add(new CommandBinding(command,
                (sender, e) => CommandInvoked?.Invoke(this, EventArgs.Empty),
                (sender, e) => e.CanExecute = IsVisible && IsEnabled));
        }

        /// <inheritdoc />
        public event EventHandler CommandInvoked;

        /// <summary>
        /// Gets the routed command the title bar invokes.
        /// </summary>
        public RoutedUICommand Command { get; }

        /// <inheritdoc />
        public bool IsVisible { get; set; } = true;

        /// <inheritdoc />
        public bool IsEnabled { get; set; } = true;

        /// <inheritdoc />
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets the window the command is bound on.
        /// </summary>
        protected BlueWindow Window { get; }
    }
}
