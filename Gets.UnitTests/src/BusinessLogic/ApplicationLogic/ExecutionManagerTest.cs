/*
 * Tests ExecutionManager through IExecutionManager and through ExecutionManager_Accessor, which
 * lets each test call the manager's event handlers directly rather than waiting for a builder or
 * session to raise them. Each test builds the manager from an ExecutionSessionBuilderMock, a fresh
 * LoggerMock and null. Most tests then attach a TestSequenceReportMock holding one or more test
 * outputs and call Start with the three-entry dictionary from createCollection. Results are read
 * from the call flags on the builder and session mocks, from the manager's State, StatusInfo and
 * ExecutionProgress, from entries of TestSequenceReportSharedData.TestOutputs, and from the logger
 * mock's call counts. Tests marked ExpectedException pass only when the named exception type
 * escapes the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.BusinessLogic.ApplicationLogic;
using Gets.CrosscuttingConcerns;
using Gets.BusinessLogic.TestExecutive;
using Gets.BusinessLogic.Pam;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic
{
    /// <summary>
    /// This is a test class for ExecutionManagerTest and is intended
    /// to contain all ExecutionManagerTest Unit Tests
    /// </summary>
    [TestClass()]
    public class ExecutionManagerTest
    {
        /// <summary>
        /// Logger handed to the manager under test; it stays null until createLoggerMock runs, so
        /// every test calls that helper before it constructs the manager.
        /// </summary>
        LoggerMock loggerMock = null;


        /// <summary>
        /// Replaces the field with a new LoggerMock so the call counts checked in
        /// ExecutionManagerLogErrorItemsTest come only from the current test's manager.
        /// </summary>
        private void createLoggerMock()
        {
            loggerMock = new LoggerMock();
        }


        /// <summary>
        ///A test for ExecutionManager Constructor
        ///</summary>
        [TestMethod()]
        public void ApplicationExecutionManagerConstructorTest()
        {
            // Builds the manager through the interface with null as the third argument, then
            // checks that construction alone leaves the state Initial, leaves verification
            // unfinished and creates a non-null StatusInfo.
            createLoggerMock();
            IExecutionManager target = new ExecutionManager(new ExecutionSessionBuilderMock(), loggerMock, null);
            Assert.AreEqual(ExecutionState.Initial, target.State, "Execution state is initial");
            Assert.AreEqual(false, target.IsVerificationFinished, "Verification not finished");
            Assert.IsNotNull(target.StatusInfo, "Objects created in the constructor");
        }


        /// <summary>
        ///A test for Pause
        ///</summary>
        [TestMethod()]
        public void PauseTest()
        {
            createLoggerMock();
            // The accessor type is needed here because the test must install a session and a state
            // before Pause; the public interface offers no way to do that.
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(new ExecutionSessionBuilderMock(), loggerMock, null);
            // Attaches an empty handler so StateChanged has a subscriber when Pause is called.
            target.StateChanged += delegate { };
            var sessionMock = new ExecutionSessionMock();
            // The flag is reset after the session is installed, so a true value at the assert can
            // only come from the Pause call below.
            target.Taketh_currentSession(sessionMock);
            sessionMock.IsPauseCalled = false;
            // With Running passed to Taketh_executionState and true to
            // Taketh_isVerificationFinished, the test expects Pause to be forwarded to the
            // installed session; PauseWithNullSessionTest covers the same arrangement without a
            // session.
            target.Taketh_executionState(ExecutionState.Running);
            target.Taketh_isVerificationFinished(true);
            target.Pause();
            Assert.IsTrue(sessionMock.IsPauseCalled, "Method pause works");

            // Dispose is called on the manager after the assert and is reached only when the
            // assert passes.
            target.Dispose();
        }


        /// <summary>
        ///A test for Resume
        ///</summary>
        [TestMethod()]
        public void ResumeTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            var sessionMock = new ExecutionSessionMock();
            // A session is installed and the state is set to Paused, which is the arrangement
            // under which the test expects Resume to reach the session; ResumeWithNullSessionTest
            // expects an exception for the same state with no session.
            target.Taketh_currentSession(sessionMock);
            sessionMock.IsResumeCalled = false;
            target.Taketh_executionState(ExecutionState.Paused);
            target.Resume();
            Assert.IsTrue(sessionMock.IsResumeCalled, "Method resume works");
        }


        /// <summary>
        ///A test for Start
        ///</summary>
        [TestMethod()]
        public void StartTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            // The flag is cleared before Start, so the assert proves that Start on the manager
            // reached the builder mock.
            mock.IsStartCalled = false;

            TestSequenceReportMock report = new TestSequenceReportMock();
            // The report holds one test output while createCollection supplies three scripts; this
            // test does not depend on the two counts matching.
            report.AddTestOutput();
            target.Taketh_report(report);
            // Initial is the state in which Start is expected to succeed;
            // IncorrectStateBeforeStartTest1 and IncorrectStateBeforeStartTest2 show Running and
            // Paused being rejected.
            target.Taketh_executionState(ExecutionState.Initial);
            target.Start(createCollection());
            Assert.IsTrue(mock.IsStartCalled, "Method start works");
        }

        /// <summary>
        ///A test for Stop
        ///</summary>
        [TestMethod()]
        [ExpectedException(typeof(TestExecutiveException), "Incorrect state before calling Stop")]
        public void StopTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            
            // Three Stop calls run in sequence; the first two must reach a mock, and the third
            // must throw TestExecutiveException for the test to pass.
            try
            {
                // Phase one: no current session is installed and the builder mock reports Initial,
                // so the test expects Stop to be handed to the builder.
                target.Taketh_isVerificationFinished(false);
                mock.IsStopCalled = false;
                target.Taketh_executionState(ExecutionState.Running);
                mock.BuilderState = ExecutionState.Initial;
                target.Stop(true);
                Assert.IsTrue(mock.IsStopCalled, "Method stop works");

                // Phase two: a session is installed and the builder reports Completed, so the test
                // now expects Stop to go to the session instead.
                var session = new ExecutionSessionMock();
                session.IsStopCalled = false;
                target.Taketh_currentSession(session);
                target.Taketh_executionState(ExecutionState.Running);
                mock.BuilderState = ExecutionState.Completed;
                target.Stop(true);
                Assert.IsTrue(session.IsStopCalled, "Method stop works");

                // Phase three: the session is removed while the builder still reports Completed,
                // and this Stop call is the one expected to throw.
                target.Taketh_currentSession(null);
                target.Stop(true);
                //Expected exception
            }
            finally
            {
                // The finally block disposes the manager even though the expected exception leaves
                // the try block early.
                target.Dispose();
            }
        }


        /// <summary>
        ///A test for currentSession_ScriptExecutionStateChanged
        ///</summary>
        [TestMethod()]
        public void CurrentSessionScriptExecutionStateChangedTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            // This session mock is passed only as the event sender; Start runs on the builder mock
            // and receives no session.
            var sessionMock = new ExecutionSessionMock();
            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            target.Taketh_report(report);
            target.Start(createCollection());

            // A Paused state for script 0 is expected to show as TestExecutionState.Running on
            // report entry 0, so the report's test state is not a direct copy of the session's
            // script state.
            target.currentSession_ScriptExecutionStateChanged(sessionMock, new ScriptExecutionEventArgs(0, ExecutionState.Paused));
            Assert.AreEqual(TestExecutionState.Running, target.TestSequenceReportSharedData.TestOutputs.ToList()[0].ExecutionState, "Execution state updated");
        }

        /// <summary>
        ///A test for currentSession_ScriptResultReceived
        ///</summary>
        [TestMethod()]
        public void CurrentSessionScriptResultReceivedTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            TestSequenceReportMock report = new TestSequenceReportMock();
            // Two outputs are added so that both indices used by the result events below exist in
            // the report.
            report.AddTestOutput();
            report.AddTestOutput();
            target.Taketh_report(report);

            ExecutionSessionMock session = new ExecutionSessionMock();
            target.Start(createCollection());

            // Index 0 receives Inconclusive and index 1 receives Passed; the assert on entry 0
            // checks that each result lands on its own index and that the later Passed does not
            // overwrite it.
            target.currentSession_ScriptResultReceived(session, new ScriptResultEventArgs(0, ExecutionResult.Inconclusive));
            target.currentSession_ScriptResultReceived(session, new ScriptResultEventArgs(1, ExecutionResult.Passed));

            Assert.AreEqual(TestResult.Inconclusive, target.TestSequenceReportSharedData.TestOutputs.ToList()[0].Result, "Execution result updated");
        }

        /// <summary>
        ///A test for currentSession_SessionStateChanged
        ///</summary>
        [TestMethod()]
        public void CurrentSessionSessionFinishedTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            report.AddTestOutput();
            target.Taketh_report(report);

            // Start is never called in this test; only a report is attached before the Running
            // event arrives.
            target.currentSession_SessionStateChanged(new ExecutionSessionMock(), new ExecutionEventArgs(ExecutionState.Running));

            // The manager's state is expected to follow the session's new state exactly.
            Assert.AreEqual(ExecutionState.Running, target.Giveth_executionState(), "State of manager was updated");
        }

        /// <summary>
        /// Supplies the script dictionary that the tests pass to Start: three entries keyed 0, 1
        /// and 2, all with the same value. The tests use only its size and keys, and
        /// StartWithoutTestCasesTest shows that an empty dictionary is rejected with
        /// ArgumentException.
        /// </summary>
        private Dictionary<int, string> createCollection()
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            dict.Add(0, "");
            dict.Add(1, "");
            dict.Add(2, "");

            return dict;
        }

        /// <summary>
        ///A test for executionSessionBuilder_BuildFinished
        ///</summary>
        [TestMethod()]
        public void ExecutionSessionBuilderBuildFinishedTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            
            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            target.Taketh_report(report);

            target.Start(createCollection());
            // The verification flag is set to true after Start, so the builder events below start
            // from that arrangement.
            target.Taketh_isVerificationFinished(true);

            Assert.IsTrue(mock.IsStartCalled, "Method start called");

            // BuildFinished receives the test class as sender and a null payload; the test expects
            // neither to stop the following Completed event from moving the manager to Completed.
            target.executionSessionBuilder_BuildFinished(this, new BuilderEventArgs(null));
            target.executionSessionBuilder_BuilderStateChanged(this, new ExecutionEventArgs(ExecutionState.Completed));

            Assert.AreEqual(ExecutionState.Completed, target.Giveth_executionState(), "State of manager was updated");
        }

        /// <summary>
        ///A test for executionSessionBuilder_ScriptVerified
        ///</summary>
        [TestMethod()]
        public void ExecutionSessionBuilderScriptVerifiedTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            
            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            report.AddTestOutput();
            target.Taketh_report(report);
            target.Start(createCollection());

            // Verification events for indices 0 and 1, matching the two report outputs; the test
            // makes no assertion, so it passes as long as neither call throws.
            target.executionSessionBuilder_ScriptVerified(this, new ScriptVerificationEventArgs(0));
            target.executionSessionBuilder_ScriptVerified(this, new ScriptVerificationEventArgs(1));
            //Views updates should be checked manually and by debugging
        }

        /// <summary>
        ///A test for StatusInfo
        ///</summary>
        [TestMethod()]
        public void StatusInfoTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            string statusInfo = "Test status";
            // Whatever string is passed to Taketh_statusInfo is expected back from the StatusInfo
            // property unchanged.
            target.Taketh_statusInfo(statusInfo);
            string actual = target.StatusInfo;
            Assert.AreEqual(statusInfo, actual, "Status updates");
        }

        /// <summary>
        /// Check Pause when there is no current session
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(TestExecutiveException), "Incorrect state before calling Pause")]
        public void PauseWithNullSessionTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            // Running state and a finished verification are set as in PauseTest but no session is
            // installed, and under those conditions Pause is expected to throw
            // TestExecutiveException.
            target.Taketh_executionState(ExecutionState.Running);
            target.Taketh_isVerificationFinished(true);
            target.Pause();
            Assert.IsFalse(target.State == ExecutionState.Paused, "Method pause didn't change state");
            //Expected exception
        }

        /// <summary>
        /// Check execution start time when script execution state is changed
        /// </summary>
        [TestMethod()]
        public void ScriptExecutionStateChangedForStartTimeTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            ExecutionSessionMock session = new ExecutionSessionMock();

            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            target.Taketh_report(report);

            target.Start(createCollection());
            
            // Script 0 is sent Initial and then Running. By the assert, entry 0 is expected to
            // hold a StartTime near the current time.
            target.currentSession_ScriptExecutionStateChanged(session, new ScriptExecutionEventArgs(0, ExecutionState.Initial));
            target.currentSession_ScriptExecutionStateChanged(session, new ScriptExecutionEventArgs(0, ExecutionState.Running));

            // An unset DateTime has year 1, so for an unset StartTime the year difference would
            // run into the thousands; a limit of 1 also tolerates a test that runs across a year
            // boundary.
            Assert.IsTrue(DateTime.Now.Year - target.TestSequenceReportSharedData.TestOutputs.ToList()[0].StartTime.Year <= 1, "Test output start time was updated");
        }

        /// <summary>
        /// Check execution end time when script execution state is changed
        /// </summary>
        [TestMethod()]
        public void ScriptExecutionStateChangedForStopTimeTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            ExecutionSessionMock session = new ExecutionSessionMock();

            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            target.Taketh_report(report);
            
            target.Start(createCollection());

            // Running followed by Completed for script 0 is expected both to record EndTime and to
            // move ExecutionProgress off zero.
            target.currentSession_ScriptExecutionStateChanged(session, new ScriptExecutionEventArgs(0, ExecutionState.Running));
            target.currentSession_ScriptExecutionStateChanged(session, new ScriptExecutionEventArgs(0, ExecutionState.Completed));

            // The year comparison works as in the start-time test: an unset EndTime would differ
            // from the current year by thousands.
            Assert.IsTrue(DateTime.Now.Year - target.TestSequenceReportSharedData.TestOutputs.ToList()[0].EndTime.Year <= 1, "Test output stop time was updated");
            Assert.AreNotEqual(0, target.ExecutionProgress, "Progress was updated");
        }

        /// <summary>
        /// Check correct state on begin of execution
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(TestExecutiveException), "Incorrect state before calling Start")]
        public void IncorrectStateBeforeStartTest1()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            // Start is expected to throw TestExecutiveException when the manager is already
            // Running.
            target.Taketh_executionState(ExecutionState.Running);
            target.Start(createCollection());
            //Expected exception
        }

        /// <summary>
        /// Check correct state on begin of execution
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(TestExecutiveException), "Incorrect state before calling Start")]
        public void IncorrectStateBeforeStartTest2()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            // Paused is rejected by Start in the same way as Running.
            target.Taketh_executionState(ExecutionState.Paused);
            target.Start(createCollection());
            //Expected exception
        }

        /// <summary>
        /// Check Resume when there is no current session
        /// </summary>
        [TestMethod()]
        [ExpectedException(typeof(TestExecutiveException), "Incorrect state before calling Pause")]
        public void ResumeWithNullSessionTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            // A Paused state with no current session is expected to make Resume throw
            // TestExecutiveException.
            target.Taketh_executionState(ExecutionState.Paused);
            target.Taketh_isVerificationFinished(true);
            target.Resume();
            //Expected exception
        }

        /// <summary>
        ///Check call start method with no test cases.
        ///</summary>
        [TestMethod()]
        [ExpectedException(typeof(ArgumentException), "Test sequence is empty")]
        public void StartWithoutTestCasesTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            // Start is given a valid Initial state, so the ArgumentException can only come from
            // the empty dictionary.
            mock.IsStartCalled = false;
            target.Taketh_executionState(ExecutionState.Initial);
            target.Start(new Dictionary<int, string>());
            //Expected exception
        }

        /// <summary>
        ///A test for user executionSessionBuilder_BuilderStateChanged method.
        ///</summary>
        [TestMethod()]
        public void ExecutionSessionBuilderStateChangedTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            target.Taketh_report(report);
            target.Start(createCollection());

            // A Stopped event from the builder is expected to set State to Stopped and to leave
            // the verification flag false.
            target.executionSessionBuilder_BuilderStateChanged(this, new ExecutionEventArgs(ExecutionState.Stopped));

            Assert.AreEqual(false, target.Giveth_isVerificationFinished(), "Verification finished flag was updated");
            Assert.AreEqual(ExecutionState.Stopped, target.State, "State was updated");

            // A Running event leaves the flag false as well, so these states must not mark
            // verification as finished.
            target.executionSessionBuilder_BuilderStateChanged(this, new ExecutionEventArgs(ExecutionState.Running));

            Assert.AreEqual(false, target.Giveth_isVerificationFinished(), "Verification finished flag was updated");
            Assert.AreEqual(ExecutionState.Running, target.State, "State was updated");

            // The first Completed event is raised with the installed session as sender, which the
            // inline note marks as setting the flag.
            target.Taketh_currentSession(new ExecutionSessionMock());
            target.executionSessionBuilder_BuilderStateChanged(target.Giveth_currentSession(), new ExecutionEventArgs(ExecutionState.Completed)); //set flag
            // After the session is removed, a second Completed event with the test class as sender
            // is expected to leave the manager's state at Completed.
            target.Taketh_currentSession(null);
            target.executionSessionBuilder_BuilderStateChanged(this, new ExecutionEventArgs(ExecutionState.Completed));

            Assert.AreEqual(ExecutionState.Completed, target.Giveth_executionState(), "State of manager was updated");
        }


        /// <summary>
        ///A test for user currentSession_SessionStateChanged method.
        ///</summary>
        [TestMethod()]
        public void ExecutionSessionStateChangedTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            ExecutionSessionMock session = new ExecutionSessionMock();
            // Empty handlers are attached to all three session events so that each has a
            // subscriber during the test.
            session.ScriptExecutionStateChanged += delegate { };
            session.ScriptResultReceived += delegate { };
            session.SessionStateChanged += delegate { };

            // StatusInfo starts from an empty string before Start runs.
            target.Taketh_statusInfo(string.Empty);
            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            target.Taketh_report(report);
            target.Start(createCollection());

            // Stopped, Running, Paused and Completed are sent in turn, and after each one State
            // must equal the state just sent. This shows the session handler accepts the states in
            // any order, including Running after Stopped.
            target.currentSession_SessionStateChanged(session, new ExecutionEventArgs(ExecutionState.Stopped));
            Assert.AreEqual(ExecutionState.Stopped, target.State, "State was updated");

            target.currentSession_SessionStateChanged(session, new ExecutionEventArgs(ExecutionState.Running));
            Assert.AreEqual(ExecutionState.Running, target.State, "State was updated");

            target.currentSession_SessionStateChanged(session, new ExecutionEventArgs(ExecutionState.Paused));
            Assert.AreEqual(ExecutionState.Paused, target.State, "State was updated");

            target.currentSession_SessionStateChanged(session, new ExecutionEventArgs(ExecutionState.Completed));
            Assert.AreEqual(ExecutionState.Completed, target.State, "State was updated");
        }

        /// <summary>
        ///A test for logging of test output error items
        ///</summary>
        [TestMethod()]
        public void ExecutionManagerLogErrorItemsTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);
            TestSequenceReportMock report = new TestSequenceReportMock();
            report.AddTestOutput();
            target.Taketh_report(report);

            target.Start(createCollection());
            // The collection holds one item marked as a warning and one plain item.
            CompilerErrorCollection errors = new CompilerErrorCollection();
            errors.Add(new CompilerError() { IsWarning = true });
            errors.Add(new CompilerError());
            // A null sender is accepted by the verification handler, which receives the error
            // collection for script 0.
            target.executionSessionBuilder_ScriptVerified(null, new ScriptVerificationEventArgs(0, errors));

            // With one warning and one plain error, the test expects the logger's Error method to
            // be called twice and its Warning method once.
            Assert.AreEqual<int>(2, loggerMock.CountOfErrorMethodCalls);
            Assert.AreEqual<int>(1, loggerMock.CountOfWarningMethodCalls);
        }

        /// <summary>
        ///A test for execution progress
        ///</summary>
        [TestMethod()]
        public void ExecutionManagerFollowLToExecutionProgressTest()
        {
            ExecutionSessionBuilderMock mock = new ExecutionSessionBuilderMock();
            createLoggerMock();
            ExecutionManager_Accessor target = new ExecutionManager_Accessor(mock, loggerMock, null);

            TestSequenceReportMock report = new TestSequenceReportMock();
            // Five outputs are added, which is more than the three scripts passed to Start.
            report.AddTestOutput();
            report.AddTestOutput();
            report.AddTestOutput();
            report.AddTestOutput();
            report.AddTestOutput();
            target.Taketh_report(report);
            target.Start(createCollection());

            // Before any verification event, progress is expected to be below 100.
            Assert.IsTrue(100 > target.ExecutionProgress);

            // Count() - 1 gives the index of the last entry in TestOutputs, so with five outputs
            // the event carries index 4 and an empty error collection.
            target.executionSessionBuilder_ScriptVerified(null, new ScriptVerificationEventArgs(target.TestSequenceReportSharedData.TestOutputs.Count() - 1, new CompilerErrorCollection()));
            // Verifying that last index without errors is expected to bring ExecutionProgress to
            // exactly 100.
            Assert.AreEqual<int>(100, target.ExecutionProgress);
        }
    }
}
