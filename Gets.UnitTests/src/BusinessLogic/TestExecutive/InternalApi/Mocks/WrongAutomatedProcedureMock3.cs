/*
 * A procedure with two methods marked Initialization, both storing the framework handle, beside a
 * single Execution method. It is used to check that more than one initialization entry point is
 * detected; whichever initializer ran last would leave its handle in the field.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;

    [Implementation]
    [CLSCompliant(false)]
    public class WrongAutomatedProcedureMock3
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

        [Initialization]
        public void OtherInitialization(IGetsFramework gets)
        {
            this.GetsFramework = gets;
        }

        [Execution]
        public void Execution()
        {
            this.GetsFramework.ToString();
        }
    }
}
