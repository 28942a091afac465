/*
 * Checks how a test sequence report works out its overall execution state, result and start and
 * end times from the test outputs added to it. Each test adds outputs through the report and sets
 * their state, result or times. It then reads the report's aggregate properties and compares them
 * with the expected value. The set-up method runs before every test, so each test starts from an
 * empty report in a new repository and no outputs carry over between tests.
 */
using Gets.BusinessLogic.Pam;
using Gets.BusinessLogic.Pam.InternalApi;
using Gets.UnitTests.BusinessLogic.Pam.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Collections.Generic;

namespace Gets.UnitTests.BusinessLogic.Pam
{
    /// <summary>
    /// This test class verify the correctness of the TestSequenceReport class implementation.
    /// </summary>
    [TestClass]
    public class TestSequenceReportTest
    {
        /// <summary>
        /// Initializes the TestSequenceReport object.
        /// </summary>
        [TestInitialize]
        public void SetUpProjectForTests()
        {
            // Each artifact type the project model can create gets its own mock service instance,
            // keyed by the concrete type, and the dictionary is handed to the repository below.
            Dictionary<Type, IPamService> services = new Dictionary<Type, IPamService>();
            services.Add(typeof(Project), new PamServiceMock());
            services.Add(typeof(Group), new PamServiceMock());
            services.Add(typeof(TestCase), new PamServiceMock());
            services.Add(typeof(TestSequence), new PamServiceMock());
            services.Add(typeof(TestSequenceItem), new PamServiceMock());
            services.Add(typeof(TestSequenceReport), new PamServiceMock());
            services.Add(typeof(TestOutput), new PamServiceMock());

            IProjectRepository projectRepository = new ProjectRepository(services);
            Project project = projectRepository.AddProject("FirstProject") as Project;

            // The report under test belongs to this project and starts with no outputs, which the
            // empty-output tests rely on.
            report = project.AddTestSequenceReport("Report");
        }

        /// <summary>
        /// Veryfies getting in progress execution state by TestSequenceReport
        /// </summary>
        [TestMethod]
        public void GetsProgressExecutionStateOnManyOutputs()
        {
            // One output that is still executing is expected to make the whole report executing,
            // even though the other two are completed.
            report.AddTestOutput().ExecutionState = TestExecutionState.Completed;
            report.AddTestOutput().ExecutionState = TestExecutionState.Completed;
            report.AddTestOutput().ExecutionState = TestExecutionState.Executing;

            Assert.AreEqual(TestExecutionState.Executing, report.ExecutionState);
        }

        /// <summary>
        /// Veryfies getting executiong state from empty report
        /// </summary>
        [TestMethod]
        public void GetsExecutionStateOnEmptyOutputs()
        {
            // With no outputs at all the report is expected to be pending, not completed, even
            // though no output is unfinished.
            Assert.AreEqual(TestExecutionState.Pending, report.ExecutionState);
        }

        /// <summary>
        /// Veryfies getting completed execution state by TestSequenceReport.
        /// </summary>
        [TestMethod]
        public void GetsCompletedExecutionStateOnManyOutputs()
        {
            report.AddTestOutput().ExecutionState = TestExecutionState.Completed;
            report.AddTestOutput().ExecutionState = TestExecutionState.Completed;
            report.AddTestOutput().ExecutionState = TestExecutionState.Completed;

            // Only when every output is completed is the report expected to be completed.
            Assert.AreEqual(TestExecutionState.Completed, report.ExecutionState);
        }

        /// <summary>
        /// Veryfies getting in progress execution state by TestSequenceReport
        /// </summary>
        [TestMethod]
        public void GetsProgressExecutionStateOnOutputs()
        {
            report.AddTestOutput().ExecutionState = TestExecutionState.Completed;
            report.AddTestOutput().ExecutionState = TestExecutionState.Completed;
            report.AddTestOutput().ExecutionState = TestExecutionState.Pending;

            // A mix of completed and pending outputs is expected to read as executing, not
            // pending: some work is done but not all of it, so the report counts as in progress.
            Assert.AreEqual(TestExecutionState.Executing, report.ExecutionState);
        }

        /// <summary>
        /// Veryfies getting result by TestSequenceReport
        /// </summary>
        [TestMethod]
        public void GetsResultOnOutputs()
        {
            report.AddTestOutput().Result = TestResult.Fail;
            report.AddTestOutput().Result = TestResult.Pass;
            report.AddTestOutput().Result = TestResult.Fail;

            // Fail, Pass, Fail is expected to give Pass, so the report result is not the worst
            // output result; the tests instead expect a ranking in which Pass outranks Fail.
            Assert.AreEqual(TestResult.Pass, report.Result);
        }

