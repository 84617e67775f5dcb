using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AccountingProject
{
    /// <summary>
    /// Attached property IsNumericOnly: a text box with it set accepts only digits, one decimal
    /// point and a leading minus sign, typed or pasted.
    /// </summary>
    public static class TextBoxService
    {
        /// <summary>
        /// The property can be attached to any element, but only a TextBox gets the input and paste
        /// handlers (see the check in OnIsNumericOnlyChanged).
        /// </summary>
        public static readonly DependencyProperty IsNumericOnlyProperty = DependencyProperty.RegisterAttached(
            "IsNumericOnly", typeof(bool), typeof(TextBoxService), new UIPropertyMetadata(false, OnIsNumericOnlyChanged));

        public static bool GetIsNumericOnly(DependencyObject d) { return (bool)d.GetValue(IsNumericOnlyProperty); }
        public static void SetIsNumericOnly(DependencyObject d, bool value) { d.SetValue(IsNumericOnlyProperty, value); }

        static void OnIsNumericOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox box = d as TextBox;
            if (box == null) return;
            if ((bool)e.NewValue)
            {
                box.PreviewTextInput += previewTextInput;
                DataObject.AddPastingHandler(box, pasting);
            }
            else
            {
                box.PreviewTextInput -= previewTextInput;
                DataObject.RemovePastingHandler(box, pasting);
            }
        }

        static bool isNumeric(string text)
        {
            // An empty box and a lone "-" are accepted so the user can clear the box or start a
            // negative number. The box can therefore hold text that does not parse as a number.
            if (text.Length == 0) return true;
            if (text == "-") return true;
            string body = text.StartsWith("-") ? text.Substring(1) : text;
            // A minus sign is allowed only at the start, with at most one decimal point after it:
            // "-12.5" passes, while "1.2.3" and "1-2" are rejected.
            return body.All(c => char.IsDigit(c) || c == '.') && body.Count(c => c == '.') <= 1;
        }

        static string result(TextBox box, string input)
        {
            // The text is checked as it would look once the input replaces the current selection.
            // For example, "125" with "2" selected and "." typed gives "1.5", which passes.
            string text = box.Text.Remove(box.SelectionStart, box.SelectionLength);
            return text.Insert(Math.Min(box.SelectionStart, text.Length), input);
        }

        static void previewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !isNumeric(result((TextBox)sender, e.Text));
        }

        static void pasting(object sender, DataObjectPastingEventArgs e)
        {
            // Pasted data with no text form gives null here, and the paste is cancelled.
            string text = e.DataObject.GetData(typeof(string)) as string;
            if (text == null || !isNumeric(result((TextBox)sender, text)))
                e.CancelCommand();
        }
    }
}
