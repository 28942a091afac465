/*
 * Base for dockable pane view models, holding the active flag, a content identifier and a close
 * command. Change notification goes through a publicly settable PropertyChanged delegate that the
 * explicit interface event adds to and removes from, and each setter raises it only when the value
 * actually changes. Closing flows from CloseCommand to OnClose, which raises Closed, with CanClose
 * and HandleCloseException as overridable hooks.
 */
namespace Gets.Api.UIDevelopment.ViewModels
{
    using global::System;
    using global::System.ComponentModel;
    using Gets.CrosscuttingConcerns;

    using Gets.CrosscuttingConcerns.Extensions;

    public abstract class PaneViewModel : INotifyPropertyChanged
    {
        private bool isActive;
        private string contentId;
        private RelayCommand closeCommand;

        protected PaneViewModel()
        {
            this.isActive = false;
        }

        public event EventHandler Closed;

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

        public bool IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                if (this.isActive != value)
                {
                    this.isActive = value;
                    PropertyChanged.OnViewModelPropertyChanged(() => this.IsActive);
                }
            }
        }

        public string ContentId
        {
            get
            {
                return this.contentId;
            }
            protected set
            {
                if (this.contentId != value)
                {
                    this.contentId = value;
                    PropertyChanged.OnViewModelPropertyChanged(() => this.ContentId);
                }
            }
        }

        public abstract string Title { get; }

        public PropertyChangedEventHandler PropertyChanged { get; set; }

        public RelayCommand CloseCommand
        {
            get
            {
                // Created on first read and reused, so bindings and RaiseCanExecuteChanged callers
                // share one instance.
                return this.closeCommand ?? (this.closeCommand = new RelayCommand(this.OnClose, this.CanClose, this.HandleCloseException));
            }
        }

        protected virtual void OnClose()
        {
            this.Closed.OnEvent(this);
        }

        protected virtual bool CanClose()
        {
            return true;
        }

        protected virtual bool HandleCloseException(GetsException ex)
        {
            // Returning true tells RelayCommand to swallow a GetsException thrown while closing;
            // override to return false and let it propagate.
            return true;
        }
    }
}
