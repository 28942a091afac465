/*
 * A procedure with three DeviceMock fields marked Required in the three attribute forms (no
 * argument, an int, a string), mixed with plain int fields that carry no attribute. Exec checks
 * that every device field was filled before it ran.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;

    [Implementation]
    public class AutomatedProcedureMock
    {
        [Required]
        public DeviceMock Device0;

        public int Dummy0;

        [Required(1)]
        public DeviceMock Device1;

        [Required("DeviceMock2")]
        public DeviceMock Device2;

        public int Dummy1;

        [Execution]
        public void Exec()
        {
            // The checks run in field order, so with Device0 set and Device1 null the error comes
            // from the second check; every missing device gives the same message.
            if (this.Device0 == null)
            {
                throw new System.InvalidOperationException(Localization.strAutomatedProcedureIsNotInitialized);
            }

            if (this.Device1 == null)
            {
                throw new System.InvalidOperationException(Localization.strAutomatedProcedureIsNotInitialized);
            }

            if (this.Device2 == null)
            {
                throw new System.InvalidOperationException(Localization.strAutomatedProcedureIsNotInitialized);
            }
        }
    }
}
