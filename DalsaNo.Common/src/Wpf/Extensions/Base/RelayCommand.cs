using System;
using System.Windows.Input;

namespace DalsaNo.Wpf.Extensions.Base
{
    /// <summary>
    /// Command that runs the given action; CanExecute asks the given predicate (always true without one).
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public virtual event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return _canExecute?.Invoke(parameter) ?? true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }

    /// <summary>
    /// Relay command whose CanExecuteChanged follows WPF's RequerySuggested, so a view re-reads
    /// CanExecute after each input (an OK button enables once the input is valid).
    /// </summary>
    public class RelayCommandWithRS : RelayCommand
    {
        public RelayCommandWithRS(Action<object> execute, Func<object, bool> canExecute = null) : base(execute, canExecute)
        {
        }

        public override event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
