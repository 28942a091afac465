/*
 * Adapts a log4net ILog to the application's ILogger by checking each message against a changeable
 * VerbosityLevel before passing it on. Every logging method compares Level with a fixed threshold
 * for its kind (FinestTrace for debug, FineTrace for info, Warning, Error and Fatal) and calls the
 * matching ILog method only when Level is at least that threshold. The pattern overloads format
 * with the current culture only after the check passes. Level can be changed at any time, and the
 * next call uses the new value. The methods are explicit interface members, so callers reach them
 * only through an ILogger reference.
 */
using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;

using log4net;

namespace Gets.CrosscuttingConcerns
{
    /// <summary>
    /// Provides with way to communicate with outside world in non-critical situations
    /// </summary>
    public sealed class Log4NetLogger : ILogger
    {
        #region Fields

        /// <summary>
        /// The log4net target for every message that passes the check. It is set once in a
        /// constructor and is never null, because both constructors require it.
        /// </summary>
        private readonly ILog log;

        /// <summary>
        /// Backing field of Level. It is the only state that decides which messages are dropped.
        /// </summary>
        private VerbosityLevel level;

        #endregion

        #region Constructors

        /// <summary>
        /// Defines basic constructor
        /// </summary>
        /// <param name="log">Instance of a <see cref="ILog"/>.</param>
        public Log4NetLogger(ILog log)
        {
            // With the Code Contracts rewriter, a null log fails here with ArgumentNullException
            // before any field is set.
            Contract.Requires<ArgumentNullException>(log != null);

            this.log = log;
            // Defaults to FinestTrace. Debug messages use that value as their threshold, so they
            // pass the check when this constructor is used.
            Level = VerbosityLevel.FinestTrace;
        }

        /// <summary>
        /// Defines constructor with an additional parameter designating desired <see cref="VerbosityLevel"/>
        /// </summary>
        /// <param name="log">Instance of a <see cref="ILog"/>.</param>
        /// <param name="level"><see cref="VerbosityLevel"/> used to trim to much excessive logging info.</param>
        public Log4NetLogger(ILog log, VerbosityLevel level)
        {
            Contract.Requires<ArgumentNullException>(log != null);

            this.log = log;
            // The level is stored as given, without any check, and can be changed later through
            // the Level property.
            Level = level;
        }

        #endregion

        #region ILogger Members

        /// <summary>
        /// Control verbosity of the messages to minimize
        /// </summary>
        public VerbosityLevel Level
        {
            get { return level; }
            // A new value takes effect on the next logging call. LoggerRepositoryWrapper.Configure
            // changes a cached logger's verbosity through this setter.
            set { level = value; }
        }

        /// <summary>
        /// Log debug message using pattern
        /// </summary>
        /// <param name="format">String format according to <see cref="string.Format(string,object[])"/></param>
        /// <param name="args">Objects to format</param>
        void ILogger.Debug(string format, params object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            // Every format argument must be non-null, so an args array containing a null fails
            // this contract instead of producing an empty slot. The same rule holds for all the
            // pattern overloads.
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // The filter runs before string.Format, so a suppressed message is never formatted,
            // and a format string that does not match its arguments throws only when the message
            // would be logged. log4net can still drop a message that passes, according to its own
            // level configuration.
            if (Level >= VerbosityLevel.FinestTrace)
                log.Debug(string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Log debug message
        /// </summary>
        /// <param name="message">Debug message</param>
        void ILogger.Debug(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            
            // Uses the same FinestTrace threshold as the pattern overload, so both Debug forms are
            // filtered alike.
            if (Level >= VerbosityLevel.FinestTrace)
                log.Debug(message);
        }

        /// <summary>
        /// Log info message using pattern
        /// </summary>
        /// <param name="format">String format according to <see cref="string.Format(string,object[])"/></param>
        /// <param name="args">Objects to format</param>
        void ILogger.Info(string format, params object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Info uses FineTrace as its threshold. When Level equals FineTrace, info messages
            // pass, while debug messages, which need FinestTrace, pass only if Level is at least
            // that.
            if (Level >= VerbosityLevel.FineTrace)
                log.Info(string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Log info message
        /// </summary>
        /// <param name="message">Info message</param>
        void ILogger.Info(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            
            if (Level >= VerbosityLevel.FineTrace)
                log.Info(message);
        }
        
        /// <summary>
        /// Log error message using pattern
        /// </summary>
        /// <param name="format">String format according to <see cref="string.Format(string,object[])"/></param>
        /// <param name="args">Objects to format</param>
        void ILogger.Error(string format, params object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Error messages pass when Level is at least VerbosityLevel.Error.
            if (Level >= VerbosityLevel.Error)
                log.Error(string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Log error message
        /// </summary>
        /// <param name="message">Error message</param>
        void ILogger.Error(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            
            if (Level >= VerbosityLevel.Error)
                log.Error(message);
        }

        /// <summary>
        /// Log fatal message using pattern
        /// </summary>
        /// <param name="format">String format according to <see cref="string.Format(string,object[])"/></param>
        /// <param name="args">Objects to format</param>
        void ILogger.Fatal(string format, params object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Fatal messages pass when Level is at least VerbosityLevel.Fatal.
            if (Level >= VerbosityLevel.Fatal)
                log.Fatal(string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Log fatal message
        /// </summary>
        /// <param name="message">Fatal message</param>
        void ILogger.Fatal(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            
            if (Level >= VerbosityLevel.Fatal)
                log.Fatal(message);
        }

        /// <summary>
        /// Log warning message using pattern
        /// </summary>
        /// <param name="format">String format according to <see cref="string.Format(string,object[])"/></param>
        /// <param name="args">Objects to format</param>
        void ILogger.Warning(string format, params object[] args)
        {
            Contract.Requires<ArgumentNullException>(format != null);
            Contract.Requires<ArgumentException>(args.All((obj) => obj != null));
            // Warning messages go to log4net's Warn method, with VerbosityLevel.Warning as the
            // threshold.
            if (Level >= VerbosityLevel.Warning)
                log.Warn(string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Log warning message
        /// </summary>
        /// <param name="message">Warning message</param>
        void ILogger.Warning(string message)
        {
            Contract.Requires<ArgumentNullException>(message != null);
            
            if (Level >= VerbosityLevel.Warning)
                log.Warn(message);
        }

        #endregion
    }
}
