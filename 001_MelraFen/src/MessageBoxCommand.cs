/*
 * ICommand that runs a stored delegate with the command parameter, optionally gated by a
 * predicate; MessageBoxModule attaches one to each custom button.
 */
using System;
using System.Windows.Input;

namespace MelraFen
{
    /// <summary>
    /// 带参数的Command
    /// </summary>
    public class MessageBoxCommand : ICommand
    {
        private readonly Action<object> _command;
        private readonly Func<object, bool> _canExecute;

        public MessageBoxCommand(Action<object> command, Func<object, bool> canExecute = null)
        {
            if (command == null) throw new ArgumentNullException("command");
            _canExecute = canExecute;
            _command = command;
        }

        public void Execute(object parameter)
        {
            _command(parameter);
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always executable.
            if (_canExecute == null) return true;
            return _canExecute(parameter);
        }

        /// <summary>
        /// Forwarded to CommandManager.RequerySuggested, so WPF re-queries CanExecute by itself and
        /// the command never raises the event.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }


    }
}
