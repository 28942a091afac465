/*
 * Checks that DeviceClassificationAttribute's constructor throws ArgumentException for a null or
 * empty classification and keeps a non-empty one unchanged in Classification.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.Api.HardwareDevelopment
{
	using System;

	using Gets.Api.HardwareDevelopment;

	/// <summary>
	/// This is a test class for DeviceClassificationAttributeTest and is intended
	/// to contain all DeviceClassificationAttributeTest Unit Tests
	/// </summary>
	[TestClass]
	public class DeviceClassificationAttributeTest
	{
		#region constructor
		/// <summary>
		/// Verifies that constructor with null argument throws proper exception.
		/// </summary>
		[TestMethod]
		[ExpectedException(typeof(ArgumentException), "An empty classification parameter was specified")]
		public void DeviceClassificationAttributeConstructorNullParameter()
		{
			// ExpectedException matches the exact type unless derived types are allowed, so a null
			// argument must raise ArgumentException itself, not ArgumentNullException; the
			// attribute's text is only the failure message.
			var target = new DeviceClassificationAttribute(null);
			// Reached only if the constructor does not throw, in which case the test fails.
			target.ToString();
		}

		/// <summary>
		/// Verifies that constructor with empty string argument throws proper exception.
		/// </summary>
		[TestMethod]
		[ExpectedException(typeof(ArgumentException), "An empty classification parameter was specified")]
		public void DeviceClassificationAttributeConstructorEmptyParameter()
		{
			var target = new DeviceClassificationAttribute(String.Empty);
			target.ToString();
		}

		/// <summary>
		///A test for <see cref="DeviceClassificationAttribute">DeviceClassificationAttribute</see>Constructor
		///</summary>
		[TestMethod]
		public void DeviceClassificationAttributeConstructor()
		{
			var target = new DeviceClassificationAttribute("DummyDevice");

			// The value must come back unchanged, with no trimming or case change.
			Assert.AreEqual("DummyDevice", target.Classification);
		}
		#endregion
	}
}
