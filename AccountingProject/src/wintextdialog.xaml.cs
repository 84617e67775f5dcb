/*
 * A modal dialog that asks for one line of text and, for card mode, shows a choice list as well.
 * Callers read AnswerText, ResponseText and ListText after ShowDialog. The dialog returns true
 * only when the response is not blank, and false when the user exits.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

using System.Media;

namespace AccountingProject
{
    public partial class WinTextDialog : Window
    {
        public string AnswerText
        {
            get {return AnswerTextBox.Text;}
            set {AnswerTextBox.Text = value;}
        }

        public string ResponseText
        {
            get { return ResponseTextBox.Text; }
            set { ResponseTextBox.Text = value; }
        }

        public string ListText
        {
            // The getter returns the selected value, but the setter only sets the combo's text.
            get { return (string)comboBoxList.SelectedValue;}
            set { comboBoxList.Text = value;}
        }

        public WinTextDialog(bool card = false)
        {
            // This replaces the window's resources with the theme dictionary before
            // InitializeComponent, so the theme styles are in place while the XAML loads.
            this.Resources = System.Windows.Application.LoadComponent(
                new Uri("Nominal;Component/Themes/Cosmopolitan/Corestyles.xaml",
                               System.UriKind.Relative)) as ResourceDictionary; 
            InitializeComponent();
            // Hidden keeps the combo's layout space, so the dialog's size stays the same in both
            // modes.
            if (card == false)
            comboBoxList.Visibility = System.Windows.Visibility.Hidden;            
            comboBoxList.SelectedIndex = 0;
      
            ResponseTextBox.Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Input that is only whitespace counts as empty.
            if (ResponseText.Trim().Length == 0)
            {
                Message.Popup("Please enter a non empty value", ResponseTextBox);
                return;
            }

            DialogResult = true;
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove runs only while the left button is down, so the borderless window can be
            // dragged from anywhere.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
