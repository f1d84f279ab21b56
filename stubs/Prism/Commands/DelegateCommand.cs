// Stand-in for Prism (not served by the package registry here): own code, only the members InfoMail calls.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// Shared ICommand part of both delegate commands: CanExecuteChanged is raised only through
    /// RaiseCanExecuteChanged, synchronously on the calling thread.
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecuteObject(parameter);
        }

        void ICommand.Execute(object parameter)
        {
            ExecuteObject(parameter);
        }

        protected abstract bool CanExecuteObject(object parameter);

        protected abstract void ExecuteObject(object parameter);
    }

    /// <summary>
    /// Command without parameter; without a canExecute delegate it can always execute.
    /// </summary>
    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _execute = executeMethod;
            _canExecute = canExecuteMethod;
        }

        public void Execute()
        {
            _execute();
        }

        public bool CanExecute()
        {
            return _canExecute();
        }

        protected override bool CanExecuteObject(object parameter)
        {
            return CanExecute();
        }

        protected override void ExecuteObject(object parameter)
        {
            Execute();
        }
    }

    /// <summary>
    /// Command with a parameter of type T; the ICommand parameter is cast to T.
    /// </summary>
    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, _ => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _execute = executeMethod;
            _canExecute = canExecuteMethod;
        }

        public void Execute(T parameter)
        {
            _execute(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return _canExecute(parameter);
        }

        protected override bool CanExecuteObject(object parameter)
        {
            return CanExecute((T)parameter);
        }

        protected override void ExecuteObject(object parameter)
        {
            Execute((T)parameter);
        }
    }
}
