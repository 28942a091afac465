/*
 * Checks DeviceRepository against in-memory settings trees built from section and value mocks.
 * Each test builds a "Devices" section whose subsections give a device name, a classification and
 * a library file from the deployed input data. It constructs a repository over those subsections,
 * then asks for a device by index, name, type or parent section through IDeviceRepository,
 * IDeviceProvider, IDeviceLifecycleManager or the concrete class. Failure tests rely on MSTest's
 * ExpectedException, and most of them dispose the repository in a finally block so cleanup still
 * runs. Success tests check that repeated lookups return one shared instance and that disposing
 * the repository disposes each created device once, read through the device's DisposeCounter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Gets.Api.HardwareDevelopment;
using Gets.BusinessLogic.HardwareManagement;
using Gets.CrosscuttingConcerns;
using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
using Gets.UnitTests.BusinessLogic.TestExecutive.InternalApi.Mocks;
using Gets.UnitTests.CrosscuttingConcerns.Mocks;
using Gets.Utils.DummyDeviceImplementation;
using Gets.Utils.DummyDeviceInterfaces;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using DeviceRepository = Gets.BusinessLogic.HardwareManagement.DeviceRepository;
using IDeviceRepository = Gets.Api.AutomatedProcedureDevelopment.IDeviceRepository;
using LoggerProviderMock = Gets.UnitTests.CrosscuttingConcerns.Mocks.LoggerProviderMock;

namespace Gets.UnitTests.BusinessLogic.HardwareManagement
{
    /// <summary>
    ///This is a test class for DeviceRepositoryTest and is intended
    ///to contain all DeviceRepositoryTest Unit Tests
    ///</summary>
    [TestClass]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.DummyDeviceImplementation.dll")]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.DummyDeviceInterfaces.dll")]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Mocks.DummyDeviceMultiClassifications.dll")]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Mocks.EmptyDeviceLibrary.dll")]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Utils.InvalidDeviceLibrary.dll")]
    [DeploymentItem(@"UnitTests\CoreUnitTests\InputData\Gets.Mocks.TwoFactoriesForSameDevice.dll")]
    public class DeviceRepositoryTest
    {
        #region Constant Fields

        /// <summary>
        /// Library directory passed to every repository except in the too-long-path test. It has
        /// the same prefix as the DeploymentItem paths on the class, which tell MSTest which
        /// libraries to copy for the run.
        /// </summary>
        private const string strInputDataDirectory = @"UnitTests\CoreUnitTests\InputData\";

        /// <summary>
        /// Settings key whose value names the device classification. The tests expect a request to
        /// fail when this name differs from what the library offers, even only in letter case. The
        /// multiclassification test gives this key two names at once.
        /// </summary>
        private const string tagDeviceClassification = "DeviceClassification";
        /// <summary>
        /// Settings key naming the library file to load the device from. Every section in this
        /// class that lacks this key belongs to a test that expects HardwareManagementException.
        /// </summary>
        private const string tagAssembly = "Assembly";

        /// <summary>
        /// Library holding the ordinary dummy devices. Most tests point here and choose the
        /// behaviour under test only by classification name, such as DummyDevice, DummyDevice2,
        /// DummyDevice3, DummyDeviceWithoutFactory or DummyDeviceFactoryCtorThrow.
        /// </summary>
        private const string valueDummyDeviceImplementationDll = "Gets.Utils.DummyDeviceImplementation.dll";
        /// <summary>
        /// Library with no device factories. It is used where the lookup is expected to fail as a
        /// device not presented in the settings.
        /// </summary>
        private const string valueMockEmptyDeviceLibraryDll = "Gets.Mocks.EmptyDeviceLibrary.dll";
        /// <summary>
        /// Library that supplies two factories for the same device. A lookup against it is expected
        /// to fail with the same exception type as a missing device.
        /// </summary>
        private const string valueTwoFactoriesForSameDeviceDll = "Gets.Mocks.TwoFactoriesForSameDevice.dll";
        /// <summary>
        /// Library whose device answers to more than one classification. It is used by the
        /// multiclassification test and by the mixed-library GetDevices test.
        /// </summary>
        private const string valueDummyDeviceMultiClassificationsDll = "Gets.Mocks.DummyDeviceMultiClassifications.dll";

        #endregion

        #region Methods

        /// <summary>
        /// The settings list passed to the constructor is null, so construction itself is expected
        /// to throw. ExpectedException matches the exact type by default, so a derived exception
        /// type would not satisfy it. The string argument is only the text MSTest reports when no
        /// exception is thrown.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "An empty deviceSettings parameter was specified")]
        public void DevicesRepositoryConstructorNullParameter()
        {
            // When the constructor throws as expected, no instance exists and the using block has
            // nothing to dispose.
            using (IDeviceRepository target = new DeviceRepository(null,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock()))
            {
                // This line runs only if construction unexpectedly succeeds, and then the test
                // fails for lack of the expected exception.
                target.ToString();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentOutOfRangeException), "The settingsIndex is less than zero")]
        public void DevicesRepositorySettingsIndexIsLessThanZero()
        {
            // An empty device list is enough here, because the test expects the negative index to
            // be rejected with ArgumentOutOfRangeException rather than reported as a missing
            // device.
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new DeviceSettingsSectionMock[0], new SettingsValueMock[0]);
            using (IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock()))
            {
                const int settingsIndex = -1;

                // An index of -1 is the boundary case, one below the lowest valid position.
                Target.GetDevice<IDummyDevice>(settingsIndex);
            }
        }

        [TestMethod]
        [ExpectedException(typeof(ArgumentNullException), "The settings parameter is null")]
        public void DevicesRepositoryDeviceProviderSettingsIsEmpty()
        {
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new DeviceSettingsSectionMock[0], new SettingsValueMock[0]);
            // The repository is typed as IDeviceProvider here, so both the section-based lookup
            // and Dispose are exercised through that interface.
            IDeviceProvider Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            // The try/finally pattern runs Dispose even when GetDevice throws, and the expected
            // exception still leaves the method afterwards. If Dispose itself threw, its exception
            // would replace the one from the try block and the expected type would no longer be
            // seen.
            try
            {
                // The cast makes the compiler choose the GetDevice overload that takes a settings
                // section. A null section is expected to raise ArgumentNullException.
                Target.GetDevice<IDummyDevice>((IDeviceSettingsSection)null);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        public void DevicesRepositoryDeviceIsNotPresentedInTheSettings2()
        {
            // The only configured device is classified DummyDevice1 and has no Assembly value,
            // while the request below asks for IDummyDevice. The test expects
            // HardwareManagementException because no configured device can serve that request.
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice1") 
                });
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections, 
                strInputDataDirectory, 
                new LoggerProviderMock(), 
                new LoggerMock(),
                new AssertMock());
            try
            {
                // Index 0 is the first and only entry in the settings list.
                Target.GetDevice<IDummyDevice>(0);		
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        public void DevicesRepositoryTheSettingsContainsDesiredClassificationTypedInDifCase()
        {
            // This has the same shape as the previous test, but the classification is written
            // "dummydevice" in lowercase. The test therefore requires classification matching to
            // be case-sensitive, so the lookup fails.
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "dummydevice") 
                });
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                Target.GetDevice<IDummyDevice>(0);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A device assembly is not loaded.")]
        public void DevicesRepositoryDeviceAssemblyIsNotLoaded()
        {
            // The Assembly value names a file that is not among the deployed libraries. The test
            // expects HardwareManagementException rather than a raw file-loading exception to
            // reach the caller.
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, "NonexistentAssembly.dll")
                });
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                // The constructor sits outside the try block, so an exception thrown by it would
                // also satisfy the attribute, only without the Dispose call.
                Target.GetDevice<IDummyDevice>(0);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device classification attribyte missed from type.")]
        public void DevicesRepositoryClassificationNotDefined()
        {
            // These settings are identical to those in DevicesRepositoryFactoryIsNotPresented.
            // Only the requested interface differs, IDummyDeviceWithoutClassification here, and
            // both tests expect HardwareManagementException.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDeviceWithoutFactory"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            try
            {
                // The generic type argument is the only input that distinguishes this test,
                // because the settings name the same classification and library as the next test.
                Target.GetDevice<IDummyDeviceWithoutClassification>(0);	
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A factory class is not presented in specified assembly.")]
        public void DevicesRepositoryFactoryIsNotPresented()
        {
            // The classification DummyDeviceWithoutFactory is taken from the ordinary
            // implementation library. The test expects HardwareManagementException when the device
            // is requested below as IDummyDeviceWithoutFactory.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDeviceWithoutFactory"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                Target.GetDevice<IDummyDeviceWithoutFactory>(0);	
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A factory class is not presented in specified assembly.")]
        public void DevicesRepositoryInvalidDeviceLibrary()
        {
            // Points at Gets.Utils.InvalidDeviceLibrary.dll, which a DeploymentItem on the class
            // copies for the run. A DummyDevice requested from it is expected to fail with
            // HardwareManagementException.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, "Gets.Utils.InvalidDeviceLibrary.dll"),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                Target.GetDevice<IDummyDevice>(0);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A factory class throws an exception during creation.")]
        public void DevicesRepositoryFactoryThrowsAnException()
        {
            // DummyDevice2 from the implementation library is configured here. According to the
            // attribute text, its factory throws while creating the device, and the test expects
            // the repository to report that as HardwareManagementException.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice2"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                Target.GetDevice<IDummyDevice2>(0);				
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "A factory class throws an GETS exception during creation.")]
        public void DevicesRepositoryFactoryThrowsAnGetsException()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice2"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                    new SettingsValueMock("ThrowGetsException",valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                // The request type IDummyDevice2 matches the classification, so any failure has to
                // come from the creation step.
                Target.GetDevice<IDummyDevice2>(0);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The finding device has unexpected type")]
        public void DevicesRepositoryUnexpectedDeviceCreated()
        {
            // The classification DummyDevice1 is configured and requested below as IDummyDevice1.
            // The attribute expects the repository to reject the created object as being of an
            // unexpected type.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice1"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            
            try
            {
                Target.GetDevice<IDummyDevice1>(0);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The finding device hasn't parameterless ctor")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Ctor")]
        public void DevicesRepositoryUnexpectedCtorForTheDevice()
        {
            // DummyDevice3 is configured and requested as IDummyDevice3. The attribute expects
            // creation to be refused because the device has no parameterless constructor.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice3"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            
            try
            {
                Target.GetDevice<IDummyDevice3>(0);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryGetDeviceSuccessfully()
        {
            // This is the baseline valid configuration that the success tests reuse:
            // classification DummyDevice loaded from the implementation library.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            
            // The first lookup, by index 0, creates the device.
            IDummyDevice resultObject1 = Target.GetDevice<IDummyDevice>(0);
            Assert.IsNotNull(resultObject1);
            
            // Passing the parent Devices section instead of an index is expected to return the
            // very same instance. This means the repository keeps created devices and hands them
            // out again rather than building a second one.
            IDummyDevice resultObject2 = Target.GetDevice<IDummyDevice>(Devices);
            Assert.IsNotNull(resultObject2);
            Assert.AreSame(resultObject1, resultObject2, "The object is not the same");

            IDummyDevice retreivedObject = resultObject1;
            // The counter must still be 0 at this point, because handing a device out does not
            // dispose it.
            Assert.AreEqual(0, retreivedObject.DisposeCounter);

            // Disposing the repository is expected to dispose the device it created exactly once,
            // moving the counter from 0 to 1. Without a Dispose call, the counter would stay at 0
            // and the assertion below would fail.
            Target.Dispose();
            Assert.AreEqual(1, retreivedObject.DisposeCounter, "The device object was not disposed");
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Binding availble only for subdevices")]
        public void DevicesRepositoryGetBoundDeviceSuccessfully()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            // The second device has no Assembly value. Its Bind value names DummyDevice_1, which
            // is a top-level section and not a subdevice.
            SettingsValueMock[] BoundDeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock("Bind", "DummyDevice_1"),
                };

            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection DummyDevice_2 = new DeviceSettingsSectionMock("DummyDevice_2", new DeviceSettingsSectionMock[0], BoundDeviceValues);
            // Both sections sit directly under Devices, so index 0 is DummyDevice_1 and index 1 is
            // DummyDevice_2.
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1, DummyDevice_2 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                // Requesting index 1 resolves the bound entry. The attribute expects
                // HardwareManagementException because binding is accepted only for subdevices, and
                // DummyDevice_2 is a top-level entry.
                IDummyDevice resultObject2 = Target.GetDevice<IDummyDevice>(1);
            }
            finally
            {
                Target.Dispose();
            }
        }


        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The library path too long.")]
        public void DevicesRepositoryTooLongLibraryPath()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);

            // A 249-character run of 'A' is passed as the library directory below. The test
            // expects the resulting library path to be rejected as too long with
            // HardwareManagementException.
            string tooLongLibraryPath = new String('A', 249);
            IDeviceRepository Target = new DeviceRepository(
                 Devices.DeviceSubsections,
                 tooLongLibraryPath,
                 new LoggerProviderMock(),
                 new LoggerMock(),
                 new AssertMock());

            try
            {
                Target.GetDevice<IDummyDevice>(0);
            }
            finally
            {
                Target.Dispose();
            }
        }

        [TestMethod]
        public void DevicesRepositoryGetDeviceSuccessfullyWithLoggerTest()
        {
            const string deviceName = "DummyDevice_1";
            // Debug is the verbosity the device's logger is expected to carry after creation.
            const VerbosityLevel verbosity = VerbosityLevel.Debug;
            // The provider is kept in a local variable so the test can inspect the loggers the
            // repository registers on it.
            var actualLoggerProvider = new LoggerProviderMock();
            // LogVerbosity is filled from verbosity.ToString(), so the setting carries the enum
            // member name as text.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                    new SettingsValueMock("LogVerbosity", verbosity.ToString()),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock(deviceName, new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);

            using (IDeviceRepository target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                actualLoggerProvider,
                new LoggerMock(),
                new AssertMock()))
            {
                // Creating the device is the step expected to register its logger on the provider.
                target.GetDevice<IDummyDevice>(0);

                // The logger is expected to be registered under the section name DummyDevice_1,
                // not under the classification, and at the configured verbosity.
                Assert.IsTrue(actualLoggerProvider.Exists(deviceName));
                Assert.AreEqual(actualLoggerProvider.Loggers[deviceName].Level, verbosity);
            }
        }

        [TestMethod]
        public void DevicesRepositoryGetDeviceCorrectDisposeDeviceTest()
        {
            const string deviceName = "DummyDevice_1";
            var actualLoggerProvider = new LoggerProviderMock();

            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock(deviceName, new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);

            // The variable is declared as the concrete class, so the using block disposes through
            // DeviceRepository itself.
            using (DeviceRepository target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                actualLoggerProvider,
                new LoggerMock(),
                new AssertMock()))
            {
                // The cast expects the object created for classification DummyDevice to be a
                // DummyDeviceDerivative. Any other type would raise InvalidCastException and fail
                // the test.
                DummyDeviceDerivative dummyDeviceDerivative = (DummyDeviceDerivative)((IDeviceRepository)target).GetDevice<IDummyDevice>(0);
                // Leaving the using block disposes the repository, and with it this device. The
                // test declares no expected exception, so it passes only if nothing escapes the
                // repository's Dispose even with this flag set.
                dummyDeviceDerivative.ThrowExceptionInDispose = true;
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Identical device names is unacceptable")]
        public void DevicesRepositoryConstructorThrowOnSameDeviceNameTest()
        {
            // Both value arrays hold identical valid settings, so only the device names are left
            // to cause a failure.
            SettingsValueMock[] DeviceValues1 = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            SettingsValueMock[] DeviceValues2 = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };

            // This is the inner level: a section named Device3 next to Device2. Its own subsection
            // list is null, and Device2 is built with the name-only constructor.
            var threeDeviceSubsection = new[]
            {
                new DeviceSettingsSectionMock("Device3", null, DeviceValues2), 
                new DeviceSettingsSectionMock("Device2"),
            };

            // This is the top level: Device3 again, holding the inner array, next to Device1. The
            // name Device3 thus occurs once on each level, and the constructor is expected to
            // reject the tree with HardwareManagementException.
            var twoDeviceSubsection = new[]
            {
                new DeviceSettingsSectionMock("Device3", threeDeviceSubsection, DeviceValues2),
                new DeviceSettingsSectionMock("Device1"),
            };

            // The top section also carries device values, but only its subsections are handed to
            // the repository.
            var deviceSection = new DeviceSettingsSectionMock("Devices", twoDeviceSubsection, DeviceValues1);
            // The using body is empty and no lookup is made, so the expected exception has to come
            // from building or disposing the repository.
            using (new DeviceRepository(
                deviceSection.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock()))
            {
            }
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        public void DevicesRepositoryDeviceIsNotPresentedInTheSettings()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            // This test uses IDeviceLifecycleManager, which offers untyped lookups by name and by
            // type, as well as ReleaseDevice.
            IDeviceLifecycleManager target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            try
            {
                // At least one settings entry is expected back, the one for DummyDevice_1.
                Assert.IsTrue(target.QueryDevicesSettings().Any());
                // A lookup by type and index and a lookup by name are expected to give the same
                // instance.
                Assert.AreSame(target.GetDevice(typeof(IDummyDevice), 0), target.GetDevice("DummyDevice_1"));
                // Release is called first with the instance and then with the name. A failed
                // Assert before the last line throws AssertFailedException, which does not match
                // the expected type, so these checks still count.
                target.ReleaseDevice(target.GetDevice("DummyDevice_1"));
                target.ReleaseDevice("DummyDevice_1");

                // SomeName matches no section. This lookup is the one expected to throw
                // HardwareManagementException.
                target.GetDevice("SomeName");
            }
            finally
            {
                target.Dispose();
            }
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryIDeviceRepositoryGetDeviceByNameSuccessfully()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            // This is a generic lookup by section name rather than by index.
            IDummyDevice resultObject1 = Target.GetDevice<IDummyDevice>("DummyDevice_1");
            Assert.IsNotNull(resultObject1);
            
            // The parent-section lookup is expected to return the instance already created by the
            // name lookup.
            IDummyDevice resultObject2 = Target.GetDevice<IDummyDevice>(Devices);
            Assert.IsNotNull(resultObject2);
            Assert.AreSame(resultObject2, resultObject1, "The object is not the same");

            IDummyDevice retreivedObject = resultObject1;
            Assert.AreEqual(0, retreivedObject.DisposeCounter);

            // After both lookups, disposal is again expected to raise the counter from 0 to
            // exactly 1.
            Target.Dispose();
            Assert.AreEqual(1, retreivedObject.DisposeCounter, "The device object was not disposed");
        }


        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        public void DevicesRepositoryIDeviceRepositoryGetDeviceThrowOnDeviceIsNotPresentedTest()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            
            // DummyDevice_0 is not a configured name, so the test expects
            // HardwareManagementException from the name lookup.
            Target.GetDevice<IDummyDevice>("DummyDevice_0");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryIDeviceLifecycleManagerGetDeviceByNameSuccessfully()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            // This is the untyped overload taking a Type and a name. Its result is cast to
            // IDummyDevice so it can be compared with the generic lookup below.
            IDummyDevice resultObject1 = (IDummyDevice)((IDeviceLifecycleManager)Target).GetDevice(typeof(IDummyDevice), "DummyDevice_1");
            Assert.IsNotNull(resultObject1);

            IDummyDevice resultObject2 = Target.GetDevice<IDummyDevice>(Devices);
            Assert.IsNotNull(resultObject2);
            Assert.AreSame(resultObject2, resultObject1, "The object is not the same");

            IDummyDevice retreivedObject = resultObject1;
            Assert.AreEqual(0, retreivedObject.DisposeCounter);

            Target.Dispose();
            Assert.AreEqual(1, retreivedObject.DisposeCounter, "The device object was not disposed");
        }


        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        public void DevicesRepositoryIDeviceLifecycleManagerGetDeviceByNameThrowOnDeviceIsNotPresentedTest()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly,valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceLifecycleManager Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            // The same unknown name is used through the type-and-name overload, with the same
            // expected exception.
            Target.GetDevice(typeof(IDummyDevice), "DummyDevice_0");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryReleaseDeviceSuccessfully()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceLifecycleManager Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());

            // Two lookups by the same name are expected to yield one instance.
            IDevice resultObject1 = Target.GetDevice("DummyDevice_1");
            IDevice resultObject2 = Target.GetDevice("DummyDevice_1");
            Assert.IsNotNull(resultObject1);
            Assert.IsNotNull(resultObject2);
            Assert.AreSame(resultObject1, resultObject2);

            IDummyDevice retreivedObject = (IDummyDevice)resultObject1;
            Assert.AreEqual(0, retreivedObject.DisposeCounter);

            // Releasing by instance and then by name is expected to leave DisposeCounter at 0, so
            // neither form of release disposes the device here.
            Target.ReleaseDevice(resultObject1);
            Target.ReleaseDevice("DummyDevice_1");
            Assert.AreEqual(0, retreivedObject.DisposeCounter, "The device object was not disposed");

            // The test has no expected exception, so disposing the repository after both releases
            // must not throw.
            Target.Dispose();
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryThrowOnNoFactories()
        {
            // The library holds no factories, so the repository is expected to report the device
            // as not presented in the settings.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueMockEmptyDeviceLibraryDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceLifecycleManager Target = new DeviceRepository(
                                            Devices.DeviceSubsections,
                                            strInputDataDirectory,
                                            new LoggerProviderMock(),
                                            new LoggerMock(),
                                            new AssertMock());
            // This lookup is the one expected to throw; the Dispose call after it is not reached
            // in that case.
            Target.GetDevice("DummyDevice_1");
            Target.Dispose();
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose."),
        ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        public void DevicesRepositoryThrowOnTwoFactoriesForSameDevice()
        {
            // The library declares two factories for the same classification. The attribute
            // expects this to fail with the same exception type as a missing device.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueTwoFactoriesForSameDeviceDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceLifecycleManager Target = new DeviceRepository(
                                            Devices.DeviceSubsections,
                                            strInputDataDirectory,
                                            new LoggerProviderMock(),
                                            new LoggerMock(),
                                            new AssertMock());
            Target.GetDevice("DummyDevice_1");
            Target.Dispose();
        }

        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The requested device is not presented in the settings")]
        public void DevicesRepositoryFactoryCtorThrow()
        {
            // The classification DummyDeviceFactoryCtorThrow is configured here. A failing factory
            // construction is expected to surface as HardwareManagementException rather than as
            // the factory's own exception.
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDeviceFactoryCtorThrow"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1 }, new SettingsValueMock[0]);
            IDeviceLifecycleManager Target = new DeviceRepository(
                                            Devices.DeviceSubsections,
                                            strInputDataDirectory,
                                            new LoggerProviderMock(),
                                            new LoggerMock(),
                                            new AssertMock());
            Target.GetDevice("DummyDevice_1");
            Target.Dispose();
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryGetDeviceMulticlassificationSuccessfully()
        {
            // The device name is used both for the section and for the name lookups below.
            const string deviceName = "DummyDevice_1";
            // Plain SettingsSectionMock objects are used here instead of
            // DeviceSettingsSectionMock, because the section is wrapped in the business class
            // below.
            var noDevicesSubsections = new SettingsSectionMock[0];
            // The classification value holds two names, DummyDevice1 and DummyDevice2, and the
            // library is the multiclassification one, so one device is expected to answer to both
            // interfaces.
            var dummyDevice_1Settings = new SettingsSectionMock(
                deviceName,
                noDevicesSubsections,
                new[]
                    {
                        new SettingsValueMock(tagDeviceClassification, new[] { "DummyDevice1", "DummyDevice2" }),
                        new SettingsValueMock(tagAssembly, valueDummyDeviceMultiClassificationsDll)
                    });
            var devicesSettings = new SettingsSectionMock("Devices", new[] { dummyDevice_1Settings }, new SettingsValueMock[0]);
            // The DeviceSettingsSection constructor takes the device section and its parent
            // section. The repository then receives a one-element array of the result.
            var deviceSettingsSection = new DeviceSettingsSection(dummyDevice_1Settings, devicesSettings);

            //Check multiclassification and IDummyDevice1 interface
            IDummyDevice1 device;
            // Each check builds a fresh repository over the same section. That way every lookup
            // creates the device anew instead of reusing an instance from an earlier check.
            IDeviceRepository target = new DeviceRepository(
                new[]
                    {
                        deviceSettingsSection,
                    },
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            // An untyped lookup by name, cast to IDummyDevice1. A created object that lacks that
            // interface would raise InvalidCastException.
            device = (IDummyDevice1)((IDeviceLifecycleManager)target).GetDevice(deviceName);
            Assert.IsNotNull(device);
            target.Dispose();

            //Check multiclassification and IDummyDevice2 interface
            IDummyDevice2 anotherDevice;
            target = new DeviceRepository(
                new[]
                    {
                        deviceSettingsSection,
                    },
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            // A generic lookup by index, this time through the second classification's interface.
            anotherDevice = target.GetDevice<IDummyDevice2>(0);
            Assert.IsNotNull(anotherDevice);

            //Check multiclassification and IDummyDevice1 interface as a generic type parameter
            IDummyDevice1 theDevice;
            target = new DeviceRepository(
                new[]
                    {
                        deviceSettingsSection,
                    },
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            // A generic lookup by name with IDummyDevice1 as the type argument.
            theDevice = target.GetDevice<IDummyDevice1>(deviceName);
            Assert.IsNotNull(theDevice);
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryGetDevicesSuccessfully()
        {
            SettingsValueMock[] DeviceValues = new[]
                {
                    new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                    new SettingsValueMock(tagAssembly, valueDummyDeviceImplementationDll),
                };
            // Both sections share one value array, so they describe two devices of the same
            // classification and library under different names.
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock("DummyDevice_1", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection DummyDevice_2 = new DeviceSettingsSectionMock("DummyDevice_2", new DeviceSettingsSectionMock[0], DeviceValues);
            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock("Devices", new[] { DummyDevice_1, DummyDevice_2 }, new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            
            // Creating the first device by index before the bulk call lets the test check that
            // GetDevices reuses it.
            IDummyDevice resultObject1 = Target.GetDevice<IDummyDevice>(0);
            Assert.IsNotNull(resultObject1);
            
            // GetDevices with the parent section is expected to return both configured devices.
            // results[0] must be the instance already created by index 0.
            IDummyDevice[] results = Target.GetDevices<IDummyDevice>(Devices);
            Assert.IsNotNull(results);
            // Count() here is the System.Linq extension applied to the array.
            Assert.AreEqual(2, results.Count());
            Assert.AreSame(resultObject1, results[0], "The object is not the same");

            IDummyDevice retreivedObject = resultObject1;
            Assert.AreEqual(0, retreivedObject.DisposeCounter);

            // Only the first device's counter is checked after Dispose: it is expected to go from
            // 0 to exactly 1.
            Target.Dispose();
            Assert.AreEqual(1, retreivedObject.DisposeCounter, "The device object was not disposed");
        }

        [TestMethod]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
                        Justification = "It's acceptable for the test purpose.")]
        public void DevicesRepositoryGetDevicesDifferentType()
        {
            // The first device comes from the implementation library.
            var dummyDeviceImplementationSettingsValues = new[]
                                                              {
                                                                  new SettingsValueMock(
                                                                      tagDeviceClassification, "DummyDevice"),
                                                                  new SettingsValueMock(
                                                                      tagAssembly, valueDummyDeviceImplementationDll),
                                                              };
            // The second device uses the same classification name, DummyDevice, but is loaded from
            // the multiclassification library.
            var dummyDeviceInterfacesSettingsValues = new[]
                                                          {
                                                              new SettingsValueMock(tagDeviceClassification, "DummyDevice"),
                                                              new SettingsValueMock(
                                                                  tagAssembly, valueDummyDeviceMultiClassificationsDll),
                                                          };
            IDeviceSettingsSection DummyDevice_1 = new DeviceSettingsSectionMock(
                "DummyDevice_1",
                new DeviceSettingsSectionMock[0],
                dummyDeviceImplementationSettingsValues);
            IDeviceSettingsSection DummyDevice_2 = new DeviceSettingsSectionMock(
                "DummyDevice_2", 
                new DeviceSettingsSectionMock[0],
                dummyDeviceInterfacesSettingsValues);

            IDeviceSettingsSection Devices = new DeviceSettingsSectionMock(
                "Devices", 
                new[] { DummyDevice_1, DummyDevice_2 }, 
                new SettingsValueMock[0]);
            IDeviceRepository Target = new DeviceRepository(
                Devices.DeviceSubsections,
                strInputDataDirectory,
                new LoggerProviderMock(),
                new LoggerMock(),
                new AssertMock());
            
            // Index 0 is DummyDevice_1, the device from the implementation library.
            IDummyDevice resultObject1 = Target.GetDevice<IDummyDevice>(0);
            Assert.IsNotNull(resultObject1);
            
            // Of the two configured devices, only one is expected back as IDummyDevice. It must be
            // the instance already created by index 0.
            IDummyDevice[] results = Target.GetDevices<IDummyDevice>(Devices);
            Assert.IsNotNull(results);
            Assert.AreEqual(1, results.Count());
            Assert.AreSame(resultObject1, results[0], "The object is not the same");

            IDummyDevice retreivedObject = resultObject1;
            Assert.AreEqual(0, retreivedObject.DisposeCounter);

            // Disposal is expected to dispose that device once, moving its counter from 0 to 1.
            Target.Dispose();
            Assert.AreEqual(1, retreivedObject.DisposeCounter, "The device object was not disposed");
        }
        #endregion
    }
}
