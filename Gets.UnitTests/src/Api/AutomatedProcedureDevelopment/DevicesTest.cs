/*
 * Checks the static Devices lookup. Bind rejects null, and Find by index or by name throws
 * InvalidOperationException while nothing is bound. Once a repository is bound, each Find must be
 * passed to it exactly once. The binding is static and shared by every test, so each test sets or
 * clears it itself rather than relying on run order.
 */
using System;
using Gets.Api.AutomatedProcedureDevelopment;
using Gets.Api.HardwareDevelopment;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.AutomatedProcedureDevelopment
{
  /// <summary>
  /// The <see cref="DevicesTest"/> unit tests the <see cref="Devices"/> class.
  /// </summary>
  [TestClass]
  public class DevicesTest
  {
    /// <summary>
    /// Test Bind method throws exception if parameter is null.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException))]
    public void DevicesBindThrowsOnNullTest()
    {
      Devices.Bind(null);
    }

    /// <summary>
    /// Test get by index property throws if no repository is bound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void DevicesFindIndexThrowsIfUnboundTest()
    {
      // Clearing first keeps this test independent of any repository a previous test left bound.
      Devices.ResetBinding();
      Devices.Find<object>(0);
    }

    /// <summary>
    /// Test get by name property throws if no repository is bound.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(InvalidOperationException))]
    public void DevicesFindNameThrowsIfUnboundTest()
    {
      Devices.ResetBinding();
      Devices.Find<object>("1");
    }

    /// <summary>
    /// Test get by index property works properly.
    /// </summary>
    [TestMethod]
    public void DevicesFindIndexWorksProperly()
    {
      DeviceRepositoryMock source = new DeviceRepositoryMock();
      Devices.Bind(source);
      // Reading the count after Bind leaves out any calls Bind itself makes on the mock, so the
      // assertion requires exactly one more call for a single Find, whatever device comes back.
      var calls = source.Calls;
      Devices.Find<IDevice>(0);
      Assert.AreEqual(calls + 1, source.Calls);
    }

    /// <summary>
    /// Test get by name property works properly.
    /// </summary>
    [TestMethod]
    public void DevicesFindNameWorksProperly()
    {
      DeviceRepositoryMock source = new DeviceRepositoryMock();
      Devices.Bind(source);
      var calls = source.Calls;
      Devices.Find<IDevice>("1");
      Assert.AreEqual(calls + 1, source.Calls);
    }
  }
}
