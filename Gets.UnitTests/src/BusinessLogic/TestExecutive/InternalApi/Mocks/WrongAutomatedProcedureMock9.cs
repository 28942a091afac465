/*
 * An otherwise correct procedure whose Teardown method takes a bool parameter, whereas the
 * teardown in CorrectAutomatedProcedureMock1 takes none. It is used to check that a teardown with
 * parameters is detected.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System.Diagnostics.CodeAnalysis;

    [Implementation]
    public class WrongAutomatedProcedureMock9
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
        public void Cleanup(bool invalidParameter)
        {
            invalidParameter.GetType();
        }
    }
}
