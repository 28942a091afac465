/*
 * Exercises AutomatedProcedureExecutor through two entry points. Run validates a procedure class
 * by reflection, converts string arguments to the execution method's parameter types, executes it
 * with teardown and maps the outcome to an ExecutionResult. Check looks up a procedure by name in
 * assemblies under a search path and reports problems in a CompilerErrorCollection without
 * throwing. Every test builds a GetsFramework from mocks, then an assertion statistic collector,
 * then the executor, so the verdict can be steered through the collector and observed through the
 * framework's TestProperties and the logger mock. Some mock procedure classes keep static flags,
 * which tests set before a run and reset afterwards so later tests start from a known state.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.BusinessLogic.TestExecutive;
using Gets.BusinessLogic.TestExecutive.Engines;
using Gets.BusinessLogic.TestExecutive.InternalApi;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Selroren.LowLevelAccess.ManagedMemory;
using Assert = Microsoft.VisualStudio.TestTools.UnitTesting.Assert;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    /// <summary>
    /// Each DeploymentItem copies a listed DLL into a subfolder named
    /// AutomatedProcedureExecutorTestInputs of the deployment directory. getSearchPath points at
    /// that same subfolder, so the name must match in both places or the test DLLs are not under
    /// the path the executor is given.
    /// </summary>
    [DeploymentItem("UnitTests\\CoreUnitTests\\InputData\\Gets.Utils.AutomatedProcedure1.dll", "AutomatedProcedureExecutorTestInputs")]
    [DeploymentItem("UnitTests\\CoreUnitTests\\InputData\\Gets.Utils.AutomatedProcedure2.dll", "AutomatedProcedureExecutorTestInputs")]
    [DeploymentItem("UnitTests\\CoreUnitTests\\InputData\\Gets.Utils.InvalidDeviceLibrary.dll", "AutomatedProcedureExecutorTestInputs")]
    [TestClass]
    public class AutomatedProcedureExecutorTest
    {
        /// <summary>
        /// Builds the search path from the current directory, so it relies on the test runner
        /// having made the deployment directory current. For example, a current directory of
        /// C:\Run\Out gives C:\Run\Out\AutomatedProcedureExecutorTestInputs.
        /// </summary>
        private static string getSearchPath()
        {
            return Directory.GetCurrentDirectory() + "\\AutomatedProcedureExecutorTestInputs";
        }

        /// <summary>
        /// In MSTest the string given to ExpectedException is only the message shown when no
        /// exception is thrown. The test passes as soon as Run throws exactly a
        /// TestExecutiveException, whatever its text, so these strings document intent and are not
        /// compared with the exception message.
        /// </summary>
        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "Constructor of Automated Procedure class shall be without parameters")]
        public void AutomatedProcedureShallHasEmptyConstructor()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            // The executor takes the framework, a DeviceRepositoryMock separate from the one
            // inside the framework, the collector whose counts it reads, the framework's own
            // logger and the search path.
            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock1);
            // The test name and message say this class's constructor takes parameters, so Run must
            // refuse it by throwing. Validation problems with the class itself surface as
            // exceptions, unlike failures inside a procedure, which later tests see as Fatal
            // results.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class does not contain the Execution method")]
        public void AutomatedProcedureShallHasExecutionMethod()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock4);
            // A class without an execution method has nothing to run, so Run must throw instead of
            // returning any result.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class contain more than one Execution methods")]
        public void AutomatedProcedureShallHasOnlyOneExecutionMethod()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock2);
            // Two execution methods leave the entry point ambiguous, so the executor refuses the
            // class instead of picking one.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class contain more than one Init methods")]
        public void AutomatedProcedureShallHasOnlyOneInitializationMethod()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock3);
            // The same uniqueness rule applies to the initialization method: more than one Init
            // method is rejected with TestExecutiveException.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class has Init method with wrong number of parameters")]
        public void AutomatedProcedureShallHasTrueSignatureInitializationMethod()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock5);
            // Rejects an Init method whose parameter count is wrong. The next test repeats this
            // with WrongAutomatedProcedureMock6, so the check is not tied to a single wrong
            // signature.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class has Init method with wrong number of parameters")]
        public void AutomatedProcedureShallHasTrueSignatureInitializationMethod2()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock6);
            // Second wrong Init signature, expected to fail the same way.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "Wrong number of arguments  are set for the Execution method of Automated Procedure class")]
        public void AutomatedProcedureShallAcceptSpecificParameterCount()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // CorrectAutomatedProcedureMock1 passes elsewhere with two arguments, so three
            // arguments here must fail the count check. Extra arguments are an error and are not
            // ignored.
            testExecutor.Run(automatedProcedureType, new object[] { "firstParameter", "secondParameter", "thirdParameter" });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "Wrong number of arguments  are set for the Execution method of Automated Procedure class")]
        public void AutomatedProcedureShallAcceptSpecificParameterCount2()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // Zero arguments against the same two-parameter method must also fail, so missing
            // arguments are not filled with defaults.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "Incorrectly set  the types of arguments for the Execution method of Automated Procedure class")]
        public void AutomatedProcedureShallAcceptTypifiedParameters()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // "firstParameter" cannot be converted to the first parameter's type, while "2"
            // converts for the second, as the passing run with "2" and "23" shows. The conversion
            // failure must come out as TestExecutiveException, not as the raw conversion
            // exception.
            testExecutor.Run(automatedProcedureType, new object[] { "firstParameter", "2" });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException),
            "Incorrectly set  the types of arguments for the Execution method of Automated Procedure class.")]
        public void AutomatedProcedureShallAcceptTypifiedParametersWithoutOverflow()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // The test name says "321" overflows the first parameter's type, so an overflow during
            // conversion must also be reported as TestExecutiveException.
            testExecutor.Run(automatedProcedureType, new object[] { "321", "secondParameter" });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureCorrectTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // Seeds MyIntProperty1 with 0 in the framework before the run. The assertions below
            // read TestProperties from this same framework object, so the values they check must
            // have been written during Run through the framework handed to the executor.
            framework.TestProperties["MyIntProperty1"] = 0;
            // The strings "2" and "23" are converted to the execution method's parameter types
            // before it is invoked. The collector's counts are left untouched here, and the test
            // expects Passed.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { "2", "23" });

            // Assert
            Assert.AreEqual(ExecutionResult.Passed, result, "Unexpected result of the Run()");
            // The property moved from the seeded 0 to 1, so the run changed an existing entry
            // rather than only adding new ones. Unboxing with (int) or (double) throws
            // InvalidCastException if a value of another type was stored, so each value must have
            // been stored with exactly that type.
            Assert.AreEqual(1, (int)framework.TestProperties["MyIntProperty1"], "Unexpected value of the MyIntProperty1");
            Assert.AreEqual("SecondProperty", (string)framework.TestProperties["MyStringProperty2"], "Unexpected value of the MyStringProperty2");
            // AreEqual on two doubles without a delta compares exactly, so the stored value must
            // be exactly 123.456789 and not a nearby computed value.
            Assert.AreEqual(123.456789, (double)framework.TestProperties["MyDoubleProperty3"], "Unexpected value of the MyDoubleProperty3");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureCorrectTest2()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock2);
            // CorrectAutomatedProcedureMock2 takes no arguments, so an empty array is its correct
            // argument list and the run is expected to pass.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { });

            // Assert
            Assert.AreEqual(ExecutionResult.Passed, result, "Unexpected result of the Run()");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class not marked with Implementation")]
        public void AutomatedProcedureShallMarkedAttribute()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(int);
            // typeof(int) carries none of the procedure attributes, so Run must throw on it as an
            // unmarked class.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The objects are test purpose mocks and do not contain any resources to release.")]
        public void AutomatedProcedureExecutorInitializesRequiredFieldsTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(AutomatedProcedureMock);
            // The test name says AutomatedProcedureMock depends on fields the executor
            // initializes. The test checks only that the run reports Passed.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { });

            // Assert
            Assert.AreEqual(ExecutionResult.Passed, result, "Unexpected result of the Run()");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureExecutorCatchTargetInvocationExceptionTest()
        {
            // Arrange
            var assertMock = new AssertMock();
            // The mocks are kept in variables so the logger's ErrorText can be read afterwards.
            var deviceRepositoryMock = new DeviceRepositoryMock();
            var loggerMock = new LoggerMock();
            IGetsFramework framework = new GetsFramework(assertMock, deviceRepositoryMock, loggerMock);

            var collector = new AssertionStatisticCollectorMock();

            // Passing loggerMock itself to the executor makes sure its error output lands on the
            // object the assertion reads.
            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, loggerMock, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // With "1" and "-1" the procedure throws, and the logged text must name
            // ArgumentException. A method called through reflection has its exceptions wrapped in
            // TargetInvocationException, so Run has to catch that wrapper and report Fatal instead
            // of rethrowing.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { "1", "-1" });

            // Assert
            Assert.AreEqual(ExecutionResult.Fatal, result, "Unexpected result of the Run()");
            // Contains is a substring match, so any logged text that includes the type name
            // satisfies it, such as a full exception dump.
            Assert.IsTrue(loggerMock.ErrorText.Contains("ArgumentException"));
        }


        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureExecutorCatchAssertFailedExceptionTest()
        {
            // Arrange
            var assertListener = new AssertionListenerMock();
            // The real Assert is wired to a CompositeAssertionListener holding the listener mock,
            // so assertion failures inside the procedure reach assertListener, whose Message the
            // test reads.
            var assertImplementation = new CompositeAssertionListener();
            assertImplementation.AddSubListener(assertListener);
            IAssert assertMock = new Gets.BusinessLogic.TestExecutive.InternalApi.Assert(assertImplementation);
            var deviceRepositoryMock = new DeviceRepositoryMock();
            var loggerMock = new LoggerMock();
            IGetsFramework framework = new GetsFramework(assertMock, deviceRepositoryMock, loggerMock);

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, loggerMock, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // "1" and "-2" make an assertion inside the procedure fail. The result is still
            // expected to be Passed because the verdict comes from the collector mock given to the
            // executor, which is separate from the listener that recorded the failure. A failed
            // assertion therefore does not become Fatal.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { "1", "-2" });

            // Assert
            Assert.AreEqual(ExecutionResult.Passed, result, "Unexpected result of the Run()");
            // The message must mention AssertionFailedException, which shows the failure went
            // through the assertion path instead of escaping as an ordinary exception.
            Assert.IsTrue(assertListener.Message.Contains("AssertionFailedException"));
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureExecutorCatchExceptionFromDeviceRepositoryTest()
        {
            // Arrange
            var assertListener = new AssertionListenerMock();
            // Here the Assert is built on the listener mock directly, without a composite.
            IAssert assertMock = new Gets.BusinessLogic.TestExecutive.InternalApi.Assert(assertListener);
            var deviceRepositoryMock = new DeviceRepositoryMock();
            var loggerMock = new LoggerMock();

            IGetsFramework framework = new GetsFramework(assertMock, deviceRepositoryMock, loggerMock);

            var collector = new AssertionStatisticCollectorMock();

            // Unlike most tests, the same deviceRepositoryMock goes to both the framework and the
            // executor, so whatever WrongAutomatedProcedureMock7 does with the repository reaches
            // the instance this test sets up.
            var testExecutor = new AutomatedProcedureExecutor(framework, deviceRepositoryMock, collector, loggerMock, getSearchPath());

            // Act
            Type procedureType = typeof(WrongAutomatedProcedureMock7);
            // A string[] can be passed where Run takes object[] because C# array covariance
            // converts it implicitly.
            string[] parameters = new string[] {};
            // The test expects Fatal plus debug output, so an exception raised through the device
            // repository during the run is caught and logged instead of being thrown out of Run.
            ExecutionResult result = testExecutor.Run(procedureType, parameters);

            // Assert
            Assert.AreEqual(ExecutionResult.Fatal, result, "Unexpected result of the Run()");
            // Only checks that some debug text was written, not what it says.
            Assert.IsFalse(String.IsNullOrEmpty(loggerMock.DebugText));
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureCorrectTest3()
        {
            // Arrange
            IAssert assertMock = new AssertMock();
            var deviceRepositoryMock = new DeviceRepositoryMock();
            var loggerMock = new LoggerMock();
            IGetsFramework framework = new GetsFramework(assertMock, deviceRepositoryMock, loggerMock);

            var collector = new AssertionStatisticCollectorMock();

            // One executor and one collector serve three runs below. The differing expected
            // results show that Run reads the collector's counts on each call rather than keeping
            // a verdict from an earlier run.
            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, loggerMock, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock2);
            var parameters = new string[] {};
            // These three properties set what the collector mock reports for errors, failures and
            // warnings. Here one error with nothing else must give Failed.
            collector.ErrorsFailedNumberToRet = 1;
            collector.FailuresFailedNumberToRet = 0;
            collector.WarningsFailedNumberToRet = 0;
            ExecutionResult result = testExecutor.Run(automatedProcedureType, parameters);

            // Assert
            Assert.AreEqual(ExecutionResult.Failed, result, "Unexpected result of the Run()");

            // Arrange
            collector.ErrorsFailedNumberToRet = 0;
            // One failure with no errors also gives Failed, so an error or a failure alone is
            // enough to fail the run.
            collector.FailuresFailedNumberToRet = 1;
            collector.WarningsFailedNumberToRet = 0;
            result = testExecutor.Run(automatedProcedureType, parameters);

            // Assert
            Assert.AreEqual(ExecutionResult.Failed, result, "Unexpected result of the Run()");

            // Arrange
            collector.ErrorsFailedNumberToRet = 0;
            collector.FailuresFailedNumberToRet = 0;
            // A single warning with no errors or failures gives Inconclusive, a milder verdict
            // than Failed.
            collector.WarningsFailedNumberToRet = 1;
            result = testExecutor.Run(automatedProcedureType, parameters);

            // Assert
            Assert.AreEqual(ExecutionResult.Inconclusive, result, "Unexpected result of the Run()");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureCorrectTestAssertionFailureException()
        {
            // Arrange
            var listener = new StatisticCollectorAssertionListener();
            // The real StatisticCollectorAssertionListener is given both to the Assert and to the
            // executor as its collector. The failures the Assert records are therefore the counts
            // the executor reads.
            IAssert assert = new Gets.BusinessLogic.TestExecutive.InternalApi.Assert(listener);
            var deviceRepositoryMock = new DeviceRepositoryMock();
            var loggerMock = new LoggerMock();
            IGetsFramework framework = new GetsFramework(assert, deviceRepositoryMock, loggerMock);

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), listener, loggerMock, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(AutomateProcedureMockThrowAssertionFailed);
            var parameters = new string[] {};
            // The mock's name says it throws an assertion failure out of the procedure. The test
            // expects this to be counted once as a failure and to give Failed, not the Fatal that
            // other exceptions produce.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, parameters);

            // Assert
            Assert.AreEqual(1, listener.FailuresFailedNumber, "Unexpecter result of the Run()");
            Assert.AreEqual(ExecutionResult.Failed, result, "Unexpecter result of the Run()");
        }
        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", 
            "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void APExecutorCheckSuccessfully()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(
                new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            var collector = new AssertionStatisticCollectorMock();
            var testExecutor = new AutomatedProcedureExecutor(
                framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type implementationType;
            // Check takes a procedure name, the arguments and an out parameter for the
            // implementation type it resolves. "AutomatedProcedure1" with no arguments must
            // produce no errors.
            CompilerErrorCollection errorCollection = testExecutor.Check("AutomatedProcedure1", new object[] { }, out implementationType);

            // Assert
            bool errors = errorCollection.HasErrors;
            // OfType<CompilerError> is needed because CompilerErrorCollection is non-generic and
            // LINQ cannot query it directly. The error texts are joined with commas into the
            // failure message so the cause shows in the test output.
            Assert.IsFalse(
                errors, "Unexpected result of the Check. Errors:" + string.Join(",", errorCollection.OfType<CompilerError>().Select(e=>e.ToString())));
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void APExecutorCheckFailWrongAPName()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(
                new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            var collector = new AssertionStatisticCollectorMock();
            var testExecutor = new AutomatedProcedureExecutor(
                framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type implementationType;
            // A name that matches no procedure in the search path must appear as errors in the
            // collection, not as an exception.
            CompilerErrorCollection errorCollection = testExecutor.Check("WrongNameOf.Implementation", new object[] { }, out implementationType);

            // Assert
            Assert.IsTrue(
                errorCollection.HasErrors, "Unexpected result of the Check");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void APExecutorCheckFailInvalidParameters()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(
                new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            var collector = new AssertionStatisticCollectorMock();
            var testExecutor = new AutomatedProcedureExecutor(
                framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type implementationType;
            // The same procedure that checks clean with no arguments must fail with three integer
            // arguments, so Check also validates the argument list.
            CompilerErrorCollection errorCollection = testExecutor.Check("AutomatedProcedure1", new object[] { 1, 2, 3 }, out implementationType);

            // Assert
            Assert.IsTrue(
                errorCollection.HasErrors, "Unexpected result of the Check");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void APExecutorCheckFailMoreThanOneProcedureInAssembly()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(
                new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            var collector = new AssertionStatisticCollectorMock();
            var testExecutor = new AutomatedProcedureExecutor(
                framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type implementationType;
            // The test name says this assembly holds more than one procedure. Check reports that
            // as an error instead of choosing one.
            CompilerErrorCollection errorCollection = testExecutor.Check("AutomatedProcedure2", new object[] { 1, "2" }, out implementationType);

            // Assert
            Assert.IsTrue(
                errorCollection.HasErrors, "Unexpected result of the Check");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void APExecutorCheckFailAmbiguityAP()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(
                new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            var collector = new AssertionStatisticCollectorMock();
            var testExecutor = new AutomatedProcedureExecutor(
                framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type implementationType;
            // The test name says "AutomatedProcedure3" is ambiguous, and the test expects that to
            // be reported only through the error collection.
            CompilerErrorCollection errorCollection = testExecutor.Check("AutomatedProcedure3", new object[] { 1, "2" }, out implementationType);

            // Assert
            Assert.IsTrue(
                errorCollection.HasErrors, "Unexpected result of the Check");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void APExecutorCheckInvalidPathToSearch()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(
                new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            var collector = new AssertionStatisticCollectorMock();
            // A relative folder name that does not exist is used as the search path. Check must
            // report errors here, because an exception escaping it would fail the test.
            var testExecutor = new AutomatedProcedureExecutor(
                framework, new DeviceRepositoryMock(), collector, framework.Logger, "InvalidPathToSearch");

            // Act
            Type implementationType;
            CompilerErrorCollection errorCollection = testExecutor.Check("AutomatedProcedure3", new object[] { 1, "2" }, out implementationType);

            // Assert
            Assert.IsTrue(
                errorCollection.HasErrors, "Unexpected result of the Check");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void APExecutorCheckInvalidAssemblyTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(
                new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());
            var collector = new AssertionStatisticCollectorMock();
            var testExecutor = new AutomatedProcedureExecutor(
                framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Gets the reflection handles of Assembly.GetTypes and of this class's GetTypes.
            // GetMethod(string) finds only public members, so the replacement method below has to
            // stay public.
            MethodInfo originalMethodInfo = typeof(System.Reflection.Assembly).GetMethod("GetTypes");
            MethodInfo replacementMethodInfo = typeof(AutomatedProcedureExecutorTest).GetMethod("GetTypes");

            Type implementationType;
            // Act
            CompilerErrorCollection errorCollection;
            // The using block disposes the MethodReplacement as soon as Check returns, so the swap
            // covers only that call. While the swap is in place, GetTypes throws
            // ReflectionTypeLoadException, and Check must turn that into errors.
            using (new MethodReplacement(originalMethodInfo, replacementMethodInfo))
            {
                errorCollection = testExecutor.Check("AutomatedProcedure1", new object[] { }, out implementationType);
            }

            // Assert
            Assert.IsTrue(
                errorCollection.HasErrors, "Unexpected result of the Check");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureCorrectCleanupTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);
            // CleanedUp is a static flag on the mock, so it is cleared first. A true left over
            // from an earlier test would otherwise let the assertion pass even if teardown never
            // ran.
            CorrectAutomatedProcedureMock1.CleanedUp = false;
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { "2", "23" });

            // Assert
            Assert.AreEqual(ExecutionResult.Passed, result, "Unexpected result of the Run()");
            // Shows that the teardown method ran after a passing execution.
            Assert.IsTrue(CorrectAutomatedProcedureMock1.CleanedUp);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [TestMethod]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class should  marked only one TeardownAttribute")]
        public void AutomatedProcedureShallMarkedOnlyOneTeardownAttribute()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock8);
            // Two teardown-marked methods are rejected the same way as duplicate Init or execution
            // methods.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [TestMethod]
        [ExpectedException(typeof (TestExecutiveException), "The Automated Procedure class shouldn't have parameters")]
        public void AutomatedProcedureExecutorThrowsOnNotEmptyParametersOfTeardownMethodTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(WrongAutomatedProcedureMock9);
            // A teardown method that takes parameters must be rejected during validation with
            // TestExecutiveException.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [TestMethod]
        public void AutomatedProcedureExecutorReturnsFatalAccordingTeardownExceptionTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);

            // new[] with string elements infers string[], which Run accepts as object[] through
            // array covariance.
            var correctAutomatedProcedureMockParameters = new[] {"2", "23"};

            // A static switch that makes the mock's teardown throw. It is reset in finally so
            // other tests that use CorrectAutomatedProcedureMock1 get a normal teardown even if
            // this test fails.
            CorrectAutomatedProcedureMock1.CleanUpThrowsException = true;

            try
            {
                ExecutionResult result = testExecutor.Run(automatedProcedureType,
                    correctAutomatedProcedureMockParameters);
                // An exception in teardown turns an otherwise passing run into Fatal, and Run
                // returns that result instead of throwing.
                Assert.AreEqual(ExecutionResult.Fatal, result);
            }
            finally
            {
                CorrectAutomatedProcedureMock1.CleanUpThrowsException = false;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [TestMethod]
        public void AutomatedProcedureExecutorExecutesTeardownAfterExceptionTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(CorrectAutomatedProcedureMock1);

            var correctAutomatedProcedureMockParameters = new[] {"2", "23"};

            // Makes the execution method throw. The finally block switches it off again for the
            // same reason as the teardown switch.
            CorrectAutomatedProcedureMock1.ExecutionThrowsException = true;

            try
            {
                // Cleared inside the try so the check below proves that teardown ran during this
                // run.
                CorrectAutomatedProcedureMock1.CleanedUp = false;
                ExecutionResult result = testExecutor.Run(automatedProcedureType,
                    correctAutomatedProcedureMockParameters);

                // Teardown must still run after the execution method throws, and the run is
                // reported as Fatal.
                Assert.IsTrue(CorrectAutomatedProcedureMock1.CleanedUp);
                Assert.AreEqual(ExecutionResult.Fatal, result);
            }
            finally
            {
                CorrectAutomatedProcedureMock1.ExecutionThrowsException = false;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [TestMethod]
        [ExpectedException(typeof (TestExecutiveException), "The exception must be thrown on empty test property name")]
        public void AutomatedProcedureThrowOnEmptyPropertyNameTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(EmptyPropertyNameAutomatedProcedureMock);
            // A test property with an empty name must make Run throw TestExecutiveException.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [TestMethod]
        [ExpectedException(typeof (TestExecutiveException), "The exception must be thrown on empty test property value")]
        public void AutomatedProcedureThrowOnEmptyPropertyValueTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(EmptyPropertyValueAutomatedProcedureMock);
            // An empty property value is rejected the same way as an empty name.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        [TestMethod]
        [ExpectedException(typeof (TestExecutiveException), "The exception must be thrown on duplicated test property")]
        public void AutomatedProcedureThrowOnDuplicatedPropertyTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(DuplicatedPropertyValueAutomatedProcedureMock);
            // Declaring the same test property twice must also make Run throw, not overwrite the
            // first value.
            testExecutor.Run(automatedProcedureType, new object[] { });
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureThrowGetsExceptionTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(AutomatedProcedureThrowException);
            // The test name says this procedure throws a Gets exception. The run must end as Fatal
            // rather than let the exception escape.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { });

            // Assert
            Assert.AreEqual(ExecutionResult.Fatal, result);
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedureThrowExceptionTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // Act
            Type automatedProcedureType = typeof(AutomatedProcedureThrowSystemException);
            // A system exception also gives Fatal, so the exception's type does not change the
            // verdict.
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { });

            // Assert
            Assert.AreEqual(ExecutionResult.Fatal, result);
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "The object is test purpose mock and does not contain any resources to release.")]
        public void AutomatedProcedurePassWithExceptionTest()
        {
            // Arrange
            IGetsFramework framework = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), new LoggerMock());

            var collector = new AssertionStatisticCollectorMock();

            var testExecutor = new AutomatedProcedureExecutor(framework, new DeviceRepositoryMock(), collector, framework.Logger, getSearchPath());

            // The warning count is set before the run. The test expects Inconclusive, so for
            // PassWithException the collector's warning decides the result rather than a Fatal
            // verdict.
            collector.WarningsFailedNumberToRet = 1;
            // Act
            Type automatedProcedureType = typeof(PassWithException);
            ExecutionResult result = testExecutor.Run(automatedProcedureType, new object[] { });

            // Assert
            Assert.AreEqual(ExecutionResult.Inconclusive, result);
        }

        /// <summary>
        /// Has the same shape as Assembly.GetTypes, with no parameters and a Type[] result, so it
        /// can stand in for it during the replacement. The suppression keeps it an instance method
        /// to match the instance method it replaces.
        /// </summary>
        [SuppressMessage("Microsoft.Performance",
            "CA1822:MarkMembersAsStatic")]
        public Type[] GetTypes()
        {
            // ReflectionTypeLoadException accepts null for both its type array and its exception
            // array, so this throws without building any data. The test needs only the throw.
            throw new ReflectionTypeLoadException(null, null);
        }
    }
}
