/*
 * Checks that the Log4NetLogger wrapper validates its input, passes messages through and filters
 * them by verbosity, calling it through the ILogger interface with a LogMock as the underlying log
 * so calls are counted rather than written anywhere. Each test builds its own wrapper and mock, so
 * no state is shared and the tests can run in any order. The argument tests rely on MSTest's
 * ExpectedException: a test passes only if exactly that exception type escapes, and the attached
 * text is reported only when nothing is thrown. The pass-through tests have no asserts and succeed
 * when no exception escapes. The verbosity tests send one message of each severity and read the
 * mock's per-severity call counters.
 */
namespace Gets.UnitTests.CrosscuttingConcerns
{
    using global::Gets.CrosscuttingConcerns;
    using global::Gets.UnitTests.CrosscuttingConcerns.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    ///This is a test class for Log4NetLoggerTest and is intended
    ///to contain all Log4NetLoggerTest Unit Tests
    ///</summary>
    [TestClass]
    public class Log4NetLoggerTest
    {
        #region Constants and Fields

        /// <summary>Message to output.</summary>
        private const string someMessage = "message";

        #endregion

        #region Public Methods

        /// <summary>
        /// A test for Log4NetLogger construction throws on null reference test.
        /// </summary>
        [TestMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Performance", 
            "CA1804:RemoveUnusedLocals",
            MessageId = "target",
            Justification = "This is the test purpose local variable.")]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void Log4NetLoggerThrowsOnNullReferenceTest()
        {
            // Is expected to throw
            ILogger target = new Log4NetLogger(null);
        }

