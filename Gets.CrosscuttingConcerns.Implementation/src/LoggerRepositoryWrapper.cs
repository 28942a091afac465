/*
 * Creates a named log4net repository wired to the given appenders and hands out one cached
 * Log4NetLogger per logger name from it. GetLogger must be called for a name before Configure can
 * change that logger's verbosity. The LoggerCreated event fires only the first time a name is
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;

using log4net;
using log4net.Appender;
using log4net.Repository;
using log4net.Config;
using System.ComponentModel;

namespace Gets.CrosscuttingConcerns
{
    /// <summary>
    /// Logger provider
    /// </summary>
    public class LoggerRepositoryWrapper : ILoggerProvider
    {
        #region Events

        /// <summary>
        /// Log appender is created
        /// </summary>
        public event AddingNewEventHandler LoggerCreated;

        #endregion

        #region Fields

        /// <summary>
        /// Created in the constructor. Every ILog is fetched from it by its Name.
        /// </summary>
        private readonly ILoggerRepository wrappedLogRepository;

        /// <summary>
        /// Cache keyed by logger name using the default ordinal, case-sensitive string comparison,
        /// so "Main" and "main" get separate loggers.
        /// </summary>
        private readonly Dictionary<string, Log4NetLogger> loggers;

        #endregion

        #region Constructors

        public LoggerRepositoryWrapper(string repositoryName, IAppender[] appenders)
        {
            Contract.Requires<ArgumentNullException>(repositoryName != null);
            Contract.Requires<ArgumentNullException>(appenders != null);
            Contract.Requires<ArgumentNullException>(appenders.All((appender) => appender != null));

            loggers = new Dictionary<string, Log4NetLogger>();

            wrappedLogRepository = LogManager.CreateRepository(repositoryName);
            // BasicConfigurator attaches the appenders to the repository's root logger, so every
            // logger obtained from this repository writes to all of them.
            BasicConfigurator.Configure(wrappedLogRepository, appenders);
        }

        #endregion

        #region ILoggerProvider Members

        /// <summary>
        /// Creates logger
        /// </summary>
        /// <param name="name">Logger name</param>
        /// <returns>Reference to the created logger</returns>
        public ILogger GetLogger(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name));
            Contract.Ensures(Contract.Result<ILogger>() != null);

            Log4NetLogger logger = null;

            // TryGetValue leaves logger null when the name is new, which sends control into the
            // creation branch.
            loggers.TryGetValue(name, out logger);
            if (logger == null)
            {
                ILog log = LogManager.GetLogger(wrappedLogRepository.Name, name);
                // A new logger starts at the default FinestTrace level until Configure changes it.
                logger = new Log4NetLogger(log);
                loggers.Add(name, logger);

                // The event is raised after the logger is cached, so a handler that calls
                // GetLogger or Configure for the same name finds it.
                if (LoggerCreated != null)
                    LoggerCreated(this, new AddingNewEventArgs(name));
            }

            return logger;
        }

        /// <summary>
        /// Configure logger
        /// </summary>
        /// <param name="name">Logger name</param>
        /// <param name="level"><see cref="VerbosityLevel"/></param>
        public void Configure(string name, VerbosityLevel level)
        {
            // Only names already created through GetLogger are accepted. An unknown or empty name
            // fails the contract.
            Contract.Requires<ArgumentException>(((ILoggerProvider)this).Exists(name));

            loggers[name].Level = level;
        }

        /// <summary>
        /// Check existence of a logger
        /// </summary>
        /// <param name="name">Logger name</param>
        /// <returns><b>True</b> if such logger exists, <b>false</b> otherwise</returns>
        public bool Exists(string name)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(name));
            
            return loggers.ContainsKey(name);
        }

        #endregion
    }
}
