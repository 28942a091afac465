/*
 * SettingsManager (ModbusSolution.CrosscuttingConcerns): loads a settings file, saves a change into
 * it, fails on a missing file.
 */
namespace ModbusSolution.Tests.HardwareAccess
{
    using System.IO;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using ModbusSolution.CrosscuttingConcerns;
    using ModbusSolution.CrosscuttingConcerns.Enums;

    [TestClass]
    public class SettingsManagerTest
    {
        [TestMethod]
        public void LoadsAndSavesTheFileAndFailsWhenItIsMissing()
        {
            string path = Path.GetTempFileName();
            // Only PortName, one speed and Parity are given, and these are the three values
            // asserted after loading.
            File.WriteAllText(path, "<Settings><PortName>/dev/ttyS1</PortName><Speeds><ExchangeSpeed>Speed9600</ExchangeSpeed></Speeds><Parity>Even</Parity></Settings>");
            SettingsManager manager = new SettingsManager(path);

            // LoadSettings fills manager.Settings from the file. Speeds is a list, and its only
            // entry sits at index 0.
            manager.LoadSettings();
            Assert.AreEqual("/dev/ttyS1", manager.Settings.PortName);
            Assert.AreEqual(ExchangeSpeed.Speed9600, manager.Settings.Speeds[0]);
            Assert.AreEqual(ParityEnum.Even, manager.Settings.Parity);

            // The change is saved and then read back through a second manager. This shows the
            // value reached the file and did not just stay in the first instance.
            manager.Settings.PollingPeriod = 700;
            manager.SaveSettings();
            SettingsManager reread = new SettingsManager(path);
            reread.LoadSettings();
            Assert.AreEqual(700u, reread.Settings.PollingPeriod);

            File.Delete(path);
            // Once the file is deleted, LoadSettings must throw CrosscuttingConcernsException, and
            // its message must contain the path.
            StringAssert.Contains(Assert.ThrowsExactly<CrosscuttingConcernsException>(() => reread.LoadSettings()).Message, path);
        }
    }
}
