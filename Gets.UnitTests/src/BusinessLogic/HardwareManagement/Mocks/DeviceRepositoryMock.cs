/*
 * Fakes device retrieval and release for unit tests. Each counted GetDevice overload bumps a
 * shared call counter first, then either throws the preset GetDeviceError or returns a fresh
 * DeviceMock. The release methods only throw ReleaseDeviceError when it is set and otherwise do
 * nothing. Settings queries return the list a test preset, while a separate reflection-based
 * GetDevice builds any type with a public parameterless constructor without touching the counter
 * or the preset errors. Tests arrange by setting the error properties and SettingsToReturn, act,
 * then assert on Calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;

using Gets.Api.AutomatedProcedureDevelopment;
using Gets.Api.HardwareDevelopment;

using Gets.BusinessLogic.HardwareManagement;

using Gets.CrosscuttingConcerns.Extensions;

using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;


namespace Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks
{
    /// <summary>
    /// Represents an instance of class DeviceRepositoryMock.
    /// </summary>
    public sealed class DeviceRepositoryMock : IDeviceRepository, IDeviceLifecycleManager
    {
        /// <summary>
        /// Number of calls to this mock.
        /// </summary>
        private int calls;

        /// <summary>
        /// Settings sections to return.
        /// </summary>
        private List<IDeviceSettingsSection> settingsToReturn;

        /// <summary>
        /// Exception to be thrown when GetDevice is called.
        /// </summary>
        private HardwareManagementException getDeviceError;

        /// <summary>
        /// Exception to be thrown when ReleaseDevice is called.
        /// </summary>
        private HardwareManagementException releaseDeviceError;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceRepositoryMock" /> class.
        /// </summary>
        public DeviceRepositoryMock()
        {
            // Starts with an empty, non-null settings list, so QueryDevicesSettings returns an
            // empty sequence until a test supplies sections.
            this.SettingsToReturn = new List<IDeviceSettingsSection>();
        }

        /// <summary>
        /// Gets or sets Calls.
        /// </summary>
        public int Calls
        {
            get { return calls; }
            // The setter lets a test reset the count, for example to zero between arrange and act.
            set { calls = value; }
        }

        /// <summary>
        /// Gets the device at the specified index of the settings.
        /// </summary>
        /// <typeparam name="T">Type of device to get.</typeparam>
        /// <param name="settingsIndex">Index in the settings collection at which the device's settings can be found.</param>
        /// <returns>
        /// Device with the specified type.
        /// </returns>
        T IDeviceRepository.GetDevice<T>(int settingsIndex)
        {
            Contract.Requires<ArgumentOutOfRangeException>(settingsIndex >= 0);

            // The count rises before the error check, so a call that throws is still counted;
            // starting from 0, two calls with GetDeviceError set leave Calls at 2.
            this.Calls++;
            if (this.GetDeviceError != null)
            {
                throw this.GetDeviceError;
            }

            // The as cast yields null when T is not a type that a DeviceMock converts to by
            // reference; settingsIndex plays no part in the result.
            T ret = new DeviceMock() as T;
            Contract.Ensures(Contract.Result<T>() != null);

            return ret;
        }

        /// <summary>
        /// Gets the device with the specified name.
        /// </summary>
        /// <typeparam name="T">Type of device to get.</typeparam>
        /// <param name="deviceName">Name of the requested device.</param>
        /// <returns>
        /// Device with the specified type.
        /// </returns>
        T IDeviceRepository.GetDevice<T>(string deviceName)
        {
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(deviceName));

            // Same counting and failure order as the index overload; the name is checked only for
            // being non-blank.
            this.Calls++;
            if (this.GetDeviceError != null)
            {
                throw this.GetDeviceError;
            }

            T ret = new DeviceMock() as T;
            Contract.Ensures(Contract.Result<T>() != null);

            return ret;
        }

        /// <summary>
        /// Gets the device with the specified name.
        /// </summary>
        /// <param name="deviceName">Name of the requested device.</param>
        /// <returns>
        /// Device with the specified type.
        /// </returns>
        public IDevice GetDevice(string deviceName)
        {
            // Unlike the generic overload, this check accepts a whitespace-only name and rejects
            // only null or empty.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(deviceName));
            this.Calls++;
            if (this.GetDeviceError != null)
            {
                throw this.GetDeviceError;
            }

            IDevice deviceMock = new DeviceMock();
            return deviceMock;
        }

        /// <summary>
        /// Gets the device of the specified type with the specified name.
        /// </summary>
        /// <param name="requestedType">.NET type of the device that should be instantiated.</param>
        /// <param name="settingsIndex">Index in the settings collection at which the device's settings can be found.</param>
        /// <returns>
        /// Instance of the requested type that can be waited for.
        /// </returns>
        IDevice IDeviceLifecycleManager.GetDevice(Type requestedType, int settingsIndex)
        {
            // No argument checks here: requestedType and settingsIndex are ignored, and a
            // DeviceMock is returned whatever type was asked for.
            this.Calls++;
            if (this.GetDeviceError != null)
            {
                throw this.GetDeviceError;
            }

            IDevice deviceMock = new DeviceMock();
            return deviceMock;
        }

        /// <summary>
        /// Gets the device of the specified type with the specified name.
        /// </summary>
        /// <param name="requestedType">Type of device to get.</param>
        /// <param name="deviceName">Name of the requested device.</param>
        /// <returns>
        /// Instance of the requested type that can be waited for.
        /// </returns>
        public IDevice GetDevice(Type requestedType, string deviceName)
        {
            // Both arguments are validated, but the returned object is always a DeviceMock,
            // regardless of requestedType.
            Contract.Requires<ArgumentNullException>(requestedType != null);
            Contract.Requires<ArgumentException>(!string.IsNullOrWhiteSpace(deviceName));

            this.Calls++;
            if (this.GetDeviceError != null)
            {
                throw this.GetDeviceError;
            }

            IDevice deviceMock = new DeviceMock();
            return deviceMock;
        }

        /// <summary>
        /// Gets or sets SettingsToReturn.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        public List<IDeviceSettingsSection> SettingsToReturn
        {
            get { return this.settingsToReturn; }
            // The setter replaces the whole list and accepts null. No copy is made, so the test
            // and callers share the same list instance.
            set { this.settingsToReturn = value; }
        }

        /// <summary>
        /// Gets all available devices settings.
        /// </summary>
        /// <returns>All devices' settings.</returns>
        public IEnumerable<IDeviceSettingsSection> QueryDevicesSettings()
        {
            // The list is handed out as is. Its contracts require that no entry is null and that
            // no two entries share a Name, so a test must not preset duplicates.
            IEnumerable<IDeviceSettingsSection> ret = this.SettingsToReturn;
            Contract.Ensures(Contract.Result<IEnumerable<IDeviceSettingsSection>>() != null);
            Contract.Ensures(Contract.Result<IEnumerable<IDeviceSettingsSection>>().All(v => v != null));
            Contract.Ensures(
                Contract.Result<IEnumerable<IDeviceSettingsSection>>().Count() ==
                Contract.Result<IEnumerable<IDeviceSettingsSection>>().Distinct((s1, s2) => s1.Name == s2.Name).Count());

            return ret;
        }

        /// <summary>
        /// Releases the device.
        /// </summary>
        /// <param name="device">Device to release.</param>
        public void ReleaseDevice(IDevice device)
        {
            Contract.Requires<ArgumentNullException>(device != null);
            // Release leaves Calls unchanged and keeps no record of the device; its only effect is
            // throwing the preset error.
            if (this.ReleaseDeviceError != null)
            {
                throw this.ReleaseDeviceError;
            }
        }

        /// <summary>
        /// Releases the device with the specified name.
        /// </summary>
        /// <param name="deviceName">Name of the device to release.</param>
        public void ReleaseDevice(string deviceName)
        {
            Contract.Requires<ArgumentException>(!String.IsNullOrEmpty(deviceName));
            // Same as the device overload, with the name checked only for null or empty.
            if (this.ReleaseDeviceError != null)
            {
                throw this.ReleaseDeviceError;
            }
        }

        /// <summary>
        /// Gets a device.
        /// </summary>
        /// <param name="requiredType">Type of the device.</param>
        /// <param name="settingsIndex">Settings index.</param>
        /// <returns>The device.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public object GetDevice(Type requiredType, int settingsIndex)
        {
            // Builds requiredType through its public parameterless constructor and returns null
            // when the type has none. settingsIndex, Calls and GetDeviceError are not used, and a
            // null requiredType throws NullReferenceException at the constructor lookup.
            object device = null;
            ConstructorInfo constructor = requiredType.GetConstructor(Type.EmptyTypes);
            if (constructor != null)
            {
                device = constructor.Invoke(new object[0]);
            }

            return device;
        }

        /// <summary>
        /// Releases all devices.
        /// </summary>
        public void ReleaseAllDevices()
        {
            // Shares ReleaseDeviceError with both ReleaseDevice overloads, so setting it makes
            // every release path fail.
            if (this.ReleaseDeviceError != null)
            {
                throw this.ReleaseDeviceError;
            }
        }

        /// <summary>
        /// Gets or sets Exception to be thrown when GetDevice is called.
        /// </summary>
        public HardwareManagementException GetDeviceError
        {
            // Null, the default, lets every counted GetDevice overload succeed; once set, the same
            // instance is thrown on each call until it is cleared.
            get { return this.getDeviceError; }
            set { this.getDeviceError = value; }
        }

        /// <summary>
        /// Gets or sets Exception to be thrown when ReleaseDevice is called.
        /// </summary>
        public HardwareManagementException ReleaseDeviceError
        {
            // Besides both ReleaseDevice overloads, ReleaseAllDevices also reads this error.
            get { return this.releaseDeviceError; }
            set { this.releaseDeviceError = value; }
        }
    }
}
