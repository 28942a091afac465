/*
 * Stands in for the procedure executor. Run checks its arguments through Code Contracts, then
 * either throws TestExecutiveException or returns the ExecutionResult a test stored earlier. A
 * test sets IsExceptionRequired and Result first, then calls Run.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using Gets.BusinessLogic.TestExecutive;
    using Gets.BusinessLogic.TestExecutive.Engines;

    public class AutomatedProcedureExecutorMock : IAutomatedProcedureExecutor
    {
        public bool IsExceptionRequired { get; set; }

        public AutomatedProcedureExecutorMock()
        {
            // These defaults give a passing run with no verification errors and no exception, so a
            // test only sets what it wants to change.
            this.Result = ExecutionResult.Pass;
            this.VerificationResult = new CompilerErrorCollection();
            this.IsExceptionRequired = false;
        }

        public ExecutionResult Result { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", 
            Justification = "This is the test purpose setter")]
        public CompilerErrorCollection VerificationResult { get; set; }

        public Type CheckAutomatedProcedureTypeToRet { get; set; }

        public ExecutionResult Run(Type automatedProcedureType, IEnumerable<object> inputParameters)
        {
            Contract.Requires<ArgumentNullException>(automatedProcedureType != null, "automatedProcedureType");
            Contract.Requires<ArgumentNullException>(inputParameters != null, "inputParameters");
            // A null element breaks this precondition, so a sequence such as { 1, null } is
            // rejected before the mock reads its own settings.
            Contract.Requires<ArgumentException>(inputParameters.All(item => item != null), "inputParameters");

            // The exception flag is checked before Result, so while it is set the stored result is
            // never returned.
            if (this.IsExceptionRequired)
            {
                throw new TestExecutiveException();
            }

            var result = this.Result;
            return result;
        }
    }
}
