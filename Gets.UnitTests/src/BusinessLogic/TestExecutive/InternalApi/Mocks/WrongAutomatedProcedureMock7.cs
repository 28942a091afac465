namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Pairs a helper type, ReqType, with a procedure that marks a ReqType field as Required.
    /// ReqType's only constructor takes an int, so it has no parameterless constructor, and unlike
    /// DeviceMock it does not implement IDevice. The procedure's Execution and Initialization are
    /// empty and valid, so the Required field is the only thing that sets it apart from a correct
    /// procedure.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Req")]
    public class ReqType
    {
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "k")]
        public ReqType(int k)
        {
            k.GetType();
        }
    }

    [Implementation]
    public class WrongAutomatedProcedureMock7
    {
        [Required]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Req")]
        public ReqType ReqValue;

        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Execute()
        {
        }

        [Initialization]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Init()
        {
        }
    }
}
