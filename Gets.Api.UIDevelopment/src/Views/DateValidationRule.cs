/*
 * Accepts null or any value whose string form DateTime.TryParse can read, and otherwise returns an
 * invalid result carrying the localized wrong-date message.
 */
using System;
using System.Windows.Controls;

namespace Gets.Api.UIDevelopment.Views
{
    public class DateValidationRule : ValidationRule
    {
        public override System.Windows.Controls.ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            var result = ValidationResult.ValidResult;

            if (value != null)
            {
                DateTime date;
                // TryParse reads the string with the thread's current culture, not the cultureInfo
                // argument, so the day and month order follows that culture.
                if (!DateTime.TryParse(value.ToString(), out date))
                {
                    result = new ValidationResult(false, Localization.strWrongDate);
                }
            }

            return result;
        }
    }
}
