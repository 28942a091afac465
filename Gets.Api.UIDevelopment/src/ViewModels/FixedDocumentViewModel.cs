/*
 * Abstract document pane adding nothing to DocumentViewModel; subclasses still supply IsDirty.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    public abstract class FixedDocumentViewModel : DocumentViewModel
    {
        protected FixedDocumentViewModel()
        {
        }
    }
}
