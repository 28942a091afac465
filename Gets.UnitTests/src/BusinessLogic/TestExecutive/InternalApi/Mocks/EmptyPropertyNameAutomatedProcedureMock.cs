/*
 * An otherwise complete procedure whose only TestProperty has an empty name paired with the int 1,
 * used to exercise how property names are checked.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;

    [Implementation]
    [TestProperty("", 1)]
    public class EmptyPropertyNameAutomatedProcedureMock
    {
        [Execution]
        public void Execute()
        {
        }

        [Initialization]
        public void Init()
        {
        }

        [Teardown]
        public void Cleanup()
        {
        }
    }
}
