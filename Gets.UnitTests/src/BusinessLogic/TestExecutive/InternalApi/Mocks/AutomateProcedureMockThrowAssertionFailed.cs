/*
 * A procedure whose Execution calls Assert.Fail through the handle that Init stored, so every run
 * ends in an assertion failure rather than an ordinary exception. Init must run first, or Execute
 * dereferences a null field.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [Implementation]
    public class AutomateProcedureMockThrowAssertionFailed
    {
        private IGetsFramework gets;

        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.AutomatedProcedureDevelopment.IAssert.Fail(System.String)")]
        public void Execute()
        {
            // Fail takes only a message here; the AreEqual calls in the other procedures pass a
            // severity explicitly.
            this.gets.Assert.Fail("Critical Failure");
        }

        [Initialization]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "gets")]
        [CLSCompliant(false)]
        public void Init(IGetsFramework gets)
        {
            this.gets = gets;
        }
    }
}
