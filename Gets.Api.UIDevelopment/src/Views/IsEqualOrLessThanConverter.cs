/*
 * Converts the value and the parameter to Int32 in the binding's culture and returns whether the
 * value is at most the parameter; value 3 with parameter "5" gives true, and 5.5 rounds to 6, so
 * against 5 it gives false.
 */
using System;
using System.Windows.Data;

namespace Gets.Api.UIDevelopment.Views
{
    [ValueConversion(typeof(int), typeof(bool))]
    public class IsEqualOrLessThanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var intValue = System.Convert.ToInt32(value, culture);
            var intParameter = System.Convert.ToInt32(parameter, culture);

            return intValue <= intParameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
