/*
 * A procedure with no parameterless constructor: its only constructor takes an object, so it
 * cannot be created without an argument. Its Initialization and Execution methods are otherwise
 * well formed.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;

    [Implementation]
    [CLSCompliant(false)]
    public class WrongAutomatedProcedureMock1
    {
        private IGetsFramework getsFramework;

        protected IGetsFramework GetsFramework
        {
            get { return this.getsFramework; }
            set { this.getsFramework = value; }
        }

        public WrongAutomatedProcedureMock1(object someParameter)
        {
            if (someParameter != null)
            {
            }
        }

        [Initialization]
        public void Initialization(IGetsFramework gets)
        {
            this.GetsFramework = gets;
        }

        [Execution]
        public void Execution()
        {
            // Calling ToString on a null handle throws NullReferenceException, so Execution
            // depends on Initialization having run first.
            this.GetsFramework.ToString();
        }
    }
}
