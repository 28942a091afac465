using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks;
using Gets.Presentation.ViewModels;
using Gets.BusinessLogic.ApplicationLogic;

namespace Gets.UnitTests.Presentation.ViewModels
{
    /// <summary>
    ///This is a test class for DeviceViewModelTest and is intended
    ///to contain all DeviceViewModelTest Unit Tests
    ///</summary>
    [TestClass()]
    public class DeviceViewModelTest
    {
        /// <summary>
        ///A test for Constructor
        ///</summary>
        [TestMethod()]
        [ExpectedException(typeof(ArgumentNullException), "An empty device parameter was specified")]
        public void DeviceViewModelThrowsOnTextEmptyTest()
        {
            // arrange
            DeviceInfo device = null;

            // act
            DeviceViewModel target = new DeviceViewModel(device);
        }
    }
}
