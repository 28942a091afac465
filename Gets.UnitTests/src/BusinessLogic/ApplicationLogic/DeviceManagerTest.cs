/*
 * Exercises DeviceManager through its public interface and through DeviceManager_Accessor. It
 * feeds the manager hand-built settings trees and a DeviceRepositoryMock instead of real
 * configuration and hardware. Most tests build a Dashboards section whose child sections name a
 * device and a dashboard assembly, register one device section named DummyDevice with the
 * repository mock, and construct the manager with the deployment input folder as its hardware
 * path. They then open, close or refresh. Expected failures are declared with ExpectedException,
 * so such a test passes if that exception type escapes anywhere in its body, the constructor
 * included. The refresh tests start a refresh, sleep, then inspect the root devices.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Gets.BusinessLogic.ApplicationLogic;
using Gets.BusinessLogic.HardwareManagement;
using Gets.Api.HardwareDevelopment;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.BusinessLogic.ApplicationLogic
{    
    /// <summary>
    /// Unit test for <see cref="DeviceManager"/> class.
    /// </summary>
    [TestClass]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.DummyDashboardImplementation.dll",
                    DeviceManagerTest.strInputDataDirectory)]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.DummyDashboardImplementationThrowsInCtor.dll",
                    DeviceManagerTest.strInputDataDirectory)]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.DummyDashboardImplementationWithParameter.dll",
                    DeviceManagerTest.strInputDataDirectory)]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.IncorrectDashboardImplementation.dll",
                    DeviceManagerTest.strInputDataDirectory)]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.DummyDashboardsImplementation.dll",
                    DeviceManagerTest.strInputDataDirectory)]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.InvalidDeviceLibrary.dll", DeviceManagerTest.strInputDataDirectory)]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Mocks.InvalidDashboardAttributeNullDeviceType.dll",
                    DeviceManagerTest.strInputDataDirectory)]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Mocks.InvalidDashboardAttributeNullDeviceTypeCodeContractOn.dll",
                    DeviceManagerTest.strInputDataDirectory)]
    public class DeviceManagerTest
    {
        /// <summary>
        /// The data folder to be used in test initialization.
        /// </summary>
        private const string strInputDataDirectory = "DeviceManagerTestInputs";

        #region Constructor by parameter tests

        /// <summary>
        /// Check the consttructor on empty parameter specified.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An empty deviceLifecycleManager parameter was specified")]
        public void DeviceManagerConstructorNullParameter1()
        {
            // Only the repository argument is null; the other three are valid, so the exception
            // can only come from the check on that first argument. ExpectedException here leaves
            // derived types disallowed, so the thrown type must be exactly ArgumentNullException.
            // The attribute's message text is shown only when nothing is thrown at all.
            new DeviceManager(null, new SettingsSectionMock(), strInputDataDirectory, new Mocks.LoggerMock());
        }

        /// <summary>
        /// Check the consttructor on empty parameter specified.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An empty dashboardsSettingsSection parameter was specified")]
        public void DeviceManagerConstructorNullParameter2()
        {
            // Only the dashboards settings section is null here. If the constructor throws as
            // expected, the assignment never completes and nothing after it runs.
            IDeviceManager deviceManager =
                new DeviceManager(
                    new DeviceRepositoryMock(), null, strInputDataDirectory, new Mocks.LoggerMock());
            // Reached only if construction succeeds, and in that case the test already fails
            // because the expected ArgumentNullException never came.
            Debug.Assert(deviceManager != null);
        }

        /// <summary>
        /// Check the consttructor on empty parameter specified.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An empty pathToHardwareFolder parameter was specified")]
        public void DeviceManagerConstructorNullParameter3()
        {
            // Null, not an empty string, is passed for the hardware folder path, so only the null
            // case of that argument is covered here.
            new DeviceManager(new DeviceRepositoryMock(), new SettingsSectionMock(), null, new Mocks.LoggerMock());
        }

        /// <summary>
        /// Check the consttructor on empty parameter specified.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An empty logger parameter was specified")]
        public void DeviceManagerConstructorNullParameter4()
        {
            // The logger is the only null argument. The test needs ArgumentNullException exactly,
            // so a NullReferenceException from using the logger before it is checked would fail
            // it.
            new DeviceManager(new DeviceRepositoryMock(), new SettingsSectionMock(), strInputDataDirectory, null);
        }
        #endregion

        #region Dashboard tests
        /// <summary>
        /// Open dashboard with an assembly was not loaded.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard assembly is not loaded.")]
        public void DeviceDashboardAssemblyIsNotLoaded()
        {
            // All three dashboard sections point at NonexistentAssembly.dll. That file is not
            // among the DeploymentItem files, so it is absent from the input folder the manager is
            // given.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "NonexistentAssembly.dll")
                    });
            // This sibling section has an empty DeviceName and exists during construction even
            // though only DummyDashboard_1 is opened. A HardwareManagementException thrown for it
            // by the constructor would still let the test pass, since ExpectedException cannot
            // tell which call threw.
            SettingsSectionMock settings2 =
                new SettingsSectionMock(
                    "DummyDashboard_2",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", ""),
                        new SettingsValueMock("DashboardAssembly", "NonexistentAssembly.dll")
                    });
            // Names DummyDevice3, which the repository mock below never receives. Like the section
            // above, it is configured but never opened.
            SettingsSectionMock settings3 =
                new SettingsSectionMock(
                    "DummyDashboard_3",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice3"),
                        new SettingsValueMock("DashboardAssembly", "NonexistentAssembly.dll")
                        });
            // The parent Dashboards section holds the three child sections and no values of its
            // own. The child section names are the keys passed to OpenDashboard.
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings, settings2, settings3 },
                                        new SettingsValueMock[] { });

            // The repository mock is handed to the manager's constructor. The only device it is
            // given is the section added below through SettingsToReturn.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            // Each device section carries two values: DeviceClassification, and Assembly naming
            // the device implementation library. That library is separate from the dashboard
            // library named by DashboardAssembly.
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            // The section name DummyDevice is what a dashboard's DeviceName must match. The next
            // test shows that an unmatched name leads to ArgumentException.
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            // Added before the manager is constructed. The refresh tests show root devices already
            // present right after construction, so a device added later may not be seen.
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // strInputDataDirectory matches the target folder of every DeploymentItem on the
            // class, so the manager is pointed at the folder where the test DLLs are copied.
            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Open dashboard with an assembly was not loaded.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentException), "A settings for the Dashboard is not presented in settings.")]
        public void DeviceDashboardSettingsMissed() 
        {
            // NotexistingDeviceName matches no device section; the repository mock only ever
            // receives DummyDevice.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "NotexistingDeviceName"),
                        new SettingsValueMock("DashboardAssembly", "NonexistentAssembly.dll")
                    });
            // Single child section. The failure must come from the unknown device, not from a
            // missing dashboard name.
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            // Same device setup as every dashboard test, so the device name in the dashboard
            // section is the only mismatch.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // Built through the public type, so the exception seen is whatever escapes
            // DeviceManager itself.
            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Requires ArgumentException exactly. An unknown device name is expected to surface as
            // a bad argument, and a HardwareManagementException here would fail the test.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }
        

        /// <summary>
        /// Open dashboard with an assembly was not loaded.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard not exist in the specified assembly.")]
        public void DeviceDashboardAssemblyLoadingError()
        {
            // InvalidDeviceLibrary.dll is deployed, so the file exists. The expected
            // HardwareManagementException has to come from its content, which the test message
            // describes as holding no dashboard.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.InvalidDeviceLibrary.dll")
                    });
            // One dashboard section, so the library named above is the only one the manager can
            // try to load.
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // Construction is expected to get past this library. The failure message concerns the
            // dashboard inside the assembly, which is inspected when the dashboard is opened.
            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Opening loads the configured library and looks for a dashboard in it; that lookup is
            // where this test expects the failure.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Open dashboard with an assembly was not loaded.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard not exist in the specified assembly.")]
        public void DeviceDashboardAssemblyLoadingErrorAssemblyNotSpecified()
        {
            // No DashboardAssembly value at all, only DeviceName. Because the expected type is
            // exact, the missing value must be reported as HardwareManagementException rather than
            // as a null-related exception.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice")
                    });
            // The parent section is built the same way as in the other tests, so the omitted
            // assembly entry is the only difference.
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expected to throw HardwareManagementException from opening a dashboard whose library
            // is not named.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Open dashboard with an assembly was not loaded.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A device settings not exist in the specified assembly.")]
        public void DeviceDashboardAssemblyLoadingErrorDeviceSettingsMissed()
        {
            // Settings of the same shape as the previous test: only DeviceName, with no
            // DashboardAssembly. The repository still holds DummyDevice.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            // The repository does receive a DummyDevice section here, so the device named by the
            // dashboard exists.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expects HardwareManagementException from the open, with the failure message given in
            // the attribute.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Open dashboard with an assembly was not loaded.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard assembly has incorrect device type (without target type).")]
        public void DeviceDashboardAssemblyLoadingErrorIncorrectDashboardType()
        {
            // IncorrectDashboardImplementation.dll is deployed. According to the
            // expected-exception message, its dashboard type has no target device type.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.IncorrectDashboardImplementation.dll")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            // The device side is valid, so the fault lies only in the dashboard library.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Opening inspects the dashboard type from the library, and that inspection is
            // expected to end in HardwareManagementException.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Open dashboard with an assembly was not loaded.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard assembly has incorrect device type settings.")]
        public void DeviceDashboardAssemblyLoadingErrorIncorrectDeviceSettings()
        {
            // Same library as the previous test; the two differ only in the test name and the
            // failure message in the attribute.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.IncorrectDashboardImplementation.dll")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            // The device section is identical to the previous test, so both tests drive the same
            // path through the manager.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expected to throw HardwareManagementException on open.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        public void DevicesManagerOpensDashboard()
        {
            // Success case: a deployed, valid dashboard library bound to the registered
            // DummyDevice, with no failure entries.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll")
                    });
            // One dashboard section, so DummyDashboard_1 is the only name OpenDashboard can
            // resolve.
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The manager is handed to Application together with other mocks, and the test then
            // works through application.DeviceManager. This exercises the manager as the
            // application holds it.
            Application application = new Application(new Mocks.ExecutionManagerMock(),
                                                     new DeviceManager(deviceLifecycleManager, settingsSection,
                                                                       strInputDataDirectory,
                                                                       new Mocks.LoggerMock()),
                                                     new Mocks.LoggerMock(), 
                                                     new Gets.UnitTests.Presentation.ViewModels.Mocks.UserInteractionMock());
            IDeviceManager deviceManager = application.DeviceManager;
            // RootDevices must already be non-null after construction, before any dashboard is
            // opened.
            Assert.IsNotNull(deviceManager.RootDevices);
            // The first open loads the library and shows the dashboard.
            deviceManager.OpenDashboard("DummyDashboard_1");
            // Opening the same dashboard a second time must not throw. The test has no
            // ExpectedException, so any exception here fails it. After this, the manager is
            // disposed through IDisposable; if it did not implement that interface, the as cast
            // would yield null and Dispose would throw.
            deviceManager.OpenDashboard("DummyDashboard_1");

            (deviceManager as IDisposable).Dispose();
        }
        
        /// <summary>
        /// Test for open dashboard failed in case of long path to the library.
        /// </summary>
        /// <remarks>
        /// There is no meaning in this test, however, it has been added to increase coverage.
        /// </remarks>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A Manager throws in case of long path.")]
        public void DevicesManagerLibraryPathTooLong()
        {

            // Valid settings and a valid library; the only thing wrong in this test is the folder
            // path passed to the constructor.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll")
                    });
            SettingsSectionMock settingsSection
                = new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // A folder name of 249 characters. Joining it with a separator and the 43-character
            // name Gets.Utils.DummyDashboardImplementation.dll would give 249 + 1 + 43 = 293
            // characters, past the limit noted here.
            string longPath = new string('A', 249);// max path length 260
            // The long name becomes the hardware folder. Because the expected type is exact, a
            // PathTooLongException raised while the manager handles the path has to reach the test
            // as HardwareManagementException.
            IDeviceManager deviceManager = new DeviceManager(deviceLifecycleManager, settingsSection, longPath,
                                                                       new Mocks.LoggerMock());
            // The path is first combined with the dashboard file when the dashboard is opened, so
            // this call is where the failure is expected.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }
        
        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in configure.")]
        public void DevicesManagerOpensThrowInConfigureDashboard()
        {
            // Adds a ThrowInConfigure entry with an empty value. It is the only difference from
            // the success setup in DevicesManagerOpensDashboard, so the expected exception is tied
            // to that entry.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                        new SettingsValueMock("ThrowInConfigure", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            // The device setup is unchanged, so the manager reaches the dashboard itself before
            // anything fails.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // DeviceManager_Accessor takes the same four constructor arguments as DeviceManager
            // and also reaches members that are not public on it. In this test only OpenDashboard
            // is used.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // The failure raised from the dashboard's configure step is expected to leave
            // OpenDashboard as HardwareManagementException.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in configure.")]
        public void DevicesManagerOpensThrowExceptionInConfigureDashboard()
        {
            // ThrowExceptionInConfigure is a second configure-failure entry alongside
            // ThrowInConfigure. Both tests expect the same exact exception type, so both variants
            // must surface as HardwareManagementException.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                        new SettingsValueMock("ThrowExceptionInConfigure", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The accessor is used even though only public behaviour is checked here.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expected to throw HardwareManagementException when the dashboard fails during
            // configuration.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in show.")]
        public void DevicesManagerOpensThrowInShowDashboard()
        {
            // A ThrowInShow entry moves the failure from configuration to the show step, after the
            // dashboard has been created and configured.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                        new SettingsValueMock("ThrowInShow", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The same construction as the configure-failure tests, so only the failing step
            // differs.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // A failure in showing the dashboard must also reach the caller as
            // HardwareManagementException.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in show.")]
        public void DevicesManagerOpensThrowExceptionInShowDashboard()
        {
            // ThrowExceptionInShow is the second show-failure entry, paired with ThrowInShow as
            // the configure entries are paired.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                        new SettingsValueMock("ThrowExceptionInShow", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expected to throw HardwareManagementException during show.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        public void DevicesManagerOpensNotThrowInDisposeDashboard()
        {
            // Sets a ThrowInClose entry, and unlike its neighbours this test has no
            // ExpectedException.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                        new SettingsValueMock("ThrowInClose", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });
            // The dashboards section holds only this one child, so the dashboard below is the only
            // one the manager has open when it is disposed.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // The dashboard opens normally; the close entry matters only once it is closed. The
            // Dispose that follows closes it, and any exception escaping Dispose would fail this
            // test, so disposal must absorb the close failure.
            deviceManager.OpenDashboard("DummyDashboard_1");
            (deviceManager as IDisposable).Dispose();
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in close.")]
        public void DevicesManagerOpensThrowExceptionInCloseDashboard()
        {
            // A close-failure entry different from ThrowInClose in the previous test; here the
            // close failure is expected to reach the caller.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                        new SettingsValueMock("ThrowInExceptionClose", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The accessor is needed because CloseAllDashboards is called below.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Opening succeeds; the failure entry affects only closing.
            deviceManager.OpenDashboard("DummyDashboard_1");
            // Unlike Dispose in the previous test, CloseAllDashboards is expected to pass the
            // close failure on as HardwareManagementException.
            deviceManager.CloseAllDashboards();
        }

        /// <summary>
        /// Test of private CloseDashboard method 
        /// which is registered for dashboard "Closed" event.
        /// </summary>
        [TestMethod]
        public void DevicesManagerClosesDashboardInEventHandler()
        {
            // A plain valid dashboard. The trailing comma after the last value is legal in a C#
            // array initializer.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });
            // The device setup matches the success case, so opening below succeeds before the
            // handler is tested.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The accessor gives access to dashboard_Closed and Giveth_activeDashboards, which are
            // not public on DeviceManager.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // After a successful open, the active dashboards hold an entry keyed by the section
            // name DummyDashboard_1.
            deviceManager.OpenDashboard("DummyDashboard_1");
            // Calls the handler directly, as if the dashboard had raised its Closed event, with
            // the open instance as sender. The sender is what the handler uses to find the entry
            // to drop.
            deviceManager.dashboard_Closed(deviceManager.Giveth_activeDashboards()["DummyDashboard_1"],
                                           EventArgs.Empty);
            // The handler alone, with no other close call, must remove the dashboard from the
            // active set.
            Assert.IsFalse(deviceManager.Giveth_activeDashboards().ContainsKey("DummyDashboard_1"),
                           "Dashboard was closed");
        }

        /// <summary>
        /// Test of private CloseDashboard method.
        /// </summary>
        [TestMethod]
        public void DevicesManagerPrivateCloseDashboardNotThrows()
        {
            // Same valid setup; this test covers a repeated close rather than a failing one.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            // Valid device section, so open succeeds and the close path is reached.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The accessor is needed for dashboard_Closed and Giveth_activeDashboards.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            deviceManager.OpenDashboard("DummyDashboard_1");
            // Keeps a reference first, because after the first close the entry leaves
            // Giveth_activeDashboards and could no longer be looked up by key.
            IDeviceDashboard deviceDashboard = deviceManager.Giveth_activeDashboards()["DummyDashboard_1"];
            // The first close removes the dashboard from the active set.
            deviceManager.dashboard_Closed(deviceManager.Giveth_activeDashboards()["DummyDashboard_1"],
                                           EventArgs.Empty);
            // A second close for a dashboard that is no longer active must not throw; the test has
            // no ExpectedException.
            deviceManager.dashboard_Closed(deviceDashboard,
                                           EventArgs.Empty);
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        public void DevicesManagerClosesAllDashboard()
        {
            // One valid dashboard, so CloseAllDashboards has exactly one entry to close.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The accessor is needed to inspect Giveth_activeDashboards afterwards.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Puts one entry into the active set.
            deviceManager.OpenDashboard("DummyDashboard_1");
            // Closes every active dashboard. No failure entry is set, so nothing should throw.
            deviceManager.CloseAllDashboards();
            // Count > 0 being false means the active set is empty after CloseAllDashboards.
            Assert.IsFalse(deviceManager.Giveth_activeDashboards().Count > 0, "Dashboards was closed");
        }
        
        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ctor")]
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in show.")]
        public void DevicesManagerOpensThrowExceptionInDashboardThrowsInCtor()
        {
            // Uses the ThrowsInCtor library and also sets ThrowExceptionInShow. ExpectedException
            // cannot tell which step threw, so the test passes whether creating the dashboard or
            // showing it fails, provided the type is HardwareManagementException.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementationThrowsInCtor.dll"),
                        new SettingsValueMock("ThrowExceptionInShow", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The device setup is unchanged, so the failure can only come from the dashboard
            // library or its settings.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Creation of the dashboard happens during this open, so a throwing constructor is
            // expected to surface here as HardwareManagementException.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ctor")]
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in show.")]
        public void DevicesManagerOpensThrowExceptionInDashboardThrowsCtorWithParameters()
        {
            // Uses the WithParameter library together with a ThrowExceptionInShow entry. The
            // assembly name is wrapped onto a second line only for layout.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly",
                                              "Gets.Utils.DummyDashboardImplementationWithParameter.dll"),
                        new SettingsValueMock("ThrowExceptionInShow", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // Same construction as the ThrowsInCtor test; only the library differs.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expected to throw HardwareManagementException on open.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard success case.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard throw in show.")]
        public void DevicesManagerOpensThrowExceptionTwoDashboards()
        {
            // Points at DummyDashboardsImplementation.dll, with a ThrowExceptionInShow entry.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardsImplementation.dll"),
                        new SettingsValueMock("ThrowExceptionInShow", "")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The manager is built from a single dashboard section, whatever the library holds.
            DeviceManager_Accessor deviceManager = new DeviceManager_Accessor(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expected to throw HardwareManagementException on open.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard with an assembly was not loaded.
        /// </summary>
        /// <remarks>
        /// The dashboard library contains the invalid settings.
        /// </remarks>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard has invalid dashboard attribute which has null device type.")]
        public void DeviceDashboardThrowsOnOpenIncorrectDashboardAttributeNull()
        {
            // The library's dashboard attribute gives a null device type, according to the test
            // message. Opening must turn that into HardwareManagementException.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly",
                                              @"Gets.Mocks.InvalidDashboardAttributeNullDeviceType.dll")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            // Valid device section, so the null device type in the attribute is the only fault.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Opening reads the dashboard attribute, and that is where this test expects the
            // failure.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for open dashboard with an assembly was not loaded.
        /// </summary>
        /// <remarks>
        /// The dashboard library contains the invalid settings.
        /// </remarks>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A dashboard has invalid dashboard attribute which has null device type.")]
        public void DeviceDashboardThrowsOnOpenIncorrectDashboardAttributeNullContractsOn()
        {
            // Differs from the previous test only in the assembly name; both are expected to fail
            // in the same way.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly",
                                              @"Gets.Mocks.InvalidDashboardAttributeNullDeviceTypeCodeContractOn.dll")
                    });
            SettingsSectionMock settingsSection =
                new SettingsSectionMock("Dashboards", new SettingsSectionMock[] { settings }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // Built through the public type, as in the previous test.
            IDeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, settingsSection, strInputDataDirectory, new Mocks.LoggerMock());
            // Expected to throw HardwareManagementException on open.
            deviceManager.OpenDashboard("DummyDashboard_1");
        }

        /// <summary>
        /// Test for many open dashboards.
        /// </summary>
        [TestMethod]
        public void DevicesManagerMultiplicityOpensDashboards()
        {
            // The first of two dashboard sections bound to the same device and library.
            SettingsSectionMock settings =
                new SettingsSectionMock(
                    "DummyDashboard_1",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                    });
            // The second section binds the same DummyDevice to the same library under another
            // name, so construction has to accept two dashboard sections for one device.
            SettingsSectionMock settings2 =
                new SettingsSectionMock(
                    "DummyDashboard_2",
                    new SettingsSectionMock[] { },
                    new SettingsValueMock[]
                    {
                        new SettingsValueMock("DeviceName", "DummyDevice"),
                        new SettingsValueMock("DashboardAssembly", "Gets.Utils.DummyDashboardImplementation.dll"),
                    });
            // Both child sections go under one Dashboards parent.
            SettingsSectionMock settingsSection =
                new SettingsSectionMock(
                    "Dashboards", new SettingsSectionMock[] { settings, settings2 }, new SettingsValueMock[] { });

            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // As in DevicesManagerOpensDashboard, the manager is wrapped by Application and the
            // test works through application.DeviceManager.
            Application application = new Application(new Mocks.ExecutionManagerMock(),
                                                     new DeviceManager(deviceLifecycleManager, settingsSection,
                                                                       strInputDataDirectory,
                                                                       new Mocks.LoggerMock()),
                                                     new Mocks.LoggerMock(),
                                                     new Gets.UnitTests.Presentation.ViewModels.Mocks.UserInteractionMock());
            IDeviceManager deviceManager = application.DeviceManager;
            // RootDevices must be non-null even with two dashboard sections configured.
            Assert.IsNotNull(deviceManager.RootDevices);
            // Only DummyDashboard_1 is opened, while DummyDashboard_2 stays configured but
            // unopened. The manager is then disposed with that one dashboard open.
            deviceManager.OpenDashboard("DummyDashboard_1");
            (deviceManager as IDisposable).Dispose();
        }

        #endregion

        #region RefreshDevices tests
        /// <summary>
        /// Device manager refreshes connected devices.
        /// </summary>
        [TestMethod]
        public void DeviceManagerRefreshesConnectedDevices()
        {
            // Refresh tests need only a device in the repository; no dashboard sections are
            // involved.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // The dashboards argument is a DeviceSettingsSectionMock from its parameterless
            // constructor, put where the Dashboards section goes. No dashboard is opened in these
            // tests.
            DeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, new DeviceSettingsSectionMock(), strInputDataDirectory, new Mocks.LoggerMock());
            // Any() comes first because All() is true on an empty sequence; without it the checks
            // below would pass with no root devices at all.
            Assert.IsTrue(deviceManager.RootDevices.Any());
            // Right after construction every root device is Connected, has no Error and has an
            // empty Properties collection.
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.ConnectionState == DeviceState.Connected));
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.Error == null));
            Assert.IsTrue(deviceManager.RootDevices.All(d => !d.Properties.Any()));
            // BeginRefreshDevices returns before the refresh is done, so the test waits until
            // every device shows the refreshed state before the assertions run.
            deviceManager.BeginRefreshDevices();
            SpinWait.SpinUntil(() => deviceManager.RootDevices.All(
                d => d.ConnectionState == DeviceState.Processing && d.Properties.Any()), 5000);
            // After a successful refresh every device is Processing, still has no Error, and now
            // has Properties filled in.
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.ConnectionState == DeviceState.Processing));
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.Error == null));
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.Properties.Any()));
        }

        /// <summary>
        /// Device manager refreshes connected devices.
        /// </summary>
        [TestMethod]
        public void DeviceManagerRefreshesNotConnectedDevices()
        {
            // Same device setup as the previous test. The difference comes from the error set on
            // the mock after construction.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            DeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, new DeviceSettingsSectionMock(), strInputDataDirectory, new Mocks.LoggerMock());
            // Devices are present and Connected before the error is introduced.
            Assert.IsTrue(deviceManager.RootDevices.Any());
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.ConnectionState == DeviceState.Connected));
            // Set after construction so the initial devices come up Connected. The repository mock
            // then produces this error during the refresh.
            deviceLifecycleManager.GetDeviceError = new HardwareManagementException();
            // As in the previous test, the refresh runs on another thread, so the test waits until
            // every device shows the failed refresh before the assertions run.
            deviceManager.BeginRefreshDevices();
            SpinWait.SpinUntil(() => deviceManager.RootDevices.All(
                d => d.ConnectionState == DeviceState.NotConnected && d.Error != null), 5000);
            // A repository failure during refresh shows as NotConnected, with the error stored on
            // each device and no properties.
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.ConnectionState == DeviceState.NotConnected));
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.Error != null));
            Assert.IsTrue(deviceManager.RootDevices.All(d => !d.Properties.Any()));
        }


        /// <summary>
        /// Device manager refreshes connected devices, which fails on release.
        /// </summary>
        [TestMethod]
        public void DeviceManagerEffectsOnThrowingFromReleaseMethod()
        {
            // Repository mock for the release-failure case.
            DeviceRepositoryMock deviceLifecycleManager = new DeviceRepositoryMock();
            SettingsValueMock[] deviceSettings = new SettingsValueMock[]
            {
                new SettingsValueMock("DeviceClassification", "DummyDevice"),
                new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
            };
            DeviceSettingsSectionMock deviceSettingsSection = new DeviceSettingsSectionMock(
                "DummyDevice", new DeviceSettingsSectionMock[] { }, deviceSettings);
            deviceLifecycleManager.SettingsToReturn.Add(deviceSettingsSection);

            // Constructed before the release error is set, so construction itself is unaffected by
            // it.
            DeviceManager deviceManager = new DeviceManager(
                deviceLifecycleManager, new DeviceSettingsSectionMock(), strInputDataDirectory, new Mocks.LoggerMock());
            // The release failure is set on the repository mock just before the refresh.
            deviceLifecycleManager.ReleaseDeviceError = new HardwareManagementException();
            // Starts the refresh with the release failure in place.
            deviceManager.BeginRefreshDevices();
            Thread.Sleep(100);
            // Expected outcome: the devices look exactly as they did right after construction,
            // Connected with no Error and no Properties. This differs from the Processing state
            // with filled Properties seen after a successful refresh.
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.ConnectionState == DeviceState.Connected));
            Assert.IsTrue(deviceManager.RootDevices.All(d => d.Error == null));
            Assert.IsTrue(deviceManager.RootDevices.All(d => !d.Properties.Any()));
        }
        #endregion
    }
}
