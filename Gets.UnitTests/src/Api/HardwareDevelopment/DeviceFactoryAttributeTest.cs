/*
 * Checks that DeviceFactoryAttribute's constructor throws ArgumentNullException for a null Type
 * and otherwise stores the given type in TargetType.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Gets.Api.HardwareDevelopment;

namespace Gets.UnitTests.Api.HardwareDevelopment
{
	/// <summary>
	/// This is a test class for DeviceFactoryAttributeTest and is intended
	/// to contain all DeviceFactoryAttributeTest Unit Tests
	/// </summary>
	[TestClass]
	public class DeviceFactoryAttributeTest
	{
		#region constructor
		/// <summary>
		/// Verifies that constructor with null argument throws proper exception.
		/// </summary>
		[TestMethod]
		[ExpectedException(typeof(System.ArgumentNullException), "An empty targetType parameter was specified")]
		public void DeviceFactoryAttributeConstructorNullParameter()
		{
			// The cast picks the constructor taking a Type for the null literal.
			var target = new DeviceFactoryAttribute((System.Type)null);
			target.ToString();
		}

		/// <summary>
		///A test for <see cref="DeviceFactoryAttribute">DeviceFactoryAttribute</see>Constructor
		///</summary>
		[TestMethod]
		public void DeviceFactoryAttributeConstructor()
		{
			// Any non-null type will do; object is used as the simplest one.
			var target = new DeviceFactoryAttribute(typeof (object));

			Assert.AreEqual(typeof(object), target.TargetType);
		}
		#endregion
	}
}
