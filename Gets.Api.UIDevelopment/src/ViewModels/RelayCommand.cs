/*
 * Parameterless command wrapper for WPF bindings: the body runs only when the optional predicate
 * allows it, and an optional handler decides whether a GetsException escaping the body is
 * swallowed. The command parameter is ignored throughout.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Windows.Input;
    using Gets.CrosscuttingConcerns;

    using Gets.CrosscuttingConcerns.Extensions;

    public class RelayCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;
        private readonly Func<GetsException, bool> exceptionHandler;
        private EventHandler canExecuteChangedHandler;

        public RelayCommand(Action execute)
            : this(execute, null, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
            : this(execute, canExecute, null)
        {
        }

        public RelayCommand(Action execute, Func<GetsException, bool> exceptionHandler)
            : this(execute, null, exceptionHandler)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute, Func<GetsException, bool> exceptionHandler)
        {
            global::System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(execute != null, "execute");
            this.execute = execute;
            this.canExecute = canExecute;
            this.exceptionHandler = exceptionHandler;
        }

        #region IRelayCommand Members

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Subscriptions are ignored when there is no predicate, since nothing could
                // change; otherwise each handler is stored for RaiseCanExecuteChanged and also
                // hooked to RequerySuggested, so WPF's global requery reaches it too.
                if (this.canExecute != null)
                {
                    this.canExecuteChangedHandler += value;
                    CommandManager.RequerySuggested += value;
                }
            }

            remove
            {
                if (this.canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                    this.canExecuteChangedHandler -= value;
                }
            }
        }

        public bool CanExecute(object parameter)
        {
            // A missing predicate means the command is always enabled.
            return this.canExecute == null || this.canExecute();
        }

        public void Execute(object parameter)
        {
            // Guards direct calls that bypass the UI's enabled check; a disabled command throws
            // InvalidOperationException.
            if (!this.CanExecute(parameter))
            {
                throw new InvalidOperationException(Localization.strMethodCannotBeCalled);
            }

            try
            {
                this.execute();
            }
            catch (GetsException ex)
            {
                // The handler returns true to swallow the exception; without a handler, or when it
                // returns false, throw rethrows with the original stack. Exceptions other than
                // GetsException pass straight through.
                if (this.exceptionHandler == null || !this.exceptionHandler(ex))
                {
                    throw;
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This name has the best expressiveness of the method intention")]
        public void RaiseCanExecuteChanged()
        {
            // Notifies only the handlers stored by CanExecuteChanged, via DispatchEvent.
            this.canExecuteChangedHandler.DispatchEvent(this);
        }

        #endregion
    }
}
