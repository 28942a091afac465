/*
 * A procedure whose Execution throws GetsException without touching the framework, so tests can
 * see how a domain exception raised inside a procedure is reported. Init stores the handle, but
 * Execute never reads it.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using Gets.CrosscuttingConcerns;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [Implementation]
    public class AutomatedProcedureThrowException
    {
        private IGetsFramework gets;

        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.AutomatedProcedureDevelopment.IAssert.Fail(System.String)")]
        public void Execute()
        {
            // The throw is unconditional, so every run of this procedure fails the same way, with
            // no assertion recorded first.
            throw new GetsException("Gets exception !!!");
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
