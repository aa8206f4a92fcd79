// Stand-in for Prism.Commands.DelegateCommand and DelegateCommand<T> (Prism library, not served by any
// registry): ICommands that run a delegate, written from their callers in 001 and 002.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// A command that runs a parameterless action.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action executeMethod;

        /// <summary>
        /// Creates a command that always can execute and runs <paramref name="executeMethod"/>.
        /// </summary>
        public DelegateCommand(Action executeMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        /// <inheritdoc/>
        public event EventHandler CanExecuteChanged;

        /// <inheritdoc/>
        public bool CanExecute(object parameter) => true;

        /// <inheritdoc/>
        public void Execute(object parameter) => executeMethod();
    }

    /// <summary>
    /// A command that runs an action with the command parameter, cast to <typeparamref name="T"/>.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;

        /// <summary>
        /// Creates a command that always can execute and runs <paramref name="executeMethod"/>.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
        }

        /// <inheritdoc/>
        public event EventHandler CanExecuteChanged;

        /// <inheritdoc/>
        public bool CanExecute(object parameter) => true;

        /// <inheritdoc/>
        public void Execute(object parameter) => executeMethod(parameter == null ? default(T) : (T)parameter);
    }
}
