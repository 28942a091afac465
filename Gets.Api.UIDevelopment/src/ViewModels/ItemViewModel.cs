/*
 * Selectable list item that raises IsSelected change notifications through a protected
 * PropertyChanged delegate, which the explicit interface event adds handlers to and removes them
 * from.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using global::System.ComponentModel;
    using Gets.CrosscuttingConcerns.Extensions;

    public class ItemViewModel : INotifyPropertyChanged
    {
        private bool isSelected;

        public ItemViewModel()
        {
            this.isSelected = false;
        }

        #region INotifyPropertyChanged Members

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                this.PropertyChanged += value;
            }
            remove
            {
                this.PropertyChanged -= value;
            }
        }
        #endregion

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                // Notifies only on a real change, so setting the same value repeatedly raises
                // nothing; SelectionService sets this flag as items enter and leave it.
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    PropertyChanged.OnViewModelPropertyChanged(() => this.IsSelected);
                }
            }
        }

        protected PropertyChangedEventHandler PropertyChanged { get; set; }
    }
}
