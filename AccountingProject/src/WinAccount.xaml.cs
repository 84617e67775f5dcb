/*
 * Dialog for entering an account's name, amount and BAS field. The OK handler checks the amount,
 * then the name's emptiness, length and uniqueness in globalvars.accounts. It stops at the first
 * failure with a popup, and only closes with DialogResult true once every check passes.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for winAccount.xaml
    /// </summary>
    public partial class WinAccount : Window
    {
        /// <summary>
        /// The duplicate-name check skips this name, so an edited account can keep its own name; if
        /// null, any name already in use is rejected.
        /// </summary>
        public string originalName;
        public WinAccount()
        {
            InitializeComponent();
            // The BAS field codes that the BAS wizard looks accounts up by.
            cbBASField.ItemsSource = new[] { "", "GST G1", "GST G2", "GST G3", "GST G10", "GST G11", "GST 1A", "GST 1B", "PAYG W1", "PAYG W2", "PAYG W3", "PAYG DNOABN" };
        }
     

        /// <summary>
        /// Checks run in order and the first failure returns, leaving the dialog open.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (!globalvars.isValidAmount(textBoxAmount.Text))
            {
                textBoxAmount.SelectAll();
                textBoxAmount.Background = new SolidColorBrush(Colors.Red);
                Message.Popup("Account balance is not valid", textBoxAmount);
                return;
            }
            // Trimming rejects whitespace-only names, which are cleared from the box.
            if (textBoxAccName.Text.Length == 0 || textBoxAccName.Text.Trim().Length == 0 )
            {
                textBoxAccName.Text = "";
                Message.Popup("Account name cannot be empty", textBoxAccName);
                return;
            }
            if (textBoxAccName.Text.Length > 250)
            {
                // The name is cut to 250 characters but still returns, so the user must press OK
                // again to accept it.
                textBoxAccName.Text = textBoxAccName.Text.Substring(0, 250);
                Message.Popup("Account name too long", textBoxAccName);
                return;
            }
            if (originalName != textBoxAccName.Text && globalvars.accounts.ContainsKey(textBoxAccName.Text))
            {
                Message.Popup("Account name already exists: " + textBoxAccName.Text + " please select another name", textBoxAccName);
                textBoxAccName.Text = "";
                textBoxAccName.Background = new SolidColorBrush(Colors.Red);
                return;
            }
            this.DialogResult = true;
            this.Close();
        }

        private void radioButton3_Checked(object sender, RoutedEventArgs e)
        {
            // The amount is still validated on OK while disabled.
            textBoxAmount.IsEnabled = false;
        }

        private void radioButton3_Unchecked(object sender, RoutedEventArgs e)
        {
            textBoxAmount.IsEnabled = true;
        }

        private void textBoxAmount_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Clears the red error highlight that button1_Click sets once the user edits the
            // amount.
            textBoxAmount.Background = new SolidColorBrush(Colors.White);
        }
    }
}
