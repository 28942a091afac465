/*
 * Provides a factory type that meets every rule FactoryInfo.Extract enforces, so tests can use its
 * attribute, interface and implicit default constructor as the known-good case.
 */
namespace Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks
{
  using System;
  using Gets.Api.HardwareDevelopment;
  using Gets.Utils.DummyDeviceInterfaces;

  /// <summary>
  /// Mock for IDeviceFactory that should be treated as a factory
  /// </summary>
  [DeviceFactoryAttribute(typeof(IDummyDevice))]
  public class DeviceFactoryGoodMock : IDeviceFactory
  {
    /// <summary>
    /// Creates the device for specified targetType
    /// </summary>
    /// <param name="settings">Device settings</param>
    /// <param name="logger">Logger to log events</param>
    /// <param name="deviceProvider">Provider for collaborative devices</param>
    /// <returns>IDevice object where device implementation is encapsulated</returns>
    /// <exception cref="HardwareException">Device can't be created</exception>
    public IDevice Create(IDeviceSettingsSection settings, Gets.CrosscuttingConcerns.ILogger logger, IDeviceProvider deviceProvider)
    {
      // The tests only inspect this type's metadata and never ask it to build a device, so Create
      // is left throwing.
      throw new NotImplementedException();
    }
  }
}
