/*
 * Checks that HardwareManagementException behaves like a standard exception across its three
 * constructors. The message and inner exception given must come back unchanged, and the
 * constructors that take no inner exception must leave InnerException null.
 */
namespace Gets.UnitTests.BusinessLogic.TestExecutive
{
  using System;
  using Gets.BusinessLogic.HardwareManagement;
  using Microsoft.VisualStudio.TestTools.UnitTesting;

  /// <summary>
  /// Test of HardwareManagementException class
  /// </summary>
  [TestClass]
  public class HardwareManagementExceptionTest
  {
    /// <summary>
    /// A test for constructor HardwareManagementException.
    /// </summary>
    [TestMethod]
    public void TestExecutiveExceptionParameterlessTest()
    {
      // With no arguments, the only observable rule is that InnerException stays null.
      HardwareManagementException target = new HardwareManagementException();

      Assert.IsNull(target.InnerException, "target.InnerException != null");
    }

    /// <summary>
    /// A test for constructor HardwareManagementException.
    /// </summary>
    [TestMethod]
    public void TestExecutiveExceptionOneParameterTest()
    {
      string message = "Test message";

      HardwareManagementException target = new HardwareManagementException(message);

      // The message passed in must come back verbatim through Message, with no prefix or
      // formatting added.
      Assert.AreEqual(message, target.Message, "The message is not match.");
      Assert.IsNull(target.InnerException, "target.InnerException != null");
    }

    /// <summary>
    /// A test for constructor HardwareManagementException.
    /// </summary>
    [TestMethod]
    public void TestExecutiveExceptionTwoParametersTest()
    {
      string message = "Test message";
      InvalidOperationException innerException = new InvalidOperationException("Test the exception");

      HardwareManagementException target = new HardwareManagementException(message, innerException);

      Assert.AreEqual(message, target.Message, "The message is not match.");
      // AreSame checks that the inner exception is stored as the same reference, not wrapped or
      // copied.
      Assert.AreSame(innerException, target.InnerException, "The InnerException is not match.");
    }
  }
}
