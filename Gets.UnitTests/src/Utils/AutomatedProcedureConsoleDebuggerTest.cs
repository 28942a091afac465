/*
 * Runs the console debugger's Main in-process and checks the outcome it prints. Each test builds
 * an argument array. invokeMainMethod then swaps Console.ReadLine for this class's ReadLine, sends
 * standard output to a memory stream, runs Main and returns all captured text. The test searches
 * that text for the localized completion or failure string. Only one procedure assembly is
 * deployed, so the valid case uses it while the other tests pass null, empty, missing, unrelated
 * or surplus arguments.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.BusinessLogic.TestExecutive.InternalApi;
using Selroren.LowLevelAccess.ManagedMemory;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
using Gets.BusinessLogic.TestExecutive.Engines;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using System.Globalization;
using Gets.Api.HardwareDevelopment;

namespace Gets.UnitTests.Utils
{
    /// <summary>
    ///This is a test class for AutomatedProcedureConsoleDebuggerTest and is intended
    ///to contain all AutomatedProcedureConsoleDebuggerTest Unit Tests
    ///</summary>
    [TestClass]
    [DeploymentItem("UnitTests\\CoreUnitTests\\InputData\\Gets.Utils.AutomatedProcedure1.dll", "AutomatedProcedureConsoleDebuggerTestInputs")]
    [DeploymentItem("UnitTests\\CoreUnitTests\\InputData\\GetsSettings.xml")]
    public class AutomatedProcedureConsoleDebuggerTest
    {
        /// <summary>
        /// Used as the lookup name on both Console and this class, so the replacement method here
        /// must keep exactly this name.
        /// </summary>
        private const string methodReplacementName = "ReadLine";
        private const string automatedProcedureName1 = "AutomatedProcedure1";
        /// <summary>
        /// The path is relative to the deployment directory, and its folder matches the output
        /// folder named in the DeploymentItem attribute above.
        /// </summary>
        private const string automatedProcedureFileName1 = "AutomatedProcedureConsoleDebuggerTestInputs\\Gets.Utils.AutomatedProcedure1.dll";
        /// <summary>
        /// No DeploymentItem copies this assembly, so the path does not exist when the tests run.
        /// </summary>
        private const string automatedProcedureFileName3 = "AutomatedProcedureConsoleDebuggerTestInputs\\Gets.Utils.AutomatedProcedure3.dll";

        [SuppressMessage(
            "Microsoft.Usage",
            "CA1801:ReviewUnusedParameters",
            MessageId = "intercept",
            Justification = "Unit test")]
        public static ConsoleKeyInfo ReadKey(bool intercept)
        {
            // Returns a default ConsoleKeyInfo and ignores intercept; the signature mirrors
            // Console.ReadKey(bool).
            return new ConsoleKeyInfo();
        }

        public static string ReadLine()
        {
            return string.Empty;
        }

        /// <summary>
        /// Executes Console.
        /// </summary>
        [TestMethod]
        public void AutomatedProcedureExecutorCheckMainArgsIsNull()
        {
            // Act:
            string actualResults = invokeMainMethod(null);

            // Assert:
            Trace.Write(actualResults);
            // Matching with Contains rather than equality ignores whatever else Main prints around
            // the outcome text.
            if (!actualResults.Contains(Localization.strAPExecutionFailed))
            {
                Assert.Fail();
            }
        }

        /// <summary>
        /// Executes Console with incorrect file path.
        /// </summary>
        [TestMethod]
        public void AutomatedProcedureExecutorCheckMainWrongArgs()
        {
            // Arrange:
            string[] args;
            args = new string[] { string.Empty };

            // Act:
            string actualResults = invokeMainMethod(args);

            // Assert:
            if (!actualResults.Contains(Localization.strAPExecutionFailed))
            {
                Assert.Fail();
            }
        }

        [TestMethod]
        public void AutomatedProcedureExecutorCorrectMainInvoke()
        {
            // Arrange:
            string[] args;
            args = new[] { automatedProcedureFileName1, automatedProcedureName1 };

            // Act:
            string actualResults = invokeMainMethod(args);

            // Assert:
            if (!actualResults.Contains(Localization.strAPExecutionComplete))
            {
                // Passing the captured output as the message puts Main's full console text in the
                // failure report.
                Assert.Fail(actualResults);
            }
        }

        /// <summary>
        /// Executes Console with incorrect file path.
        /// </summary>
        [TestMethod]
        public void AutomatedProcedureExecutorMainInvokeWrongPath()
        {
            // Arrange:
            string[] args;
            args = new[] { automatedProcedureFileName3, automatedProcedureName1 };

            // Act:
            string actualResults = invokeMainMethod(args);

            // Assert:
            if (!actualResults.Contains(Localization.strAPExecutionFailed))
            {
                Assert.Fail();
            }
        }

        /// <summary>
        /// Execute with assembly file parameter which does not contain any AP classes instances.
        /// </summary>
        [TestMethod]
        public void AutomatedProcedureExecutorMainInvokeWrongLibrary()
        {
            // Arrange:
            string[] args;
            // This is a real assembly file on disk, the one that defines int, but it holds no
            // procedure called AutomatedProcedure1.
            args = new[] { typeof(int).Assembly.Location, automatedProcedureName1 };

            // Act:
            string actualResults = invokeMainMethod(args);

            // Assert:
            if (!actualResults.Contains(Localization.strAPExecutionFailed))
            {
                Assert.Fail();
            }
        }

        /// <summary>
        /// Execute with wrong AP instance name parameter.
        /// </summary>
        [TestMethod]
        public void AutomatedProcedureExecutorMainInvokeWrongLibrary2()
        {
            // Arrange:
            string[] args;
            // The name is qualified with int's namespace, as in System.AutomatedProcedure1, which
            // still names no type in that assembly.
            args = new[] { typeof(int).Assembly.Location, string.Format(CultureInfo.CurrentCulture, "{0}.{1}", typeof(int).Namespace, automatedProcedureName1) };

            // Act:
            string actualResults = invokeMainMethod(args);

            // Assert:
            if (!actualResults.Contains(Localization.strAPExecutionFailed))
            {
                Assert.Fail();
            }
        }

        [TestMethod]
        public void AutomatedProcedureExecutorMainInvokeError()
        {
            // Arrange:
            string[] args;
            // The file and name are the valid pair from the complete-run test, so the surplus
            // third argument is the only difference.
            args = new[] { automatedProcedureFileName1, automatedProcedureName1, "wrong parameters" };

            // Act:
            string actualResults = invokeMainMethod(args);

            // Assert:
            if (!actualResults.Contains(Localization.strAPExecutionFailed))
            {
                Assert.Fail();
            }
        }

        #region private methods

        /// <summary>
        /// Executes application and temporarily replaces "Console.ReadLine()" method.
        /// </summary>
        private static string invokeMainMethod(string[] args)
        {
            // Console has one public ReadLine, so the lookup by name is unambiguous. The
            // destination lookup finds this class's ReadLine only because it is public: GetMethod
            // without binding flags returns null for private methods.
            MethodInfo source = typeof(Console).GetMethod(methodReplacementName);
            MethodInfo destination = typeof(AutomatedProcedureConsoleDebuggerTest).GetMethod(methodReplacementName);

            // The using block disposes the replacement whether Main returns or throws.
            using (MethodReplacement methodReplacement = new MethodReplacement(source, destination))
            {
                // preparing stream
                using (MemoryStream stream = new MemoryStream())
                {
                    StreamWriter streamWriter = new StreamWriter(stream);
                    TextWriter originalOut = Console.Out;
                    Console.SetOut(streamWriter);
                    try
                    {
                        ConsoleDebugger.Main(args);
                        // Flush pushes the writer's buffered text into the stream; without it, the
                        // read below could miss output.
                        streamWriter.Flush();
                        // Writing left the position at the end, so it is rewound to read from the
                        // first byte.
                        stream.Position = 0;

                        TextReader textReader = new StreamReader(stream);
                        return textReader.ReadToEnd();
                    }
                    finally
                    {
                        Console.SetOut(originalOut);
                    }
                }
            }
        }

        /// <summary>
        /// Gets IGetsFramework mock.
        /// </summary>
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "Unit test")]
        private static IGetsFramework getGetsFramework()
        {
            // Builds a GetsFramework over an assert mock, a device repository mock and a logger
            // mock, so no real devices or logging sit behind it.
            IAssert assert = new AssertMock();
            IGetsFramework gets = new GetsFramework(assert, new DeviceRepositoryMock(), new LoggerMock());
            return gets;
        }
        #endregion
    }
}
