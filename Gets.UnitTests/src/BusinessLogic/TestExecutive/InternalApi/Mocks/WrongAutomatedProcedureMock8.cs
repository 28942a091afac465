/*
 * An otherwise correct procedure with empty Execution and Initialization methods and two methods,
 * Cleanup and Destroy, both marked Teardown. It is used to check that more than one teardown
 * method is detected, while everything else in the class stays valid.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System.Diagnostics.CodeAnalysis;

    [Implementation]
    public class WrongAutomatedProcedureMock8
    {
        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Execute()
        {
        }

        [Initialization]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Init()
        {
        }

        [Teardown]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Cleanup()
        {
        }

        [Teardown]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Destroy()
        {
        }
    }
}
