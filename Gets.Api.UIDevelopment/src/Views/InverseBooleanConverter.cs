/*
 * Negates a bool binding value, so true displays as false; a value that is not a bool fails the
 * cast, and converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace Gets.Api.UIDevelopment.Views
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
