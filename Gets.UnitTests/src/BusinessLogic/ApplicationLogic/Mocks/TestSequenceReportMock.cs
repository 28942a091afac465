/*
 * Fakes a test sequence report that collects test outputs. AddTestOutput creates a TestOutputMock,
 * appends it to a private list and returns it. TestOutputs returns that same list, so outputs
 * added earlier show up in later enumerations, in insertion order. The constructor sets an empty
 * sequence path and a new ProjectMock as the inherited Project, which HostProject returns.
 * StartTime and EndTime are not stored but read the clock on each access.
 */
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    using System;
    using Gets.BusinessLogic.Pam;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// <para>Represents a test mock detail. </para>
    /// </summary>
    internal class TestSequenceReportMock : ProjectArtifactMock, ITestSequenceReport
    {
        /// <summary>
        /// The list is never replaced, so the one handed out by TestOutputs is the one
        /// AddTestOutput appends to.
        /// </summary>
        private List<ITestOutput> outputs = new List<ITestOutput>();

        private TestExecutionState executionStateMock;

        private TestResult resultMock;

        private string testSequencePath;

        private string runUser = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestSequenceReportMock"/> class.
        /// </summary>
        public TestSequenceReportMock()
        {
            // Going through the setter checks the non-null precondition and gives the getter a
            // non-null value from construction onward.
            this.TestSequencePath = string.Empty;
            // Project is inherited. HostProject reads it, so this assignment is what makes
            // HostProject non-null.
            this.Project = new ProjectMock();
        }

        #region ITestReport Members

        /// <summary>
        /// Gets the host project.
        /// </summary>
        /// <value>The host project.</value>
        public IProject HostProject
        {
            get 
            {
                var returnValue = this.Project;

                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<IProject>() != null);
                #endregion

                return returnValue; 
            }
        }

        /// <summary>
        /// Gets the test detail output.
        /// </summary>
        /// <value>The test detail output.</value>
        public System.Collections.Generic.IEnumerable<ITestOutput> TestOutputs
        {
            get 
            {
                // The live list is returned, not a copy. An enumeration that is started before
                // AddTestOutput and continued after it throws InvalidOperationException.
                var returnValue = this.outputs;

                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<IEnumerable<ITestOutput>>() != null);
                #endregion

                return returnValue; 
            }
        }

        /// <summary>
        /// Gets the execution state of this <see cref="ITestOutput"/>.
        /// </summary>
        /// <value>The execution state.</value>
        public TestExecutionState ExecutionState
        {
           get { return this.executionStateMock; }
           // The state is stored as given. It defaults to the enum's zero value until set.
           set { this.executionStateMock = value; }
        }

        /// <summary>
        /// Gets the execution result of this <see cref="ITestOutput"/>.
        /// </summary>
        /// <value>The execution result.</value>
        public TestResult Result
        {
            get { return this.resultMock; }
            set { this.resultMock = value; }
        }

        /// <summary>
        /// Gets the path of the TestSequenceItem created in this report.
        /// </summary>
        /// <value> The <see cref="ITestSequenceItem"/> path.</value>
        public string TestSequencePath
        {
            get 
            {
                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<string>() != null);
                #endregion

                return testSequencePath; 
            }

            set 
            {
                #region Implementation of Design by contract
                // A null path is refused with ArgumentNullException, keeping the getter's
                // postcondition true.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                #endregion

                testSequencePath = value; 
            }
        }

        /// <summary>
        /// Gets the start time of the test sequence execution.
        /// </summary>
        /// <value>The start time of the test sequence execution.</value>
        public DateTime StartTime
        {
            // Each read registers a call and returns the current time. Two reads therefore give
            // different values, and EndTime is not tied to StartTime.
            get { this.registerCall("StartTime"); return DateTime.Now; }
        }

        /// <summary>
        /// Gets the end time of the test execution.
        /// </summary>
        /// <value>The end time of the test execution.</value>
        public DateTime EndTime
        {
            // Like StartTime, this reads the clock on every access, so its value depends only on
            // when it is read.
            get { this.registerCall("EndTime"); return DateTime.Now; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ITestReport"/> is published to TDM.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the report is published; otherwise, <c>false</c>.
        /// </value>
        public bool Published { get; set; }

        /// <summary>
        /// Adds the test detail output.
        /// </summary>
        /// <returns> An instance of <see cref="ITestOutput"/> created based on the specified input.</returns>
        public ITestOutput AddTestOutput()
        {
            this.registerCall("AddTestOutput");
            // The new output starts with empty paths and an empty property dictionary. Its
            // ParentReport is not assigned here.
            var mock = new TestOutputMock();
            // Appending to the shared list is what makes the output visible through TestOutputs.
            // Each call adds one more entry, even when called repeatedly.
            this.outputs.Add(mock);
            return mock;
        }
        
        /// <summary>
        /// Gets or sets the user who has performed test run.
        /// </summary>
        /// <value>The run user.</value>
        public string RunUser 
        { 
            get 
            {
                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<string>() != null);
                #endregion

                // The field is returned as assigned. It is empty until RunUser is set.
                return runUser; 
            } 
            
            set { runUser = value; }
        }

        /// <summary>
        /// Gets or sets the station where the test was performed.
        /// </summary>
        /// <value>The station.</value>
        public string Station { get; set; }

        #endregion // ITestReport Members
    }
}
