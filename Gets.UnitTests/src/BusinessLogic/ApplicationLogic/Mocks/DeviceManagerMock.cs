/*
 * Stands in for IDeviceManager with one root device built from settings mocks, and records whether
 * the dashboard open and close methods were called so tests can assert on them. The root list is
 * shared by RootDevices and RootDevicesMock, so a test that edits the list through RootDevicesMock
 * changes what RootDevices returns. OpenDashboard only passes its preconditions once a test has
 * given some root device a dashboard setting with the requested name.
 */
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;

    using Gets.Api.HardwareDevelopment;
    using Gets.BusinessLogic.ApplicationLogic;
    using Gets.CrosscuttingConcerns;
    using Gets.CrosscuttingConcerns.Extensions;
    using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
    using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
    using Gets.UnitTests.CrosscuttingConcerns.Mocks;

    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "All instances where the code is coupled to a lot of classes, are all in the same namespace, and therefore they are logically nicely encapsulated.")]
    public class DeviceManagerMock : IDeviceManager
    {
        public DeviceManagerMock()
        {
            // The two name/value pairs become the settings of the root device's section mock.
            SettingsValueMock[] svms =
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };

            // The section is built with an empty array of nested section mocks, so this root has
            // nothing beneath it.
            DeviceSettingsSectionMock dssMock = new DeviceSettingsSectionMock("DummyDevice", new DeviceSettingsSectionMock[0], svms);

            // roots already exists when the constructor body runs, because field initializers run
            // first, so this Add makes it a one-entry list.
            this.roots.Add(new DeviceInfo(dssMock, new List<ISettingsSection>()));
        }

        private List<DeviceInfo> roots = new List<DeviceInfo>();

        #region IDeviceManager Members
        /// <summary>
        /// Gets a read-only enumeration of all the root of the device trees.
        /// </summary>
        public IEnumerable<DeviceInfo> RootDevices
        {
            get 
            {
                // Returns the same list object typed as an enumeration, not a copy. The contracts
                // promise a non-null sequence with no null entries, so anything a test adds
                // through RootDevicesMock must be non-null.
                IEnumerable<DeviceInfo> root = roots;
                Contract.Ensures(Contract.Result<IEnumerable<DeviceInfo>>() != null);
                Contract.Ensures(Contract.Result<IEnumerable<DeviceInfo>>().All(v => null != v));
                return root;
            }
        }

        /// <summary>
        /// 读一个roots集合，而不是RootDevics集合,方便修改和检查
        /// </summary>
        public List<DeviceInfo> RootDevicesMock
        {
            // Gives tests the live backing list so they can add, remove or inspect root devices
            // directly.
            get { return roots; }
        }

        /// <summary>
        /// Closes all devices.
        /// </summary>
        public void CloseAllDevices()
        {
        }

        /// <summary>
        /// Calls the Close() method of all device dashboards. This will close all currently open dashboards.
        /// </summary>
        public void CloseAllDashboards()
        {
            // Only a flag is set; it stays true until a test resets it through the setter.
            this.IsCloseDashboardsCalled = true;
        }

        public Boolean IsCloseDashboardsCalled { get; set; }

        /// <summary>
        /// Opens the dashboard of the device with the specified name.
        /// </summary>
        /// <param name="deviceName">The name of the device.</param>
        public void OpenDashboard(string deviceName)
        {
            // deviceName must be non-empty and match, through ByOrdinal, the Name of a dashboard
            // setting on some root device. Tests must arrange such a device through
            // RootDevicesMock before calling this, or the second precondition fails.
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(deviceName), "dashboardName");
            Contract.Requires<ArgumentException>(
                this.RootDevices.Any(d => d.DashboardsSettings.Any(s => s.Name.ByOrdinal(deviceName))));

            Contract.EndContractBlock();

            this.IsOpenDashboardCalled = true;
        }

        public Boolean IsOpenDashboardCalled { get; set; }

        public void BeginRefreshDevices()
        {
            // Raises ProgressChanged once, with 0 percent and an empty user state, only when a
            // handler is attached.
            if (this.ProgressChanged != null)
            {
                this.ProgressChanged(this, new ProgressChangedEventArgs(0, string.Empty));
            }

            throw new NotImplementedException();
        }

        public event ProgressChangedEventHandler ProgressChanged;

        public event EventHandler RefreshFinished;

        /// <summary>
        /// Cancels the active Device Refresh.
        /// </summary>
        public void CancelRefreshDevices()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
