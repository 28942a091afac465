/*
 * Checks that HardwareException keeps what its three constructors are given. The parameterless
 * form leaves no inner exception. The message form keeps the text and still has no inner
 * exception. The two-argument form keeps both the text and the exact inner exception object.
 */
using System;
using Gets.Api.HardwareDevelopment;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.HardwareDevelopment
{
    /// <summary>
    /// This is a test class for HardwareExceptionTest and is intended
    /// to contain all HardwareExceptionTest Unit Tests
    /// </summary>
    [TestClass]
    public class HardwareExceptionTest
    {
        /// <summary>
        /// A test for the Constructor with no parameters.
        /// </summary>
        [TestMethod]
        public void HardwareExceptionParameterlessTest()
        {
            // Only the inner exception is checked here; the default message text is not asserted,
            // so any base message passes.
            HardwareException target = new HardwareException();
            Assert.IsNull(target.InnerException, "target.InnerException != null");
        }

        /// <summary>
        /// A test for the Constructor with on parameter.
        /// </summary>
        [TestMethod]
        public void HardwareExceptionOneParameterTest()
        {
            const string Expected = "Test message";
            HardwareException target = new HardwareException(Expected);
            Assert.AreEqual(Expected, target.Message, "The message is not match.");
            Assert.IsNull(target.InnerException, "target.InnerException != null");
        }

        /// <summary>
        /// A test for the Constructor with two parameters.
        /// </summary>
        [TestMethod]
        public void HardwareExceptionTwoParametersTest()
        {
            const string Expected = "Test message";
            Exception expectedEx = new InvalidOperationException("Test the exception");
            HardwareException target = new HardwareException(Expected, expectedEx);
            Assert.AreEqual(Expected, target.Message, "The message is not match.");
            // AreSame compares references, so wrapping or copying the inner exception would fail
            // even if its message matched.
            Assert.AreSame(expectedEx, target.InnerException, "The InnerException is not match.");
        }
    }
}
