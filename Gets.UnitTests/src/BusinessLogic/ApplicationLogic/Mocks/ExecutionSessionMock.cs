/*
 * Stands in for a running test session. Start raises, in order, a script execution state change
 * with Preparing, a script result with Pass and a session state change with Ready, and records
 * that it was called. Stop, Pause and Resume only set flags, except that a second Stop throws.
 * TestProperties and RuntimeStorage hand out whatever dictionaries the test placed in
 * TestPropertiesToRet and RuntimeStorageToRet. State always reports Background.
 */
using System;
using System.Collections.Generic;
using Gets.BusinessLogic.TestExecutive;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    public class ExecutionSessionMock : IExecutionSession, IDisposable
    {
        #region Private declarations
        /// <summary>
        /// Backing delegates for the three session events, changed only through the
        /// compare-and-swap accessors.
        /// </summary>
        private EventHandler<ScriptExecutionEventArgs> scriptExecutionStateChanged;

        private EventHandler<ScriptResultEventArgs> scriptResultReceived;

        private EventHandler<ExecutionEventArgs> sessionStateChanged;

        /// <summary>
        /// Call flags that tests read and reset through their public properties; the mock only ever
        /// sets them to true.
        /// </summary>
        private bool isStartCalled;
        private bool isStopCalled;
        private bool isPauseCalled;
        private bool isResumeCalled;
        /// <summary>
        /// These instances are returned as they are by TestProperties and RuntimeStorage, so
        /// changes made by the code under test are visible to the test.
        /// </summary>
        private IDictionary<String, Object> testPropertiesToRet;
        private IDictionary<String, Object> runtimeStorageToRet;

        /// <summary>
        /// Starts with empty dictionaries so TestProperties and RuntimeStorage return null only if
        /// a test assigns null.
        /// </summary>
        public ExecutionSessionMock()
        {
            this.TestPropertiesToRet = new Dictionary<String, Object>();
            this.RuntimeStorageToRet = new Dictionary<String, Object>();
        }
        #endregion



        #region IExecutionSession Members

        /// <summary>Occurs when the execution state of a script has changed. This event may occur several times when
        /// execution has entries into individual steps.</summary>
        public event EventHandler<ScriptExecutionEventArgs> ScriptExecutionStateChanged
        {
            // Lock-free subscribe: combine the new handler with the delegate last read, and retry
            // if another thread changed the field before the swap.
            add
            {
                var handler = this.scriptExecutionStateChanged;
                EventHandler<ScriptExecutionEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ScriptExecutionEventArgs>)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.scriptExecutionStateChanged, value2, comparand);
                }
                while (handler != comparand);
            }
            // Lock-free unsubscribe with the same retry loop; removing an absent handler leaves
            // the list as it was.
            remove
            {
                var handler = this.scriptExecutionStateChanged;
                EventHandler<ScriptExecutionEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ScriptExecutionEventArgs>)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.scriptExecutionStateChanged, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>Occurs when the execution result of a script has been finalized.</summary>
        public event EventHandler<ScriptResultEventArgs> ScriptResultReceived
        {
            // Compare-and-swap subscribe for the script-result delegate.
            add
            {
                var handler = this.scriptResultReceived;
                EventHandler<ScriptResultEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ScriptResultEventArgs>)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.scriptResultReceived, value2, comparand);
                }
                while (handler != comparand);
            }
            // Compare-and-swap unsubscribe for the script-result delegate.
            remove
            {
                var handler = this.scriptResultReceived;
                EventHandler<ScriptResultEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ScriptResultEventArgs>)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.scriptResultReceived, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>Occurs when the execution state of the current session has changed. This event may occur several times.</summary>
        public event EventHandler<ExecutionEventArgs> SessionStateChanged
        {
            // Compare-and-swap subscribe for the session-state delegate.
            add
            {
                var handler = this.sessionStateChanged;
                EventHandler<ExecutionEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ExecutionEventArgs>)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.sessionStateChanged, value2, comparand);
                }
                while (handler != comparand);
            }
            // Compare-and-swap unsubscribe for the session-state delegate.
            remove
            {
                var handler = this.sessionStateChanged;
                EventHandler<ExecutionEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ExecutionEventArgs>)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.sessionStateChanged, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        #endregion

        #region IExecutionSession Members


        /// <summary>Gets or sets a value indicating whether the execution session has called start method.</summary>
        /// <value><c>true</c> if the Start method is called; otherwise, <c>false</c>.</value>
        public bool IsStartCalled
        {
            get { return this.isStartCalled; }
            set { this.isStartCalled = value; }
        }
        /// <summary>Gets or sets a value indicating whether the execution session has called Stop method.</summary>
        /// <value><c>true</c> if the Stop method is called; otherwise, <c>false</c>.</value>
        public bool IsStopCalled
        {
            get { return this.isStopCalled; }
            set { this.isStopCalled = value; }
        }
        /// <summary>Gets or sets a value indicating whether the execution session has called Pause method.</summary>
        /// <value><c>true</c> if the Pause method is called; otherwise, <c>false</c>.</value>
        public bool IsPauseCalled
        {
            get { return this.isPauseCalled; }
            set { this.isPauseCalled = value; }
        }
        /// <summary>Gets or sets a value indicating whether the execution session has called Resume method.</summary>
        /// <value><c>true</c> if the Resume method is called; otherwise, <c>false</c>.</value>
        public bool IsResumeCalled
        {
            get { return this.isResumeCalled; }
            set { this.isResumeCalled = value; }
        }

        public IDictionary<String, Object> TestPropertiesToRet
        {
            get { return this.testPropertiesToRet; }
            set { this.testPropertiesToRet = value; }
        }

        public IDictionary<String, Object> RuntimeStorageToRet
        {
            get { return this.runtimeStorageToRet; }
            set { this.runtimeStorageToRet = value; }
        }

        /// <summary>Gets the execution state.</summary>
        /// <value>The execution state.</value>
        public ExecutionState State
        {
            // Constant: Start, Stop, Pause and Resume do not change it.
            get { return ExecutionState.Background; }
        }

        /// <summary>Start execution session.</summary>
        public void Start()
        {
            // Each event is raised only when it has subscribers; with none, Start just sets the
            // flag.
            if (this.scriptExecutionStateChanged != null) 
                this.scriptExecutionStateChanged(this, new ScriptExecutionEventArgs(0, ExecutionState.Preparing));
            if (this.scriptResultReceived != null) 
                this.scriptResultReceived(this, new ScriptResultEventArgs(0, ExecutionResult.Pass));
            // Set after the two script events but before the Ready event, so only the Ready
            // handler sees IsStartCalled as true on a first Start.
            this.IsStartCalled = true;
            if (this.sessionStateChanged != null)
                this.sessionStateChanged(this, new ExecutionEventArgs(ExecutionState.Ready));
        }

        /// <summary>Stops the execution session.</summary>
        /// <param name="waitTestCompletion">Whether to wait for the test completion.</param>
        /// <exception cref="TestExecutiveException">Occurs when Stop has already been called.</exception>
        public void Stop(bool waitTestCompletion)
        {
            // The first Stop sets the flag and the second throws. A test that sets IsStopCalled to
            // true beforehand makes the first Stop throw. The waitTestCompletion argument has no
            // effect.
            if (this.isStopCalled)
                throw new TestExecutiveException();
            this.IsStopCalled = true;
        }

        /// <summary>
        /// Only records the call; no event is raised, and repeated calls are allowed.
        /// </summary>
        public void Pause()
        {
            this.IsPauseCalled = true;
        }

        /// <summary>
        /// Only records the call; it does not depend on Pause having been called.
        /// </summary>
        public void Resume()
        {
            this.IsResumeCalled = true;
        }

        /// <summary>Gets the test properties.</summary>
        /// <value>The test properties for read.</value>
        public IDictionary<String, Object> TestProperties
        {
            get
            {
                // Returns the same instance each time, not a copy.
                return this.testPropertiesToRet;
            }
        }

        public IDictionary<String, Object> RuntimeStorage
        {
            get
            {
                return this.runtimeStorageToRet;
            }
        }

        /// <summary>
        /// Does nothing; the name is ignored.
        /// </summary>
        public void SetLogFileName(string name)
        {
        }

        /// <summary>
        /// Nothing is released, and the flags and dictionaries stay as they were, so the mock
        /// remains usable afterwards.
        /// </summary>
        public void Dispose()
        {

        }
        #endregion
    }
}
