/*
 * An otherwise complete procedure that declares the TestProperty name MyProperty twice, once with
 * an int and once with a string, so discovery meets a duplicated property name.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;

    [Implementation]
    [TestProperty("MyProperty", 1)]
    [TestProperty("MyProperty", "second")]
    public class DuplicatedPropertyValueAutomatedProcedureMock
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
