/*
 * Tool pane with a fixed title, a visibility flag and a content identifier derived from the title.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using Gets.CrosscuttingConcerns.Extensions;

    public class ToolViewModel : PaneViewModel
    {
        private const string formatContentId = "{0}Tool";
        private readonly string title;
        private bool isVisible;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "See code contract")]
        public ToolViewModel(string title)
        {
            // Title must be non-empty; it never changes afterwards, so Title raises no change
            // notification.
            global::System.Diagnostics.Contracts.Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(title), "title");
            this.title = title;
            // Only spaces are stripped before filling the "{0}Tool" template, so "Solution
            // Explorer" gives "SolutionExplorerTool"; titles differing only in spaces share an
            // identifier.
            this.ContentId = formatContentId.AsFormat(title.Replace(" ", string.Empty));
        }

        public override string Title
        {
            get
            {
                return this.title;
            }

        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                // IsVisible starts false and notifies only on a real change.
                if (this.isVisible != value)
                {
                    this.isVisible = value;
                    this.PropertyChanged.OnViewModelPropertyChanged(() => this.IsVisible);
                }
            }
        }
    }
}
