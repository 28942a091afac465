/*
 * A resource object that carries one value, BindingTarget, for DataResourceBindingExtension. Being
 * a Freezable, it raises Changed (with itself as sender) whenever BindingTarget is set to a new value.
 */
using System.Windows;

namespace Gets.Api.UIDevelopment.Views
{
    public class DataResource : Freezable
    {
        public static readonly DependencyProperty BindingTargetProperty =
            DependencyProperty.Register("BindingTarget", typeof(object), typeof(DataResource));

        /// <summary>
        /// The value handed on to the property the extension is set on.
        /// </summary>
        public object BindingTarget
        {
            get { return GetValue(BindingTargetProperty); }
            set { SetValue(BindingTargetProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new DataResource();
        }
    }
}
