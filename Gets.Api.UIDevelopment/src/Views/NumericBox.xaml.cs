/*
 * Provides a text box control that reparses its text on every change and publishes whether that
 * text is an acceptable number through the IsValidNumber dependency property. Parsing uses a
 * private culture whose decimal separator can be changed. The parsed value is written straight
 * into the field behind FloatValue and IntegerValue. Setting FloatValue formats the number into
 * the text box, which raises TextChanged and so revalidates and reparses it. AllowMinus,
 * DecimalSeparator and NumberOfDecimalDigits take effect only at the next text change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Gets.Api.UIDevelopment.Views
{
    /// <summary>
    /// This control represents a numeric box that checks whether the typed text 
    /// is a valid number. The decimal separator, the maximum number of decimal 
    /// digits and whether negative numbers are allowed can be configured by the 
    /// properties that are shown.
    /// </summary>
    public partial class NumericBox : UserControl
    {
        private const String separator = ".";
        private const String minus = "-";
        /// <summary>
        /// Default cap on digits after the separator, applied in the constructor.
        /// </summary>
        private const Int32 defaultNumberOfDecimalDigits = 10;

        /// <summary>
        /// Registered as a dependency property so bindings and triggers can observe validity; it
        /// stays false until the first text change.
        /// </summary>
        public static readonly DependencyProperty IsValidNumberProperty = DependencyProperty.Register(
            "IsValidNumber", typeof(Boolean), typeof(NumericBox), new PropertyMetadata(false));

        private readonly CultureInfo numericBoxCulture;
        private bool allowMinus;
        private NumberType activeType;
        private UInt32 numberOfDecimalDigits;
        /// <summary>
        /// Shared by FloatValue and TextChanged: TryParse writes into it directly, so after text
        /// that does not parse it holds zero.
        /// </summary>
        private Single value;

        /// <summary>
        /// Initializes a new instance of the NumericBox control.
        /// </summary>
        public NumericBox()
        {
            this.InitializeComponent();
            // A newly created NumberFormatInfo is writable, which lets DecimalSeparator change
            // this instance later.
            this.numericBoxCulture = new CultureInfo("en-US") { NumberFormat = new NumberFormatInfo { NumberDecimalSeparator = separator } };
            this.numberOfDecimalDigits = defaultNumberOfDecimalDigits;
            this.allowMinus = true;
        }
        
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "float", Justification = "Team solution")]
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        /// <summary>
        /// Gets or sets a float value for the numericBox.
        /// </summary>
        public Single FloatValue
        {
            get { return this.value; }
            set
            {
                this.value = value;
                // Formatting with the control's culture writes the current separator, so the text
                // parses back; the assignment raises TextChanged, which recomputes IsValidNumber
                // and stores the parsed value again.
                Textbox.Text = value.ToString(this.numericBoxCulture);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "integer", Justification = "Team solution")]
        /// <summary>
        /// Gets or sets to show an int value for the numericBox.
        /// </summary>
        public Int32 IntegerValue
        {
            // The cast truncates toward zero, for example 2.9 gives 2 and -2.9 gives -2.
            get { return (Int32)FloatValue; }
            // The integer is widened to Single and stored through FloatValue, so the text shows it
            // without a fractional part.
            set { FloatValue = value; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        /// <summary>
        /// Gets or sets the value that specifies if negative numbers could be introduced or not.
        /// </summary>
        public Boolean AllowMinus
        {
            get { return this.allowMinus; }
            set { this.allowMinus = value; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        /// <summary>
        /// Gets or sets the type of number of the box.
        /// </summary>
        public NumberType ActiveType
        {
            get { return this.activeType; }
            set { this.activeType = value; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        /// <summary>
        /// Get or Set the characters that will seperate the decimal
        /// numbers.
        /// </summary>
        public String DecimalSeparator
        {
            get { return this.numericBoxCulture.NumberFormat.NumberDecimalSeparator; }
            // Changes the separator used both for parsing and for the digit count in TextChanged;
            // the current text is not rechecked until it changes.
            set { this.numericBoxCulture.NumberFormat.NumberDecimalSeparator = value; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        /// <summary>
        /// Get or Set the maximum decimal numbers 
        /// </summary>
        [CLSCompliant(false)]
        public UInt32 NumberOfDecimalDigits
        {
            get { return this.numberOfDecimalDigits; }
            set { this.numberOfDecimalDigits = value; }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        /// <summary>
        /// Dependency Property
        /// </summary>
        public Boolean IsValidNumber
        {
            get { return (Boolean)this.GetValue(IsValidNumberProperty); }
            set { this.SetValue(IsValidNumberProperty, value); }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "value", Justification = "Team solution")]
        public Boolean IsReadOnly 
        { 
            get { return this.Textbox.IsReadOnly; } 
            set
            {
                if (value)
                {
                    this.Textbox.Background = Brushes.WhiteSmoke;
                }
                else
                {
                    this.Textbox.ClearValue(Control.BackgroundProperty);
                }
                this.Textbox.IsReadOnly = value; 
            } 
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Team solution")]
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            Contract.Requires(e != null, "e != null");
            // Space keys are marked handled before they reach the text box; text that arrives by
            // other routes still goes through TextChanged.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        private void TextChanged(Object sender, TextChangedEventArgs e)
        {
            // The sender is the inner Textbox wired to this handler in the markup.
            String actualText = (sender as TextBox).Text;
            // The text is valid only if three tests pass in order: it parses as a Single
            // (NumberStyles.Float allows a sign, the separator and an exponent), no '-' appears
            // when minus is disallowed, and the characters after the first separator number at
            // most NumberOfDecimalDigits. With the defaults, '3.145' finds the separator at index
            // 1, the substring '.145' has length 4, minus one gives 3 digits, and 3 <= 10 passes.
            IsValidNumber = Single.TryParse(actualText, NumberStyles.Float, this.numericBoxCulture, out this.value) &&
                 (this.AllowMinus || !actualText.TrimStart().StartsWith(minus, StringComparison.Ordinal)) && 
                 (!actualText.Contains(this.DecimalSeparator) || 
                  actualText.Substring(actualText.IndexOf(this.DecimalSeparator, StringComparison.CurrentCulture)).Length - 1
                  <= this.NumberOfDecimalDigits);
        }
    }
}
