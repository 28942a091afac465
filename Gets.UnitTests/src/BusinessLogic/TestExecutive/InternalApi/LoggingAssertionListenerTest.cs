/*
 * Checks a listener that writes assertion results to a logger: it must reject a null logger and
 * log one Info entry for each failed or succeeded notification. Each notification test builds a
 * fresh LoggerMock, passes it to the listener and reads the mock's Info counter after a single
 * call.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.BusinessLogic.TestExecutive.InternalApi;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Assert = Microsoft.VisualStudio.TestTools.UnitTesting.Assert;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    /// <summary>
    /// Provides unit tests for LoggingAssertionListener class
    /// </summary>
    [TestClass]
    public class LoggingAssertionListenerTest
    {
        /// <summary>
        /// Simulate incorrect construction of listener and checks whether an exception is thrown        
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void LoggingAssertionListenerConstructorTest()
        {            
            // Passing null must throw from the constructor; GetType is called only so that the
            // assigned local is used.
            LoggingAssertionListener target = new LoggingAssertionListener(null);            
            target.GetType();
        }

        /// <summary>
        /// Simulate assertion failed notification and checks whether listener logs given failed assertion
        /// </summary>        
        [TestMethod]        
        public void AssertionFailedTest()
        {
            // The same mock is held as LoggerMock for reading counters and is passed to the
            // listener as its logger.
            LoggerMock logger = new LoggerMock();
            IAssertionListener target = new LoggingAssertionListener(logger);
            const string Message = "";
            const AssertionSeverity Severity = AssertionSeverity.UTA700;

            // Clear
            logger.CountOfDebugMethodCalls = 0;
            target.AssertionFailed(Message, Severity);
            // A failure is expected to produce exactly one Info call, the same level used for a
            // success below.
            Assert.AreEqual<int>(1, logger.CountOfInfoMethodCalls);
        }

        /// <summary>
        /// Simulate an assertion succeeded notification and checks whether listener logs given succeeded assertion
        /// </summary>
        [TestMethod]        
        public void AssertionSucceededTest()
        {
            LoggerMock logger = new LoggerMock();
            IAssertionListener target = new LoggingAssertionListener(logger);
            const string Message = "";
            const AssertionSeverity Severity = AssertionSeverity.UTA700;

            // Clear
            logger.CountOfDebugMethodCalls = 0;
            // Success notifications are logged too, not only failures.
            target.AssertionSucceeded(Message, Severity);
            Assert.AreEqual<int>(1, logger.CountOfInfoMethodCalls);
        }
    }
}
