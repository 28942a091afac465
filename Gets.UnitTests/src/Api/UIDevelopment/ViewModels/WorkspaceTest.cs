/*
 * Checks one open-and-close round trip in Workspace. The test registers a factory that makes a
 * DocumentViewModelMock for content of type object, then opens a plain object. It expects
 * Documents to go from empty to non-empty and back to empty. With factories for a base and a
 * derived type, derived content opens through the derived type's factory.
 */
namespace Gets.UnitTests.Api.UIDevelopment.ViewModels
{
	using System.Diagnostics.Contracts;
	using System.Linq;
	using Gets.Api.UIDevelopment.ViewModels;
	using Gets.CrosscuttingConcerns;
	using Gets.UnitTests.Api.UIDevelopment.ViewModels.Mocks;
	using Microsoft.VisualStudio.TestTools.UnitTesting;

	/// <summary>
	/// Provides tests regarding class Gets.Api.UIDevelopment.ViewModels.Workspace.
	/// </summary>
	[TestClass]
	public class WorkspaceTest
	{
		/// <summary>
		/// tests the flow of opening and closing a document within the workspace
		/// class.
		/// </summary>
		[TestMethod]
		public void WorkcpaceWorkWithContentDocumentTest()
		{
			Workspace workspace = new Workspace(new BusyIndicatorMock());

			workspace.RegisterFactory(typeof(object), o => new DocumentViewModelMock());

			object content = new object();
			Assert.IsFalse(workspace.Documents.Any());

			workspace.OpenDocument(content);
			Assert.IsTrue(workspace.Documents.Any());

			// The same content instance that was passed to OpenDocument is passed here.
			workspace.CloseDocument(content);
			Assert.IsFalse(workspace.Documents.Any());
		}

		[TestMethod]
		public void WorkspaceOpensDerivedContentWithTheDerivedFactoryTest()
		{
			Workspace workspace = new Workspace(new BusyIndicatorMock());
			var stringDocument = new DocumentViewModelMock();

			workspace.RegisterFactory(typeof(object), o => new DocumentViewModelMock());
			workspace.RegisterFactory(typeof(string), o => stringDocument);

			workspace.OpenDocument("content");
			Assert.AreSame(stringDocument, workspace.Documents.Single());
		}
	}
}