        /// <summary>
        /// A test for Log4NetLogger construction throws on null reference test.
        /// </summary>
        [TestMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Performance",
            "CA1804:RemoveUnusedLocals",
            MessageId = "target",
            Justification = "This is the test purpose local variable.")]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void Log4NetLoggerThrowsOnNullReferenceAnotherConstructorTest()
        {
            // Is expected to throw
            ILogger target = new Log4NetLogger(null, VerbosityLevel.Disabled);
        }

        /// <summary>
        /// A test for DebugFormat throws on null reference test.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void DebugFormatThrowsOnNullReferenceTest()
        {
            // Any non-null mock satisfies the constructor check covered by the two tests above, so
            // the failure can only come from the logging call; the mock's counters are never read
            // in the argument tests.
            ILogger target = new Log4NetLogger(new LogMock());
            // The empty array selects the formatting form with zero arguments and holds no null
            // element, so the null format string is the only thing that can raise the
            // ArgumentNullException.
            target.Debug(null, new object[0]);
        }

        /// <summary>
        /// A test for InfoFormat throws on null reference test.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void InfoFormatThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // This is the same format check as the Debug case above, at Info severity.
            target.Info(null, new object[0]);
        }

        /// <summary>
        /// A test for Debug throws on null reference test.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void DebugThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // No argument array is passed here, so this exercises the plain-message form of Debug
            // rather than the formatting form tested earlier.
            target.Debug(null);
        }

        /// <summary>
        /// A test for InfoThrowsOnNullReferenceTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void InfoThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The plain-message Info must reject a null message just as its formatting form does.
            target.Info(null);
        }

        /// <summary>
        /// A test for ErrorFormatThrowsOnNullReferenceTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void ErrorFormatThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // ExpectedException matches the exact type, so throwing a plain ArgumentException
            // instead of ArgumentNullException would fail this test, because a base type is not
            // accepted by default.
            target.Error(null, new object[0]);
        }

        /// <summary>
        /// A test for ErrorThrowsOnNullReferenceTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void ErrorThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // A null message at Error severity must be rejected even though Error messages pass
            // most verbosity thresholds in the level tests below.
            target.Error(null);
        }
        
        /// <summary>
        /// A test for FatalFormatThrowsOnNullReferenceTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void FatalFormatThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // Fatal is the highest severity, yet it must still reject a null format with
            // ArgumentNullException.
            target.Fatal(null, new object[0]);
        }
        
        /// <summary>
        /// A test for FatalThrowsOnNullReferenceTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void FatalThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The plain-message Fatal must reject null as well, so a message that is never logged
            // never needs a null check downstream.
            target.Fatal(null);
        }

        /// <summary>
        /// A test for WarningFormatThrowsOnNullReferenceTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void WarningFormatThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The formatting form of Warning is given a null format and an empty argument array,
            // so the format is the only possible fault.
            target.Warning(null, new object[0]);
        }

        /// <summary>
        /// A test for WarningThrowsOnNullReferenceTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentNullException), "A null reference was specified")]
        public void WarningThrowsOnNullReferenceTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // This completes the null-message checks: every severity, in both plain and formatting
            // form, must throw ArgumentNullException.
            target.Warning(null);
        }

        /// <summary>
        /// A test for DebugFormat logs test.
        /// </summary>
        [TestMethod]
        public void DebugFormatLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // An empty string is not null, so it passes the wrapper's check; with no assert, the
            // test proves only that the formatting path accepts an empty format with zero
            // arguments without throwing.
            target.Debug(string.Empty, new object[0]);
        }

        /// <summary>
        /// A test for InfoFormat logs test.
        /// </summary>
        [TestMethod]
        public void InfoFormatLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // This is the same empty-format, empty-array case at Info severity; success means no
            // exception left the call.
            target.Info(string.Empty, new object[0]);
        }

        /// <summary>
        /// A test for Debug logs test.
        /// </summary>
        [TestMethod]
        public void DebugLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The plain-message form must accept an empty string, which shows that the check
            // rejects null but not empty text.
            target.Debug(string.Empty);
        }

        /// <summary>
        /// A test for InfoLogs test.
        /// </summary>
        [TestMethod]
        public void InfoLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // Info with an empty message must complete without throwing; the mock's counters are
            // not read here.
            target.Info(string.Empty);
        }

        /// <summary>
        /// A test for ErrorFormatLogsTest.
        /// </summary>
        [TestMethod]
        public void ErrorFormatLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // Error with an empty format and no arguments must not be rejected by the argument
            // checks.
            target.Error(string.Empty, new object[0]);
        }

        /// <summary>
        /// A test for ErrorLogsTest.
        /// </summary>
        [TestMethod]
        public void ErrorLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The plain-message Error call with an empty string must go through without an
            // exception.
            target.Error(string.Empty);
        }
        
        /// <summary>
        /// A test for FatalFormatLogsTest.
        /// </summary>
        [TestMethod]
        public void FatalFormatLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The Fatal formatting form must accept an empty format with a zero-length argument
            // array.
            target.Fatal(string.Empty, new object[0]);
        }
        
        /// <summary>
        /// A test for FatalLogsTest.
        /// </summary>
        [TestMethod]
        public void FatalLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The plain-message Fatal call with an empty string must succeed without throwing.
            target.Fatal(string.Empty);
        }

        /// <summary>
        /// A test for WarningFormatLogsTest.
        /// </summary>
        [TestMethod]
        public void WarningFormatLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The Warning formatting form must accept an empty format with no arguments.
            target.Warning(string.Empty, new object[0]);
        }

        /// <summary>
        /// A test for WarningLogsTest.
        /// </summary>
        [TestMethod]
        public void WarningLogsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // This is the last pass-through case, covering the plain-message Warning call with
            // empty text.
            target.Warning(string.Empty);
        }

        /// <summary>
        /// A test for DebugFormatThrowsOnNullReferenceInArgumentsTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "A null reference was specified in the arguments")]
        public void DebugFormatThrowsOnNullReferenceInArgumentsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // The params array packs the three trailing values into an array of length three with
            // null at index 1. The wrapper must inspect the elements and throw ArgumentException.
            // Because the match is exact, throwing ArgumentNullException, a derived type, would
            // fail this test.
            target.Debug(string.Empty, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// A test for InfoFormatThrowsOnNullReferenceInArgumentsTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "A null reference was specified in the arguments")]
        public void InfoFormatThrowsOnNullReferenceInArgumentsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // Info must also scan its arguments; the non-null format alone is not enough to pass
            // the check.
            target.Info(string.Empty, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// A test for ErrorFormatThrowsOnNullReferenceInArgumentsTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "A null reference was specified in the arguments")]
        public void ErrorFormatThrowsOnNullReferenceInArgumentsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // A null anywhere in the Error arguments must raise ArgumentException, even though the
            // surrounding empty strings are valid.
            target.Error(string.Empty, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// A test for FatalFormatThrowsOnNullReferenceInArgumentsTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "A null reference was specified in the arguments")]
        public void FatalFormatThrowsOnNullReferenceInArgumentsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // Fatal applies the same element check; here the null sits between two valid
            // arguments.
            target.Fatal(string.Empty, string.Empty, null, string.Empty);
        }

        /// <summary>
        /// A test for WarningFormatThrowsOnNullReferenceInArgumentsTest.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(System.ArgumentException), "A null reference was specified in the arguments")]
        public void WarningFormatThrowsOnNullReferenceInArgumentsTest()
        {
            ILogger target = new Log4NetLogger(new LogMock());
            // Warning completes the set: every formatting form must reject a null element with
            // exactly ArgumentException.
            target.Warning(string.Empty, string.Empty, null, string.Empty);
        }

        /// <summary>
        ///A test for Log4NetLogger Level Gets Expected Value
        ///</summary>
        [TestMethod]
        public void Log4NetLoggerLevelGetsExpectedValueTest()
        {
            // Any level would do here, because the test only checks that Level returns the value
            // the constructor received.
            VerbosityLevel expectedValue = VerbosityLevel.Fatal;
            // The variable is declared as the concrete class, whose Level property is read below.
            Log4NetLogger target = new Log4NetLogger(new LogMock(), expectedValue);
            Assert.AreEqual<VerbosityLevel>(expectedValue, target.Level);
        }

        /// <summary>
        /// A test for Log4NetLogger Level has an effect on logging Warning messages
        /// Test the Warning level of log4Net.
        /// </summary>
        [TestMethod]
        public void Log4NetLoggerLevelChecksWarningLevelTest()
        {
            // The mock is kept in its own variable so its counters can be read after the calls
            // have gone through the wrapper.
            LogMock log = new LogMock();
            // With Warning as the threshold, Debug and Info fall below it and must be dropped,
            // while Warning, Error and Fatal pass; the expected counts are Debug 0, Warning 1,
            // Error 1 and Fatal 1.
            ILogger target = new Log4NetLogger(log, VerbosityLevel.Warning);
            target.Debug(string.Empty);
            target.Info(string.Empty);
            target.Warning(string.Empty);
            target.Error(string.Empty);
            target.Fatal(string.Empty);

            // Each counter can only be 0 or 1, because every severity was sent exactly once above.
            Assert.AreEqual(log.CountOfDebugMethodCalls, 0);
            Assert.AreEqual(log.CountOfWarningMethodCalls, 1);
            Assert.AreEqual(log.CountOfErrorMethodCalls, 1);
            Assert.AreEqual(log.CountOfFatalMethodCalls, 1);
        }

        /// <summary>
        /// A test for Log4NetLogger Level has an effect on logging Debug messages
        /// Test the Debug level of log4Net.
        /// </summary>
        [TestMethod]
        public void Log4NetLoggerLevelChecksDebugLevelTest()
        {
            LogMock log = new LogMock();
            // Debug is the lowest threshold, so all five messages pass and every counter must end
            // at 1.
            ILogger target = new Log4NetLogger(log, VerbosityLevel.Debug);
            target.Debug(string.Empty);
            target.Info(string.Empty);
            target.Warning(string.Empty);
            target.Error(string.Empty);
            target.Fatal(string.Empty);

            // A count of 1 rather than more shows that the wrapper forwards each message once to
            // the log.
            Assert.AreEqual<int>(log.CountOfDebugMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfInfoMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfWarningMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfErrorMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfFatalMethodCalls, 1);
        }

        /// <summary>
        /// A test for Log4NetLogger Level has an effect on logging Info messages
        /// Test the Info level of log4Net.
        /// </summary>
        [TestMethod]
        public void Log4NetLoggerLevelChecksInfoLevelTest()
        {
            LogMock log = new LogMock();
            // Info as the threshold drops only Debug, so the expected counts are Debug 0 and Info,
            // Warning, Error and Fatal 1 each.
            ILogger target = new Log4NetLogger(log, VerbosityLevel.Info);
            target.Debug(string.Empty);
            target.Info(string.Empty);
            target.Warning(string.Empty);
            target.Error(string.Empty);
            target.Fatal(string.Empty);

            // This zero is the only difference from the Debug-level test, which shows the
            // threshold sits exactly between Debug and Info.
            Assert.AreEqual<int>(log.CountOfDebugMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfInfoMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfWarningMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfErrorMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfFatalMethodCalls, 1);
        }

        /// <summary>
        /// A test for Log4NetLogger Level has an effect on logging Error messages
        /// Test the Error level of log4Net.
        /// </summary>
        [TestMethod]
        public void Log4NetLoggerLevelChecksErrorLevelTest()
        {
            LogMock log = new LogMock();
            // Error as the threshold drops Debug, Info and Warning, leaving only Error and Fatal
            // at 1.
            ILogger target = new Log4NetLogger(log, VerbosityLevel.Error);
            target.Debug(string.Empty);
            target.Info(string.Empty);
            target.Warning(string.Empty);
            target.Error(string.Empty);
            target.Fatal(string.Empty);

            Assert.AreEqual<int>(log.CountOfDebugMethodCalls, 0);
            // Warning sits just below Error, so its count of 0 here, against 1 in the
            // Warning-level test, places the cut-off between those two severities.
            Assert.AreEqual<int>(log.CountOfWarningMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfErrorMethodCalls, 1);
            Assert.AreEqual<int>(log.CountOfFatalMethodCalls, 1);
        }

        /// <summary>
        /// A test for Log4NetLogger Level has an effect on logging Fatal messages
        /// Test the Fatal level of log4Net.
        /// </summary>
        [TestMethod]
        public void Log4NetLoggerLevelChecksFatalLevelTest()
        {
            LogMock log = new LogMock();
            // Fatal is the highest severity, so only the final Fatal call gets through and four of
            // the five counters stay at 0.
            ILogger target = new Log4NetLogger(log, VerbosityLevel.Fatal);
            target.Debug(string.Empty);
            target.Info(string.Empty);
            target.Warning(string.Empty);
            target.Error(string.Empty);
            target.Fatal(string.Empty);

            Assert.AreEqual<int>(log.CountOfDebugMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfInfoMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfWarningMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfErrorMethodCalls, 0);
            // Fatal is the one message still forwarded at the strictest real severity threshold.
            Assert.AreEqual<int>(log.CountOfFatalMethodCalls, 1);
        }

        /// <summary>
        /// A test for Log4NetLogger Level has an effect on logging No messages.
        /// Test the Disabled level of log4Net.
        /// </summary>
        [TestMethod]
        public void Log4NetLoggerLevelChecksDisabledLevelTest()
        {
            LogMock log = new LogMock();
            // Disabled must drop every severity, Fatal included, so it acts as a threshold above
            // Fatal.
            ILogger target = new Log4NetLogger(log, VerbosityLevel.Disabled);
            target.Debug(string.Empty);
            target.Info(string.Empty);
            target.Warning(string.Empty);
            target.Error(string.Empty);
            target.Fatal(string.Empty);

            // All five counters stay at 0, so no call reached the log at all, yet none of the five
            // calls threw.
            Assert.AreEqual<int>(log.CountOfDebugMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfInfoMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfWarningMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfErrorMethodCalls, 0);
            Assert.AreEqual<int>(log.CountOfFatalMethodCalls, 0);
        }

        #endregion
    }
}
