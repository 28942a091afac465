/*
 * Test double for ILoggerProvider that keeps a table of console loggers keyed by name. GetLogger
 * fills the table, Exists looks names up, and Configure needs an entry that GetLogger already
 * created.
 */
namespace Gets.UnitTests.CrosscuttingConcerns.Mocks
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;

    using Gets.CrosscuttingConcerns;

    [ExcludeFromCodeCoverage]
    public class LoggerProviderMock : ILoggerProvider
    {
        private readonly Dictionary<String, ConsoleLoggerMock> loggers = new Dictionary<string, ConsoleLoggerMock>();

        /// <summary>
        /// Returns the live dictionary, so tests can inspect or change the registered loggers
        /// directly.
        /// </summary>
        public Dictionary<String, ConsoleLoggerMock> Loggers
        {
            get
            {
                return this.loggers;
            }
        }

        #region ILoggerProvider Members

        public ILogger GetLogger(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name));
            Contract.Ensures(Contract.Result<ILogger>() != null);
            // Reuses any logger already stored under this name. A second GetLogger("a")
            // returns the same instance, and the Level set by an earlier Configure("a", ...) is kept.
            if (!this.loggers.ContainsKey(name))
            {
                this.loggers[name] = new ConsoleLoggerMock();
            }
            var result = this.loggers[name];
            return result;
        }

        public void Configure(string name, VerbosityLevel level)
        {
            Contract.Requires<ArgumentException>(this.Exists(name));

            this.loggers[name].Level = level;
        }

        public bool Exists(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name));
            var result = this.loggers.ContainsKey(name);
            return result;
        }

        public event AddingNewEventHandler LoggerCreated;

        #endregion
    }
}
