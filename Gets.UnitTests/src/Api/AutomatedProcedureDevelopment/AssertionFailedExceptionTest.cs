/*
 * Checks that each of the three AssertionFailedException constructors can be called without
 * throwing: with no arguments, with a message, and with a message and inner exception. No property
 * is asserted, so whatever the constructors store is not verified here.
 */
using System.Diagnostics.CodeAnalysis;
using Gets.Api.AutomatedProcedureDevelopment;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.AutomatedProcedureDevelopment
{
  /// <summary>
  /// The <see cref="AssertionFailedExceptionTest"/> unit tests the <see cref="AssertionFailedException"/> class.
  /// </summary>
  [TestClass]
  public class AssertionFailedExceptionTest
  {
    /// <summary>
    /// Parameterless constructor test.
    /// </summary>
    [TestMethod]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "For unit tests")]
    public void AssertionFailedExceptionParameterlessTest()
    {
      // The local exists only to receive the new instance, and the CA1804 suppression above covers
      // it being unused.
      var target = new AssertionFailedException();
    }

    /// <summary>
    /// Message constructor test.
    /// </summary>
    [TestMethod]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "For unit tests")]
    public void AssertionFailedExceptionOneParameterTest()
    {
      var target = new AssertionFailedException(string.Empty);
    }

    /// <summary>
    /// Message and inner exception constructor test.
    /// </summary>
    [TestMethod]
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "For unit tests")]
    public void AssertionFailedExceptionTwoParametersTest()
    {
      // Both an empty message and another AssertionFailedException as the inner exception must be
      // accepted.
      var target = new AssertionFailedException(string.Empty, new AssertionFailedException());
    }
  }
}
