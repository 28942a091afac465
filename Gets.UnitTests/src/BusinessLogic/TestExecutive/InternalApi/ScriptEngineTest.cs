/*
 * Exercises AutomatedProcedureEngine against a mock executor, device repository and logger, and
 * each test builds a fresh engine so no state carries between tests. The engine works by handle.
 * Check verifies a script text and, when it passes, registers it under the handle. Interpret runs
 * the registered procedure through the executor and returns its ExecutionResult, and Clear drops
 * the registered handles. Before building the engine, tests set the mock's VerificationResult,
 * CheckAutomatedProcedureTypeToRet, Result and IsExceptionRequired to steer which path is taken.
 * Interpret on a handle that was never checked successfully, or that was cleared, is expected to
 * throw ArgumentException.
 */
using System;
using System.CodeDom.Compiler;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.BusinessLogic.TestExecutive;
using Gets.BusinessLogic.TestExecutive.Engines;
using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;

namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi
{
    /// <summary>
    /// This is a test class for ScriptEngineInternalApi and is intended
    /// to contain all ScriptEngineInternalApi Unit Tests
    /// </summary>
    [TestClass]  
    public class ScriptEngineTest
    {
        /// <summary>
        ///A test throw exception on initializing a ApplicationEngine 
        ///with NULL AutomatedProcedureExecutor.
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]  
        public void ScriptEngineThrowsOnNullAutomatedProcedureExecutorTest()
        {
            // The null executor is expected to be rejected with ArgumentNullException at
            // construction, so in a passing test the GetType call after it is never reached.
            AutomatedProcedureEngine target = new AutomatedProcedureEngine(null,new DeviceRepositoryMock(),new LoggerMock());
            target.GetType();
        }

        /// <summary>
        ///A test throw exception on initializing a ApplicationEngine 
        ///with NULL Logger.
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "A null reference was specified")]
        public void ScriptEngineThrowsOnNullLoggerTest()
        {
            // Executor and repository are valid mocks here, so the null logger is the one argument
            // under test.
            AutomatedProcedureEngine target = new AutomatedProcedureEngine(new AutomatedProcedureExecutorMock(), new DeviceRepositoryMock(),null);
            target.GetType();
        }

        /// <summary>
        ///A test trace actions -> check, interpret and clear, on not initilized Script
        ///</summary>
        [TestMethod]
        public void ScriptEngineTraceActionsTest()
        {
            // Handle 0 is only a key: Check stores the script under it and Interpret looks it up
            // by the same value.
            const int handle = 0;
            LoggerMock logger = new LoggerMock();
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            // An empty CompilerErrorCollection has HasErrors false, which these tests treat as a
            // valid script; CheckAutomatedProcedureTypeToRet gives the procedure type the mock
            // returns for it.
            executor.VerificationResult = new CompilerErrorCollection(); //The Script is valid
            executor.CheckAutomatedProcedureTypeToRet = typeof(CorrectAutomatedProcedureMock1);
            executor.Result = ExecutionResult.Passed; //MOCK sets result value

            // The logger is kept in a local so that its call counter can be read after the engine
            // has run.
            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor, new DeviceRepositoryMock(),logger);

            // The results of Check, Interpret and Clear are not examined here; the test only needs
            // each step to run.
            target.Check(handle, "cAll procedure");
            target.Interpret(handle);
            // Any Debug count above zero passes, so this does not prove that each of the three
            // steps wrote its own trace.
            target.Clear();

            // Check if all traces of  EngineBase are done
            Assert.IsTrue(logger.CountOfDebugMethodCalls > 0);
        }

        /// <summary>
        ///A test call interpret method with invalid handle. The ScriptEngine must throw exception. 
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "Interpret method shall throws on not found handle")]
        public void ScriptEngineInterpretThrowsOnNotFoundHandleTest()
        {
            // No Check has been called on this engine, so handle 0 is unknown to it.
            const int handle = 0; //the handle is unknonw
            AutomatedProcedureEngine target = new AutomatedProcedureEngine(new AutomatedProcedureExecutorMock(), new DeviceRepositoryMock(), new LoggerMock());

            target.Interpret(handle);
        }

        /// <summary>
        ///A test call interpret method with correct handle. 
        ///Expects that method will be executed and no exception will be made 
        ///</summary>
        [TestMethod]
        public void ScriptEngineInterpretSuccessfullyExecutedTest()
        {
            const int handle = 0;
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            executor.VerificationResult = new CompilerErrorCollection(); //The Script is valid
            executor.CheckAutomatedProcedureTypeToRet = typeof(CorrectAutomatedProcedureMock1);
            executor.Result = ExecutionResult.Passed; //MOCK sets result value

            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor, new DeviceRepositoryMock(), new LoggerMock());

            //Check shall give correct handle
            CompilerErrorCollection verificationResult = target.Check(handle, "Call procedure");
            // A check without errors is what makes handle 0 known, and the Interpret below depends
            // on it.
            Assert.IsFalse(verificationResult.HasErrors);
            
            //Interpet the procedure 
            ExecutionResult result = target.Interpret(handle);
            // The engine is expected to pass the mock executor's Result, Passed, straight back.
            Assert.AreEqual(ExecutionResult.Passed, result);

            // Clear drops handle 0, so the second Check below has to register it again from
            // scratch.
            target.Clear();

            // Two calls with mixed-case keywords, separated by an empty line, are expected to
            // verify without errors while the mock's VerificationResult stays empty.
            verificationResult = target.Check(handle, "cAlL procedure" + Environment.NewLine + Environment.NewLine + "CAlL procedure");
            Assert.IsFalse(verificationResult.HasErrors);
            result = target.Interpret(handle);
            Assert.AreEqual(ExecutionResult.Passed, result);
        }

        /// <summary>
        ///A test call interpret method with not found handle. 
        ///Expects that method will be executed and ArgumentException will be thrown
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "Interpret method shall throws on not found handle")]
        public void ScriptEngineInterpretThrowsOnNotFoundHandleAfterClearingTest()
        {
            const int handle = 0;
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            executor.VerificationResult = new CompilerErrorCollection(); //The Script is valid
            executor.CheckAutomatedProcedureTypeToRet = typeof(CorrectAutomatedProcedureMock1);

            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor, new DeviceRepositoryMock(), new LoggerMock());

            //Check shall give correct handle
            CompilerErrorCollection verificationResult = target.Check(handle, "Call procedure");
            Assert.IsFalse(verificationResult.HasErrors);

            // Clear removes the handle that the successful Check just registered, so the following
            // Interpret is expected to throw ArgumentException.
            target.Clear();
            //Interpet the procedure 
            target.Interpret(handle);
        }

        /// <summary>
        ///A test call interpret method and expects that automated procedure will return 
        ///that time is expired (Fail). 
        ///Expects that method will be executed and Fail status will be returned.
        ///</summary>
        [TestMethod]
        public void ScriptEngineInterpretReturnsFailResultTest()
        {
            const int handle = 0;
            ExecutionResult expectedResult = ExecutionResult.Failed;
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            executor.VerificationResult = new CompilerErrorCollection(); //The Script is valid
            executor.CheckAutomatedProcedureTypeToRet = typeof(CorrectAutomatedProcedureMock1);
            executor.Result = ExecutionResult.Failed; //MOCK sets time expired

            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor, new DeviceRepositoryMock(), new LoggerMock());

            //Check Script returns right handle 
            CompilerErrorCollection verificationResult = target.Check(handle, "Call procedure");
            Assert.IsFalse(verificationResult.HasErrors);

            //Interpet the procedure 
            ExecutionResult result = target.Interpret(handle);

            // The first run returns Failed, taken from the mock's Result.
            Assert.AreEqual(expectedResult, result);
            // The mock result is switched to Aborted, so the second Interpret on the same handle
            // is expected to report Aborted.
            executor.Result = ExecutionResult.Aborted;

            result = target.Interpret(handle);

            Assert.AreEqual(ExecutionResult.Aborted, result);
        }

        /// <summary>
        ///A test call interpret method  with notexisted handle. 
        ///Expects that method will be executed and exception is going to be thrown
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "Interpret method shall throws on not found handle")]
        public void ScriptEngineInterpretThrowsOnNotFoundHandleAfterFailInvalidScriptCheckingTest()
        {
            const int handle = 0;
            // No mock results are set here, so the test relies on the text itself being reported
            // as invalid.
            AutomatedProcedureEngine target = new AutomatedProcedureEngine(new AutomatedProcedureExecutorMock(), new DeviceRepositoryMock(), new LoggerMock());

            CompilerErrorCollection verificationResult = target.Check(handle, "Call ?procedure");

            // A Check with errors must not register the handle, so Interpret is expected to throw.
            Assert.IsTrue(verificationResult.HasErrors);
            target.Interpret(handle);
        }

        /// <summary>
        ///A test call interpret method  with not existed handle. 
        ///Expects that method will be executed and exception is going to be thrown
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "Interpret method shall throws on not found handle")]
        public void ScriptEngineInterpretThrowsOnNotFoundHandleAfterFailEmptyScriptCheckingTest()
        {
            const int handle = 0;
            AutomatedProcedureEngine target = new AutomatedProcedureEngine(new AutomatedProcedureExecutorMock(), new DeviceRepositoryMock(), new LoggerMock());

            // A script made only of spaces and a line break is expected to produce errors, just
            // like a malformed one.
            CompilerErrorCollection verificationResult = target.Check(handle, "   " + Environment.NewLine + "    ");

            Assert.IsTrue(verificationResult.HasErrors);
            target.Interpret(handle);
        }

        /// <summary>
        ///A test call interpret method  with not found handle (fail chheck).
        ///Expects that method will be executed and exception is going to be thrown
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "Interpret method shall throws on not found handle")]
        public void ScriptEngineInterpretThrowsOnNotFoundHandleAfterFailCheckingTest()
        {
            const int handle =0;
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            // One CompilerError makes HasErrors true, and the procedure type is null; the test
            // expects Check to report errors even though the text matches the passing tests.
            executor.VerificationResult = new CompilerErrorCollection(); //Script is invalid
            executor.CheckAutomatedProcedureTypeToRet = null; //Script is invalid
            executor.VerificationResult.Add(new CompilerError()); //Script is invalid

            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor, new DeviceRepositoryMock(), new LoggerMock());

            //Check Script returns right handle 
            CompilerErrorCollection verificationResult = target.Check(handle,"Call procedure");

            Assert.IsTrue(verificationResult.HasErrors);
            target.Interpret(handle);
        }

        /// <summary>
        ///A test call interpret method  with not found handle.
        ///Expects that method will be executed and exception is going to be thrown
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "Interpret method shall throws on not found handle")]
        public void ScriptEngineInterpretThrowsOnNotFoundHandleAfterInvalidScriptFailChecking2Test()
        {
            const int handle = 0;
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            executor.VerificationResult = new CompilerErrorCollection(); //Script is invalid
            executor.VerificationResult.Add(new CompilerError()); //Script is invalid 

            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor, new DeviceRepositoryMock(), new LoggerMock());

            // This text lacks the call keyword and the mock also returns an error, so Check is
            // expected to fail and leave handle 0 unregistered.
            CompilerErrorCollection verificationResult = target.Check(handle, "procedure procedure");
            Assert.IsTrue(verificationResult.HasErrors);

            target.Interpret(handle);
        }

        /// <summary>
        ///A test call interpret method  with not found handle.
        ///Expects that method will be executed and exception is going to be thrown
        ///</summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "Interpret method shall throws on not found handle")]
        public void ScriptEngineInterpretThrowsOnNotFoundHandleAfterInvalidScriptFailChecking3Test()
        {
            const int handle =0;
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            executor.VerificationResult = new CompilerErrorCollection(); //Script is invalid
            executor.VerificationResult.Add(new CompilerError()); //Script is invalid

            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor,new DeviceRepositoryMock(), new LoggerMock());

            // This is the same case as the previous test, with a one-word script.
            CompilerErrorCollection verificationResult = target.Check(handle, "procedure");
            Assert.IsTrue(verificationResult.HasErrors);

            target.Interpret(handle);
        }

        /// <summary>
        ///A test call interpret method and expects that Executor throw exception. 
        ///Expects that method will be executed and Fail status will be returned.
        ///</summary>
        [TestMethod]
        public void ScriptEngineInterpretReturnsFailAfterExceptionInExecutorResultTest()
        {
            const int handle = 0;
            ExecutionResult expectedResult = ExecutionResult.Failed;
            AutomatedProcedureExecutorMock executor = new AutomatedProcedureExecutorMock();
            executor.VerificationResult = new CompilerErrorCollection(); //The Script is valid
            executor.CheckAutomatedProcedureTypeToRet = typeof(CorrectAutomatedProcedureMock1);
            // The mock is told to throw during execution; this test declares no ExpectedException,
            // so the engine must contain the exception and return Failed.
            executor.IsExceptionRequired = true; //Automated Procedure Exception is expected 

            AutomatedProcedureEngine target = new AutomatedProcedureEngine(executor, new DeviceRepositoryMock(), new LoggerMock());

            //Check Script returns right handle 
            CompilerErrorCollection verificationResult = target.Check(handle, "Call procedure");
            Assert.IsFalse(verificationResult.HasErrors);

            //Interpet the procedure 
            ExecutionResult result = target.Interpret(handle);

            Assert.AreEqual(expectedResult, result);

        }
    }
}
