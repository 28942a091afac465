/*
 * Keeps the editor's open documents and tool panes and opens documents for arbitrary content
 * objects. Factories registered per content type build a document view model the first time a
 * content is opened. The content-to-document map then makes a second open of the same content
 * select the existing document instead of building another. Opening is completed by a private
 * event dispatched through the shared synchronization context, whose handler adds the document to
 * the visible list and activates it. Closing a document or tool through its own Closed event
 * removes it from the lists and from the content map.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Gets.CrosscuttingConcerns;
using Gets.CrosscuttingConcerns.Extensions;
using Contract = System.Diagnostics.Contracts.Contract;

namespace Gets.Api.UIDevelopment.ViewModels
{
    /// <summary>
    /// Represents workspace
    /// </summary>
    public class Workspace : IWorkspace, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Holds one factory per exact registered type. OpenDocument matches with IsInstanceOfType,
        /// so a factory for a base type also serves contents of derived types.
        /// </summary>
        private readonly Dictionary<Type, Func<object, DocumentViewModel>> factories;
        /// <summary>
        /// Keys are content objects compared by their own Equals and GetHashCode. Only documents
        /// created by OpenDocument are entered here, never those passed to RegisterDocument.
        /// </summary>
        private readonly Dictionary<object, DocumentViewModel> contentDocuments;
        /// <summary>
        /// These backing lists are exposed only through the read-only wrappers built in the
        /// constructor, so outside code sees additions and removals but cannot make them.
        /// </summary>
        private readonly ObservableCollection<DocumentViewModel> documents;
        private readonly ObservableCollection<ToolViewModel> tools;
        private PaneViewModel currentEditor;
        private IBusyIndicator busyIndicator;
        private ReadOnlyObservableCollection<DocumentViewModel> readOnlyDocuments;
        private ReadOnlyObservableCollection<ToolViewModel> readOnlyTools;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Workspace class.
        /// </summary>
        /// <param name="busyIndicator">Busy indicator instance</param>
        public Workspace(IBusyIndicator busyIndicator)
        {
            Contract.Requires<ArgumentNullException>(busyIndicator != null);

            this.BusyIndicator = busyIndicator;
            documents = new ObservableCollection<DocumentViewModel>();
            Documents = new ReadOnlyObservableCollection<DocumentViewModel>(documents);
            tools = new ObservableCollection<ToolViewModel>();
            Tools = new ReadOnlyObservableCollection<ToolViewModel>(tools);
            factories = new Dictionary<Type, Func<object, DocumentViewModel>>();
            contentDocuments = new Dictionary<object, DocumentViewModel>();

            // Subscribing here means the private opening event always has a handler, so the
            // dispatch in OpenDocument is never skipped.
            this.openingDocument += workspace_openingDocument;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private event EventHandler openingDocument;

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Ok")]
        /// <summary>
        /// Gets or sets a value indicating the current editor.
        /// </summary>
        public PaneViewModel CurrentEditor
        {
            get
            {
                return currentEditor;
            }
            set
            {
                // Assigning the pane that is already current raises no notification.
                if (currentEditor != value)
                {
                    currentEditor = value;
                    PropertyChanged.OnViewModelPropertyChanged(() => CurrentEditor);
                }
            }
        }

        /// <summary>
        /// Gets the busy indicator instance.
        /// </summary>
        public IBusyIndicator BusyIndicator
        {
            get
            {
                Contract.Ensures(Contract.Result<IBusyIndicator>() != null);

                return busyIndicator;
            }
            private set { busyIndicator = value; }
        }

        /// <summary>
        /// Gets the opened docuemnts.
        /// </summary>
        public ReadOnlyObservableCollection<DocumentViewModel> Documents
        {
            get
            {
                Contract.Ensures(Contract.Result<ReadOnlyObservableCollection<DocumentViewModel>>() != null);

                return readOnlyDocuments;
            }
            private set { readOnlyDocuments = value; }
        }

        /// <summary>
        /// Gets tools
        /// </summary>
        public ReadOnlyObservableCollection<ToolViewModel> Tools
        {
            get
            {
                Contract.Ensures(Contract.Result<ReadOnlyObservableCollection<ToolViewModel>>() != null);

                return readOnlyTools;
            }
            private set { readOnlyTools = value; }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The argument is validated by the interface's contract.")]
        /// <summary>
        /// Registers the document.
        /// </summary>
        /// <param name="document"></param>
        public void RegisterDocument(DocumentViewModel document)
        {
            Contract.Requires<ArgumentNullException>(document != null);

            // The handler is attached before the add, so a later Closed event removes the
            // document. A document registered this way is not in the content map, so
            // DocumentContentExists and CloseDocument do not see it.
            document.Closed += document_Closed;
            documents.Add(document);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "The argument is validated by the interface's contract.")]
        /// <summary>
        /// Registers the tool.
        /// </summary>
        /// <param name="tool">Tool for register.</param>
        public void RegisterTool(ToolViewModel tool)
        {
            Contract.Requires<ArgumentNullException>(tool != null);

            tool.Closed += tool_Closed;
            tools.Add(tool);
        }

        /// <summary>
        /// Registers the factory.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="factory">The factory.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "See code contract")]
        public void RegisterFactory(Type contentType, Func<object, DocumentViewModel> factory)
        {
            Contract.Requires<ArgumentNullException>(contentType != null);
            Contract.Requires<ArgumentNullException>(factory != null);

            // Registering the same type twice throws rather than replacing the earlier factory.
            if (factories.ContainsKey(contentType))
            {
                throw new CrosscuttingConcernsException(Localization.strFactoryAlreadyRegistered.AsFormat(contentType.Name));
            }

            factories.Add(contentType, factory);
        }

        /// <summary>
        /// Opens the document.
        /// </summary>
        /// <param name="content">The content.</param>
        public void OpenDocument(object content)
        {
            Contract.Requires<ArgumentNullException>(content != null);

            //already opened -> select
            DocumentViewModel document;
            // When the content is not open yet, TryGetValue leaves document null, which leads to
            // the factory path below.
            contentDocuments.TryGetValue(content, out document);

            if (document == null)
            {
                // Scans every registered type. For example, with factories for Stream and
                // FileStream, a FileStream content matches both and the most derived factory is
                // chosen. A content that matches none yields a null factory and the exception below.
                var matches = factories.Where(f => f.Key.IsInstanceOfType(content)).ToList();
                var factory = matches.Where(f => matches.All(o => o.Key.IsAssignableFrom(f.Key))).Select(f => f.Value).FirstOrDefault()
                    ?? matches.Select(f => f.Value).FirstOrDefault();

                if (factory == null)
                {
                    throw new CrosscuttingConcernsException(Localization.strFactoryNotRegistered.AsFormat(content.GetType().Name));
                }

           
                // The new document is watched for closing and mapped to its content;
                // document_Closed undoes both.
                document = factory(content);
                document.Closed += document_Closed;
                contentDocuments.Add(content, document);
            }

            // This runs for new and already-open documents alike, with the document as sender,
            // which workspace_openingDocument casts back. With isAsync true and a different
            // context, the document is added and activated only after this method returns.
            openingDocument.DispatchEvent(document, true);
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <returns></returns>
        public bool CloseDocument(object content)
        {
            Contract.Requires<ArgumentNullException>(content != null);
            // Content with no open document counts as already closed, so true is returned.
            bool result = true;

            DocumentViewModel document;
            contentDocuments.TryGetValue(content, out document);

            if (document != null)
            {
                if (document.CloseCommand.CanExecute(null))
                {
                    document.CloseCommand.Execute(null);

                    // If the Closed handler has already run by the time Execute returns, the
                    // content key is gone and the close counts as done. A key that is still
                    // present means the document stayed open, so the result is false.
                    if (contentDocuments.ContainsKey(content))
                    {
                        result = false;
                    }
                }
                else
                {
                    // The command's CanExecute refused the close.
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Determines whether [contains document content] [the specified content].
        /// </summary>
        /// <param name="content">The object content.</param>
        /// <returns>
        ///   <c>true</c> if [contains document content] [the specified content]; otherwise, <c>false</c>.
        /// </returns>
        public bool DocumentContentExists(object content)
        {
            Contract.Requires<ArgumentNullException>(content != null);
            bool result = contentDocuments.Keys.Contains(content);
            
            return result;
        }

        void workspace_openingDocument(object document, EventArgs e)
        {
            var docVm = (DocumentViewModel)document;

            // When the same content is opened again, its document is already in the list, so only
            // activation happens.
            if (!documents.Contains(docVm))
            {
                documents.Add(docVm);
            }

            // Setting IsActive is what selects the document, whether it was just created or
            // already open.
            docVm.IsActive = true;
        }

        void document_Closed(object sender, EventArgs e)
        {
            var document = sender as DocumentViewModel;

            if (document != null)
            {
                document.Closed -= document_Closed;
                documents.Remove(document);

                // Documents added through RegisterDocument have no entry in the map, hence the Any
                // check before finding the key to remove.
                if (contentDocuments.Any(c => c.Value == document))
                {
                    var pair = contentDocuments.Single(c => c.Value == document);
                    contentDocuments.Remove(pair.Key);
                }
            }
        }

        void tool_Closed(object sender, EventArgs e)
        {
            var tool = sender as ToolViewModel;

            if (tool != null)
            {
                // Unsubscribing drops the workspace's handler from the closed tool before removing
                // it from the list.
                tool.Closed -= tool_Closed;
                tools.Remove(tool);
            }
        }
    }
}
