/*
 * Base for document panes whose title is the document name, prefixed with an asterisk while
 * IsDirty is true, so "Report" shows as "*Report" when unsaved changes exist.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using global::System.ComponentModel;

    using Gets.CrosscuttingConcerns.Extensions;

    public abstract class DocumentViewModel : PaneViewModel
    {
        private const string changeIndicator = "*";

        private string documentName;

        protected DocumentViewModel()
        {
            // Starts empty rather than null, so Title begins as an empty string.
            this.documentName = string.Empty;
        }

        public string DocumentName
        {
            get
            {
                return this.documentName;
            }
            protected set
            {
                // Title is derived from the name, so both notifications are raised; a change of
                // IsDirty alone raises neither here.
                if (!this.documentName.ByOrdinal(value))
                {
                    this.documentName = value;
                    PropertyChanged.OnViewModelPropertyChanged(() => this.DocumentName);
                    PropertyChanged.OnViewModelPropertyChanged(() => this.Title);
                }
            }
        }

        public override string Title
        {
            get
            {
                return (this.IsDirty ? changeIndicator : string.Empty) + this.documentName;
            }
        }

        public abstract bool IsDirty { get; }

        public string ToolTip { get; set; }
    }
}
