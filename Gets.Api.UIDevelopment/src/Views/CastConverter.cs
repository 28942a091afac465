/*
 * Returns true when the binding value is an instance of the Type given as the converter parameter,
 * or when no Type is given; parameter typeof(string) with value 5 gives false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;

namespace Gets.Api.UIDevelopment.Views
{
    [ValueConversion(typeof(Type), typeof(bool))]
    public class CastConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = false;
            var t = parameter as Type;
            if (t == null || t.IsInstanceOfType(value))
            {
                result = true;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: writing back leaves the source untouched.
            return Binding.DoNothing;
        }

    }
}
