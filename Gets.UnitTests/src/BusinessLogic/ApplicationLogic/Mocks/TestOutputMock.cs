/*
 * Holds the values of one test output in plain fields for tests, with no call logging. The
 * constructor sets TestCasePath and LogFilePath to empty strings and creates an empty properties
 * dictionary. That is what lets their getters promise non-null results from the start, and the
 * string setters reject null. ExecutionState, Result, StartTime and EndTime keep their type
 * defaults until assigned, and ParentReport holds whatever a caller last set.
 */
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    using System;
    using Gets.BusinessLogic.Pam;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    /// <summary>
    /// <para>Represents a test output mock. </para>
    /// </summary>
    internal class TestOutputMock : ProjectArtifactMock, ITestOutput
    {
        /// <summary>
        /// Defaults to the enum's zero value until ExecutionState is set.
        /// </summary>
        private TestExecutionState executionStateMock;

        private TestResult resultMock;

        private string testCasePath;

        /// <summary>
        /// Defaults to DateTime.MinValue until StartTime is set. No shown code relates it to
        /// EndTime.
        /// </summary>
        private DateTime startTimeMock;

        private DateTime endTimeMock;

        private string logFilePath;

        /// <summary>
        /// Created once in the constructor. Callers can change its entries but, with the private
        /// setter, not the dictionary instance itself.
        /// </summary>
        private IDictionary<string, object> testProperties;

        private ITestSequenceReport parentReport;

        /// <summary>
        /// Initializes a new instance of the <see cref="TestOutputMock"/> class.
        /// </summary>
        public TestOutputMock()
        {
            // Assigning through the setters runs their non-null preconditions on the empty
            // strings, which pass.
            this.TestCasePath = string.Empty;
            this.LogFilePath = string.Empty;
            // The dictionary starts empty, so a fresh output reports no properties.
            this.TestProperties = new Dictionary<string, object>();
        }
        
        #region ITestResult Members

        /// <summary>
        /// Gets or sets the execution state of this <see cref="ITestOutput"/>.
        /// </summary>
        /// <value>The execution state.</value>
        public TestExecutionState ExecutionState
        {
            get { return this.executionStateMock; }
            set { this.executionStateMock = value; }
        }
        
        /// <summary>
        /// Gets or sets the execution result of this <see cref="ITestOutput"/>.
        /// </summary>
        /// <value>The execution result.</value>
        public TestResult Result
        {
            get { return this.resultMock; }
            set { this.resultMock = value; }
        }
        
        /// <summary>
        /// Gets or sets the test case path relative to the test sequence.
        /// </summary>
        public string TestCasePath
        {
            get 
            {
                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<string>() != null);
                #endregion

                return testCasePath; 
            }

            set 
            {
                #region Implementation of Design by contract
                // A null path is refused with ArgumentNullException, which keeps the getter's
                // non-null postcondition true.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                #endregion

                testCasePath = value; 
            }
        }

        /// <summary>
        /// Start time of the test case execution.
        /// </summary>
        public DateTime StartTime
        {
            get { return this.startTimeMock; }
            set { this.startTimeMock = value; }
        }

        /// <summary>
        /// End time of the test case execution
        /// </summary>
        public DateTime EndTime
        {
            get { return this.endTimeMock; }
            set { this.endTimeMock = value; }
        }

        /// <summary>
        /// Gets or sets the test log file path for this test step.
        /// </summary>
        /// <value>The log file path.</value>
        public string LogFilePath
        {
            get 
            {
                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<string>() != null);
                #endregion

                return logFilePath; 
            }

            set 
            {
                #region Implementation of Design by contract
                // As with TestCasePath, null is refused so the getter always has a string to
                // return.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                #endregion

                logFilePath = value; 
            }
        }

        /// <summary>
        /// Gets or sets the test properties.
        /// </summary>
        /// <value>The test properties.</value>
        public IDictionary<string, object> TestProperties
        {
            get 
            {
                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<IDictionary<string, object>>() != null);
                #endregion

                return testProperties; 
            }

            // The setter is private, so only the constructor can swap the dictionary.
            private set { testProperties = value; }
        }
        #endregion //ITestResult Members

        /// <summary>
        /// Gets or sets the parent report of this <see cref="ITestOutput" />.
        /// </summary>
        /// <value>
        /// The parent report.
        /// </value>
        public ITestSequenceReport ParentReport
        {
            get 
            {
                #region Implementation of Design by contract
                Contract.Ensures(Contract.Result<ITestSequenceReport>() != null);
                #endregion


                // The field is returned as assigned. It is null until a caller sets ParentReport.
                return parentReport; 
            }

            set { parentReport = value; }
        }
    }
}
