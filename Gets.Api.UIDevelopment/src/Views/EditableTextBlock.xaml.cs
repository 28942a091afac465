/*
 * A user control that shows Text in a TextBlock and, while IsInEditMode is true, has the markup's
 * trigger swap in a TextBox bound to the same Text. The text box takes focus and selects all its
 * text when loaded. Enter commits only if validation passes. Escape restores the text saved at the
 * first key press, and so does losing focus with an invalid value, while losing focus with a valid
 * value commits. oldText holds that saved text and is cleared whenever edit mode is turned off
 * through the property.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Gets.Api.UIDevelopment.Views
{
    /// <summary>
    /// TextBlockを書き換え可能とし、
    /// TextBoxの編集用インターフェイスを追加したコンポーネント
    /// </summary>
    public partial class EditableTextBlock : UserControl
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBlock), new PropertyMetadata(string.Empty));
        /// <summary>
        /// oldText is cleared only in the CLR setter below; bindings and direct SetValue calls
        /// change edit mode without running it.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(EditableTextBlock), new PropertyMetadata(false));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set
            {
                if (!value)
                {
                    oldText = null;
                }
                SetValue(IsInEditModeProperty, value);
            }
        }

        public EditableTextBlock()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Runs each time the edit template's text box is created, so every entry into edit mode
        /// focuses the box and selects its whole text for overwrite.
        /// </summary>
        void textBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            textBox.Focus();
            textBox.SelectAll();
        }

        void textBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // キーボードフォーカスを失ったとき、
            // 編集を中止する

            if (!validateText(sender))
            {
                cancelRenaming();
            }
            else
            {
                IsInEditMode = false;
            }
            // Focus is returned to the control itself once the text box is left.
            this.Focus();
        }
        /// <summary>
        /// エンターキーを押したら編集完了
        /// エスケープキーなら編集中止
        /// </summary>
        void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // The starting text is captured on the first key press of a session, not on entry; if
            // focus leaves before any key press, oldText stays null and cancelRenaming does
            // nothing.
            if (oldText == null)
            {
                oldText = Text;
            }

            if (e.Key == Key.Return)
            {
                if (validateText(sender))
                {
                    IsInEditMode = false;
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                cancelRenaming();
                e.Handled = true;
            }
            else if (e.Key == Key.Subtract || e.Key == Key.Add)
            {
                // Subtract and Add are the numeric keypad minus and plus keys; marking them
                // handled keeps them from being typed.
                e.Handled = true;
            }
            else if (e.Key != Key.LeftAlt
                    && e.Key != Key.RightAlt
                    && e.Key != Key.RightShift
                    && e.Key != Key.LeftShift
                    && e.Key != Key.LeftCtrl
                    && e.Key != Key.RightCtrl)
            {
                // Any key other than a modifier clears an error left on this control's Text
                // binding, so the user can keep typing after a failed commit.
                if (Validation.GetHasError(this))
                {
                    Validation.ClearInvalid(GetBindingExpression(TextProperty));
                }
            }
        }
        /// <summary>
        /// Returns true only if the text box's own binding has no error, and this control's Text
        /// binding shows no error after its value has been pushed to the source.
        /// </summary>
        bool validateText(object textBox)
        {
            bool result = false;
            if (!Validation.GetHasError((DependencyObject)textBox))
            {
                GetBindingExpression(TextProperty).UpdateSource();
                if (!Validation.GetHasError(this))
                {
                    result = true;
                }
            }
            return result;
        }

        void cancelRenaming()
        {
            // 編集前のテキストに復元
            if (oldText != null)
            {
                // The restored text is also pushed to the bound source, which undoes any value
                // written there by an earlier UpdateSource.
                Text = oldText;
                GetBindingExpression(TextProperty).UpdateSource();
                IsInEditMode = false;
            }
        }

        /// <summary>
        /// Null means no key press in the current edit session has recorded a starting text.
        /// </summary>
        string oldText;
    }
}
