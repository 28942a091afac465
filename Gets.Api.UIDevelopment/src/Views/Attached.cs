/*
 * Lets markup assign a whole InputBindingCollection to any UIElement through an attached property,
 * whose change callback copies the bindings into the element's own InputBindings. The copy happens
 * only when the attached value changes, so later edits to the assigned collection are not carried
 * over. Elements that never set the property keep their own bindings untouched.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using Contract = System.Diagnostics.Contracts.Contract;

namespace Gets.Api.UIDevelopment.Views
{
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification = "Class uses in the WPF")]
    public class Attached
    {
        #region Fields

        /// <summary>
        /// The metadata default is one InputBindingCollection instance, shared by every element
        /// that reads the property without having set it. No change callback runs for that default.
        /// </summary>
        public static readonly DependencyProperty InputBindingsProperty = DependencyProperty.RegisterAttached("InputBindings", typeof(InputBindingCollection), typeof(Attached), new FrameworkPropertyMetadata(new InputBindingCollection(), InputBindingsChanged));
        
        #endregion

        #region Static methods

        /// <summary>
        /// Gets the input bindings.
        /// </summary>
        /// <param name="element">The element</param>
        /// <returns>Get InputBindings from element</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Needed only UIControl")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "see code contract")]
        public static InputBindingCollection GetInputBindings(UIElement element)
        {
            Contract.Requires<ArgumentNullException>(element != null);

            // This returns the attached value, which is not the same as element.InputBindings.
            var result = (InputBindingCollection) element.GetValue(InputBindingsProperty);
            return result;
        }

        /// <summary>
        /// Sets the input bindings.
        /// </summary>
        /// <param name="element">The element</param>
        /// <param name="inputBindings">InputBindings</param>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "Needed only UIControl")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "see code contract")]
        public static void SetInputBindings(UIElement element, InputBindingCollection inputBindings)
        {
            Contract.Requires<ArgumentNullException>(element != null);
            Contract.Requires<ArgumentNullException>(inputBindings != null);
            element.SetValue(InputBindingsProperty, inputBindings);
        }

        private static void InputBindingsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = sender as UIElement;

            if (element != null)
            {
                // Clearing first makes the new collection replace, rather than add to, the
                // bindings already on the element, including ones declared directly on it.
                // Assigning an empty collection leaves the element with no input bindings.
                element.InputBindings.Clear();
                element.InputBindings.AddRange((InputBindingCollection)e.NewValue);
            }
        }

        #endregion
    }
}
