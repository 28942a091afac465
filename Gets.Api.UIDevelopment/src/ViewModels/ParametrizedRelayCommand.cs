/*
 * Command whose body and availability test take a typed parameter. CanExecute first requires the
 * parameter to be a T, then defers to the optional predicate. Execute repeats that check, runs the
 * body, and lets an optional handler decide whether a GetsException is swallowed.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Windows.Input;

    using Gets.CrosscuttingConcerns;

    using Gets.CrosscuttingConcerns.Extensions;

    public class ParametrizedRelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;
        private readonly Func<GetsException, bool> exceptionHandler;
        private EventHandler canExecuteChangedHandler;

        public ParametrizedRelayCommand(Action<T> execute)
            : this(execute, null, null)
        {
        }

        public ParametrizedRelayCommand(Action<T> execute, Func<T, bool> canExecute)
            : this(execute, canExecute, null)
        {
        }

        public ParametrizedRelayCommand(Action<T> execute, Func<GetsException, bool> exceptionHandler)
            : this(execute, null, exceptionHandler)
        {
        }

        public ParametrizedRelayCommand(Action<T> execute, Func<T, bool> canExecute, Func<GetsException, bool> exceptionHandler)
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
                // Handlers are kept only when a predicate exists, and are registered with WPF's
                // RequerySuggested as well as the list RaiseCanExecuteChanged dispatches to.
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
            // The is test is false for null, so even for a reference T a null parameter disables
            // the command; with T as int, a boxed 5 passes but the string "5" does not.
            return parameter is T && (this.canExecute == null || this.canExecute((T)parameter));
        }

        public void Execute(object parameter)
        {
            // Calling Execute while disabled throws InvalidOperationException rather than silently
            // doing nothing.
            if (!this.CanExecute(parameter))
            {
                throw new InvalidOperationException(Localization.strMethodCannotBeCalled);
            }

            try
            {
                this.execute((T)parameter);
            }
            catch (GetsException ex)
            {
                // A handler returning true swallows the exception; no handler, or false, rethrows
                // it with throw, keeping the original stack. Other exception types are not caught.
                if (this.exceptionHandler == null || !this.exceptionHandler(ex))
                {
                    throw;
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This name has the best expressiveness of the method intention")]
        public void RaiseCanExecuteChanged()
        {
            this.canExecuteChangedHandler.DispatchEvent(this);
        }

        #endregion
    }
}
