/*
 * Like WrongAutomatedProcedureMock5, except that the Initialization method takes two bools. The
 * initializer therefore has both the wrong number and the wrong type of parameters, while
 * Execution keeps the byte and int signature.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System.Diagnostics.CodeAnalysis;

    [Implementation]
    public class WrongAutomatedProcedureMock6
    {
        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Execute(byte firstParameter, int secondParameter)
        {
            if (firstParameter == 0 && secondParameter == 0)
            {
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [Initialization]
        public void Init(bool state1, bool state2)
        {
            #pragma warning disable 1718
            if (state1 == state2)
            {
            }
            #pragma warning restore 1718
        }
    }
}
