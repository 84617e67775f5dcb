/*
 * Lets the user pick a subscription length in months, shows its price and opens a hosted PayPal
 * payment page in the default browser. Two dictionaries keyed by the same month strings ("12",
 * "6", "3", "1") hold the shown price and the hosted button ID. The selection handler reads prices
 * from the chosen item's content, and the buy handler reads button IDs from the combo box text.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Threading;
using Xceed.Wpf.DataGrid;
using System.Diagnostics;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinBuyUpgrades.xaml
    /// </summary>
    public partial class WinBuyUpgrades : Window
    {
        /// <summary>
        /// Keys must match the combo box item text exactly, because both handlers look values up by
        /// that text.
        /// </summary>
        private Dictionary<string, string> prices = new Dictionary<string, string>();

        private Dictionary<string, string> buttons = new Dictionary<string, string>();

        public WinBuyUpgrades()
        {
            InitializeComponent();
            prices["12"] = "99.00";
            prices["6"] = "79.00";
            prices["3"] = "49.00";
            prices["1"] = "19.00";

            buttons["12"] = "YOUR_PAYPAL_BUTTON_ID_12";
            buttons["6"] = "YOUR_PAYPAL_BUTTON_ID_6";
            buttons["3"] = "YOUR_PAYPAL_BUTTON_ID_3";
            buttons["1"] = "YOUR_PAYPAL_BUTTON_ID_1";
        }

        private void cbMonths_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Non-ComboBoxItem selections are ignored; with nothing selected, calling GetType
                // on null throws and the catch below reports it.
                if (cbMonths.SelectedItem.GetType() != typeof(ComboBoxItem))
                {
                    return;
                }
                string item = (string)((ComboBoxItem)cbMonths.SelectedItem).Content;
                if (item == null) { return; }

                // A month value with no price leaves the label unchanged; selecting "6", for
                // example, shows "$79.00".
                if (prices.ContainsKey(item))
                {
                    labelCost.Content = "$" + prices[item];
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@vendor.example",ex.Message);
            }
        }

        private void buttonBuy_Click(object sender, RoutedEventArgs e)
        {
            string buttonID = "";
            // If the text matches no key, buttonID stays empty and the URL is still built and
            // opened.
            if (buttons.ContainsKey(cbMonths.Text))
            {
                buttonID = buttons[cbMonths.Text];
            }
            string url = "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=" + buttonID + "&invoice";
             // UseShellExecute hands the URL to the shell, which opens it in the default browser
             // rather than running it as a program.
             Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
