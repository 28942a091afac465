/*
 * Same shape as AutomatedProcedureThrowException, but Execution throws a plain System.Exception.
 * This lets tests compare how a general exception is reported against a GetsException or an
 * assertion failure.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [Implementation]
    public class AutomatedProcedureThrowSystemException
    {
        private IGetsFramework gets;

        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.AutomatedProcedureDevelopment.IAssert.Fail(System.String)")]
        public void Execute()
        {
            // The throw is unconditional, so no assertion is ever recorded before the failure.
            throw new Exception("Exception !!!");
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
