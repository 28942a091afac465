/*
 * Imitates an execution manager. Start, Pause, Resume and Stop each log their name through
 * registerCall and set State to a fixed value, and Start also copies the test outputs out of
 * TestSequenceReportSharedData, so that property must be assigned before Start. Setters store the
 * value first and then raise a change event, but not always the event named after the property:
 * setting State raises IsExecutedChanged, and setting TestOutputs raises StateChanged. IsExecuted
 * is computed from State.
 */
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;

    using Gets.BusinessLogic.ApplicationLogic;
    using Gets.BusinessLogic.Pam;
    using Gets.BusinessLogic.TestExecutive;

    internal class ExecutionManagerMock : IncomingCallsLogger, IExecutionManager
    {
        #region Fields

        private bool isVerificationFinished;
        private ExecutionState state;
        private string statusInfo = string.Empty;
        private List<ITestOutput> testOutputs;

        #endregion

        #region Construction

        public ExecutionManagerMock()
        {
            this.testOutputs = new List<ITestOutput>();
            this.CompilationErrors = new CompilerErrorCollection();

            // A handler with no visible effect is attached, so the following null check always
            // passes and the event is raised once, with a null sender, during construction.
            this.ExecutionProgressChanged += delegate { string.Empty.GetType(); };
            if (this.ExecutionProgressChanged != null)
            {
                this.ExecutionProgressChanged(null, EventArgs.Empty);
            }
        }

        #endregion

        #region Implementation IExecutionManager Members

        public CompilerErrorCollection CompilationErrors { get; set; }

        public event EventHandler TestOutputChanged;

        public event EventHandler ExecutionProgressChanged;

        public event EventHandler StatusInfoChanged;

        public event EventHandler IsVerificationFinishedChanged;

        public event EventHandler StateChanged;

        public event EventHandler IsExecutedChanged;


        public bool IsVerificationFinished
        {
            get
            {
                return this.isVerificationFinished;
            }

            // The value is stored before the event is raised, so handlers read the new value. The
            // event fires on every set, even when the value is unchanged.
            set
            {
                this.isVerificationFinished = value;
                if (this.IsVerificationFinishedChanged != null)
                {
                    this.IsVerificationFinishedChanged(this, EventArgs.Empty);
                }
            }
        }

        public ExecutionState State
        {
            get
            {
                return this.state;
            }

            // Setting State raises IsExecutedChanged, not StateChanged, because IsExecuted is
            // derived from State. It fires on every set, whatever the old value was.
            set
            {
                this.state = value;
                if (this.IsExecutedChanged != null)
                {
                    this.IsExecutedChanged(this, EventArgs.Empty);
                }
            }
        }

        public string StatusInfo
        {
            get
            {
                string result = this.statusInfo;
                Contract.Ensures(Contract.Result<string>() != null);
                return result;
            }

            set
            {
                this.statusInfo = value;
                if (this.StatusInfoChanged != null)
                {
                    this.StatusInfoChanged(this, EventArgs.Empty);
                }
            }
        }

        public string ResultsFolder
        {
            get
            {
                // Always an empty, non-null string, and there is no setter to change it.
                string result = string.Empty;
                Contract.Ensures(Contract.Result<string>() != null);
                return result;
            }
        }

        public string ExtendedStatusInfo { get; set; }

        public List<ITestOutput> TestOutputs
        {
            get
            {
                return this.testOutputs;
            }

            // Replacing the list raises StateChanged rather than TestOutputChanged. Start bypasses
            // this setter by writing the field and raising TestOutputChanged itself.
            set
            {
                this.testOutputs = value;
                if (this.StateChanged != null)
                {
                    this.StateChanged(this, EventArgs.Empty);
                }
            }
        }

        public void Pause()
        {
            this.registerCall("Pause");
            // Assigning State already raises IsExecutedChanged, and StateChanged is raised after
            // it, so one Pause call fires both events in that order. Resume and Stop do the same.
            this.State = ExecutionState.Paused;
            if (this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }

        public void Resume()
        {
            this.registerCall("Resume");
            this.State = ExecutionState.Executing;
            if (this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }

        public void Start(IDictionary<int, string> collection)
        {
            // The dictionary must be non-null, non-empty and free of null values; only the
            // contract checks read it.
            Contract.Requires<ArgumentNullException>(collection != null, "collection");
            Contract.Requires<ArgumentException>(collection.Any(), "collection");
            Contract.Requires<ArgumentException>(collection.Values.All(i => null != i));
            this.registerCall("Start");
            // ToList copies the report's outputs into a new list, so later changes to the report
            // do not reach testOutputs. If TestSequenceReportSharedData is null this line throws
            // NullReferenceException.
            this.testOutputs = TestSequenceReportSharedData.TestOutputs.ToList();

            // Start raises TestOutputChanged, then IsExecutedChanged through the State setter,
            // then StateChanged.
            if (this.TestOutputChanged != null)
            {
                this.TestOutputChanged(this, EventArgs.Empty);
            }

            this.State = ExecutionState.Executing;

            if (this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }

        public void Stop(bool waitTestCompletion)
        {
            this.registerCall("Stop");
            this.State = ExecutionState.Stopped;
            if (this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region InternalApiMock informations

        public int ExecutionProgress
        {
            get
            {
                int result = this.executionProgress;
                Contract.Ensures(Contract.Result<int>() >= 0 && Contract.Result<int>() <= 100);
                return result;
            }

            // The setter does not clamp the value, so tests must keep it within 0 to 100. For
            // example, setting 150 breaks the getter's postcondition when contract checking is on.
            set
            {
                this.executionProgress = value;
            }
        }

        public bool IsExecuted
        {
            get
            {
                // Completed, Error, Executing, Paused and Stopping count as executed; Stopped and
                // any other state do not. So after Stop, IsExecuted is false, and after Pause it
                // stays true.
                return this.State == ExecutionState.Completed
                    || this.State == ExecutionState.Error
                    || this.State == ExecutionState.Executing
                    || this.State == ExecutionState.Paused ||
                    this.State == ExecutionState.Stopping;
            }
        }

        public ITestSequenceReport TestSequenceReportSharedData { get; set; }

        public int TotalSequenceItemsCount { get; set; }

        #endregion

        #region Fields

        private int executionProgress;

        #endregion
    }
}
