/*
 * Works out weekly tax withholding for a weekly salary the user types, using the tax scale chosen
 * in the combo box and today's tax tables. If no scale is chosen, the salary does not parse, or
 * HELP or SFSS is ticked, the user gets a message and no result is shown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Windows.Media.Effects;
using System.Media;

namespace AccountingProject
{
    public partial class WinTaxCalc : Window
    {
        public WinTaxCalc()
        {
            InitializeComponent();
            // The combo lists the scale names, and its selected index is later cast back to
            // ScaleType.
            cbTaxScale.ItemsSource = Enum.GetNames(typeof(ScaleType));
        }

        private void buttonCalc_Click(object sender, RoutedEventArgs e)
        {
            TaxCalculator tx = new TaxCalculator(DateTime.Today);

            if(cbTaxScale.SelectedIndex == -1)
            {
                Message.Popup("Select tax scale from the list", cbTaxScale);
                return;
            }

            decimal wkly;
            if(decimal.TryParse(textBoxWeekly.Text, out wkly) == false)
            {
                Message.Popup("Enter the weekly salary", textBoxWeekly);
                return;
            }

            // Because this path returns, the flags passed to the calculation below are always
            // false.
            if(checkHELP.IsChecked == true || checkSFSS.IsChecked == true)
            {
                Message.ShowInfo("Tax tables do not include HELP/HECS variation for the current year, please contact Payroll Support at support@payroll-help.example");
                return;
            }
            
            // The cast gives the listed name only when the ScaleType values run 0, 1, 2 and so on
            // in declared order.
            decimal tax = tx.calculateWeeklyWitholding((ScaleType)cbTaxScale.SelectedIndex, wkly, (bool)checkHELP.IsChecked, (bool)checkSFSS.IsChecked);
            textWithold.Text = tax.ToString();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();            
        }
    }
}
