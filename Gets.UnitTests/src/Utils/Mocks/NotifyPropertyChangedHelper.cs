/*
 * Gives the event-extension tests a class with one public instance property, Property, which reads
 * Field. It also exposes a static Default and the public Field itself, so lambdas over each kind
 * of member can be fed to the extensions. Each Assign method stores the value in Field and returns
 * what Field holds afterwards. When anyone has subscribed, it also raises PropertyChanged naming
 * Property through an extension method.
 */
namespace Gets.UnitTests.Utils.Mocks
{
    using System.ComponentModel;
    using Gets.Api.UIDevelopment.ViewModels;
    using Gets.CrosscuttingConcerns.Extensions;

    /// <summary>
    /// Class whose sole purpose is to test the exention method NotifyPropertyChanged.
    /// </summary>
    /// <typeparam name="T">The test property type</typeparam>
    public class NotifyPropertyChangedHelper<T> : INotifyPropertyChanged
    {
        public NotifyPropertyChangedHelper()
        {
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets default value for type <see cref="T"/>. 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "It needs to have a static property in the helper")]
        public static T Default { get { return default(T); } }

        /// <summary>
        /// The property.
        /// </summary>
        public T Property
        {
            get { return Field; }
        }

        /// <summary>
        /// The field.
        /// </summary>
        public T Field;

        /// <summary>
        /// Assigns the specified value to the Field and notifies about the change.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The new value.</returns>
        public T AssignValue(T value)
        {
            this.Field = value;

            // With no subscribers the event is null and the extension is not called at all, so
            // assigning stays silent.
            if (PropertyChanged != null)
            {
                // The lambda is a plain instance property access, the shape the extension accepts,
                // and from it the extension takes the name Property.
                PropertyChanged.OnPropertyChanged(() => Property);
            }

            return this.Field;
        }

        /// <summary>
        /// Assigns the specified value to the Field and notifies about the change.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The new value.</returns>
        public T AssignValueSync(T value)
        {
            this.Field = value;

            if (PropertyChanged != null)
            {
                // Goes through the view-model variant, which the tests expect to reach the handler
                // both with the synchronous mock context assigned to
                // ViewModelEventHandlerExtension and with a null context.
                PropertyChanged.OnViewModelPropertyChanged(() => Property);
            }

            return this.Field;
        }

        /// <summary>
        /// Assigns the specified value to the Field and notifies about the change.
        /// </summary>
        /// <param name="value">The new value.</param>
        /// <returns>The new value.</returns>
        public T AssignValueAsync(T value)
        {
            this.Field = value;

            if (PropertyChanged != null)
            {
                // Raised by the same extension call as in AssignValueSync, so how it is dispatched
                // depends only on the context currently assigned, not on this method.
                PropertyChanged.OnViewModelPropertyChanged(() => Property);
            }

            return this.Field;
        }
    }
}
