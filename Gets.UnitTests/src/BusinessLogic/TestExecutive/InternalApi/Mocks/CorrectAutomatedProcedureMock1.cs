/*
 * A well-formed automated procedure with three test properties, an Initialization method that
 * stores the framework handle, an Execution method taking a byte and an int, and a Teardown
 * method. Init must run before Execute, because Execute reads the assert service and the test
 * properties through the stored handle. Static switches let a test make Execute or Cleanup throw,
 * and the static CleanedUp flag records that teardown ran. Being static, these switches are shared
 * by every instance and stay set from one test to the next until a test resets them.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks
{
    using Gets.Api.AutomatedProcedureDevelopment;
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Each TestProperty pairs a name with a typed value (double, int, string). Execute reads each
    /// value back through gets.TestProperties and casts it to that type.
    /// </summary>
    [Implementation]
    [TestProperty("MyDoubleProperty3", 123.456789)]
    [TestProperty("MyIntProperty1", 1)]
    [TestProperty("MyStringProperty2", "SecondProperty")]
    public class CorrectAutomatedProcedureMock1
    {
        #pragma warning disable 169

        private int integerValue;
        private double doubleValue;
        private bool boolValue;
        private CorrectAutomatedProcedureMock1 itself;

        public CorrectAutomatedProcedureMock1()
        {
            this.integerValue = 0;
            this.doubleValue = 0;
            this.boolValue = false;
            this.itself = null;
        }

        private IGetsFramework gets;

        public static bool CleanedUp { get; set; }

        public static bool CleanUpThrowsException { get; set; }

        public static bool ExecutionThrowsException { get; set; }

        [Execution]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "AssertionFailedException")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.AutomatedProcedureDevelopment.IAssert.IsTrue(System.Boolean,System.String,Gets.Api.AutomatedProcedureDevelopment.AssertionSeverity)")]
        [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Api.AutomatedProcedureDevelopment.IAssert.AreNotEqual(System.Int32,System.Int32,System.String,Gets.Api.AutomatedProcedureDevelopment.AssertionSeverity)")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Framework.IAssert.AreNotEqual(System.Int32,System.Int32,System.String,Gets.Framework.AssertionSeverity)")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "Gets.Framework.IAssert.IsTrue(System.Boolean,System.String,Gets.Framework.AssertionSeverity)")]
        public void Execute(byte firstParameter, int secondParameter)
        {
            // This check comes first, so when the switch is set no assertion runs and the
            // procedure fails with InvalidOperationException before it touches the framework
            // handle.
            if (ExecutionThrowsException)
            {
                throw new InvalidOperationException("For test");
            }

            // Assert
            gets.Assert.IsTrue(true, "True", AssertionSeverity.Information);
            // A secondParameter of -1 throws ArgumentException with an inner
            // ArgumentOutOfRangeException, after the first assertion has already been made.
            if (secondParameter == -1)
            {
                throw new ArgumentException("ArgumentException", new ArgumentOutOfRangeException());
            }

            // With secondParameter -2 this asserts that -2 differs from -2, which does not hold;
            // any other value passes.
            gets.Assert.AreNotEqual(secondParameter, -2, "AssertionFailedException", AssertionSeverity.Information);

            this.integerValue.GetType();
            this.doubleValue.GetType();
            this.boolValue.GetType();
            this.itself = new CorrectAutomatedProcedureMock1();

            this.itself.GetType();

            if (firstParameter == 0 && secondParameter == 0)
            {
            }

            // The casts unbox each value to the type its attribute supplied. For example,
            // MyIntProperty1 holds the int 1, so (int) unboxes it and AreEqual(1, 1) holds.
            gets.Assert.AreEqual(1, (int)gets.TestProperties["MyIntProperty1"], "Unexpected value of the MyIntProperty1");
            gets.Assert.AreEqual("SecondProperty", (string)gets.TestProperties["MyStringProperty2"], "Unexpected value of the MyStringProperty2");
            gets.Assert.AreEqual(123.456789, (double)gets.TestProperties["MyDoubleProperty3"], "Unexpected value of the MyDoubleProperty3");
        }

        [Initialization]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "gets", Justification = "Mock")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Mock")]
        [CLSCompliant(false)]
        public void Init(IGetsFramework gets)
        {
            // Stores the handle that Execute depends on; if Execute runs without this step, gets
            // is still null.
            this.gets = gets;
        }

        [Teardown]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void Cleanup()
        {
            // The flag is set before the optional throw, so a test sees CleanedUp true even when
            // teardown fails.
            CleanedUp = true;
            if (CleanUpThrowsException)
            {
                throw new InvalidOperationException("For test");
            }
        }

        #pragma warning restore 169
    }
}
