/*
 * Records every log call made through the project's ILogger interface so tests can check it. Each
 * severity has a counter and a text buffer, and every message is also echoed to Trace. Both
 * overloads of a severity feed the same counter and buffer. The format overload renders its
 * arguments with the current culture first, while the plain overload appends the message as given.
 * All logging members are explicit interface implementations, so a test calls them through an
 * ILogger reference and reads the counters and texts from the LoggerMock reference; the counters
 * can be reset through their setters, but the texts can only grow.
 */
namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using Gets.CrosscuttingConcerns;

    /// <summary>
    /// Loggers mock for testing
    /// </summary>
    public sealed class LoggerMock : ILogger
    {
        /// <summary>
        /// Composite format for the Trace output: slot 0 takes the level and slot 1 the message, so
        /// a Warning of "disk low" traces as "LoggerMock: Warning disk low".
        /// </summary>
        private const string formatter = "LoggerMock: {0} {1}";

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

        /// <summary>
        /// Gets or sets the Level.
        /// </summary>
        public VerbosityLevel Level { get; set; }

        /// <summary>
        /// Gets the debug text.
        /// </summary>
        public string DebugText { get; private set; }

        /// <summary>
        /// Gets the info text.
        /// </summary>
        public string InfoText { get; private set; }

        /// <summary>
        /// Gets the error text.
        /// </summary>
        public string ErrorText { get; private set; }

        /// <summary>
        /// Gets the fatal text.
        /// </summary>
        public string FatalText { get; private set; }

        /// <summary>
        /// Gets the warning text.
        /// </summary>
        public string WarningText { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoggerMock"/> class.
        /// </summary>
        public LoggerMock()
        {
            // Only DebugText and ErrorText start as empty strings. InfoText, WarningText and
            // FatalText stay null until their first call, after which += on a null string yields
            // just the appended text.
            this.DebugText = string.Empty;
            this.ErrorText = string.Empty;
        }

        #region ILogger Members

        /// <summary>
        /// Log a debug level message.
        /// </summary>
        /// <param name="format">Format of the message to log.</param>
        /// <param name="args">Args passed to the message.</param>
        void ILogger.Debug( string format, params object[] args )
        {
            // With contract checking on, a null format throws ArgumentNullException before any
            // counter or text changes.
            Contract.Requires<ArgumentNullException>( format != null, "format" );
            // Every element of args must be non-null. A params call with no extra arguments passes
            // an empty array, for which All returns true.
            Contract.Requires<ArgumentException>( args.All( ( obj ) => obj != null ) );
            // The counter rises before formatting, so a format that string.Format rejects still
            // counts the call but leaves DebugText unchanged.
            this.CountOfDebugMethodCalls++;
            // Renders with the thread's current culture, so 1.5 in args appears as "1,5" under a
            // culture with a comma decimal separator; the Trace line below reuses this rendered
            // text.
            var log = string.Format( System.Globalization.CultureInfo.CurrentCulture, format, args );
            // Appends with no separator: Debug("a") then Debug("b") leaves DebugText as "ab", so
            // an exact-match check only holds after a single call.
            this.DebugText += log;
            // Traces the rendered text, not the raw format, under the Debug level.
            traceMessage( VerbosityLevel.Debug, log );
        }

        /// <summary>
        /// Log a debug level message.
        /// </summary>
        /// <param name="message">Message to log.</param>
        void ILogger.Debug( string message )
        {
            // Same null rule as the format overload. The message never reaches string.Format, so
            // braces in it are kept literally and cannot throw.
            Contract.Requires<ArgumentNullException>( message != null, "message" );
            this.CountOfDebugMethodCalls++;
            // Shares DebugText with the format overload, so mixed calls interleave in call order.
            this.DebugText += message;
            traceMessage( VerbosityLevel.Debug, message );
        }

        #endregion

        #region ILogger Members

        /// <summary>
        /// Log a info level message.
        /// </summary>
        /// <param name="format">Format of the message to log.</param>
        /// <param name="args">Args passed to the message.</param>
        void ILogger.Info( string format, params object[] args )
        {
            Contract.Requires<ArgumentNullException>( format != null, "format" );
            Contract.Requires<ArgumentException>( args.All( ( obj ) => obj != null ) );
            // The count rises even if the formatting on the next line throws.
            this.CountOfInfoMethodCalls++;
            var log = string.Format( System.Globalization.CultureInfo.CurrentCulture, format, args );
            // InfoText may still be null here on the first call; the concatenation then yields
            // just log.
            this.InfoText += log;
            // Info maps to VerbosityLevel.Information, so the trace line reads "LoggerMock:
            // Information ...".
            traceMessage( VerbosityLevel.Information, log );
        }

        /// <summary>
        /// Log a info level message.
        /// </summary>
        /// <param name="message">Message to log.</param>
        void ILogger.Info( string message )
        {
            Contract.Requires<ArgumentNullException>( message != null, "message" );
            this.CountOfInfoMethodCalls++;
            // Appended without a separator after any text from either Info overload.
            this.InfoText += message;
            traceMessage( VerbosityLevel.Information, message );
        }

        #endregion

        #region ILogger Members

        /// <summary>
        /// Log a error level message.
        /// </summary>
        /// <param name="format">Format of the message to log.</param>
        /// <param name="args">Args passed to the message.</param>
        void ILogger.Error( string format, params object[] args )
        {
            Contract.Requires<ArgumentNullException>( format != null, "format" );
            Contract.Requires<ArgumentException>( args.All( ( obj ) => obj != null ) );
            // Counted before formatting, so a malformed format still raises
            // CountOfErrorMethodCalls.
            this.CountOfErrorMethodCalls++;
            var log = string.Format( System.Globalization.CultureInfo.CurrentCulture, format, args );
            // ErrorText starts empty from the constructor, so it is never null here.
            this.ErrorText += log;
            traceMessage( VerbosityLevel.Error, log );
        }

        /// <summary>
        /// Log a error level message.
        /// </summary>
        /// <param name="message">Message to log.</param>
        void ILogger.Error( string message )
        {
            Contract.Requires<ArgumentNullException>( message != null, "message" );
            this.CountOfErrorMethodCalls++;
            // Raw message text, kept verbatim including any braces.
            this.ErrorText += message;
            traceMessage( VerbosityLevel.Error, message );
        }

        #endregion

        #region ILogger Members

        /// <summary>
        /// Log a fatal level message.
        /// </summary>
        /// <param name="format">Format of the message to log.</param>
        /// <param name="args">Args passed to the message.</param>
        void ILogger.Fatal( string format, params object[] args )
        {
            Contract.Requires<ArgumentNullException>( format != null, "format" );
            Contract.Requires<ArgumentException>( args.All( ( obj ) => obj != null ) );
            // Same order as the other severities: validate, count, format, append, trace.
            this.CountOfFatalMethodCalls++;
            var log = string.Format( System.Globalization.CultureInfo.CurrentCulture, format, args );
            // FatalText starts null; the first call leaves it equal to log.
            this.FatalText += log;
            traceMessage( VerbosityLevel.Fatal, log );
        }

        /// <summary>
        /// Log a fatal level message.
        /// </summary>
        /// <param name="message">Message to log.</param>
        void ILogger.Fatal( string message )
        {
            Contract.Requires<ArgumentNullException>( message != null, "message" );
            this.CountOfFatalMethodCalls++;
            this.FatalText += message;
            traceMessage( VerbosityLevel.Fatal, message );
        }

        #endregion

        #region ILogger Members

        /// <summary>
        /// Log a warning level message.
        /// </summary>
        /// <param name="format">Format of the message to log.</param>
        /// <param name="args">Args passed to the message.</param>
        void ILogger.Warning( string format, params object[] args )
        {
            Contract.Requires<ArgumentNullException>( format != null, "format" );
            Contract.Requires<ArgumentException>( args.All( ( obj ) => obj != null ) );
            // A failing string.Format after this line leaves the count one higher than the text
            // suggests.
            this.CountOfWarningMethodCalls++;
            var log = string.Format( System.Globalization.CultureInfo.CurrentCulture, format, args );
            this.WarningText += log;
            // Traced under VerbosityLevel.Warning, which is the name printed in the line.
            traceMessage( VerbosityLevel.Warning, log );
        }

        /// <summary>
        /// Log a warning level message.
        /// </summary>
        /// <param name="message">Message to log.</param>
        void ILogger.Warning( string message )
        {
            Contract.Requires<ArgumentNullException>( message != null, "message" );
            this.CountOfWarningMethodCalls++;
            // Shares WarningText with the format overload; nothing separates successive messages.
            this.WarningText += message;
            traceMessage( VerbosityLevel.Warning, message );
        }

        #endregion

        /// <summary>
        /// Traces the message to debugger
        /// </summary>
        /// <param name="level">The importance level of the message</param>
        /// <param name="message">The message</param>
        private static void traceMessage( VerbosityLevel level, string message )
        {
            // Out to debugger
            Trace.WriteLine( string.Format(
                    System.Globalization.CultureInfo.InvariantCulture, 
                    formatter,
                    level,
                    message ) );
        }
    }
}
