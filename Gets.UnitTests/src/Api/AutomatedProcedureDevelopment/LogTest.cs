/*
 * Checks the static Log front end that forwards messages to a bound ILogger. Bind rejects null,
 * and each of Debug, Info, Error, Fatal and Warning throws InvalidOperationException while
 * unbound. Once a LoggerMock is bound, each method must pass its text unchanged to the mock's
 * property for that same level. The binding is static, so the unbound tests clear it explicitly
 * and the forwarding tests each bind a fresh mock.
 */
using System;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.AutomatedProcedureDevelopment
{
  /// <summary>
  /// The <see cref="LogTest"/> unit tests the <see cref="Log"/> class.
  /// </summary>
  [TestClass]
  public class LogTest
  {
    /// <summary>
    /// Test Bind method throws exception if parameter is null.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException))]
    public void LogBindThrowsOnNullTest()
    {
      Log.Bind(null);
    }

    /// <summary>
    /// Test Debug method throws if unbound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void LogDebugThrowsIfUnboundTest()
    {
      // An empty message is enough here, because the call must fail on the missing binding alone,
      // with InvalidOperationException rather than an argument error.
      Log.ResetBinding();
      Log.Debug(string.Empty);
    }

    /// <summary>
    /// Test Info method throws if unbound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void LogInfoThrowsIfUnboundTest()
    {
      Log.ResetBinding();
      Log.Info(string.Empty);
    }

    /// <summary>
    /// Test Error method throws if unbound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void LogErrorThrowsIfUnboundTest()
    {
      Log.ResetBinding();
      Log.Error(string.Empty);
    }

    /// <summary>
    /// Test Fatal method throws if unbound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void LogFatalThrowsIfUnboundTest()
    {
      Log.ResetBinding();
      Log.Fatal(string.Empty);
    }

    /// <summary>
    /// Test Warning method throws if unbound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void LogWarningThrowsIfUnboundTest()
    {
      Log.ResetBinding();
      Log.Warning(string.Empty);
    }

    /// <summary>
    /// Test Debug method sends an information message to the <see cref="ILogger"/>.
    /// </summary>
    [TestMethod]
    public void LogDebugWorksProperly()
    {
      // A new mock per test keeps text captured by earlier tests out of the comparison.
      LoggerMock logger = new LoggerMock();
      Log.Bind(logger);
      // The time of day gives a non-empty text that differs between runs, so the equality check
      // shows that the exact string was passed through.
      string testMessage = DateTime.Now.ToLongTimeString();

      Log.Debug(testMessage);

      // Only DebugText is compared, so a message routed to any other level does not satisfy this
      // check.
      Assert.AreEqual(testMessage, logger.DebugText);
    }

    /// <summary>
    /// Test Info method sends an information message to the <see cref="ILogger"/>.
    /// </summary>
    [TestMethod]
    public void LogInfoWorksProperly()
    {
      LoggerMock logger = new LoggerMock();
      Log.Bind(logger);
      string testMessage = DateTime.Now.ToLongTimeString();

      Log.Info(testMessage);

      Assert.AreEqual(testMessage, logger.InfoText);
    }

    /// <summary>
    /// Test Error method sends an information message to the <see cref="ILogger"/>.
    /// </summary>
    [TestMethod]
    public void LogErrorWorksProperly()
    {
      LoggerMock logger = new LoggerMock();
      Log.Bind(logger);
      string testMessage = DateTime.Now.ToLongTimeString();

      Log.Error(testMessage);

      Assert.AreEqual(testMessage, logger.ErrorText);
    }

    /// <summary>
    /// Test Fatal method sends an information message to the <see cref="ILogger"/>.
    /// </summary>
    [TestMethod]
    public void LogFatalWorksProperly()
    {
      LoggerMock logger = new LoggerMock();
      Log.Bind(logger);
      string testMessage = DateTime.Now.ToLongTimeString();

      // Fatal is checked against its own property, so a Fatal message that reached only ErrorText
      // would fail here.
      Log.Fatal(testMessage);

      Assert.AreEqual(testMessage, logger.FatalText);
    }

    /// <summary>
    /// Test Warning method sends an information message to the <see cref="ILogger"/>.
    /// </summary>
    [TestMethod]
    public void LogWarningWorksProperly()
    {
      LoggerMock logger = new LoggerMock();
      Log.Bind(logger);
      string testMessage = DateTime.Now.ToLongTimeString();

      Log.Warning(testMessage);

      Assert.AreEqual(testMessage, logger.WarningText);
    }
  }
}
