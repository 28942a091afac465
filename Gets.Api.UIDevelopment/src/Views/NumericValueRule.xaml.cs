/*
 * Validates bound text against a range chosen by NumberType. TimeSpan values are parsed as Int32
 * and checked against StartTime and EndTime, Float values are parsed as Single and checked against
 * Min and Max, and every other type is parsed as Int32 and checked against Min and Max. Empty or
 * whitespace-only text always fails with strOnlyNumbers, and range failures pass the bounds
 * through AsFormat into strValueOutOfRange.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Gets.CrosscuttingConcerns.Extensions;

namespace Gets.Api.UIDevelopment.Views
{
    /// <summary>
    /// Parsing uses CultureInfo.CurrentCulture rather than the culture WPF passes to Validate.
    /// </summary>
    public class NumericValueRule : ValidationRule
    {
        private NumberType numberType;

        public NumericValueRule()
        {
            // Integer is the default, so a rule declared without NumberType checks whole numbers
            // against Min and Max.
            NumberType = NumberType.Integer;
        }

        #region Properties

        /// <summary>
        /// Min and Max both default to zero, so with no bounds set only 0 passes the Float and
        /// Integer checks.
        /// </summary>
        public Single Min { get; set; }

        public Single Max { get; set; }

        /// <summary>
        /// StartTime and EndTime are used only by the TimeSpan branch, and both ends are inclusive.
        /// </summary>
        public Int32 StartTime { get; set; }

        public Int32 EndTime { get; set; }

        public NumberType NumberType
        {
            get { return this.numberType; }

            set
            {
                if (this.numberType != value)
                {
                    this.numberType = value;
                }
            }
        }
        #endregion

        #region Validation

        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            // The cast requires the value to arrive as a string; a non-string value throws
            // InvalidCastException, while null passes through to the empty-text failure.
            String valueString = (String)value;
            ValidationResult validationResult = new ValidationResult(true, null);

            if (!String.IsNullOrWhiteSpace(valueString))
            {
                Int32 valueInt;
                Single valueSingle;
                Int32 valueDays;

                if (this.NumberType == NumberType.TimeSpan)
                {
                    if (Int32.TryParse(valueString, NumberStyles.Integer, CultureInfo.CurrentCulture, out valueInt))
                    {
                        // Both bounds are inclusive: with StartTime 0 and EndTime 59, 59 passes
                        // and 60 fails.
                        if (valueInt < this.StartTime || valueInt > this.EndTime)
                        {
                            validationResult = new ValidationResult(false, Localization.strValueOutOfRange.AsFormat(this.StartTime, this.EndTime));
                        }
                    }
                    else
                    {
                        validationResult = new ValidationResult(false, Localization.strOnlyIntegers);
                    }
                }
                else if (this.NumberType == NumberType.Float)
                {
                    if (Single.TryParse(valueString, NumberStyles.Float, CultureInfo.CurrentCulture, out valueSingle))
                    {
                        // An infinite result skips the range test and leaves the result valid.
                        if (!Single.IsInfinity(valueSingle))
                        {
                            if (valueSingle < this.Min || valueSingle > this.Max)
                            {
                                validationResult = new ValidationResult(false,
                                    Localization.strValueOutOfRange.AsFormat(this.Min, this.Max));
                            }
                        }
                    }
                    else
                    {
                        validationResult = new ValidationResult(false, Localization.strOnlyFloatNumbers);
                    }
                }
                else
                {
                    if (Int32.TryParse(valueString, NumberStyles.Integer, CultureInfo.CurrentCulture, out valueDays))
                    {
                        // The Int32 is widened to Single for the comparison, so with Min 1 and Max
                        // 31 the text 32 fails.
                        if (valueDays < this.Min || valueDays > this.Max)
                        {
                            validationResult = new ValidationResult(false,
                                Localization.strValueOutOfRange.AsFormat(this.Min, this.Max));
                        }
                    }
                    else
                    {
                        validationResult = new ValidationResult(false, Localization.strOnlyIntegers);
                    }
                }
                
            }
            else
            {
                // Null, empty and whitespace-only text all land here.
                validationResult = new ValidationResult(false, Localization.strOnlyNumbers);
            }

            return validationResult;
        }
        #endregion
    }
}
