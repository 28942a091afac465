/*
 * Supplies a minimal concrete DocumentViewModel for tests; its only override makes IsDirty always
 * false, so the mock never reports unsaved changes.
 */
namespace Gets.UnitTests.Api.UIDevelopment.ViewModels.Mocks
{
	using Gets.Api.UIDevelopment.ViewModels;

	/// <summary>
	/// Provides a mock implementation of the Api.ViewModels.DocumentViewModel class.
	/// </summary>
	public class DocumentViewModelMock : DocumentViewModel
	{
		#region Properties.

		/// <summary>
		/// Gets a value that indicates wether the mock document has any unsaved
		/// changes. The mock document never has unsaved changes.
		/// </summary>
		/// <value>Always <b>false</b>.</value>
		public override bool IsDirty
		{
			get { return false; }
		}

		#endregion
	}
}
