/*
 * Drives ExecutionSession through its constructor argument checks, its Start, Pause, Resume and
 * Stop commands, and its SessionStateChanged, ScriptExecutionStateChanged and ScriptResultReceived
 * events. Each behavioural test first calls createScriptExecutiveMock to rebuild the shared
 * fields. It then registers one ScriptMock under handle 0 in compilerMock.Scripts, so every handle
 * passed to the session resolves to that script. The tests treat execution as asynchronous: they
 * sleep for a fixed time or block on an AutoResetEvent before reading State or the collected event
 * arguments. Tests that expect an exception depend on it escaping the using block, where the
 * ExpectedException attribute checks its exact type.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using Gets.BusinessLogic.TestExecutive;
    using Gets.BusinessLogic.TestExecutive.InternalApi;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
    using UnitTests.BusinessLogic.HardwareManagement.Mocks;
    using UnitTests.BusinessLogic.TestExecutive.Mocks;
    using UnitTests.BusinessLogic.ApplicationLogic.Mocks;

    [TestClass]
    public class ExecutionSessionTest
    {
        /// <summary>
        /// MSTest builds a new class instance for each test method, so these fields start out null
        /// in every test and are filled only by createScriptExecutiveMock.
        /// </summary>
        private CrosscuttingConcerns.Mocks.LoggerMock loggerMock;
        private GetsFramework getsFrameworkMock;
        private ScriptEngineMock compilerMock;
        private Dictionary<string, object> testPropertiesMock;
        private ScriptExecutiveMock scriptExecutiveMock;

        /// <summary>
        /// Must run before compilerMock.Scripts is touched, because compilerMock is null until this
        /// assigns it; calling it again replaces every field with fresh instances.
        /// </summary>
        private void createScriptExecutiveMock()
        {
            this.loggerMock = new CrosscuttingConcerns.Mocks.LoggerMock();
            this.getsFrameworkMock = new GetsFramework(new AssertMock(), new DeviceRepositoryMock(), this.loggerMock);
            this.testPropertiesMock = new Dictionary<string, object>();
            this.compilerMock = new ScriptEngineMock();
            // Both getters are lambdas that read the fields each time they are called, so the
            // session sees whatever testPropertiesMock and compilerMock hold at that moment rather
            // than the values present when this runs.
            this.scriptExecutiveMock = new ScriptExecutiveMock()
            {
                TestPropertiesGetterMock = () => this.testPropertiesMock,
                EngineGetterMock = () => this.compilerMock
            };
        }        

        #region DUMMIES
        /// <summary>
        /// IsCancellationRequested always returns true and ThrowIfCancellationRequested does
        /// nothing; the suppression keeps them as instance members.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="For initation")]
        public bool IsCancellationRequested => true;

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="For initation")]
        public void ThrowIfCancellationRequested()
        {
        }

        #endregion

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
        public void ExecutionSessionThrowsOnEmptyScriptExecutorTest()
        {
            // The list holds one handle, so the handle check cannot be the failure; the executive
            // and logger arguments are both null here.
            var handles = new List<int>();
            handles.Add(0);

            using (new ExecutionSession(null, handles, null))
            {
            }
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
        public void ExecutionSessionThrowsOnNullHandlesListTest()
        {
            // A real executive is supplied, so the null handle list and the null logger are the
            // only null arguments.
            this.createScriptExecutiveMock();
            using (new ExecutionSession(this.scriptExecutiveMock, null, null))
            {
            }
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "The collection should be more than zero")]
        public void ExecutionSessionThrowsOnEmptyHandlesListTest()
        {
            // The executive and logger are both non-null and the list exists but is empty.
            // ExpectedException matches the exact type by default, so an ArgumentNullException
            // here would fail the test even though it derives from ArgumentException.
            this.createScriptExecutiveMock();
            using (new ExecutionSession(this.scriptExecutiveMock, new List<int>(), new LoggerMock()))
            {
            }
        }

        [TestMethod]
        public void ExecutionSessionChangesStatesTest()
        {
            // Handle 0 repeated 50 times gives about 50 × 5 ms = 250 ms of work. Each 50 ms wait
            // below therefore lands while procedures are still queued, and completion cannot be
            // reached before Stop.
            const int TestProcedureHandle = 0;
            var script = new ScriptMock(() =>
                {
                    Thread.Sleep(5);
                    return ExecutionResult.Failed;
                });
            
            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 50), new LoggerMock()))
            {
                // -- ARRANGE 
                executionSession.Start();
                // After 50 ms roughly ten 5 ms procedures have run, leaving about forty, so the
                // session should still be Running.
                Thread.Sleep(50);
                Assert.AreEqual(ExecutionState.Running, executionSession.State);

                // -- ACT, ASSERT 
                executionSession.Pause();
                // The wait lets the procedure in flight, at most 5 ms long, finish before Paused
                // is checked.
                Thread.Sleep(50);
                Assert.AreEqual(ExecutionState.Paused, executionSession.State);
                
                executionSession.Resume();
                Thread.Sleep(50);
                Assert.AreEqual(ExecutionState.Running, executionSession.State);
                
                // Stop(true) from Running is expected to return the session to NotLaunched rather
                // than Completed.
                executionSession.Stop(true);
                Thread.Sleep(50);
                Assert.AreEqual(ExecutionState.NotLaunched, executionSession.State);
            }            
        }

        [TestMethod]
        public void ExecutionSessionCompleteScriptTest()
        {
            const int TestProcedureHandle = 0;
            // The script returns immediately, so one procedure finishes well inside the 50 ms wait
            // that follows Start.
            var script = new ScriptMock(() => ExecutionResult.Failed);

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);
            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, new List<int> { TestProcedureHandle }, new LoggerMock()))
            {
                executionSession.SessionStateChanged += (sender, e) =>
                    {
                        e = new ExecutionEventArgs(ExecutionState.Completed);
                    };
                // -- ARRANGE 
                executionSession.Start();
                Thread.Sleep(50);
                // With its only procedure done, the session must report Completed on its own.
                Assert.AreEqual(ExecutionState.Completed, executionSession.State);
            }
        }

        [TestMethod]
        public void ExecutionSessionAllowCancelSuspendedThreadTest()
        {
            const int TestProcedureHandle = 0;
            // Handle 0 repeated 200 times gives about 1 s of 5 ms procedures, far longer than the
            // 30 + 60 + 50 ms of waits, so the session never runs out of work.
            var script = new ScriptMock(() =>
                {
                    Thread.Sleep(5);
                    return ExecutionResult.Failed;
                });

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            // this range length exceeds the value of what it is tested below 
            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 200), new LoggerMock()))
            {
                // -- ARRANGE 
                executionSession.Start();
                Thread.Sleep(30);
                Assert.AreEqual(ExecutionState.Running, executionSession.State);

                // -- ACT, ASSERT 
                executionSession.Pause();
                // The 60 ms wait lets the in-flight procedure finish so the pause has taken effect
                // before State is read.
                Thread.Sleep(60);
                Assert.AreEqual(ExecutionState.Paused, executionSession.State);

                // Stop(true) is issued from Paused, not Running, and must still lead to
                // NotLaunched.
                executionSession.Stop(true);
                Thread.Sleep(50);
                Assert.AreEqual(ExecutionState.NotLaunched, executionSession.State);
            }
        }

        [TestMethod]
        public void ExecutionSessionEventsCompletedScriptExecutionTest()
        {
            const int TestProcedureHandle = 0;
            // Failed is used to show that a procedure whose result is Failed still reaches the
            // Completed execution state.
            const ExecutionResult ScriptResult = ExecutionResult.Failed;

            var script = new ScriptMock(() => ScriptResult);

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            var procedureHandles = new List<int>();
            procedureHandles.Add(TestProcedureHandle);
            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, procedureHandles, new LoggerMock()))
            {
                // A single procedure is expected to raise exactly two ScriptExecutionStateChanged
                // events, Running and then Completed, in that order.
                var expectedEventsStates = new List<ExecutionState>()
                {
                    ExecutionState.Running, 
                    ExecutionState.Completed
                };
                var actualEventArgs = new List<ScriptExecutionEventArgs>();
                // The handler appends on whatever thread raises the event; the list is read only
                // after the 50 ms wait.
                executionSession.ScriptExecutionStateChanged += (sender, e) =>
                {
                    actualEventArgs.Add(e);
                };

                // -- ACT 
                executionSession.Start();
                Thread.Sleep(50);

                // -- ASSERT 
                Assert.AreEqual(expectedEventsStates.Count, actualEventArgs.Count);

                // -- the correct order of events 
                Assert.IsTrue(expectedEventsStates.SequenceEqual(actualEventArgs.Select(a => a.State)));
                // Every event must carry the handle of the procedure it reports, here 0.
                Assert.IsTrue(actualEventArgs.Select(h => h.Handle).All(h => h == TestProcedureHandle));
            }
        }

        [TestMethod]
        [ExpectedException(typeof(TestExecutiveException), "The session has already been started")]
        public void ExecutionSessionStartThrowsOnRunningSessionTest()
        {
            const int TestProcedureHandle = 0;
            // Each procedure sleeps 50 ms and ten are queued, so the session is certain to be
            // mid-run when the second Start arrives.
            var script = new ScriptMock(() =>
            {
                Thread.Sleep(50);
                return ExecutionResult.Failed;
            });

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 10), new LoggerMock()))
            {
                executionSession.Start();
                // Start on a session that is already running must throw TestExecutiveException
                // rather than start a second run.
                executionSession.Start();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(TestExecutiveException), "The session has already been started")]
        public void ExecutionSessionStartThrowsOnPausedSessionTest()
        {
            const int TestProcedureHandle = 0;
            var script = new ScriptMock(() => ExecutionResult.Failed);

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 20), new LoggerMock()))
            {
                // -- ARRANGE 
                executionSession.Start();
                // Pause follows Start with no wait, so some of the twenty queued procedures are
                // expected to remain when the session pauses.
                executionSession.Pause();

                // -- ACT, ASSERT 
                executionSession.Start();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(TestExecutiveException), "The session is not in the suspended state")]
        public void ExecutionSessionResumeThrowsOnRunningSessionTest()
        {
            const int TestProcedureHandle = 0;
            var script = new ScriptMock(() => ExecutionResult.Failed);

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            // One instant procedure is enough, because Resume is rejected on any session that is
            // not paused.
            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, new List<int> { TestProcedureHandle }, new LoggerMock()))
            {
                // -- ARRANGE 
                executionSession.Start();

                // -- ACT, ASSERT 
                executionSession.Resume();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(TestExecutiveException), "The session is not running.")]
        public void ExecutionSessionPauseThrowsOnNotRunningSessionTest()
        {
            // No script is registered, because the session is never started and no handle is
            // looked up.
            const int TestProcedureHandle = 0;

            this.createScriptExecutiveMock();
            var procedureHandles = new List<int>();
            procedureHandles.Add(TestProcedureHandle);

            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, procedureHandles, new LoggerMock()))
            {
                // -- ACT, ASSERT 
                executionSession.Pause();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(TestExecutiveException), "The session is not started")]
        public void ExecutionSessionStopThrowsOnNotRunningSessionTest()
        {
            const int TestProcedureHandle = 0;

            this.createScriptExecutiveMock();
            // Enumerable.Repeat(0, 1) yields a one-element sequence, which passes the non-empty
            // handle check.
            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 1), new LoggerMock()))
            {
                // -- ACT, ASSERT 
                executionSession.Stop(true);
            }
        }

        [TestMethod]
        public void ExecutionSessionEventsScriptResultTest()
        {
            const int TestProcedureHandle = 0;
            // Passed is chosen so the assertion shows that the script's own result is forwarded
            // unchanged, not a default value.
            var expectedResult = ExecutionResult.Passed;
            var script = new ScriptMock(() => expectedResult);

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            var procedureHandles = new List<int>();
            procedureHandles.Add(TestProcedureHandle);
            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, procedureHandles, new LoggerMock()))
            {
                // -- ARRANGE 
                ScriptResultEventArgs actualEventArgs = null;
                // If no ScriptResultReceived event arrives within the 50 ms wait, actualEventArgs
                // stays null and the assertion at the end fails with a NullReferenceException.
                executionSession.ScriptResultReceived += (sender, e) =>
                    {
                        actualEventArgs = e;
                    };

                // -- ACT 
                executionSession.Start();
                Thread.Sleep(50);

                // -- ASSERT 
                Assert.AreEqual(TestProcedureHandle, actualEventArgs.Handle);
                Assert.AreEqual(expectedResult, actualEventArgs.Result);
            }
        }

        [TestMethod]
        [ExpectedException(typeof(TestExecutiveException), "The session should throws because completed")]
        public void ExecutionSessionPauseThrowsOnSessionCompletedDuringExecutionTest()
        {
            const int TestProcedureHandle = 0;
            // One procedure that sleeps 50 ms is still executing when both Pause calls are issued
            // back to back.
            var script = new ScriptMock(() =>
                {
                    Thread.Sleep(50);
                    return ExecutionResult.Failed;
                });

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 1), new LoggerMock()))
            {
                // -- ARRANGE 
                executionSession.Start();
                // The first Pause is accepted; the second Pause finds the session no longer
                // running and must raise TestExecutiveException.
                executionSession.Pause();

                // -- ACT, ASSERT 
                executionSession.Pause();
            }
        }

        [TestMethod]
        public void ExecutionSessionCancelImitationForCodeCoverageTest()
        {
            const int TestProcedureHandle = 0;

            var script = new ScriptMock(() => 
                {
                    Thread.Sleep(5);
                    return ExecutionResult.Failed;
                });

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 50), new LoggerMock()))
            {
                // -- ARRANGE 
                EventWaitHandle resetEvent = new AutoResetEvent(false);
                executionSession.SessionStateChanged += (sender, e) =>
                {
                    // Both transitions release the same waiter; any other state leaves it blocked.
                    if (e.State == ExecutionState.Running) 
                    {
                        resetEvent.Set();
                    }
                    else if (e.State == ExecutionState.Paused) 
                    {
                        resetEvent.Set();
                    }
                };

                // -- ACT 
                executionSession.Start();

                // -- ASSERT 
                resetEvent.WaitOne();
                Assert.AreEqual(ExecutionState.Running, executionSession.State);
                executionSession.Pause();
                // WaitOne has no timeout, so the test blocks until the Paused notification is
                // raised.
                resetEvent.WaitOne();
            }
        }

        [TestMethod]
        public void ExecutionSessionDisposeNotFailAfterPauseTest()
        {
            const int TestProcedureHandle = 0;
            var script = new ScriptMock(() =>
            {
                Thread.Sleep(5);
                return ExecutionResult.Failed;
            });

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            // Fifty 5 ms procedures keep the session busy past the 50 ms wait, so Pause is issued
            // mid-run.
            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 50), new LoggerMock()))
            {
                // -- ARRANGE 
                executionSession.Start();
                Thread.Sleep(50);
                Assert.AreEqual(ExecutionState.Running, executionSession.State);
                // Leaving the using block disposes a session that is still paused, and Dispose
                // must not throw.
                executionSession.Pause();
            }
        }

        [TestMethod]
        public void ExecutionSessionDisposeNotFailAccordingExceptionTest()
        {
            const int TestProcedureHandle = 0;
            // Every procedure throws after 1 ms, so each of the 50 queued runs fails with an
            // exception instead of returning a result.
            var script = new ScriptMock(() =>
            {
                Thread.Sleep(1);
                throw new Exception();
            });

            this.createScriptExecutiveMock();
            this.compilerMock.Scripts.Add(TestProcedureHandle, script);

            using (var executionSession = new ExecutionSession(this.scriptExecutiveMock, Enumerable.Repeat(TestProcedureHandle, 50), new LoggerMock()))
            {
                // -- ARRANGE 
                executionSession.Start();
                Thread.Sleep(50);
                // Fifty runs of at least 1 ms each keep the session busy past the 50 ms wait. The
                // session is expected to still report Running with no exception reaching the test,
                // and to dispose cleanly when the using block ends.
                Assert.AreEqual(ExecutionState.Running, executionSession.State);
            }
        }
    }
}
