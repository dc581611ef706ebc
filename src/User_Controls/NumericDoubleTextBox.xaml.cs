/*
 * A WPF text box control for editing a double: typed characters are filtered as they arrive, and
 * the text is committed when Enter is pressed, text is pasted or the focus leaves. processText
 * parses the text, clamps it to MinValue..MaxValue, stores it in _value, rewrites the text through
 * formatValue and raises EditComplete. _isTextCommitted is true only while removeFocus runs in the
 * Enter and paste paths, so the LostFocus handler skips a second commit. Escape drops the edit by
 * rewriting the text from _value.
 */
using System;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ThirdOrderIntercept.User_Controls
{
    /// <summary>
    /// Interaction logic for NumericDoubleTextBox.xaml
    /// </summary>
    public partial class NumericDoubleTextBox : UserControl
    {
        /// <summary>
        /// Raised at the end of every processText call, whether the value changed, was clamped or
        /// the text could not be parsed.
        /// </summary>
        public event EventHandler EditComplete;
        /// <summary>
        /// Set true just before an Enter commit and reset when the box next gains keyboard focus,
        /// so an EditComplete handler can tell an Enter commit from one made by focus loss or
        /// paste.
        /// </summary>
        public bool IsEnterWasPressed;

        private double _value;
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Setting Value rewrites the text but neither clamps it to MinValue/MaxValue nor
                // raises EditComplete.
                formatValue();
            }
        }


        private double _maxValue = double.MaxValue;
        public double MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                TextBox.MaxLength = _maxLength;
            }
        }


        private double _minValue;
        public double MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
                // With the default minimum of 0 no sign can be typed; any negative minimum enables
                // '+' and '-' in textBox_PreviewTextInput.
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


        public NumericDoubleTextBox()
        {
            InitializeComponent();
            // Applies the default limit of 24 characters until MaxLength is set.
            TextBox.MaxLength = MaxLength;
        }


        #region TextBox Event Handlers

        private void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The separator follows the thread's current culture, e.g. ',' where that culture
            // writes decimals with a comma, and double.TryParse in processText reads the text with
            // the same culture.
            var decimalSeparator = Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            // Text of other than one character, such as an input method composition, is taken as
            // '\0' and so rejected below.
            var input = e.Text.Length == 1 ? e.Text[0] : '\0';
            var textBox = e.OriginalSource as TextBox;
            // True when the whole text is selected, as right after focus gain, and also when the
            // box is empty (0 == 0); typed input then replaces everything, so the position rules
            // below are skipped.
            var isSelected = textBox.SelectionLength == textBox.Text.Length;

            // IndexOf gives -1 when there is no sign, so the caret tests below pass at any
            // position; with text "-12" the minus is at 0, so a digit is accepted at caret 1 but
            // rejected at caret 0, in front of the sign.
            var plusIndex = textBox.Text.IndexOf('+');
            var minusIndex = textBox.Text.IndexOf('-');

            if (input == decimalSeparator)
            {
                // A separator is accepted only when the text has none yet and the caret is after
                // any sign; over a full selection it replaces the text and is always accepted.
                if (!textBox.Text.Contains(decimalSeparator) || isSelected)
                {
                    if ((textBox.CaretIndex > plusIndex && textBox.CaretIndex > minusIndex) || isSelected)
                        return;
                }
            }
            else if (input == '+' || input == '-')
            {
                // A sign is accepted only when MinValue is negative, and then only at the start of
                // text that has no sign yet or over a full selection.
                if (_negativeEntryAllowed && textBox.CaretIndex == 0 && !textBox.Text.Contains('+') && !textBox.Text.Contains('-'))
                    return;
                if (_negativeEntryAllowed && isSelected)
                    return;
            }
            else if (char.IsDigit(input))
            {
                if ((textBox.CaretIndex > plusIndex && textBox.CaretIndex > minusIndex) || isSelected)
                    return;
            }

            // Any character not accepted above, letters included, is blocked with a beep; marking
            // the event handled keeps it out of the text.
            SystemSounds.Beep.Play();
            e.Handled = true;
        }


        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space arrives as a key press rather than through PreviewTextInput, so it is blocked
            // here.
            if (e.Key == Key.Space)
                e.Handled = true;
        }


        private void textBox_OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // The pasted text is committed on its own, replacing the whole value whatever is
            // selected, and it skips the per-character filter; text that fails to parse restores
            // the previous value.
            var value = Convert.ToString(e.DataObject.GetData(DataFormats.Text)).Trim();
            processText(value);
            _isTextCommitted = true;
            removeFocus();
            _isTextCommitted = false;
            // Cancelling stops the paste from inserting the clipboard text after processText has
            // already rewritten the box.
            e.CancelCommand();
        }


        private void textBox_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                // Selecting all on focus makes the first typed character replace the whole value.
                textBox.SelectAll();
                IsEnterWasPressed = false;
            }
        }


        private void textBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DependencyObject dependencyObject = e.OriginalSource as UIElement;
            // The click may land on an inner part of the TextBox template, so the walk climbs the
            // visual tree to the TextBox itself.
            while (dependencyObject != null && !(dependencyObject is TextBox))
                dependencyObject = System.Windows.Media.VisualTreeHelper.GetParent(dependencyObject);

            if (dependencyObject != null)
            {
                TextBox textBox = (TextBox)dependencyObject;
                if (textBox != null && !textBox.IsKeyboardFocusWithin)
                {
                    textBox.Focus();
                    // Handling the focusing click keeps the TextBox from turning the selection
                    // made on focus into a caret position; once focused, clicks are left alone.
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
                // The flag is cleared as soon as removeFocus returns, so it covers only the
                // LostFocus raised during that call.
                _isTextCommitted = true;
                removeFocus();
                _isTextCommitted = false;
                e.Handled = true;
            }

            if (e.Key == Key.Escape)
            {
                // Rewrites the text from the stored _value to drop the edit; if removeFocus then
                // moves the focus, LostFocus commits this restored text through processText.
                formatValue();
                removeFocus();
                e.Handled = true;
            }
        }

        #endregion


        private void processText(string text)
        {
            // Blank text is not treated as zero: the previous value is shown again, without a
            // beep.
            if (string.IsNullOrWhiteSpace(text))
            {
                formatValue();
            }
            else
            {
                double value;
                if (double.TryParse(text, out value))
                {
                    // Out-of-range input is clamped with a beep: with MinValue 0 and MaxValue 100,
                    // a pasted "150" stores 100 and "-5" stores 0.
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
                    // Unparsable text, e.g. a lone "-" or ".", leaves _value unchanged and
                    // restores its text.
                    formatValue();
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
                // If string.Format rejects FormatString, the exception is caught and the text
                // keeps its current contents.
                TextBox.Text = string.Format(FormatString, _value);
            }
            catch { }
        }


        /// <summary>
        /// Tries to remove the focus from a TextBox by moving the focus to its parent Grid or other Panel.
        /// </summary>
        private void removeFocus()
        {
            // The walk starts at the logical parent and then follows visual parents until it finds
            // a focusable element; if there is none, the focus stays where it is.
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