        /// <summary>
        /// Veryfies getting result by TestSequenceReport
        /// </summary>
        [TestMethod]
        public void GetsResultOnEmptyOutputs()
        {
            // An empty report is expected to give Error, the same value that the highest-ranked
            // output result produces in the ranking test below.
            Assert.AreEqual(TestResult.Error, report.Result);
        }

        /// <summary>
        /// Veryfies getting terminated status by TestSequenceReport.
        /// </summary>
        [TestMethod]
        public void GetsCanceledResultOnOutputs()
        {
            report.AddTestOutput().Result = TestResult.Fail;
            report.AddTestOutput().Result = TestResult.Pass;
            report.AddTestOutput().Result = TestResult.Terminated;

            // Terminated is expected to outrank both Pass and Fail, whatever order the outputs
            // were added in.
            Assert.AreEqual(TestResult.Terminated, report.Result);
        }

        /// <summary>
        /// Veryfies getting interrupted status by TestSequenceReport.
        /// </summary>
        [TestMethod]
        public void GetsInterruptedResultOnOutputs()
        {
            report.AddTestOutput().Result = TestResult.Fail;
            report.AddTestOutput().Result = TestResult.Pass;
            report.AddTestOutput().Result = TestResult.Interrupt;

            // Interrupt is likewise expected to outrank both Pass and Fail.
            Assert.AreEqual(TestResult.Interrupt, report.Result);
        }

        /// <summary>
        /// Veryfies getting pass with exception status by TestSequenceReport.
        /// </summary>
        [TestMethod]
        public void GetsPassWithExceptionResultOnOutputs()
        {
            report.AddTestOutput().Result = TestResult.Fail;
            report.AddTestOutput().Result = TestResult.PassWithException;

            // PassWithException is expected to outrank Fail.
            Assert.AreEqual(TestResult.PassWithException, report.Result);
        }

        /// <summary>
        /// Veryfies getting result of a single output by TestSequenceReport.
        /// </summary>
        [TestMethod]
        public void GetsPassResultOnOutputs()
        {
            report.AddTestOutput().Result = TestResult.Fail;

            // With a single output the report result is expected to be just that output's result.
            Assert.AreEqual(TestResult.Fail, report.Result);
        }

        /// <summary>
        /// Veryfies getting all types of result by TestSequenceReport.
        /// </summary>
        [TestMethod]
        public void GetsAllResultUndefiniedOnOutputs()
        {
            // Each output added below is expected to raise the report result by one step, so the
            // asserts trace the whole ranking: Fail, then PassWithException, Pass, Interrupt,
            // Terminated and Error at the top.
            report.AddTestOutput().Result = TestResult.Fail;
            report.AddTestOutput().Result = TestResult.PassWithException;
            Assert.AreEqual(TestResult.PassWithException, report.Result);

            report.AddTestOutput().Result = TestResult.Pass;
            Assert.AreEqual(TestResult.Pass, report.Result);

            report.AddTestOutput().Result = TestResult.Interrupt;
            Assert.AreEqual(TestResult.Interrupt, report.Result);

            report.AddTestOutput().Result = TestResult.Terminated;
            Assert.AreEqual(TestResult.Terminated, report.Result);

            report.AddTestOutput().Result = TestResult.Error;
            Assert.AreEqual(TestResult.Error, report.Result);
        }

        /// <summary>
        /// Veryfies coverage of remaining properties.
        /// </summary>
        [TestMethod]
        public void CoverageAllProperties()
        {
            report.TestSequencePath = @"c:\Work";
            Assert.IsNotNull(report.TestSequencePath);
            // Before any output exists, the start time is only expected not to be MaxValue, while
            // the end time is expected to be the default DateTime.
            Assert.AreNotEqual(DateTime.MaxValue, report.StartTime);
            Assert.AreEqual(default(DateTime), report.EndTime);

            ITestOutput firstOutput = report.AddTestOutput();
            // The end time is written before the start time here, and the start is copied from it,
            // so this output starts and ends at the same instant.
            firstOutput.EndTime = DateTime.Now;
            firstOutput.StartTime = firstOutput.EndTime;
            firstOutput.ExecutionState = TestExecutionState.Completed;

            ITestOutput secondOutput = report.AddTestOutput();
            secondOutput.EndTime = DateTime.Now.AddHours(1);
            secondOutput.StartTime = firstOutput.EndTime;
            secondOutput.ExecutionState = TestExecutionState.Executing;

            // The report is expected to take its start from the first output and its end from the
            // second output's end, one hour later, even though that second output is still
            // executing; both outputs share the same start.
            Assert.AreEqual(firstOutput.StartTime, report.StartTime);
            Assert.AreEqual(secondOutput.EndTime, report.EndTime);

            secondOutput.LogFilePath = @"c:\Work\log.log";
            Assert.IsNotNull(secondOutput.LogFilePath);
        }

        /// <summary>
        /// An TestSequenceReport object.
        /// </summary>
        private ITestSequenceReport report = null;
    }
}
