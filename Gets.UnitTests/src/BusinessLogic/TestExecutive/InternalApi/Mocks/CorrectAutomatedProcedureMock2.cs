/*
 * The smallest well-formed procedure: an Implementation attribute with an explicit name and
 * description, and one empty parameterless Execution method, with no Initialization or Teardown.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System.Diagnostics.CodeAnalysis;

    [Implementation(Name = "SpeceficNameAp", Description = "Some description")]
    public class CorrectAutomatedProcedureMock2
    {
        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Execute()
        {
        }
    }
}
