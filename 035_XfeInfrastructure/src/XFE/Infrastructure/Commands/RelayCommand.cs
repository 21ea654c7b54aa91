/*
 * Wraps delegates as a WPF ICommand: Execute passes its parameter to one delegate, and CanExecute
 * asks the other or answers true when there is none.
 */
using System;
using System.Windows.Input;

namespace XFE.Infrastructure.Commands
{
    /// <summary>A command that runs a delegate, enabled as another delegate says.</summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        /// <summary>A command that is always enabled.</summary>
        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }

        /// <summary>
        /// CanExecuteChanged is never raised on its own, so call this after anything the canExecute
        /// delegate reads has changed, or bound controls keep their old enabled state.
        /// </summary>
        public void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
