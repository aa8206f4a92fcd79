using System;
using System.Windows.Input;

namespace SeldaNix.MediaClient.WPF.Commands
{
    /// <summary>
    /// A command that runs a parameterless action; it can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action execute;

        public DelegateCommand(Action execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute();
    }

    /// <summary>
    /// A command that runs an action with its parameter cast to T; it can always execute.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public DelegateCommand(Action<T> execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter == null ? default(T) : (T)parameter);
    }
}
