/*
 * Runs ExecutionSessionBuilder against a ScriptExecutiveMock whose engine getter returns a
 * ScriptEngineMock, with a LoggerMock for logging. Each test wires these mocks, starts a build
 * with a handle-to-script dictionary from repeatDictionary, and then checks the exception thrown,
 * the BuilderState, or what the ScriptVerified, BuildFinished and BuilderStateChanged handlers
 * captured. Start returns before the build completes, so the tests wait with fixed Thread.Sleep
 * pauses, a spin loop, a ManualResetEvent or an AutoResetEvent before asserting. Most tests dispose the builder
 * through a using block, which also covers disposal while a build is running or has just finished.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive
{
    using System;
    using System.Collections.Generic;
    using Gets.BusinessLogic.TestExecutive;
    using Gets.BusinessLogic.TestExecutive.InternalApi;
    using Gets.UnitTests.BusinessLogic.TestExecutive.Mocks;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Gets.CrosscuttingConcerns;
    using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using System.CodeDom.Compiler;

    /// <summary>
    /// This is a test class for ExecutionSessionBuilderTest and is intended
    /// to contain all ExecutionSessionBuilderTest Unit Tests
    /// </summary>
    [TestClass]
    public class ExecutionSessionBuilderTest
    {
        /// <summary>
        /// Gets a value indicating whether this instance is cancellation requested.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cancellation requested; otherwise, <c>false</c>.
        /// </value>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For initation")]
        public bool IsCancellationRequested { get { return true; } }

        /// <summary>
        /// For code analysis initialization - throws if IsCancellationRequested flag is turned on.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "For initation")]
        public void ThrowIfCancellationRequested()
        {
        }

        /// <summary>
        /// Executions the session builder throws on null script compiler test.
        /// </summary>
        [TestMethod]
        [ExpectedException(
            typeof(ArgumentNullException),
            "A null reference was specified")]
        public void ExecutionSessionBuilderThrowsOnEmptyScriptCompilerTest()
        {
            // Passing null for both the script executive and the logger must make the constructor
            // throw ArgumentNullException, so the using body is never reached.
            using (
                var builder = 
                    new ExecutionSessionBuilder(
                        null,
                        null))
            {
                // Empty
            }
        }

        /// <summary>
        /// Executions the session builder start build throws on null collection test.
        /// </summary>
        [TestMethod]
        [ExpectedException(
            typeof(ArgumentException),
            "collection is empty")]
        public void ExecutionSessionBuilderStartBuildThrowsOnNullCollectionTest()
        {
            IScriptEngine scriptEngineMock = new ScriptEngineMock();
            // The builder gets only the executive mock and reaches the engine mock through its
            // EngineGetterMock delegate; the same wiring repeats in every test below.
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                // A null batch must be refused with ArgumentException; MSTest's ExpectedException
                // matches the exact type unless AllowDerivedTypes is set.
                builder.Start(null);
            }
        }

        /// <summary>
        /// Executions the session builder start build throws on empty collection test.
        /// </summary>
        [TestMethod]
        [ExpectedException(
            typeof(ArgumentException),
            "collection is empty")]
        public void ExecutionSessionBuilderStartBuildThrowsOnEmptyCollectionTest()
        {
            IScriptEngine scriptEngineMock = new ScriptEngineMock();
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                // With a count of 0, repeatDictionary returns an empty dictionary, so an empty
                // batch must be refused the same way as a null one.
                builder.Start(repeatDictionary(string.Empty, 0));
            }
        }

        /// <summary>
        /// Executions the session builder throws on running build test.
        /// </summary>
        [TestMethod]
        [ExpectedException(
            typeof(TestExecutiveException),
            "The build should prohibit start build if build is has already been started")]
        public void ExecutionSessionBuilderThrowsOnRunningBuildTest()
        {
            // Handle 0 is the first key repeatDictionary generates, so the script mock is
            // registered for the first entry of the batch.
            int handle = 0;
            string script = "fileName";
            ScriptMock scriptMock = 
                () =>
                    {
                        // The 50 ms pause keeps each run busy so the first build is still in
                        // progress when the second Start is called.
                        System.Threading.Thread.Sleep(50);
                        return ExecutionResult.ExecutionAborted;
                    };

            var compilerMock = new ScriptEngineMock();
            compilerMock.Scripts.Add(handle, scriptMock);

            IScriptEngine scriptEngineMock = compilerMock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                // Twenty entries start a build, and the second Start follows at once without
                // waiting; it must throw TestExecutiveException because a build is already
                // running, and the using block then disposes the builder mid-build.
                builder.Start(repeatDictionary(script, 20));
                builder.Start(repeatDictionary(script, 1));
            }
        }

        /// <summary>
        /// Executions the session builder generate error list test.
        /// </summary>
        [TestMethod]
        public void ExecutionSessionBuilderGenerateErrorListTest()
        {
            int handle = 0;
            string script = "fileName";
            var error = new CompilerError(
                "0", 10, 20, "errorNumber", "errorText");
            var errorCollection = new CompilerErrorCollection();
            errorCollection.Add(error);
            var mock = new ScriptEngineMock();
            mock.Errors.Add(handle, errorCollection);

            IScriptEngine scriptEngineMock = mock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                bool eventRaised = false;
                var finishedEvent = new System.Threading.ManualResetEvent(false);
                // The handler is attached before Start so that a BuildFinished raised by the
                // running build cannot be missed.
                builder.BuildFinished += (sender, e) =>
                    {
                        eventRaised = true;
                        finishedEvent.Set();
                    };

                builder.Start(repeatDictionary(script, 1));

                // The test waits for BuildFinished to be signalled; it then expects
                // BuildFinished to have fired and the state to be ExecutionFinished even though
                // the only script had a compiler error registered.
                finishedEvent.WaitOne(5000);
                Assert.IsTrue(eventRaised);
                Assert.AreEqual(ExecutionState.ExecutionFinished, builder.BuilderState);
            }
        }

        /// <summary>
        /// Executions the session builder allow cancel build test.
        /// </summary>
        [TestMethod]
        public void ExecutionSessionBuilderAllowCancelBuildTest()
        {
            int handle = 0;
            // A thousand entries with a 50 ms script mock give the build enough work that it is
            // still running when Stop is called.
            string script = "script";
            ScriptMock scriptMock = 
                () =>
                    {
                        System.Threading.Thread.Sleep(50);
                        return ExecutionResult.ExecutionAborted;
                    };

            var compilerMock = new ScriptEngineMock();
            compilerMock.Scripts.Add(handle, scriptMock);
            IScriptEngine scriptEngineMock = compilerMock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                builder.Start(repeatDictionary(script, 1000));
                // The empty loop spins until the state leaves VerificationPending, so Stop is
                // issued only after the build has actually begun.
                while (
                    builder.BuilderState == ExecutionState.VerificationPending)
                {
                }

                builder.Stop();
                // After Stop and a 100 ms pause the state must be Unknown, meaning a cancelled
                // build goes back to Unknown instead of ExecutionFinished.
                System.Threading.Thread.Sleep(100);
                Assert.AreEqual(ExecutionState.Unknown,
                    builder.BuilderState);
            }
        }

        /// <summary>
        /// Executions the session builder creates session test.
        /// </summary>
        [TestMethod]
        public void ExecutionSessionBuilderCreatesSessionTest()
        {
            string script = "fileName";
            // No script or error is registered for handle 0 here, so the build runs on the engine
            // mock's defaults and must still create a session.
            var compilerMock = new ScriptEngineMock();
            IScriptEngine scriptEngineMock = compilerMock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                bool eventRaised = false;
                var finishedEvent = new System.Threading.ManualResetEvent(false);
                builder.BuildFinished += (sender, e) =>
                    {
                        eventRaised = true;
                        finishedEvent.Set();
                    };

                builder.Start(repeatDictionary(script, 1));

                // The test waits for BuildFinished to be signalled before checking that it fired
                // and the state reached ExecutionFinished.
                finishedEvent.WaitOne(5000);
                Assert.IsTrue(eventRaised);
                Assert.AreEqual(ExecutionState.ExecutionFinished, builder.BuilderState);
            }
        }

        /// <summary>
        /// Executions the session builder build one script test.
        /// </summary>
        [TestMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void ExecutionSessionBuilderBuildOneScriptTest()
        {
            // Keys from repeatDictionary start at 0, so the single entry must be reported by
            // ScriptVerified with handle 0.
            int expectedHandle = 0;
            string script = "fileName";

            var mock = new ScriptEngineMock();
            IScriptEngine scriptEngineMock = mock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());

            // -1 lies outside the key range; if ScriptVerified never fires, the assertion sees -1
            // and fails.
            int actualHandle = -1;
            builder.ScriptVerified += 
                (sender, e) => actualHandle = e.Handle;

            // This builder is not in a using block, so it stays undisposed until the explicit
            // Dispose at the end.
            try
            {
                builder.Start(repeatDictionary(script, 1));

                System.Threading.Thread.Sleep(100);
                Assert.AreEqual(
                    expectedHandle,
                    actualHandle);
            }
            finally
            {
                builder.Dispose();
            }
        }

        /// <summary>
        /// Executions the session builder cancel build throws on not running build test.
        /// </summary>
        [TestMethod]
        [ExpectedException(
            typeof(TestExecutiveException),
            "The build should prohibit CancelBuild if build is not been started")]
        public void ExecutionSessionBuilderCancelBuildThrowsOnNotRunningBuildTest()
        {
            var compilerMock = new ScriptEngineMock();
            IScriptEngine scriptEngineMock = compilerMock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                // Stop on a builder that was never started must throw TestExecutiveException.
                builder.Stop();
            }
        }

        /// <summary>
        /// Executions the session builder dispose after start test.
        /// </summary>
        [TestMethod]
        public void ExecutionSessionBuilderDisposeAfterStartTest()
        {
            int handle = 0;
            string script = "fileName";
            ScriptMock scriptMock = 
                () =>
                    {
                        // A 5 ms script keeps single runs short, while the 1000 entries queued
                        // below keep verification going long enough for disposal to land in the
                        // middle of it.
                        System.Threading.Thread.Sleep(5);
                        return ExecutionResult.ExecutionAborted;
                    };

            var compilerMock = new ScriptEngineMock();
            compilerMock.Scripts.Add(handle, scriptMock);

            IScriptEngine scriptEngineMock = compilerMock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                var resetEvent = new System.Threading.AutoResetEvent(false);
                // The handler runs on whichever thread raises the state change; on
                // VerificationInProgress it signals the test thread and then sleeps 20 ms, holding
                // that thread so the state has not moved on when the test reads it.
                builder.BuilderStateChanged += (sender, e) =>
                    {
                        if (e.State == ExecutionState.VerificationInProgress)
                        {
                            resetEvent.Set();

                            // Wait a bit for cancellation
                            System.Threading.Thread.Sleep(20);
                        }
                    };

                builder.Start(repeatDictionary(script, 1000));

                /* 
                 * Wait for Verification state is started. 
                 * Dispose is called, state is Unknown.
                 */
                resetEvent.WaitOne();
                // After the signal the state must read VerificationInProgress; leaving the using
                // block then disposes the builder while verification is still under way.
                Assert.AreEqual(
                    ExecutionState.VerificationInProgress,
                    builder.BuilderState);
            }
        }

        /// <summary>
        /// Executions the session builder clear scripts after execution test.
        /// </summary>
        [TestMethod]
        public void ExecutionSessionBuilderClearScriptsAfterExecutionTest()
        {
            string script = "fileName";
            int handle = 0;
            ScriptMock scriptMock = 
                () =>
                    {
                        System.Threading.Thread.Sleep(5);
                        return ExecutionResult.ExecutionAborted;
                    };

            var compilerMock = new ScriptEngineMock();
            compilerMock.Scripts.Add(handle, scriptMock);
            IScriptEngine scriptEngineMock = compilerMock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                IExecutionSession session = null;
                // The session is taken from CreatedSession in BuildFinished so that it can be
                // started after the build completes.
                builder.BuildFinished += 
                    (sender, e) => session = e.CreatedSession;

                builder.Start(repeatDictionary(script, 1));

                System.Threading.Thread.Sleep(100);
                // ClearCalled is reset after the build, so the final assertion sees only a clear
                // made while the session runs and not one made during building.
                compilerMock.ClearCalled = false;

                // After the 100 ms wait the build must have produced a session and finished,
                // otherwise session.Start below would dereference null.
                Assert.IsNotNull(session);
                Assert.AreEqual(ExecutionState.ExecutionFinished, builder.BuilderState);

                // Starting the session runs the single 5 ms script; after 200 ms the session must
                // be ExecutionFinished and the engine mock's ClearCalled flag set again, showing
                // the engine is cleared once execution ends.
                session.Start();

                System.Threading.Thread.Sleep(200);

                Assert.AreEqual(
                    ExecutionState.ExecutionFinished, session.State);
                Assert.IsTrue(compilerMock.ClearCalled);
            }
        }

        /// <summary>
        /// Disposes the not fail after start test.
        /// </summary>
        [TestMethod]
        public void DisposeNotFailAfterStartTest()
        {
            int handle = 0;
            string script = "fileName";
            var error = new CompilerError("0", 10, 20, "errorNumber", "errorText");
            var errorCollection = new CompilerErrorCollection();
            errorCollection.Add(error);
            var mock = new ScriptEngineMock();
            // Only handle 0 of the batch below has a compiler error registered; the other 49
            // entries use the mock's defaults.
            mock.Errors.Add(handle, errorCollection);

            IScriptEngine scriptEngineMock = mock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                // Fifty entries start a build and the using block disposes it at once with no
                // wait; the test passes as long as neither Start nor Dispose throws on the test
                // thread.
                builder.Start(repeatDictionary(script, 50));
            }
        }

        /// <summary>
        /// Disposes the not fail according exception test.
        /// </summary>
        [TestMethod]
        public void DisposeNotFailAccordingExceptionTest()
        {
            int handle = 0;
            string script = "fileName";
            var error = new CompilerError("0", 10, 20, "errorNumber", "errorText");
            var errorCollection = new CompilerErrorCollection();
            errorCollection.Add(error);
            var mock = new ScriptEngineMock();
            mock.Errors.Add(handle, errorCollection);

            IScriptEngine scriptEngineMock = mock;
            IScriptExecutive scriptExecutiveMock = 
                new ScriptExecutiveMock
                    {
                        EngineGetterMock = () => scriptEngineMock,
                    };
            var builder = 
                new ExecutionSessionBuilder(
                    scriptExecutiveMock,
                    new LoggerMock());
            using (builder)
            {
                // CrashIfVerificationState throws from inside the state-change handler once
                // verification begins; with no ExpectedException, any exception that reaches the
                // test thread through Start, the 100 ms pause or Dispose fails the test.
                builder.BuilderStateChanged += CrashIfVerificationState;

                builder.Start(repeatDictionary(script, 50));
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Repeats the dictionary.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <param name="count">The count.</param>
        /// <returns>New repeat dictionary</returns>
        private static Dictionary<int, string> repeatDictionary(
            string script,
            int count)
        {
            // Keys run from 0 to count-1, each mapped to the same script text; for example count 3
            // gives keys 0, 1 and 2 all holding the same script, and a count of 0 or less returns
            // an empty dictionary.
            var dictionary = new Dictionary<int, string>();
            for (int i = 0; i < count; i++)
            {
                dictionary.Add(i, script);
            }

            return dictionary;
        }

        /// <summary>
        /// Crashes if verification state.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Gets.BusinessLogic.TestExecutive.ExecutionEventArgs"/> instance containing the event data.</param>
        private static void CrashIfVerificationState(object sender, ExecutionEventArgs e)
        {
            // Only VerificationInProgress triggers the throw, so other state changes pass through
            // and the failure is injected exactly when verification starts.
            if (e.State == ExecutionState.VerificationInProgress)
            {
                throw new Exception();
            }
        }
    }
} // Gets.UnitTests.BusinessLogic.TestExecutive
