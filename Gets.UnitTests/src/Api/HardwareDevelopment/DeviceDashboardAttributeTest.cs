/*
 * Checks that DeviceDashboardAttribute keeps the device type and description it is given. Its
 * constructors must reject a null device type with ArgumentNullException and a null description
 * with ArgumentException.
 */
using System;
using Gets.Api.HardwareDevelopment;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.HardwareDevelopment
{
  /// <summary>
  /// The <see cref="DeviceDashboardAttributeTest"/> unit tests the <see cref="DeviceDashboardAttribute"/> class.
  /// </summary>
  [TestClass]
  public class DeviceDashboardAttributeTest
  {
    /// <summary>
    /// Tests the constructor method with a null device parameter.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentNullException), "An empty deviceType parameter was specified")]
    public void DeviceDashboardAttributeConstructorNullParameter()
    {
      DeviceDashboardAttribute target = new DeviceDashboardAttribute(null);
      // This line is never reached when the constructor throws; it only gives the variable a use.
      target.ToString();
    }

    /// <summary>
    /// Tests the constructor methods.
    /// </summary>
    [TestMethod]
    public void DeviceDashboardAttributeConstructor()
    {
      DeviceDashboardAttribute target = new DeviceDashboardAttribute(typeof(object), "Description");
      Assert.AreEqual(typeof(object), target.DeviceType);
      Assert.AreEqual("Description", target.Description);
      // This only shows that the one-argument constructor accepts a type; its Description is not
      // checked.
      target = new DeviceDashboardAttribute(typeof(object));
    }

    /// <summary>
    /// Tests the constructor with a null description parameter.
    /// </summary>
    [TestMethod]
    [ExpectedException(typeof(ArgumentException), "An empty description parameter was specified")]
    public void DeviceDashboardAttributeConstructorNullDescriptionParameter()
    {
      // ExpectedException matches the exact type by default, so throwing ArgumentNullException
      // here would fail this test.
      DeviceDashboardAttribute target = new DeviceDashboardAttribute(typeof(object), null);
      target.ToString();
    }
  }
}
