/*
 * Checks that each TestExecutiveException constructor keeps what it is given. The parameterless
 * one leaves InnerException null. The message constructor stores the message and no inner
 * exception. The two-argument constructor stores both, and keeps the inner exception by reference.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.TestExecutive
{
    [TestClass]
    public class TestExecutiveExceptionTest
    {
        [TestMethod]
        public void TestExecutiveExceptionParameterlessTest()
        {
            var target = new Gets.BusinessLogic.TestExecutive.TestExecutiveException();

            // Only the inner exception is checked here; the test does not pin the default message.
            Assert.IsNull(target.InnerException, "target.InnerException != null");
        }

        [TestMethod]
        public void TestExecutiveExceptionOneParameterTest()
        {
            var expectedMessage = "Test message";

            var target = new Gets.BusinessLogic.TestExecutive.TestExecutiveException(expectedMessage);

            Assert.AreEqual(expectedMessage, target.Message, "The message is not match.");
            Assert.IsNull(target.InnerException, "target.InnerException != null");
        }

        [TestMethod]
        public void TestExecutiveExceptionTwoParametersTest()
        {
            var expectedMessage = "Test message";
            var expectedInnerException = new System.InvalidOperationException("Test the exception");

            var target = new Gets.BusinessLogic.TestExecutive.TestExecutiveException(expectedMessage, expectedInnerException);

            Assert.AreEqual(expectedMessage, target.Message, "The message is not match.");
            // AreSame is used instead of AreEqual, so the test fails if the constructor wraps or
            // replaces the inner exception instead of keeping the same object.
            Assert.AreSame(expectedInnerException, target.InnerException, "The InnerException is not match.");
        }
    }
}
