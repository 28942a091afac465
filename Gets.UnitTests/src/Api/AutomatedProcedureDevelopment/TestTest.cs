/*
 * Checks the static Test binding that gives scripts their property and data dictionaries, a logger
 * and waiting. Bind must reject any null argument and must expose the caller's own dictionary
 * instances. After ResetBinding, Properties, Data and both wait methods must throw
 * InvalidOperationException. Because the binding is static, each unbound test resets it first.
 */
using System;
using System.Collections.Generic;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.AutomatedProcedureDevelopment
{
  /// <summary>
  /// The <see cref="TestTest"/> unit tests the <see cref="Test"/> class.
  /// </summary>
  [TestClass]
  public class TestTest
  {
    /// <summary>
    /// Test Bind method works properly.
    /// </summary>
    [TestMethod]
    public void TestBindWorksProperlyTest()
    {
      IDictionary<string, object> properties = new Dictionary<string, object>();
      IDictionary<string, object> data = new Dictionary<string, object>();
      LoggerMock logger = new LoggerMock();

      Test.Bind(properties, data, logger);

      // AreSame requires the very same instances, not copies, so writes through Test.Properties
      // and Test.Data land in the dictionaries the caller holds.
      Assert.AreSame(properties, Test.Properties);
      Assert.AreSame(data, Test.Data);
    }

    /// <summary>
    /// Test Bind method throws exception if the properties parameter is null.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException))]
    public void TestBindThrowsOnNullPropertiesTest()
    {
      IDictionary<string, object> data = new Dictionary<string, object>();
      LoggerMock logger = new LoggerMock();

      // Each null test passes valid values for the other two arguments, so the exception can only
      // come from the one null.
      Test.Bind(null, data, logger);
    }

    /// <summary>
    /// Test Bind method throws exception if the data parameter is null.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException))]
    public void TestBindThrowsOnNullDataTest()
    {
      IDictionary<string, object> properties = new Dictionary<string, object>();
      LoggerMock logger = new LoggerMock();

      Test.Bind(properties, null, logger);
    }

    /// <summary>
    /// Test Bind method throws exception if the logger parameter is null.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException))]
    public void TestBindThrowsOnNullLoggerTest()
    {
      IDictionary<string, object> properties = new Dictionary<string, object>();
      IDictionary<string, object> data = new Dictionary<string, object>();

      Test.Bind(properties, data, null);
    }

    /// <summary>
    /// Test property throws if no source is bound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void TestPropertiesThrowsIfUnbindedTest()
    {
      Test.ResetBinding();
      // The failure is expected from going through Properties while unbound; the key and value
      // written are arbitrary.
      Test.Properties[string.Empty] = 0;
    }

    /// <summary>
    /// Test property throws if no source is bound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void TestDataThrowsIfUnbindedTest()
    {
      Test.ResetBinding();
      Test.Data[string.Empty] = 0;
    }

    /// <summary>
    /// Test Wait(int) method throws If Not Bind.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void TestWaitIntThrowsIfUnbindedTest()
    {
      Test.ResetBinding();
      // Zero milliseconds must still throw, so the missing binding is reported even when no actual
      // wait would be needed.
      Test.WaitMilliseconds(0);
    }

    /// <summary>
    /// Test Wait(TimeSpan) method throws If Not Bind.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void TestWaitTimeSpanThrowsIfUnbindedTest()
    {
      Test.ResetBinding();
      // new TimeSpan(0) is zero ticks, so this repeats the zero-millisecond case for the TimeSpan
      // overload.
      Test.Wait(new TimeSpan(0));
    }
  }
}
