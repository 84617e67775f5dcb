/*
 * Shows a pay slip for editing and keeps its gross pay, tax and net pay in step with what the user
 * types. LoadSlip must be called first: it stores the slip, the super rate, the tax scale, the pay
 * cycle and the HELP and SFSS flags, and binds the line item, accrual and balance grids. Each text
 * change re-parses every amount box and recomputes the totals on the shared PaySlip, which the
 * XAML reaches through the "payslipKey" data provider. OK checks that every amount is between zero
 * and Int32.MaxValue before it closes the dialog with a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Data.SqlClient;
using System.Windows.Media.Effects;
using System.Media;

namespace AccountingProject
{
    public partial class WinSlip : Window
    {
        public decimal superRate;
        public ScaleType scale;
        public CycleType cycle;
        public bool HELP, SFSS;
        /// <summary>
        /// Stays false until Window_Loaded, so text changes raised while the boxes are first filled
        /// do not trigger a recalculation.
        /// </summary>
        private bool loaded = false;

        public WinSlip()
        {
            InitializeComponent();                       
        }
        public void LoadSlip(PaySlip sl, decimal super, ScaleType scl, CycleType cyc, bool help, bool sfss )
        {
            // The slip is set through the data provider so that the XAML bindings pick up the new
            // instance.
            slipDetails = sl;
            superRate = super;
            scale = scl;
            cycle = cyc;
            HELP = help;
            SFSS = sfss;
            datagridLineItems.ItemsSource = sl.LineItems;
            datagridAccrual.ItemsSource = sl.LeaveAccrued;
            datagridBalances.ItemsSource = sl.LeaveBalances;
        }
        public PaySlip slipDetails
        {
            // The PaySlip lives in the ObjectDataProvider resource and not in a field, so that
            // code and bindings share one instance.
            get { return (this.FindResource("payslipKey") as ObjectDataProvider).ObjectInstance as PaySlip; }
            set { (this.FindResource("payslipKey") as ObjectDataProvider).ObjectInstance = value; }
        }

        private void calculateGrossAndNetPay(object sender, TextChangedEventArgs e)
        {
            // Changes raised before the window has loaded are ignored.
            if(!loaded)
            return;

            decimal b, s, a, t, c, aa, ad;

            // If any box does not parse, the method returns and the totals keep their last values.
            // Super must also parse, but it is not part of any sum.
            if(!decimal.TryParse(textBoxBase.Text, out b))
                return;

            if(!decimal.TryParse(textBoxSuper.Text, out s))
                return;

            if(!decimal.TryParse(textBoxBeforeAddition.Text, out a))
                return;

            if(!decimal.TryParse(textBoxTax.Text, out t))
                return;

            if(!decimal.TryParse(textBoxBeforeDeduction.Text, out c))
                return;

            if(!decimal.TryParse(textBoxAfterAddition.Text, out aa))
                return;

            if(!decimal.TryParse(textBoxAfterDeduction.Text, out ad))
                return;

            // Gross is base plus before-tax additions minus before-tax deductions, e.g. 1000 + 200
            // - 50 = 1150.
            slipDetails.Gross = b;
            slipDetails.Gross += a;
            slipDetails.Gross -= c;

            // When the user edits the tax box, the typed tax is kept; an edit to any other box
            // recomputes tax from the new gross.
            if (((TextBox)sender).Name != "textBoxTax")
            {

                TaxCalculator tx = new TaxCalculator(CommonFunctions.getPayCycleStartDate(slipDetails.cycleId));

                // A cycle other than these three leaves the previous Tax value in place, which is
                // then rounded.
                switch (cycle)
                {
                    case CycleType.Fortnightly:  { slipDetails.Tax = tx.calculateForthnightWitholding(scale, slipDetails.Gross, HELP, SFSS); break; }
                    case CycleType.Weekly:       { slipDetails.Tax = tx.calculateWeeklyWitholding(scale, slipDetails.Gross, HELP, SFSS); break; }
                    case CycleType.Monthly:      { slipDetails.Tax = tx.calculateMonthlyWitholding(scale, slipDetails.Gross, HELP, SFSS); break; }
                }

                slipDetails.Tax = Math.Round(slipDetails.Tax, 2);
            }
            else
            {
                slipDetails.Tax = Math.Round(t, 2);
            }

            // Net pay is gross minus tax plus after-tax additions minus after-tax deductions, e.g.
            // 1150 - 250 + 30 - 10 = 920.
            slipDetails.NetPay = slipDetails.Gross - slipDetails.Tax + aa - ad;
            slipDetails.NetPay = Math.Round(slipDetails.NetPay, 2);
        }

        private bool validatePaySlip()
        {
            // Checks run in a fixed order, and the first out-of-range amount gets the popup at its
            // own box and stops validation.
            if (slipDetails.AfterAddition < 0 || slipDetails.AfterAddition > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxAfterAddition);
                return false;
            }

            if (slipDetails.AfterDeduction < 0 || slipDetails.AfterDeduction > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxAfterDeduction);
                return false;
            }

            if (slipDetails.Base < 0 || slipDetails.Base > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxBase);
                return false;
            }

            if (slipDetails.BeforeAddition < 0 || slipDetails.BeforeAddition > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxBeforeAddition);
                return false;
            }

            if (slipDetails.BeforeDeduction < 0 || slipDetails.BeforeDeduction > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxBeforeDeduction);
                return false;
            }

            if (slipDetails.Gross < 0 || slipDetails.Gross > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxGross);
                return false;
            }

            if (slipDetails.NetPay < 0 || slipDetails.NetPay > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxNetPay);
                return false;
            }

            if (slipDetails.Super < 0 || slipDetails.Super > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxSuper);
                return false;
            }

            if (slipDetails.Tax < 0 || slipDetails.Tax > Int32.MaxValue)
            {
                Message.Popup("Amount cannot be negative or too large in payslip", textBoxTax);
                return false;
            }

            return true;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (!validatePaySlip())
                return;

            // Setting DialogResult on a window opened with ShowDialog returns true to the caller.
            DialogResult = true;
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            loaded = true;
        }
    }
}
