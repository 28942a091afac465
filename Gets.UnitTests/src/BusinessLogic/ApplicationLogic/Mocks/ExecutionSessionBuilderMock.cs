/*
 * Stands in for the script session builder so tests can drive it by hand. Tests subscribe to its
 * three events, call Start and Stop, then raise state-change and build-finished events on demand
 * through ChangeState and Finish. Start raises ScriptVerified at once, and the IsStartCalled and
 * IsStopCalled flags record which calls were made. BuilderState is set only by the test and
 * decides whether Stop throws. Nothing is actually built, and Errors is always empty.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Gets.BusinessLogic.TestExecutive;
using Gets.CrosscuttingConcerns.Extensions;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    public class ExecutionSessionBuilderMock : IExecutionSessionBuilder
    {
        #region Private declarations

        /// <summary>
        /// Backing delegate for ScriptVerified, kept up to date by the custom add and remove
        /// accessors below.
        /// </summary>
        private EventHandler<ScriptVerificationEventArgs> scriptVerified;

        private EventHandler<ExecutionEventArgs> builderStateChanged;

        private EventHandler<BuilderEventArgs> buildFinished;

        /// <summary>
        /// Set by Start and never cleared by the mock; tests reset it through the IsStartCalled
        /// setter.
        /// </summary>
        private bool isStartCalled;

        private bool isStopCalled;

        /// <summary>
        /// Read only by Stop; ChangeState does not update it, so a test must assign it to choose
        /// how Stop behaves.
        /// </summary>
        private ExecutionState builderState;

        #endregion



        #region Public declarations

        #region Events

        /// <summary>Occurs when the validity of a script has been checked. 
        /// This event may occur one or more times.</summary>
        public event EventHandler<ScriptVerificationEventArgs> ScriptVerified
        {
            // Lock-free subscribe: read the current delegate, build the combined list, and store
            // it only if the field still holds what was read; otherwise retry with the newer
            // value, so concurrent subscriptions are not lost.
            add
            {
                var handler = this.scriptVerified;
                EventHandler<ScriptVerificationEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ScriptVerificationEventArgs>)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.scriptVerified, value2, comparand);
                }
                while (handler != comparand);
            }

            // Same compare-and-swap loop using Delegate.Remove; removing a handler that was never
            // added leaves the list unchanged.
            remove
            {
                var handler = this.scriptVerified;
                EventHandler<ScriptVerificationEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ScriptVerificationEventArgs>)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.scriptVerified, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        #endregion



        #region Constructors

        #endregion



        #region Properties

        /// <summary>Gets the execution session builder errors.</summary>
        /// <value>The builder errors.</value>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public CompilerErrorCollection Errors
        {
            get
            {
                // A new empty collection on every read, so anything added to it is not kept and
                // the mock never reports errors.
                return new CompilerErrorCollection();
            }
        }

        /// <summary>Gets or sets a value indicating whether the execution session builder has called initial Start method.</summary>
        /// <value><c>true</c> if the Start method is called; otherwise, <c>false</c>.</value>
        public bool IsStartCalled
        {
            get { return this.isStartCalled; }
            set { this.isStartCalled = value; }
        }
        /// <summary>Gets or sets a value indicating whether the execution session builder has called Stop method.</summary>
        /// <value><c>true</c> if the Stop method is called; otherwise, <c>false</c>.</value>
        public bool IsStopCalled
        {
            get { return this.isStopCalled; }
            set { this.isStopCalled = value; }
        }

        public ExecutionState BuilderState
        {
            get { return this.builderState; }
            set { this.builderState = value; }
        }

        #endregion



        #region Methods

        /// <summary>Begins the creation of an execution session from a script.</summary>
        /// <param name="collection">The collection of pairs of file ID and file text of source scripts.</param>
        /// <exception cref="ArgumentException"><c>collection</c> is <c>null</c> or empty.</exception>
        public void Start(IDictionary<Int32, String> collection)
        {
            // The collection must be non-null and have at least one key; with Code Contracts
            // runtime checking, a violation raises ArgumentException before any event fires.
            Contract.Requires<ArgumentException>(collection != null && collection.Keys.Count > 0);
            // The event is raised before the flag is set, so a handler reading IsStartCalled sees
            // the value from before this call.
            this.scriptVerified.OnEvent(this, new ScriptVerificationEventArgs(0));
            this.IsStartCalled = true;
        }

        /// <summary>Terminates the execution session builder.</summary>
        /// <exception cref="TestExecutiveException">Stop method is called when the builder state is Idle.</exception>
        public void Stop()
        {
            // Set before the state check, so a Stop that throws still counts as called.
            this.IsStopCalled = true;
            // Example: with BuilderState set to Idle, IsStopCalled becomes true and
            // TestExecutiveException is thrown; any other state returns normally.
            if (this.BuilderState == ExecutionState.Idle)
            {
                throw new TestExecutiveException();
            }
        }

        /// <summary>Simulates the builder state changed event.</summary>
        /// <param name="state">The state.</param>
        public void ChangeState(ExecutionState state)
        {
            // Only raises the event; BuilderState keeps its old value.
            this.builderStateChanged.OnEvent(this, new ExecutionEventArgs(state));
        }

        /// <summary>Simulates the build finished event.</summary>
        public void Finish()
        {
            // Raises BuildFinished with null passed to BuilderEventArgs.
            this.buildFinished.OnEvent(this, new BuilderEventArgs(null));
        }
        #endregion
        #endregion




        #region IExecutionSessionBuilder Members


        /// <summary>Occurs when the state of the execution session builder has changed. This event may occur several times.</summary>
        public event EventHandler<ExecutionEventArgs> BuilderStateChanged
        {
            // Same compare-and-swap subscribe loop as ScriptVerified, for the state-changed
            // delegate.
            add
            {
                var handler = this.builderStateChanged;
                EventHandler<ExecutionEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ExecutionEventArgs>)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.builderStateChanged, value2, comparand);
                }
                while (handler != comparand);
            }

            // Compare-and-swap unsubscribe, retried until no other thread changed the field in
            // between.
            remove
            {
                var handler = this.builderStateChanged;
                EventHandler<ExecutionEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<ExecutionEventArgs>)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.builderStateChanged, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>Occurs when the execution session builder stops its work either by completing it, error, or cancellation.</summary>
        public event EventHandler<BuilderEventArgs> BuildFinished
        {
            // Compare-and-swap subscribe for the build-finished delegate.
            add
            {
                var handler = this.buildFinished;
                EventHandler<BuilderEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<BuilderEventArgs>)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.buildFinished, value2, comparand);
                }
                while (handler != comparand);
            }
            // Compare-and-swap unsubscribe for the build-finished delegate.
            remove
            {
                var handler = this.buildFinished;
                EventHandler<BuilderEventArgs> comparand;
                do
                {
                    comparand = handler;
                    var value2 = (EventHandler<BuilderEventArgs>)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.buildFinished, value2, comparand);
                }
                while (handler != comparand);
            }
        }

        #endregion
    }
}
