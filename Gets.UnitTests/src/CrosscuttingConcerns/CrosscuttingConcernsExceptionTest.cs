using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Gets.UnitTests.CrosscuttingConcerns
{
	using System.Diagnostics.CodeAnalysis;

	using Gets.CrosscuttingConcerns;

	/// <summary>
	/// This is a test class for CrosscuttingConcernsExceptionTest and is intended
	/// to contain all CrosscuttingConcernsExceptionTest Unit Tests
	/// </summary>
	[TestClass]
	public class CrosscuttingConcernsExceptionTest
	{
		#region CrosscuttingConcernsExceptionTest Creation Tests
		/// <summary>
		///A test for <see cref="CrosscuttingConcernsException">CrosscuttingConcernsException</see>
		///Parameterless constructor
		///</summary>
		[TestMethod]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "For unit tests")]
		public void CrosscuttingConcernsExceptionParameterlessTest()
		{
			// Verify that constructor actually do not thrown an exception
			var target = new CrosscuttingConcernsException();
		}

		/// <summary>
		///A test for <see cref="CrosscuttingConcernsException">CrosscuttingConcernsException</see>
		///One parameter constructor.
		///</summary>
		[TestMethod]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "For unit tests")]
		public void CrosscuttingConcernsExceptionOneParameterTest()
		{
			// Verify that constructor actually do not thrown an exception
			var target = new CrosscuttingConcernsException(string.Empty);
		}

		/// <summary>
		///A test for <see cref="CrosscuttingConcernsException">CrosscuttingConcernsException</see>
		///Two parameter constructor.
		///</summary>
		[TestMethod]
		[SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals", MessageId = "target", Justification = "For unit tests")]
		public void CrosscuttingConcernsExceptionTwoParametersTest()
		{
			// Verify that constructor actually do not thrown an exception
			var target = new CrosscuttingConcernsException(string.Empty, new CrosscuttingConcernsException());
		}
		#endregion
	}
}
