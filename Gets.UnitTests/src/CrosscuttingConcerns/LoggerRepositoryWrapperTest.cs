/*
 * Checks the log4net wrapper behind ILoggerProvider. The constructor must refuse a null repository
 * name, a null appender array or a null element in the array. GetLogger, Exists and Configure must
 * reject empty or unknown logger names. The one passing path shows the order the calls need:
 * GetLogger creates the named logger, then Configure sets its verbosity, then Exists reports it.
 */
namespace Gets.UnitTests.CrosscuttingConcerns
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Gets.CrosscuttingConcerns;
    using log4net.Appender;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// The LoggerRepositoryWrapperTest class.
    /// </summary>
    [TestClass]
    public class LoggerRepositoryWrapperTest
    {
        /// <summary>
        /// The Logger Repository Wrapper is expected to be fail when repository is null.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "This is the test purpose local variable.")]
        public void LoggerRepositoryWrapperThrowsOnRepositoryNameNullReferenceTest()
        {
            // A null name together with an empty, non-null array leaves the name as the only null
            // input.
            ILoggerProvider target = new LoggerRepositoryWrapper(null, new IAppender[0]);
            //// Assert is defined in ExpectedException attribute.
        }

        /// <summary>
        /// The Logger Repository Wrapper is expected to be fail when one of elements in appenders array is null.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "This is the test purpose local variable.")]
        public void LoggerRepositoryWrapperThrowsOnOneOfAppendersNullReferenceTest()
        {
            string repositoryName = string.Empty;
            // new IAppender[1] holds one null element. The name is empty rather than null, so the
            // null-name check is not the one exercised.
            var target = new LoggerRepositoryWrapper(repositoryName, new IAppender[1]);
            //// Assert is defined in ExpectedException attribute.
        }

        /// <summary>
        /// The Logger Repository Wrapper is expected to be fail when appenders array is null.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
        [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "This is the test purpose local variable.")]
        public void LoggerRepositoryWrapperThrowsOnAppendersNullReferenceTest()
        {
            // Here the array itself is null, while the name is again empty rather than null.
            ILoggerProvider target = new LoggerRepositoryWrapper(string.Empty, null);
            //// Assert is defined in ExpectedException attribute.
        }

        /// <summary>
        /// The GetLogger is expected to be fail when name is empty string.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A null reference was specified")]
        public void LoggerRepositoryWrapperGetLoggerThrowsOnEmptyLogNameTest()
        {
            // Each test uses its own repository name, so no two tests in a run share a repository
            // name.
            ILoggerProvider target = new LoggerRepositoryWrapper("rep1", new IAppender[0]);
            target.GetLogger(string.Empty);
        }

        /// <summary>
        /// The Exist is expected to be fail when name is empty string.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A null reference was specified")]
        public void LoggerRepositoryWrapperExistsThrowsOnEmptyLogNameTest()
        {
            ILoggerProvider target = new LoggerRepositoryWrapper("rep2", new IAppender[0]);
            // Exists must throw on an empty name instead of returning false.
            target.Exists(string.Empty);
        }

        /// <summary>
        /// The Configure is expected to be fail when name is not exists.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A null reference was specified")]
        public void LoggerRepositoryWrapperConfigureThrowsOnNotExistsNameTest()
        {
            ILoggerProvider target = new LoggerRepositoryWrapper("rep3", new IAppender[0]);
            // Configure must throw for a name that GetLogger never created, instead of creating
            // the logger itself.
            target.Configure("Logger", VerbosityLevel.All);
        }

        /// <summary>
        /// Logger wrapper correct run test.
        /// </summary>
        [TestMethod]
        public void LoggerRepositoryWrapperCorrectWorksTest()
        {
            string loggerName = "Logger";
            ILoggerProvider target = new LoggerRepositoryWrapper("rep4", new IAppender[0]);
            // The returned logger is discarded; the call matters because it registers the name
            // that Configure needs.
            target.GetLogger(loggerName);

            // Most important - the logger must exist before it can be configured
            target.Configure(loggerName, VerbosityLevel.All);
            Assert.IsTrue(target.Exists(loggerName));
        }
    }
}
