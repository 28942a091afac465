/*
 * A procedure whose Execution makes two assertions through the handle stored by Init: one that
 * holds at Information severity, then one comparing 1 with 2 at Error severity. Init must run
 * first, or Execute dereferences a null field. It uses the same Implementation name and
 * description as CorrectAutomatedProcedureMock2.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;
    using System.Diagnostics.CodeAnalysis;

    [Implementation(Name = "SpeceficNameAp", Description = "Some description")]
    public class PassWithException
    {
        private IGetsFramework gets;

        [Execution]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Execute()
        {
            this.gets.Assert.AreEqual(1, 1, "Pass", AssertionSeverity.Information);
            // AreEqual(1, 2) does not hold, and its Error severity makes this the step expected to
            // change the run's result.
            this.gets.Assert.AreEqual(1, 2, "Expected to change result", AssertionSeverity.Error);
        }

        [Initialization]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Mock")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "gets", Justification = "Mock")]
        [CLSCompliant(false)]
        public void Init(IGetsFramework gets)
        {
            this.gets = gets;
        }
    }
}
