/*
 * Collection of selected items that keeps each item's IsSelected flag in step with membership:
 * inserting marks an item selected, and removing or clearing unmarks it.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using global::System.Linq;
    using Gets.CrosscuttingConcerns.Extensions;

    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Convenient name")]
    public class SelectionService<T> : ObservableCollection<T> where T : ItemViewModel
    {
        protected override void ClearItems()
        {
            // Null entries are skipped when clearing flags.
            this.Where(item => item != null)
                .ToList()
                .ForEach(item => item.IsSelected = false);

            base.ClearItems();
        }

        protected override void RemoveItem(int index)
        {
            T removedItem = this[index];
            if (removedItem != null)
            {
                removedItem.IsSelected = false;
            }

            T item = this[index];
            // Removal proceeds only if the same item still sits at index after deselection.
            if (removedItem == item)
            {
                base.RemoveItem(index);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            if (item != null)
            {
                item.IsSelected = true;
                // Nulls are never inserted and duplicates are not added twice, yet an item already
                // present is still marked selected; so Add(a) twice leaves Count at 1.
                if (!base.Contains(item))
                {
                    base.InsertItem(index, item);
                }
            }
        }
    }
}
