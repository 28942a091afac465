/*
 * Declares a workspace that holds documents and tool panes, tracks the current editor and exposes
 * a busy indicator. Each document is identified by its content object: factories are registered
 * per content type, and content is then opened, closed or checked for.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
	using System;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Represents a view/logic encapsulation that contains documents and tools.
	/// </summary>
	public interface IWorkspace
	{
		/// <summary>
		/// Callers cannot change these collections directly; the register, open and close methods
		/// are the only way in.
		/// </summary>
		ReadOnlyObservableCollection<DocumentViewModel> Documents { get; }
		ReadOnlyObservableCollection<ToolViewModel> Tools { get; }

		/// <summary>
		/// Gets/sets the current editor in the workspace.
		/// </summary>
		PaneViewModel CurrentEditor { get; set; }

		IBusyIndicator BusyIndicator { get; }

		void RegisterDocument(DocumentViewModel document);
		/// <summary>
		/// Tools can only be registered; unlike documents, they have no content-based open, close
		/// or lookup.
		/// </summary>
		void RegisterTool(ToolViewModel tool);

		/// <summary>
		/// Registers a factory method that can create views for the given type of content object.
		/// </summary>
		void RegisterFactory(Type contentType, Func<object, DocumentViewModel> factory);

		/// <summary>
		/// Opens a document for the specified content.
		/// </summary>
		void OpenDocument(object content);

		/// <summary>
		/// Closes a document with the specified content.
		/// </summary>
		bool CloseDocument(object content);

		/// <summary>
		/// Determines whether a document exists for the specified content.
		/// </summary>
		bool DocumentContentExists(object content);
	}
}
