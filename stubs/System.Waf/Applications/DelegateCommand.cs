// Small working replacement for WAF's System.Waf.Applications.DelegateCommand, written for this project from its
// callers: an ICommand that runs a delegate, asks another whether it may run, and tells when that may change.
using System.Windows.Input;

namespace System.Waf.Applications
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public DelegateCommand(Action execute) : this(execute, null) { }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : this(execute == null ? null : new Action<object>(p => execute()),
                   canExecute == null ? null : new Func<object, bool>(p => canExecute())) { }

        public DelegateCommand(Action<object> execute) : this(execute, null) { }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null) { throw new ArgumentNullException(nameof(execute)); }
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>Without a canExecute delegate the command may always run.</summary>
        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        /// <summary>Runs the command only when CanExecute allows it.</summary>
        public void Execute(object parameter)
        {
            if (!CanExecute(parameter)) { return; }
            execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
