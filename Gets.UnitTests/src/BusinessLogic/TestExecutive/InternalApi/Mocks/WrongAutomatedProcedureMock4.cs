/*
 * A procedure that has an Implementation attribute and an Initialization method but no method
 * marked Execution, used to check that a procedure without an execution entry point is detected.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;

    [Implementation]
    [CLSCompliant(false)]
    public class WrongAutomatedProcedureMock4
    {
        private IGetsFramework getsFramework;

        protected IGetsFramework GetsFramework
        {
            get { return this.getsFramework; }
            set { this.getsFramework = value; }
        }

        [Initialization]
        public void Initialization(IGetsFramework gets)
        {
            this.GetsFramework = gets;
        }
    }
}
