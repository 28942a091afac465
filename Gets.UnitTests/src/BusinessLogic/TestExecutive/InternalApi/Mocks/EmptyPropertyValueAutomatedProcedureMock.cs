/*
 * An otherwise complete procedure whose only TestProperty, named MyPropert, has a null value, used
 * to exercise how property values are checked.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;

    [Implementation]
    [TestProperty("MyPropert", null)]
    public class EmptyPropertyValueAutomatedProcedureMock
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
