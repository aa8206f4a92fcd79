using System;
using System.Windows.Input;
using Prism.Mvvm;
using SeldaNix.Common.UI.Controls;

namespace SeldaNix.AppUI.Commands
{
    /// <summary>
    /// A shell window toolbar command: a routed command bound on the window, with the visible,
    /// enabled and checked state the title bar shows. Executing the command raises
    /// <see cref="CommandInvoked"/>; it can execute only while visible and enabled. The window's
    /// title bar shows it as a button of its <see cref="BlueWindow.TitleBarCommands"/>.
    /// </summary>
    public abstract class ShellWindowCommandProxy : BindableBase, IShellWindowCommandProxy
    {
        private bool isVisible = true;
        private bool isEnabled = true;
        private bool isChecked;

        protected ShellWindowCommandProxy(BlueWindow window, RoutedUICommand command)
        {
            Window = window ?? throw new ArgumentNullException(nameof(window));
            Command = command;
            window.CommandBindings.Add(new CommandBinding(command,
                (sender, e) => CommandInvoked?.Invoke(this, EventArgs.Empty),
                (sender, e) => e.CanExecute = IsVisible && IsEnabled));
            window.TitleBarCommands.Add(this);
        }

        /// <inheritdoc />
        public event EventHandler CommandInvoked;

        /// <summary>
        /// Gets the routed command the title bar invokes.
        /// </summary>
        public RoutedUICommand Command { get; }

        /// <inheritdoc />
        public bool IsVisible
        {
            get => isVisible;
            set => SetProperty(ref isVisible, value, RequeryCanExecute);
        }

        /// <inheritdoc />
        public bool IsEnabled
        {
            get => isEnabled;
            set => SetProperty(ref isEnabled, value, RequeryCanExecute);
        }

        /// <inheritdoc />
        public bool IsChecked
        {
            get => isChecked;
            set => SetProperty(ref isChecked, value);
        }

        /// <summary>
        /// Gets the window the command is bound on.
        /// </summary>
        protected BlueWindow Window { get; }

        /// <summary>
        /// The state is set from script's thread; the window's buttons ask the command again on its own.
        /// </summary>
        private void RequeryCanExecute() => Window.Dispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested));
    }
}
