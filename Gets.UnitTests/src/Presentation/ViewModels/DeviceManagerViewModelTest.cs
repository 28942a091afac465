namespace Gets.UnitTests.Presentation.ViewModels
{
    using System;
    using Microsoft.VisualStudio.TestTools.UnitTesting;
    using Gets.Presentation.ViewModels;
    using Gets.UnitTests.Presentation.ViewModels.Mocks;
    using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
    using Gets.BusinessLogic.ApplicationLogic;
    using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
    using Gets.UnitTests.CrosscuttingConcerns.Mocks;
    using Gets.Api.HardwareDevelopment;
    using System.Collections.Generic;
    using Gets.CrosscuttingConcerns;
    using Gets.BusinessLogic.TestExecutive;

    /// <summary>
    /// This is a test class for <see cref="DeviceManagerViewModel"/> and is intended
    /// to contain all tests.
    /// </summary>
    [TestClass()]
    public class DeviceManagerViewModelTest
    {
        /// <summary>
        /// A test for DeviceManagerViewModel Constructor
        ///     when specifying a null application.
        /// </summary>
        [TestMethod()]
        [ExpectedException(
            typeof(ArgumentNullException),
            "An empty aplication parameter was specified")]
        public void DeviceManagerViewModelThrowsOnApplicationEmptyTest()
        {
            /* Setup */
            IDeviceManager deviceManager = null;
            // These two arguments are valid, so the device manager is the only null argument, and
            // the expected ArgumentNullException can come from it alone.
            var userInteraction = new UserInteractionMock();
            var busyIndicator = new BusyIndicatorMock();

            /* Test execution */
            DeviceManagerViewModel target = new DeviceManagerViewModel(
                deviceManager, userInteraction, busyIndicator);
            // This is reached only if the constructor does not throw. In that case the test fails,
            // because the expected exception never came.
            target.GetType();

            /* Cleanup */
        }

        /// <summary>
        /// A test that tests if
        ///     the <see cref="DeviceManagerViewModel.IsOpenSelectedItemDashboardEnabled"/> property
        ///     depends on test execution.
        /// </summary>
        [TestMethod()]
        public void IsOpenDashboardEnabledDependsOnTestExecutionTest()
        {
            /* Setup */
            var settingsValueMock = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };

            // The root section gets no child sections. Its name "Node" is the value the dashboard
            // section's DeviceName refers to.
            var rootDeviceMock = new DeviceSettingsSectionMock("Node", new DeviceSettingsSectionMock[] { }, settingsValueMock);

            var dashboardDeviceMock = new SettingsSectionMock(
                "DummyDashboard_1",
                new SettingsSectionMock[] { },
                new SettingsValueMock[]
                {
                    new SettingsValueMock("DeviceName", "Node"),
                    new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll")
                });

            var app = ApplicationMock.Create();

            var target = new DeviceManagerViewModel(app.DeviceManager, app.UserInteraction, new BusyIndicatorMock());

            ((ExecutionManagerMock)app.ExecutionManager).StateChanged += delegate { };
            ((ExecutionManagerMock)app.ExecutionManager).ExecutionProgressChanged += delegate(object sender, EventArgs args) { sender.GetType(); };

            /* Precondition Check */
            Assert.IsFalse(target.IsOpenSelectedItemDashboardEnabled);

            ((ExecutionManagerMock)app.ExecutionManager).State = ExecutionState.Idle;
            // Idle alone is not enough: with no device selected, the flag stays false.
            Assert.IsFalse(target.IsOpenSelectedItemDashboardEnabled);

            // Worked sequence: with this connected device selected and the state Idle, the flag is
            // true. Switching to Running or Paused must turn it false.
            var itm = new DeviceInfo(rootDeviceMock, new List<ISettingsSection> { dashboardDeviceMock });
            itm.ConnectionState = DeviceState.Connected;
            itm.Properties = new Dictionary<string, string>();
            itm.Error = null;            
            target.SelectedItem = new DeviceViewModel(itm);
            ((ExecutionManagerMock)app.ExecutionManager).State = ExecutionState.Idle;
            // Idle with a connected device selected is the one case here expected to be true.
            Assert.IsTrue(target.IsOpenSelectedItemDashboardEnabled);

            ((ExecutionManagerMock)app.ExecutionManager).State = ExecutionState.Running;
            // IsEnabled is set false along with the state, so this assertion covers a running
            // execution together with a disabled panel.
            target.IsEnabled = false;
            Assert.IsFalse(target.IsOpenSelectedItemDashboardEnabled);            
            
            ((ExecutionManagerMock)app.ExecutionManager).State = ExecutionState.Paused;
            // This repeats the Running case for the Paused state, again with IsEnabled set false.
            target.IsEnabled = false;
            Assert.IsFalse(target.IsOpenSelectedItemDashboardEnabled);
        }

        /// <summary>
        /// A test for
        ///     the DeviceManager's Close functionality.
        /// </summary>
        [TestMethod()]
        public void CloseChangesVisibilityTest()
        {
            /* Setup */
            var application = ApplicationMock.Create();

            var target = new DeviceManagerViewModel(
                application.DeviceManager,
                application.UserInteraction,
                new BusyIndicatorMock());

            // The visibility change is checked directly. RootDevices must be non-null even before
            // any device is added.
            target.IsVisible = false;

            Assert.IsFalse(target.IsVisible);
            Assert.IsNotNull(target.RootDevices);

            var deviceDescriptionMock = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };

            var rootDeviceMock = new DeviceSettingsSectionMock("Node", new DeviceSettingsSectionMock[] { }, deviceDescriptionMock);

            var dashboardDeviceMock = new SettingsSectionMock(
                "DummyDashboard_1", 
                new SettingsSectionMock[] { }, 
                new SettingsValueMock[]
                {
                    new SettingsValueMock("DeviceName", "Node"),
                    new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll")
                });

            // The device is marked connected and added to the mock manager's root devices before
            // it is selected.
            DeviceInfo selectedDevice = new DeviceInfo(rootDeviceMock, new List<ISettingsSection> { dashboardDeviceMock });
            selectedDevice.ConnectionState = DeviceState.Connected;
            ((DeviceManagerMock)application.DeviceManager).RootDevicesMock.Add(selectedDevice);
            target.SelectedItem = new DeviceViewModel(selectedDevice);
            // There is no assertion after this call. The test passes if executing the command with
            // the dashboard section as its parameter does not throw.
            target.OpenDashboardCommand.Execute(dashboardDeviceMock);
        }
    }
}
