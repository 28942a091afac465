/*
 * A procedure whose Initialization takes a bool instead of the framework handle that the valid
 * procedures take. Its Execution matches the byte and int signature of
 * CorrectAutomatedProcedureMock1, and the empty ifs only reference the arguments.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System.Diagnostics.CodeAnalysis;

    [Implementation]
    public class WrongAutomatedProcedureMock5
    {
        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Execute(byte firstParameter, int secondParameter)
        {
            if (firstParameter == 0 && secondParameter == 0)
            {
            }
        }

        [Initialization]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Init(bool state)
        {
            if (state)
            {
            }
        }
    }
}
