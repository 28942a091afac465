/*
 * Runs a command body on a task while a busy indicator is shown, then turns failures into
 * GetsException according to an optional handler. Execute starts the task, shows the indicator,
 * and blocks the calling thread on Wait; a continuation closes the indicator however the task
 * ends. CanExecute and the CanExecuteChanged plumbing mirror RelayCommand.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::System.Windows.Input;
    using Gets.CrosscuttingConcerns;
    using Gets.CrosscuttingConcerns.Extensions;

    public class LongRelayCommand : ICommand
    {
        private readonly IBusyIndicator busyIndicator;
        private readonly Action<IBusyIndicatorState> execute;
        private readonly Func<bool> canExecute;
        private readonly Func<GetsException, bool> exceptionHandler;
        private EventHandler canExecuteChangedHandler;

        #region Constructors
        public LongRelayCommand(Action<IBusyIndicatorState> execute, IBusyIndicator busyIndicator)
            : this(execute, null, null, busyIndicator)
        {
        }

        public LongRelayCommand(Action<IBusyIndicatorState> execute, Func<bool> canExecute, IBusyIndicator busyIndicator)
            : this(execute, canExecute, null, busyIndicator)
        {
        }

        public LongRelayCommand(Action<IBusyIndicatorState> execute, Func<GetsException, bool> exceptionHandler, IBusyIndicator busyIndicator)
            : this(execute, null, exceptionHandler, busyIndicator)
        {
        }

        /// <summary>
        /// The same indicator object is passed to the body as its IBusyIndicatorState argument.
        /// </summary>
        public LongRelayCommand(Action<IBusyIndicatorState> execute, Func<bool> canExecute, Func<GetsException, bool> exceptionHandler, IBusyIndicator busyIndicator)
        {
            global::System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(execute != null, "execute");
            global::System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>(busyIndicator != null, "busyIndicator");
            this.busyIndicator = busyIndicator;
            this.execute = execute;
            this.canExecute = canExecute;
            this.exceptionHandler = exceptionHandler;
        }

        #endregion

        #region IRelayCommand Members
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // With no canExecute the command is always enabled, so subscriptions are dropped;
                // otherwise each handler joins both the private list used by
                // RaiseCanExecuteChanged and WPF's RequerySuggested.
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
            return this.canExecute == null || this.canExecute();
        }

        /// <summary>
        /// Does not consult CanExecute before running the body.
        /// </summary>
        public void Execute(object parameter)
        {
            using (Task executeTask = new Task(() => this.execute(this.busyIndicator)))
            {
                // The continuation runs on any completion, faulted included, so the indicator is
                // closed even when the body throws.
                executeTask.ContinueWith((continueWith) => this.busyIndicator.Close());
                executeTask.Start();
                this.busyIndicator.Show();

                try
                {
                    // Wait surfaces any failure of the body as an AggregateException.
                    executeTask.Wait();
                }
                catch (AggregateException ex)
                {
                    var getsExceptions = ex.InnerExceptions.OfType<GetsException>().ToList();
                    // If even one inner exception is not a GetsException, the original
                    // AggregateException is rethrown untouched.
                    if (getsExceptions.Count != ex.InnerExceptions.Count)
                    {
                        throw;
                    }

                    // Any stops at the first false, so later exceptions may never reach the
                    // handler; for example, with two GetsExceptions and a handler returning true
                    // then false, the command throws, while all-true returns normally.
                    if (this.exceptionHandler == null || getsExceptions.Any(getsException => !this.exceptionHandler(getsException)))
                    {
                        // A lone GetsException is thrown as is; several are wrapped in a new
                        // GetsException with the generic command-error message and the aggregate
                        // as inner exception.
                        GetsException getsException = getsExceptions.IsSingle() 
                            ? getsExceptions.Single() 
                            : new GetsException(Localization.strCommandError, ex);

                        throw getsException;
                    }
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
