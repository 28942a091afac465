/*
 * A procedure with two methods marked Execution, Execution1 and Execution2, beside one valid
 * Initialization, used to check that more than one execution entry point is detected. Both bodies
 * read the handle that Initialization stores.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;

    [Implementation]
    [CLSCompliant(false)]
    public class WrongAutomatedProcedureMock2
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

        [Execution]
        public void Execution1()
        {
            this.GetsFramework.ToString();
        }

        [Execution]
        public void Execution2()
        {
            this.GetsFramework.ToString();
        }
    }
}
