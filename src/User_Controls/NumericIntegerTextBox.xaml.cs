/*
 * A WPF text box control for editing an int, built like the double version but with no decimal
 * separator among the accepted characters. textBox_PreviewTextInput filters typed characters;
 * Enter, paste or focus loss hands the text to processText, which parses it, clamps it to
 * MinValue..MaxValue, stores _value, rewrites the text through formatValue and raises
 * EditComplete. _isTextCommitted is held true only while removeFocus runs after an Enter or paste
 * commit, so the resulting LostFocus does not commit again. Escape restores the text from _value.
 */
using System;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ThirdOrderIntercept.User_Controls
{
    /// <summary>
    /// Interaction logic for NumericIntegerTextBox.xaml
    /// </summary>
    public partial class NumericIntegerTextBox : UserControl
    {
        /// <summary>
        /// Raised at the end of every processText call, including when the text was rejected and
        /// the old value restored.
        /// </summary>
        public event EventHandler EditComplete;
        /// <summary>
        /// Set true just before an Enter commit and cleared on the next keyboard focus, so
        /// EditComplete handlers can tell Enter from focus loss or paste.
        /// </summary>
        public bool IsEnterWasPressed;

        private int _value;
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Setting Value rewrites the text without clamping or raising EditComplete.
                formatValue();
            }
        }


        private int _maxValue = int.MaxValue;
        public int MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                // MaxLength becomes the length of the longer of the maximum and the minimum set
                // before it, sign included, e.g. 9999 gives 4 and a minimum of -9999 gives 5. It
                // also overwrites any MaxLength set earlier.
                _maxLength = Math.Max(_maxValue.ToString().Length, _minValue.ToString().Length);
                // Only this setter recomputes the limit from the range; setting MinValue
                // afterwards leaves MaxLength unchanged.
                TextBox.MaxLength = _maxLength;
            }
        }


        private int _minValue;
        public int MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
                // The default minimum of 0 blocks sign entry; a negative minimum enables '+' and
                // '-' in textBox_PreviewTextInput.
                if (_minValue < 0)
                    _negativeEntryAllowed = true;
                else
                    _negativeEntryAllowed = false;
            }
        }


        private int _maxLength = 24;
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
                TextBox.MaxLength = _maxLength;
            }
        }


        public string FormatString { get; set; } = "{0}";


        private bool _negativeEntryAllowed;
        private bool _isTextCommitted;


        public NumericIntegerTextBox()
        {
            InitializeComponent();
            // Applies the default limit of 24 characters until MaxLength or MaxValue is set.
            TextBox.MaxLength = MaxLength;
        }


        #region TextBox Event Handlers

        private void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Text of other than one character, such as an input method composition, is taken as
            // '\0' and so rejected below.
            var input = e.Text.Length == 1 ? e.Text[0] : '\0';
            var textBox = e.OriginalSource as TextBox;
            // True for a full selection, as after focus gain, and for an empty box (0 == 0); the
            // next character then replaces everything, so position rules are skipped.
            var isSelected = textBox.SelectionLength == textBox.Text.Length;

            // IndexOf gives -1 when no sign is present, so any caret position passes; for "-7" a
            // digit is rejected at caret 0 and accepted at caret 1 or 2.
            var plusIndex = textBox.Text.IndexOf('+');
            var minusIndex = textBox.Text.IndexOf('-');

            // A sign is accepted only when MinValue is negative, and then only at the start of
            // unsigned text or over a full selection.
            if (input == '+' || input == '-')
            {
                if (_negativeEntryAllowed && textBox.CaretIndex == 0 && !textBox.Text.Contains('+') && !textBox.Text.Contains('-'))
                    return;
                if (_negativeEntryAllowed && isSelected)
                    return;
            }
            else if (char.IsDigit(input))
            {
                // Digits go only after any sign, or over a full selection.
                if ((textBox.CaretIndex > plusIndex && textBox.CaretIndex > minusIndex) || isSelected)
                    return;
            }

            // Everything else, including '.' and letters, is blocked with a beep.
            SystemSounds.Beep.Play();
            e.Handled = true;
        }


        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space comes as a key press, not through PreviewTextInput, so it is blocked here.
            if (e.Key == Key.Space)
                e.Handled = true;
        }


        private void textBox_OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // The pasted text replaces the whole value whatever is selected and skips the
            // per-character filter and the length limit; processText decides whether it is kept.
            var value = Convert.ToString(e.DataObject.GetData(DataFormats.Text)).Trim();
            processText(value);
            _isTextCommitted = true;
            removeFocus();
            _isTextCommitted = false;
            // Cancelling keeps the clipboard text from being inserted after processText has
            // already rewritten the box.
            e.CancelCommand();
        }


        private void textBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                // Selecting all on focus lets the first typed digit replace the whole value.
                textBox.SelectAll();
                IsEnterWasPressed = false;
            }
        }


        private void textBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject dependencyObject = e.OriginalSource as UIElement;
            // The click may hit an inner part of the TextBox template, so the walk climbs to the
            // TextBox itself.
            while (dependencyObject != null && !(dependencyObject is TextBox))
                dependencyObject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject);

            if (dependencyObject != null)
            {
                TextBox textBox = (TextBox)dependencyObject;
                if (textBox != null && !textBox.IsKeyboardFocusWithin)
                {
                    textBox.Focus();
                    // Handling the focusing click stops the TextBox from replacing the select-all
                    // with a caret position.
                    e.Handled = true;
                }
            }
        }


        private void textBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                textBox.Focus();
                e.Handled = true;
            }
        }


        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            // Enter and paste commit the text before they move the focus away, so the focus loss
            // they cause does not commit it a second time.
            if (!_isTextCommitted)
                processText(textBox.Text);
        }


        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var textBox = e.OriginalSource as TextBox;
                IsEnterWasPressed = true;
                processText(textBox.Text);
                // Cleared as soon as removeFocus returns, so only the LostFocus raised inside that
                // call is skipped.
                _isTextCommitted = true;
                removeFocus();
                _isTextCommitted = false;
                e.Handled = true;
            }

            if (e.Key == Key.Escape)
            {
                // Restores the text from _value; if the focus then moves, LostFocus commits the
                // restored text.
                formatValue();
                removeFocus();
                e.Handled = true;
            }
        }

        #endregion


        private void processText(string text)
        {
            // Blank text brings back the previous value without a beep rather than becoming zero.
            if (string.IsNullOrWhiteSpace(text))
            {
                formatValue();
            }
            else
            {
                int value;
                // int.TryParse fails on text outside the int range, so a pasted "99999999999"
                // restores the previous value with a beep instead of being clamped.
                if (int.TryParse(text, out value))
                {
                    // With MinValue -10 and MaxValue 9999, "-50" stores -10 and a pasted "12000"
                    // stores 9999, each with a beep.
                    if (value < MinValue)
                    {
                        _value = MinValue;
                        SystemSounds.Beep.Play();
                    }
                    else
                    {
                        if (value > MaxValue)
                        {
                            _value = MaxValue;
                            SystemSounds.Beep.Play();
                        }
                        else
                        {
                            _value = value;
                        }
                    }
                    formatValue();
                }
                else
                {
                    formatValue();
                    // Text that is not an integer, e.g. a lone "-" or "+", keeps _value and
                    // restores its text.
                    SystemSounds.Beep.Play();
                }
            }

            if (EditComplete != null)
                EditComplete(this, EventArgs.Empty);
        }


        private void formatValue()
        {
            try
            {
                // A FormatString that string.Format rejects leaves the text as it is, since the
                // exception is caught.
                TextBox.Text = string.Format(FormatString, _value);
            }
            catch { }
        }


        /// <summary>
        /// Tries to remove the focus from a TextBox by moving the focus to its parent Grid or other Panel.
        /// </summary>
        private void removeFocus()
        {
            // Climbs from the logical parent through visual parents to the first focusable
            // element; with none found the focus does not move.
            DependencyObject dependencyObject = TextBox.Parent;
            while (dependencyObject != null)
            {
                var uiElement = dependencyObject as UIElement;
                if (uiElement != null && uiElement.Focusable)
                {
                    uiElement.Focus();
                    break;
                }
                dependencyObject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject);
            }
        }

    }
}
