using System;
using System.Windows.Input;

namespace SeldaNix.Detector.TrayMenu
{
    /// <summary>
    /// Command that accepts a generic typed parameter
    /// </summary>
    /// <typeparam name="T">The Type required by the command methods</typeparam>
    public class DelegateCommand<T> : ICommand
    {
        /// <summary>
        /// The predicate sees the untyped parameter, while execute receives it cast to T.
        /// </summary>
        private readonly Predicate<object> canExecute;
        private readonly Action<T> execute;

        public DelegateCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary> 
        /// Called to check whether the command can be executed in its current state. 
        /// </summary> 
        /// <param name="parameter">The typed parameter passed to the command; must be of Type T</param> 
        /// <returns>True if the command can execute. False otherwise</returns> 
        public virtual bool CanExecute(object parameter)
        {
            // Without a predicate, the command can always execute.
            return canExecute == null || canExecute(parameter);
        }

        /// <summary> 
        /// Executes the command. 
        /// </summary> 
        /// <param name="parameter">The typed parameter passed to the command; must be of Type T</param> 
        public virtual void Execute(object parameter)
        {
            // Throws InvalidCastException when parameter is not a T. Null throws when T is a value
            // type.
            execute((T)parameter);
        }

        public event EventHandler CanExecuteChanged;
        /// <summary>
        /// Listeners are told to requery only when this is called.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }
    }
}
