/*
 * Unit tests that build in-memory trees of settings mocks and hand them to the
 * DeviceSettingsSection constructor. Each tree is a device section with its named values, plus a
 * parent 'Devices' section that lists device subsections. Most tests give one bad input: a
 * classification that is blank, missing or repeated; a missing or empty 'Assembly'; a 'Bind' that
 * names no listed device; or an unknown 'LogVerbosity'. Those tests expect a
 * HardwareManagementException, which MSTest matches only by type. The last test gives a valid
 * section and checks that values, subsections and edit calls pass through to the wrapped mock.
 */
namespace Gets.UnitTests.BusinessLogic.HardwareManagement
{
    using System;
    using System.Linq;
    using System.Reflection;

    using Gets.Api.HardwareDevelopment;

    using Gets.BusinessLogic.HardwareManagement;

    using Gets.CrosscuttingConcerns;

    using Gets.UnitTests.BusinessLogic.HardwareManagement.Mocks;
    using Gets.UnitTests.CrosscuttingConcerns.Mocks;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    /// <summary>
    /// Test suite for <see cref="DeviceSettingsSection"/>
    /// </summary>
    [TestClass]
    public class DeviceSettingsSectionTest
    {
        /// <summary>
        /// A device settings section holding a device with empty classification
        /// lead to exception throwing by construction operation.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device settings section has empty classification")]
        public void TheDeviceSettingsContainsEmptyClassification()
        {
            // Builds the device's three named values; of these, the classification is the input
            // under test, holding an empty string.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", string.Empty), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll"), 
                                  new SettingsValueMock("LogVerbosity", "Debug")
                              };
            // The device section gets an empty subsection array, so no nested device entries take
            // part.
            var deviceSection = new SettingsSectionMock(
                "DummyDevice", new SettingsSectionMock[0], deviceSettings);
            // The parent 'Devices' section lists the device section as its only child and has no
            // values of its own; it goes in as the constructor's second argument.
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            // The exception is expected from this call; any HardwareManagementException passes the
            // test, because the attribute's text is only reported when nothing is thrown and is
            // never compared with the exception message.
            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);
            // Reached only if construction succeeded, in which case the test ends without an
            // exception and fails.
            deviceSettingsSection.GetType();
        }

        /// <summary>
        /// A device settings section holding a device with empty classification
        /// lead to exception throwing by construction operation.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device settings section has empty classification")]
        public void TheDeviceSettingsContainsEmpty1Classification()
        {
            // Same setup as the previous test, with the classification as string.Empty, a
            // zero-length text.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", string.Empty), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll"), 
                                  new SettingsValueMock("LogVerbosity", "Debug")
                              };
            var deviceSection = new SettingsSectionMock(
                "DummyDevice", new SettingsSectionMock[0], deviceSettings);
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);
            deviceSettingsSection.GetType();
        }

        /// <summary>
        /// A device settings section holding a device with empty classification
        /// lead to exception throwing by construction operation.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device settings section has empty classification")]
        public void TheDeviceSettingsContainsEmpty2Classification()
        {
            // Here the classification is a string array with zero elements, a list with no names
            // instead of a single text.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", new string[0]), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll"), 
                                  new SettingsValueMock("LogVerbosity", "Debug")
                              };
            var deviceSection = new SettingsSectionMock(
                "DummyDevice", new SettingsSectionMock[0], deviceSettings);
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);
            deviceSettingsSection.GetType();
        }

        /// <summary>
        /// A device settings section holding a device with multiple classification identical values
        /// lead to exception throwing by construction operation.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device settings section has empty classification")]
        public void TheDeviceSettingsContainsDuplicatedClassifications()
        {
            // Three classifications where the first and third are both 'DummyDevice1', so only two
            // distinct names appear among three entries.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock(
                                      "DeviceClassification", new[] { "DummyDevice1", "DummyDevice2", "DummyDevice1" }), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll"), 
                                  new SettingsValueMock("LogVerbosity", "Debug")
                              };
            var deviceSection = new SettingsSectionMock(
                "DummyDevice", new SettingsSectionMock[0], deviceSettings);
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            // Only the exception type is matched, so the duplicate case passes on any
            // HardwareManagementException raised during construction.
            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);
            deviceSettingsSection.GetType();
        }


        /// <summary>
        /// A device settings section holding a device with null classification
        /// lead to exception throwing by construction operation.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device settings section has not classification")]
        public void TheDeviceSettingsContainsNullClassification()
        {
            // No 'DeviceClassification' entry exists at all, unlike the earlier tests, where the
            // entry is present with a blank value.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll"), 
                                  new SettingsValueMock("LogVerbosity", "Debug")
                              };
            var deviceSection = new SettingsSectionMock(
                "DummyDevice", new SettingsSectionMock[0], deviceSettings);
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);
            deviceSettingsSection.GetType();
        }

        /// <summary>
        /// A device settings section lacking the 'Assembly' lead to exception throwing by
        /// construction operation.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device settings does not contain the 'Assembly' value")]
        public void SettingsDoesNotContainAssemblyName()
        {
            // The single device holds only a classification, with no 'Assembly' and no
            // 'LogVerbosity' entry.
            var devi1 = new SettingsSectionMock(
                "DummyDevice_1",
                new SettingsSectionMock[] { },
                new SettingsValueMock[] { new SettingsValueMock("DeviceClassification", "DummyClassification") });
            // Parent section whose only child is the device and whose value array is empty.
            var devicesSection = new SettingsSectionMock(
                "Devices",
                new[] { devi1 },
                new SettingsValueMock[] { });
            IDeviceSettingsSection devicesMng = new DeviceSettingsSection(devi1, devicesSection);
            devicesMng.GetType();
        }

        /// <summary>
        /// A device settings section lacking the 'Assembly' value lead to exception throwing by
        /// construction operation.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "Device settings does not contain the 'Assembly' value")]
        public void SettingsContainsEmptyAssemblyName()
        {
            // 'Assembly' is present but holds string.Empty, unlike the previous test, where the
            // entry is absent.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", "DummyDevice"), 
                                  new SettingsValueMock("Assembly", string.Empty), 
                                  new SettingsValueMock("LogVerbosity", "Debug")
                              };
            var deviceSection = new SettingsSectionMock(
                "DummyDevice", new SettingsSectionMock[0], deviceSettings);
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);
            deviceSettingsSection.GetType();
        }

        /// <summary>
        /// A globalDeviceSetting is containing reference to device settings subsection
        /// after that has 'bind' value set to empty
        /// leads to a HardwareManagementException by constructing of DeviceSettingsSection object.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The 'bound' device configuration is broken ('bind' is empty)")]
        public void BindIsEmpty()
        {
            // Values of the first device: a classification and a driver assembly, with no 'Bind'.
            // The same array also serves as the parent's own values below.
            var deviceSetSet_1 = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", "DummyDevice"), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
                              };
            // The second device has no 'Assembly'; its 'Bind' entry instead holds an empty
            // string, which matches neither sibling name, 'DummyDevice_1' or 'DummyDevice_2'.
            var deviceSetSet_2 = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", "DummyDevice"), 
                                  new SettingsValueMock("Bind", string.Empty)
                              };

            var devi1 = new SettingsSectionMock(
                "DummyDevice_1",
                new SettingsSectionMock[] { },
                deviceSetSet_1);
            var devi2 = new SettingsSectionMock(
                "DummyDevice_2",
                new SettingsSectionMock[] { },
                deviceSetSet_2);
            // The parent holds both devices and also the first device's values, so it can itself
            // stand as a device section with a classification and an assembly.
            var devicesSection = new SettingsSectionMock(
                "Devices",
                new[] { devi1, devi2 },
                deviceSetSet_1);
            // The parent is passed in both roles, as the device section and as the section listing
            // the devices, so its children devi1 and devi2 are the entries checked against each
            // other.
            IDeviceSettingsSection devicesMng = new DeviceSettingsSection(devicesSection, devicesSection);
            // Reading DeviceSubsections after construction means the expected exception may come
            // either from the constructor or from this getter; ExpectedException accepts both.
            var uu = devicesMng.DeviceSubsections;
            // Reached only if neither the constructor nor the getter threw.
            uu.GetType();
        }

        /// <summary>
        /// A globalDeviceSetting is containing reference to device settings subsection
        /// after that has 'bind' value referring to a nonexistent device
        /// leads to a HardwareManagementException by constructing of DeviceSettingsSection object.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The 'bound' device configuration refers to nonexistent device configuration")]
        public void BindToNonexistentDevice()
        {
            var deviceSetSet_1 = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", "DummyDevice"), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll")
                              };
            // 'Bind' names 'DummyDevice_3', while the parent lists only 'DummyDevice_1' and
            // 'DummyDevice_2', so no listed section has that name.
            var deviceSetSet_2 = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", "DummyDevice"), 
                                  new SettingsValueMock("Bind", "DummyDevice_3")
                              };

            var devi1 = new SettingsSectionMock(
                "DummyDevice_1",
                new SettingsSectionMock[] { },
                deviceSetSet_1);
            var devi2 = new SettingsSectionMock(
                "DummyDevice_2",
                new SettingsSectionMock[] { },
                deviceSetSet_2);
            var devicesSection = new SettingsSectionMock(
                "Devices",
                new[] { devi1, devi2 },
                deviceSetSet_1);
            // Same double role as in BindIsEmpty; only the target named by 'Bind' differs.
            IDeviceSettingsSection devicesMng = new DeviceSettingsSection(devicesSection, devicesSection);
            var uu = devicesMng.DeviceSubsections;
            uu.GetType();
        }

        /// <summary>
        /// Construction of DeviceSettingsSection object lead to HardwareManagementException by invalid LogVerbosity setting.
        /// </summary>
        [TestMethod]
        [ExpectedException(typeof(HardwareManagementException), "The logger settings contains invalid value")]
        public void DeviceSettingsSectionThrowsByInvalidLoggerLevelTest()
        {
            // Classification and assembly are well formed here, so 'SuperError' is the only
            // unusual input; the valid test below uses 'Debug', which reads back as
            // VerbosityLevel.Debug.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", "DummyDevice"), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll"), 
                                  new SettingsValueMock("LogVerbosity", "SuperError")
                              };
            var deviceSection = new SettingsSectionMock(
                "DummyDevice", new SettingsSectionMock[0], deviceSettings);
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);
            deviceSettingsSection.GetType();
        }

        /// <summary>
        /// Construction of DeviceSettingsSection object allows
        /// to read settings values.
        /// </summary>
        [TestMethod]
        public void DeviceSettingsSectionRedirectCallsToSettingsSection()
        {
            // One shared array serves as the values of both the device section and its nested
            // subsection; the classification is a two-element array, read back by index below.
            var deviceSettings = new[]
                              {
                                  new SettingsValueMock("DeviceClassification", new[] { "DummyDevice", "DummyDevice1" }), 
                                  new SettingsValueMock("Assembly", "Gets.Utils.DummyDeviceImplementation.dll"), 
                                  new SettingsValueMock("LogVerbosity", "Debug")
                              };
            // Plain nested subsection with no children, later looked up by name through
            // GetSubsection.
            var deviceSubSection = new SettingsSectionMock(
                "DummyDeviceSubsection", new SettingsSectionMock[0], deviceSettings);
            // Unlike the failing tests, this device section has a child, so Subsections and
            // DeviceSubsections both have an entry to report.
            var deviceSection = new SettingsSectionMock("DummyDevice", new[] { deviceSubSection }, deviceSettings);
            var devicesSection = new SettingsSectionMock(
                "Devices", new[] { deviceSection }, new SettingsValueMock[0]);

            // Construction must succeed here: the two classifications are distinct, the assembly
            // is non-empty and 'Debug' is an accepted level.
            IDeviceSettingsSection deviceSettingsSection = new DeviceSettingsSection(deviceSection, devicesSection);

            // The single child, DummyDeviceSubsection, passes through from the wrapped section.
            Assert.IsTrue(deviceSettingsSection.Subsections.Count() == 1);

            // DeviceSubsections also reports exactly one entry for that single child.
            Assert.IsTrue(deviceSettingsSection.DeviceSubsections.Count() == 1);

            // All three values pass through: classification, assembly and log level.
            Assert.IsTrue(deviceSettingsSection.Values.Count() == 3);

            // Classifications keeps the array order: index 0 is 'DummyDevice' and index 1 is
            // 'DummyDevice1'.
            Assert.IsTrue(deviceSettingsSection.Classifications[0] == "DummyDevice");
            Assert.IsTrue(deviceSettingsSection.Classifications[1] == "DummyDevice1");

            // FactoryAssembly returns the 'Assembly' text unchanged.
            Assert.IsTrue(deviceSettingsSection.FactoryAssembly == "Gets.Utils.DummyDeviceImplementation.dll");

            // The text 'Debug' must come back as the enum member VerbosityLevel.Debug.
            Assert.IsTrue(deviceSettingsSection.LogVerbosity == VerbosityLevel.Debug);

            // Names not present in the mock must give false rather than an exception.
            Assert.IsTrue(!deviceSettingsSection.ContainsSubsection("wew"));

            Assert.IsTrue(!deviceSettingsSection.ContainsValue("dafsdf"));


            // The test expects GetSubsection to hand back the same mock object that was added as a
            // child.
            Assert.IsTrue(deviceSettingsSection.GetSubsection("DummyDeviceSubsection") == deviceSubSection);

            // GetValue returns the stored value object; Read<string> yields its text, which is
            // compared by value with 'Debug'.
            Assert.IsTrue(deviceSettingsSection.GetValue("LogVerbosity").Read<string>() == "Debug");

            // Repeats the property checks after the lookup calls; they must still give the same
            // results.
            Assert.IsTrue(deviceSettingsSection.Classifications[0] == "DummyDevice");

            Assert.IsTrue(deviceSettingsSection.FactoryAssembly == "Gets.Utils.DummyDeviceImplementation.dll");

            Assert.IsTrue(deviceSettingsSection.LogVerbosity == VerbosityLevel.Debug);

            // Sets the mock's CreateSubsectionToRet before CreateSubsection is called on the
            // wrapper; the result is discarded, so the test only requires that the call goes
            // through without throwing.
            deviceSection.CreateSubsectionToRet = new DeviceSettingsSectionMock();

            deviceSettingsSection.CreateSubsection("sdsdf");

            // Same pattern for values: CreateValueToRet is set before CreateValue runs, and the
            // returned value is not checked.
            deviceSection.CreateValueToRet = new SettingsValueMock("SomeName", "SomeValue");

            deviceSettingsSection.CreateValue("adfsfsdfsf");

            // Deletions run last, after every read, and their effect is not asserted; the test
            // passes as long as they do not throw.
            deviceSettingsSection.DeleteSubsection("DummyDeviceSubsection");

            deviceSettingsSection.DeleteValue("LogVerbosity");
        }
    }
}
