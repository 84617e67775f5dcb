/*
 * Static helpers that show a WPF message box or one shared popup next to a control. Popup reuses a
 * single static Popup instance, so a new call replaces the previous text and target and
 * PopupDismiss closes whatever is showing. The Show and ShowInfo overloads choose the caption,
 * buttons and icon and pass the rest to MessageBox.Show.
 */
using System.Windows.Media; 
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AccountingProject
{
    static public class Message
    {
        /// <summary>
        /// Shared by every caller, so only one popup can be visible at a time.
        /// </summary>
        static Popup codePopup = new Popup();

        static public void PopupDismiss()
        {
            if (codePopup != null && codePopup.IsOpen)
                codePopup.IsOpen = false;
        }

        /// <summary>
        /// Builds a fresh Border and TextBlock on each call and sets them as the popup's child,
        /// replacing earlier content; StaysOpen false lets WPF close it when the user clicks
        /// elsewhere.
        /// </summary>
        static public void Popup(string content, UIElement target)
        {

            Border border = new Border();
            TextBlock tb = new TextBlock();
            codePopup.Child = border;
            border.Child = tb;
            tb.Text = content;
            tb.FontSize = 14;
            tb.TextWrapping = TextWrapping.WrapWithOverflow;
            tb.Background = Brushes.White;
            tb.Foreground = Brushes.MediumVioletRed;
            tb.Margin = new Thickness(5);

            codePopup.StaysOpen = false;
            codePopup.PlacementTarget = target;
            codePopup.IsOpen = true;
            border.BorderBrush = Brushes.MediumVioletRed;
            border.Background = Brushes.White;
            border.BorderThickness = new Thickness(1);
        }
        static public void Show(string content, string detail="")
        {
            // With no detail, content is the message under an "Error" caption; with a detail, the
            // detail becomes the message and content the caption, so Show("Save failed", "disk
            // full") shows "disk full" titled "Save failed".
            if (string.IsNullOrEmpty(detail))
                MessageBox.Show(content, "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            else
                MessageBox.Show(detail, content, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        static public void ShowInfo(string content)
        {
            MessageBox.Show(content, "Info", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        static public MessageBoxResult Show(string content, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(content, caption, button, image);
        }
        static public void ShowInfo(string content, string header)
        {
            MessageBox.Show(content, header, MessageBoxButton.OK, MessageBoxImage.Information);
        }
        static public MessageBoxResult ShowInfo(string content, string header, MessageBoxButton button)
        {
            return (MessageBox.Show(content, header, button, MessageBoxImage.Information));
        }

    }
}
