/*
 * Counts calls made through log4net's ILog, with one counter per severity, and discards everything
 * passed in. Every overload of a severity adds one to the same counter, whether it takes a plain
 * message, an exception, a format provider or any number of format arguments. Warn and WarnFormat
 * feed CountOfWarningMethodCalls. No message is formatted or stored, so null, malformed or
 * mismatched arguments never throw here. All members are explicit interface implementations, so a
 * test hands an ILog reference to the code under test, reads the counters from the LogMock
 * reference, and can reset them through the setters.
 */
namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
    using Gets.UnitTests.CrosscuttingConcerns.Mocks;
    using log4net;
    using log4net.Core;

    /// <summary>
    /// Mock of Log4Net <see cref="ILog"/>
    /// </summary>
    public sealed class LogMock : ILog
    {
        /// <summary>
        /// Gets or sets the CountOfDebugMethodCalls.
        /// </summary>
        public int CountOfDebugMethodCalls { get; set; }

        /// <summary>
        /// Gets or sets the CountOfInfoMethodCalls.
        /// </summary>
        public int CountOfInfoMethodCalls { get; set; }

        /// <summary>
        /// Gets or sets the CountOfWarningMethodCalls.
        /// </summary>
        public int CountOfWarningMethodCalls { get; set; }

        /// <summary>
        /// Gets or sets the CountOfErrorMethodCalls.
        /// </summary>
        public int CountOfErrorMethodCalls { get; set; }

        /// <summary>
        /// Gets or sets the CountOfFatalMethodCalls.
        /// </summary>
        public int CountOfFatalMethodCalls { get; set; }

        #region ILog Members

        /// <summary>
        /// Gets a value indicating whether debug log is enabled.
        /// </summary>
        bool ILog.IsDebugEnabled
        {
            // Reports debug as disabled. Code that checks IsDebugEnabled before logging and guards
            // its call on it never reaches the Debug methods, so CountOfDebugMethodCalls stays at
            // zero.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether error log is enabled.
        /// </summary>
        bool ILog.IsErrorEnabled
        {
            // Error is also reported as disabled, so guarded error logging is skipped and leaves
            // CountOfErrorMethodCalls untouched.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether fatal log is enabled.
        /// </summary>
        bool ILog.IsFatalEnabled
        {
            // Fatal reads as disabled too; only unguarded Fatal calls reach the counter.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether info log is enabled.
        /// </summary>
        bool ILog.IsInfoEnabled
        {
            // Info reads as disabled; callers that test IsInfoEnabled first will not be counted.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether warn log is enabled.
        /// </summary>
        bool ILog.IsWarnEnabled
        {
            // Warn reads as disabled; a guarded Warn call is skipped before it can raise
            // CountOfWarningMethodCalls.
            get { return false; }
        }

        /// <summary>
        /// Logs a message and exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        void ILog.Debug(object message, System.Exception exception)
        {
            // The exception is ignored, so a call with an exception counts the same as one
            // without.
            this.CountOfDebugMethodCalls++;
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ILog.Debug(object message)
        {
            // message may be any object, including null; it is neither rendered nor kept.
            this.CountOfDebugMethodCalls++;
        }

        /// <summary>
        /// Logs a message with args and format provider. 
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="provider">The format provider.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.DebugFormat(System.IFormatProvider provider, string format, params object[] args)
        {
            // provider and args are ignored, so the caller's culture has no effect on the count.
            this.CountOfDebugMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to three args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        /// <param name="arg2">Argument 2 of the format string.</param>
        void ILog.DebugFormat(string format, object arg0, object arg1, object arg2)
        {
            // The three-argument form adds exactly one per call, like every other Debug overload.
            this.CountOfDebugMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to two args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        void ILog.DebugFormat(string format, object arg0, object arg1)
        {
            // The two-argument form counts once; the arguments are never read.
            this.CountOfDebugMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string with one arg.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        void ILog.DebugFormat(string format, object arg0)
        {
            // format is never parsed, so placeholders that exceed the given argument do not throw.
            this.CountOfDebugMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.DebugFormat(string format, params object[] args)
        {
            // A DebugFormat call with only a format string binds here with an empty args array and
            // counts once.
            this.CountOfDebugMethodCalls++;
        }

        /// <summary>
        /// Logs a message and exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        void ILog.Error(object message, System.Exception exception)
        {
            // The exception is discarded; only the call is counted.
            this.CountOfErrorMethodCalls++;
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ILog.Error(object message)
        {
            // A null message still counts, since nothing dereferences it.
            this.CountOfErrorMethodCalls++;
        }

        /// <summary>
        /// Logs a message with args and format provider. 
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="provider">The format provider.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.ErrorFormat(System.IFormatProvider provider, string format, params object[] args)
        {
            // Neither provider nor args is used; one call adds one.
            this.CountOfErrorMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to three args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        /// <param name="arg2">Argument 2 of the format string.</param>
        void ILog.ErrorFormat(string format, object arg0, object arg1, object arg2)
        {
            // The three fixed arguments are ignored; the count rises by one.
            this.CountOfErrorMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string with up to two args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        void ILog.ErrorFormat(string format, object arg0, object arg1)
        {
            // The two-argument form behaves like the others: one call, one increment.
            this.CountOfErrorMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string with one arg.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        void ILog.ErrorFormat(string format, object arg0)
        {
            // The single argument is not inspected, so its type and value do not matter.
            this.CountOfErrorMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.ErrorFormat(string format, params object[] args)
        {
            // An ErrorFormat call with only a format string lands here and counts once.
            this.CountOfErrorMethodCalls++;
        }

        /// <summary>
        /// Logs a message and exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        void ILog.Fatal(object message, System.Exception exception)
        {
            // Fatal with an exception is counted without reading either argument.
            this.CountOfFatalMethodCalls++;
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ILog.Fatal(object message)
        {
            // A null message is accepted and counted.
            this.CountOfFatalMethodCalls++;
        }

        /// <summary>
        /// Logs a message with args and format provider. 
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="provider">The format provider.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.FatalFormat(System.IFormatProvider provider, string format, params object[] args)
        {
            // The provider overload counts the same as the plain FatalFormat forms.
            this.CountOfFatalMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to three args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        /// <param name="arg2">Argument 2 of the format string.</param>
        void ILog.FatalFormat(string format, object arg0, object arg1, object arg2)
        {
            // Three arguments, one increment; nothing is formatted.
            this.CountOfFatalMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to two args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        void ILog.FatalFormat(string format, object arg0, object arg1)
        {
            // Two arguments, one increment; the format may be malformed without consequence.
            this.CountOfFatalMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string with one arg.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        void ILog.FatalFormat(string format, object arg0)
        {
            // The one-argument form only counts.
            this.CountOfFatalMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.FatalFormat(string format, params object[] args)
        {
            // A FatalFormat call with only a format string resolves to this overload and adds one.
            this.CountOfFatalMethodCalls++;
        }

        /// <summary>
        /// Logs a message and exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        void ILog.Info(object message, System.Exception exception)
        {
            // Info with an exception counts like Info without one.
            this.CountOfInfoMethodCalls++;
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ILog.Info(object message)
        {
            // Any message object, null included, raises the count by one.
            this.CountOfInfoMethodCalls++;
        }

        /// <summary>
        /// Logs a message with args and format provider. 
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="provider">The format provider.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.InfoFormat(System.IFormatProvider provider, string format, params object[] args)
        {
            // The format provider has no effect; the call is counted and dropped.
            this.CountOfInfoMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to three args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        /// <param name="arg2">Argument 2 of the format string.</param>
        void ILog.InfoFormat(string format, object arg0, object arg1, object arg2)
        {
            // Three arguments are ignored; one call still adds exactly one.
            this.CountOfInfoMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to two args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        void ILog.InfoFormat(string format, object arg0, object arg1)
        {
            // The two-argument form only counts.
            this.CountOfInfoMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string with one arg.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        void ILog.InfoFormat(string format, object arg0)
        {
            // The one-argument form only counts; format is never checked against it.
            this.CountOfInfoMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.InfoFormat(string format, params object[] args)
        {
            // A bare InfoFormat(format) call lands here with an empty args array.
            this.CountOfInfoMethodCalls++;
        }

        /// <summary>
        /// Logs a message and exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="exception">The exception.</param>
        void ILog.Warn(object message, System.Exception exception)
        {
            // The log4net method name is Warn, but it feeds the Warning counter; the exception is
            // dropped.
            this.CountOfWarningMethodCalls++;
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ILog.Warn(object message)
        {
            // A plain Warn call counts toward CountOfWarningMethodCalls.
            this.CountOfWarningMethodCalls++;
        }

        /// <summary>
        /// Logs a message with args and format provider. 
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="provider">The format provider.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.WarnFormat(System.IFormatProvider provider, string format, params object[] args)
        {
            // Provider and args are unused; one WarnFormat call adds one.
            this.CountOfWarningMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to three args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        /// <param name="arg2">Argument 2 of the format string.</param>
        void ILog.WarnFormat(string format, object arg0, object arg1, object arg2)
        {
            // Three arguments, one increment toward the Warning counter.
            this.CountOfWarningMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and up to two args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        /// <param name="arg1">Argument 1 of the format string.</param>
        void ILog.WarnFormat(string format, object arg0, object arg1)
        {
            // Two arguments, one increment; nothing is rendered.
            this.CountOfWarningMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string with one arg.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="arg0">Argument 0 of the format string.</param>
        void ILog.WarnFormat(string format, object arg0)
        {
            // One argument, one increment; mismatched placeholders are harmless here.
            this.CountOfWarningMethodCalls++;
        }

        /// <summary>
        /// Logs a message with a format string and args.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="args">The arguments for the format string.</param>
        void ILog.WarnFormat(string format, params object[] args)
        {
            // A WarnFormat call with only a format string binds here and counts once.
            this.CountOfWarningMethodCalls++;
        }

        #endregion

        #region ILoggerWrapper Members

        /// <summary>
        /// Gets the implementation behind this wrapper interface.
        /// </summary>
        ILogger ILoggerWrapper.Logger
        {
            // ILog derives from ILoggerWrapper, and ILogger here resolves to log4net.Core's, not
            // the Gets ILogger that LoggerMock implements, since this file imports only log4net
            // namespaces. Returning null gives any code that unwraps this mock no underlying
            // logger to call, and such calls change no counter.
            get { return null; }
        }

        #endregion
    }
}
