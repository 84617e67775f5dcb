/*
 * Runs an end-of-financial-year routine as a six-step wizard in which each step is a panel (step1
 * to step6) paired with a checkbox in a side list. Navigation buttons swap the visible panel and
 * bold the matching checkbox, and "complete" buttons tick that checkbox. The report, save and
 * email buttons call into ReportsClass, UseTemplates or the main window so the user can back up,
 * reconcile and review before closing the year. btnProcess_Click does the actual close: it checks
 * the chosen year start against the LastProcessedYear setting, adds prior retained earnings to the
 * configured account and zeroes income, expense and cost-of-sales balances through
 * emptyYearlyAccounts. It can then delete records dated before the year start, and finally saves
 * the setting and records a locked period. Database work goes through the shared
 * globalvars.connection, and errors are shown with Message.Show rather than rethrown.
 */
using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace AccountingProject
{
    public partial class WinEOYWizard : Window
    {
        public WinEOYWizard()
        {
            // Set before InitializeComponent so the theme's styles are already in the window's
            // resources when the XAML is loaded.
            this.Resources = Application.LoadComponent(new Uri("Nominal;Component/Themes/Cosmopolitan/Corestyles.xaml", UriKind.Relative)) as ResourceDictionary;
            this.InitializeComponent();
            DateTime first;
            // Financial years start on 1 July. If today is 15 March 2025, the month is below 7, so
            // first is 1 July 2024; on 10 August 2025 it is 1 July 2025.
            if (DateTime.Today.Month>=7)
            {
                first = new DateTime(DateTime.Now.Year, 7, 1);
            }
            else
            {
                first = new DateTime(DateTime.Now.Year-1, 7, 1);
            }
           
            // Offers the three most recent 1 July dates, oldest first, as short-date strings in
            // the current culture; btnProcess_Click parses the chosen string back with
            // Convert.ToDateTime.
            yearStart.Items.Add(first.AddYears(-2).ToShortDateString());
            yearStart.Items.Add(first.AddYears(-1).ToShortDateString());
            yearStart.Items.Add(first.AddYears(0).ToShortDateString());
            // Index 2 preselects the start of the current financial year.
            yearStart.SelectedIndex = 2;
        }

        /// <summary>
        /// Handles step navigation by dispatching on the clicked button's Name, so any button wired
        /// here must use one of the case names; an unknown name does nothing. Each case hides the
        /// current panel, shows the target one, unbolds the current step's checkbox and bolds the
        /// target's, keeping the side list in step with the visible panel.
        /// </summary>
        private void btn6To5_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The exact type comparison means a control derived from Button is ignored rather
                // than cast.
                if (sender.GetType() != typeof(Button))
                    return;


               
                switch (((Button)sender).Name)
                {
                    case "btn1To2":
                        step1.Visibility = Visibility.Hidden;
                        cb1Backup.FontWeight = FontWeights.Normal;
                        step2.Visibility = Visibility.Visible;
                        cb2Reconcile.FontWeight = FontWeights.Bold;
                        break;
                    case "btn2To3":
                        step2.Visibility = Visibility.Hidden;
                        step3.Visibility = Visibility.Visible;
                        cb2Reconcile.FontWeight = FontWeights.Normal;
                        cb3Review.FontWeight = FontWeights.Bold;
                        break;
                    case "btn2To1":
                        step2.Visibility = Visibility.Hidden;
                        step1.Visibility = Visibility.Visible;
                        cb2Reconcile.FontWeight = FontWeights.Normal;
                        cb1Backup.FontWeight = FontWeights.Bold;
                        break;
                    case "btn3To4":
                        step3.Visibility = Visibility.Hidden;
                        step4.Visibility = Visibility.Visible;
                        cb3Review.FontWeight = FontWeights.Normal;
                        cb4Send.FontWeight = FontWeights.Bold;
                        break;
                    case "btn3To2":
                        step3.Visibility = Visibility.Hidden;
                        step2.Visibility = Visibility.Visible;
                        cb3Review.FontWeight = FontWeights.Normal;
                        cb2Reconcile.FontWeight = FontWeights.Bold;
                        break;
                    case "btn4To5":
                        step4.Visibility = Visibility.Hidden;
                        step5.Visibility = Visibility.Visible;
                        cb4Send.FontWeight = FontWeights.Normal;
                        cb5Adjust.FontWeight = FontWeights.Bold;
                        break;
                    case "btn4To3":
                        step4.Visibility = Visibility.Hidden;
                        step3.Visibility = Visibility.Visible;
                        cb4Send.FontWeight = FontWeights.Normal;
                        cb3Review.FontWeight = FontWeights.Bold;
                        break;
                    case "btn5To6":
                        step5.Visibility = Visibility.Hidden;
                        step6.Visibility = Visibility.Visible;
                        cb5Adjust.FontWeight = FontWeights.Normal;
                        cb6StartNew.FontWeight = FontWeights.Bold;
                        break;
			    	case "btn5To4":
                        step5.Visibility = Visibility.Hidden;
                        step4.Visibility = Visibility.Visible;
                        cb5Adjust.FontWeight = FontWeights.Normal;
				        cb4Send.FontWeight = FontWeights.Bold;
                        break;
		    		case "btn6To5":
                        step6.Visibility = Visibility.Hidden;
                        step5.Visibility = Visibility.Visible;
                        cb6StartNew.FontWeight = FontWeights.Normal;
                        cb5Adjust.FontWeight = FontWeights.Bold;
                        break;
                    // The last step closes the window instead of showing another panel.
                    case "btn6ToFin":
                        this.Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while EOY wizard steps", ex.Message);
            }
        }

        /// <summary>
        /// Marks a step done by ticking its checkbox, chosen by the clicked button's Name. Setting
        /// IsChecked raises the checkbox's Checked event, which is where recolouring such as
        /// cb1Backup_Checked happens; ticking an already ticked box changes nothing.
        /// </summary>
        private void btnComplete2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender.GetType() != typeof(Button))
                    return;



                switch (((Button)sender).Name)
                {
                    case "btnComplete1":
                        cb1Backup.IsChecked = true;
                        break;
                    case "btnComplete2":
                        cb2Reconcile.IsChecked = true;
                        break;
                    case "btnComplete3":
                        cb3Review.IsChecked = true;
                        break;
                    case "btnComplete4":
                        cb4Send.IsChecked = true;
                        break;
                    case "btnComplete5":
                        cb5Adjust.IsChecked = true;
                        break;
                    case "btnComplete6":
                        cb6StartNew.IsChecked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while completing EOY wizard", ex.Message);
            }
        }

        /// <summary>
        /// Colours a checkbox green when ticked and black otherwise, so the same handler can serve
        /// both checking and unchecking. IsChecked.Value throws on an indeterminate (null) state,
        /// and that exception is caught and shown below.
        /// </summary>
        private void cb1Backup_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender.GetType() != typeof(CheckBox))
                    return;

                CheckBox cb = (CheckBox)sender;
                if (cb.IsChecked.Value)
                {
                    cb.Foreground = new SolidColorBrush(Colors.Green);

                }
                else
                {
                    cb.Foreground = new SolidColorBrush(Colors.Black);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while checking wizard step", ex.Message);
            }
        }

        /// <summary>
        /// Reuses the main window's Save As handler, passing null for both arguments. The cast
        /// throws if the application's main window is not a MainWindow, and the catch reports it.
        /// </summary>
        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow mw = (MainWindow)App.Current.MainWindow;
                mw.FileSaveAs_Click(null, null);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }


        /// <summary>
        /// Emails the company file to an advisor. It asks for an address, copies the file into the
        /// temp folder under the same name, then sends through Outlook or SMTP depending on the
        /// DocumentUseSMTP setting.
        /// </summary>
        private void btnEmail_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WinTextDialog ui = new WinTextDialog(false);
                ui.AnswerText = "Enter advisor email address:";
                var result = ui.ShowDialog();
                // Only an explicit false from the dialog cancels the email.
                if (result == false)
                    return;

                string emailAddress = ui.ResponseText;
                // GetTempPath ends with a separator, so C:\data\acme.fdb becomes the temp folder
                // plus acme.fdb.
                string attachmentFilename = Path.GetTempPath() + Path.GetFileName(globalvars.mycompany.FileName);
                // The attachment is a copy rather than the open company file, and the overwrite
                // flag replaces any copy left by an earlier send.
                File.Copy(globalvars.mycompany.FileName, attachmentFilename, true);
                string subject = "Company File attached: " + globalvars.mycompany.companyName;
                string message = "Dear Advisor,\n\nPlease see our company file attached.\n\nThanks, " + globalvars.mycompany.companyName;

                if (!Main.Default.DocumentUseSMTP)
                {
                    AccountingProject.UseTemplates.emailAttachmentOutlook(emailAddress, subject, message, attachmentFilename);
                }
                else
                {
                    AccountingProject.UseTemplates.emailAttachmentSMTP(emailAddress, subject, message, attachmentFilename);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error in new financial year wizard.", ex.Message);
            }
        }

        /// <summary>
        /// Each report button from here on calls one ReportsClass method with false and shows any
        /// exception the same way; what that flag selects is decided inside ReportsClass.
        /// </summary>
        private void btnBankReconcile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repBankBalance(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnRecviable_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repReconcileReceivables(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnPaybles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repReconcilePayables(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnGST_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // GST is reviewed through the accrual-basis detail report.
                AccountingProject.ReportsClass.repGSTDetailAccrual(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnPNL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repProfitLoss(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnTrial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repTrialBalance(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnBalance_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repBalanceSheet(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnCashflow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repCashflow(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        private void btnAccounts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountingProject.ReportsClass.repAccountsList(false);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

       

        /// <summary>
        /// Opens the general ledger through the main window's handler, with null arguments, like
        /// btnSaveAs_Click.
        /// </summary>
        private void btnGL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MainWindow mw = (MainWindow)App.Current.MainWindow;
                mw.generalLedger_Click(null, null);
            }
            catch (Exception ex)
            {
                Message.Show("error in new financial year wizard", ex.Message);
            }
        }

        /// <summary>
        /// Returns ids of sales documents whose total due equals the amount paid and whose date is
        /// before beginYear. Only SA_INVOICEID is read, so every SA_TYPE is included. On a query
        /// error the message is shown and the ids read so far are returned, so the caller continues
        /// with a partial or empty list.
        /// </summary>
        private List<int> getClosedInvoices(DateTime beginYear)
        {
            List<int> ids = new List<int>();
            try
            {
                string qry = "select SA_TYPE,SA_INVOICEID from AS_SALES where SA_TOTALDUE=SA_PAID and SA_DATE<@beginYear";
                
                FbCommand cmd = new FbCommand(qry, globalvars.connection);
                cmd.Parameters.AddWithValue("@beginYear", beginYear);
                FbDataReader r = cmd.ExecuteReader();

                while (r.Read())
                {
                    
                    ids.Add(Convert.ToInt32(r["SA_INVOICEID"]));
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while selecting closed invoices/quotes", ex.Message);
            }
            return ids;
        }

        /// <summary>
        /// Same as getClosedInvoices for purchases: fully paid orders dated before beginYear, with
        /// the same partial-list behaviour on error.
        /// </summary>
        private List<int> getClosedPurchases(DateTime beginYear)
        {
            List<int> ids = new List<int>();
            try
            {
                string qry = "select PO_ID from AS_PURCHASES where PO_TOTALDUE=PO_PAID and PO_DATE<@beginYear";
                FbCommand cmd = new FbCommand(qry, globalvars.connection);
                cmd.Parameters.AddWithValue("@beginYear", beginYear);
                FbDataReader r = cmd.ExecuteReader();

                while (r.Read())
                {

                    ids.Add(Convert.ToInt32(r["PO_ID"]));
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while selecting closed purchases", ex.Message);
            }
            return ids;
        }
        /// <summary>
        /// Purges records older than the new year's start. It removes fully paid sales and
        /// purchases with their line items, then bank register, ledger, register, payslip, pay
        /// cycle and timesheet rows dated before begin. One command object is reused, and only its
        /// text and parameters change between statements. Errors are shown here and not rethrown,
        /// so btnProcess_Click carries on and still records the year as processed.
        /// </summary>
        private void deleteOldClosedTransactions(DateTime begin)
        {
            
            try
            {
                FbCommand cmd = new FbCommand("", globalvars.connection);
                List<int> invIDs = getClosedInvoices(begin);
                foreach (int id in invIDs)
                {
                    // Clearing before each id stops @id from being added twice to the reused
                    // command.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.CommandText = "delete from as_sales where sa_invoiceid=@id";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "delete from AS_SALEITEMS where SI_INVOICEID=@id";
                    cmd.ExecuteNonQuery();
                }

                List<int> purIDs = getClosedPurchases(begin);
                foreach (int id in purIDs)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.CommandText = "delete from as_purchases where PO_ID=@id";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "delete from AS_PURCHASEITEMS where PO_ID=@id";
                    cmd.ExecuteNonQuery();
                }
                // @date is bound once and serves the next six statements, since only CommandText
                // changes between them.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@date", begin);

                cmd.CommandText = "delete FROM AS_BANKREGISTER where BT_DATE<@date";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "delete FROM as_ledger where tx_date<@date";
                cmd.ExecuteNonQuery();

                // Register items are removed before their registers because the subquery finds
                // them through as_register; run after the register delete, it would match nothing
                // and leave the items behind.
                cmd.CommandText = "delete FROM as_registeritems where rg_id in " +
                    "(select rg_id FROM as_register where RG_DATE<@date)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "delete FROM as_register where RG_DATE<@date";
                cmd.ExecuteNonQuery();

                // Payslips go before pay cycles for the same reason. Cycles are chosen by end
                // date, so a cycle ending on or after begin is kept with its payslips.
                cmd.CommandText = "delete FROM AS_PAYSLIPS where PS_CYCLEID in " +
                    "(SELECT PC_ID FROM AS_PAYCYCLES where PC_TODATE<@date)";
                cmd.ExecuteNonQuery();

                cmd.CommandText = "delete FROM AS_PAYCYCLES where PC_TODATE<@date";
                cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();
                // The timesheet cutoff is the year start, so only timesheets starting before the
                // new year are removed.
                cmd.Parameters.AddWithValue("@date", begin);
                cmd.CommandText = "delete FROM AS_TIMESHEET where TS_STARTDATE<@date";
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                Message.Show("Error while deleting closed transactions from previous year", ex.Message);
            }


        }
		
		/// <summary>
		/// Resets income, expense and cost-of-sales accounts so they hold only activity from
		/// beginFinYear onward. The new balance is the current balance minus the balance at that
		/// date, written both in memory and to the file.
		/// </summary>
		private void emptyYearlyAccounts(DateTime beginFinYear)
        {
            // The loop walks a copy of the observable account list, so that collection can change
            // while balances are set without breaking the enumeration.
            List<Account> accounts = new List<Account>();
            foreach (Account account in ((App)(Application.Current)).accountListObserv)
            {
                accounts.Add(account);
            }

            foreach (Account account in accounts)
            {
                // Container accounts are skipped.
                if (account.type == "Container")
                    continue;
                if (account.group == "INCOME")
                {
                    //sets income closing balance to zero at end of year
                    decimal currentBalance = GLedger.getAccountBalanceById(account.id);
                    decimal atBeginYear = GLedger.getAccountBalanceAtDate(account.id, beginFinYear);
                    // For example, a current balance of 150,000 with 120,000 at the year start
                    // gives 30,000, the activity since the start.
                    decimal newBalance = currentBalance - atBeginYear;
				
                    GLedger.setAccountBalanceById(account.id, newBalance);
                    GLedger.setAccountBalanceInFile(account.id, newBalance);
                    decimal balance = GLedger.getAccountBalanceAtDate(account.id, beginFinYear);
                }
                else if (account.group == "EXPENSE" || account.type=="COS")
                {
                    //sets expense closing balance to zero at end of year
                    decimal currentBalance = GLedger.getAccountBalanceById(account.id);
                    decimal atBeginYear = GLedger.getAccountBalanceAtDate(account.id, beginFinYear);
                    decimal newBalance = currentBalance - atBeginYear;

                    GLedger.setAccountBalanceById(account.id, newBalance);
                    GLedger.setAccountBalanceInFile(account.id, newBalance);
                    decimal balance = GLedger.getAccountBalanceAtDate(account.id, beginFinYear);
                }
            }
        }
        /// <summary>
        /// Lets the user drag the window by pressing the left button anywhere that passes the
        /// mouse-down event here.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// Performs the year close for the selected start date, in a fixed order: validate,
        /// confirm, move retained earnings, reset yearly accounts, optionally purge old records,
        /// then record the processed year and locked period. Nothing changes until the user
        /// confirms.
        /// </summary>
        private void btnProcess_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (yearStart.SelectedItem == null)
                {
                    Message.Show("Please select the first day of the new year to process","Date not selected");
                    return;
                }

                // Parsed with the same culture that ToShortDateString used to fill the list.
                DateTime begin = Convert.ToDateTime(yearStart.SelectedItem);
                
                string lastProcessed = CommonFunctions.GetSetting("LastProcessedYear");
                // An empty setting means no year has been processed yet. If 1/07/2024 was the last
                // one processed, choosing 1/07/2024 or earlier is refused, while 1/07/2025 is
                // allowed.
                if (lastProcessed != "" &&  Convert.ToDateTime(lastProcessed) >= begin)
                {
                    Message.ShowInfo("End of year process was already performed for: "+lastProcessed+" can't perform process for same or previous years", "End of year process done");
                    return;
                }

				try
				{
					//update retained earnings 

                    if (!globalvars.accounts.ContainsKey(Util.setting["cbRetainedEarningsBF"]))
                    {
                        // The retained-earnings account must be chosen in preferences before
                        // anything is changed.
                        Message.ShowInfo("Retained earnings - previous year account not selected, please select account under Tools->Prefereces->Accounts", "Account not found");
                        return;
                    }
                    // Retained earnings are taken as at the day before the new year, so a start of
                    // 1 July 2025 uses 30 June 2025.
                    decimal prevRE = CommonFunctions.getCurrentRetainedEarning(begin.AddDays(-1));
                    
                        // Shows the amount in currency format; any answer other than Yes stops
                        // here with no balances changed.
                        if (Message.ShowInfo("Nominal is about to perform the following operations:\n" +
                         "-Adjust previous year earnings account balance by " + string.Format("{0:C}", prevRE) + "\n" +
                         "-Adjust income, expense and cost of sales account balances to zero at beginning of year\n" +
                         "Continue? did you remember to make a backup?", "Process company file", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                        {
                            return;
                        }

                    // Adds the prior-year earnings to the configured retained-earnings account,
                    // updating the balance both in memory and in the file.
                    int key = globalvars.convertAccountToId(Util.setting["cbRetainedEarningsBF"]);

                    decimal balance = GLedger.getAccountBalanceById(key);
                    balance = balance + prevRE;
                    GLedger.setAccountBalanceById(key, balance);
                    GLedger.setAccountBalanceInFile(key, balance);

				    // Runs only after the retained-earnings update has been written.
				    emptyYearlyAccounts(begin);

                    // Deletion is optional; answering No keeps all records, but the year is still
                    // marked as processed below.
                    if (Message.ShowInfo("Would you like Nominal to delete previous year transactions, invoices, purchases, payslips, timesheets and registry?\n",
                            "Delete old records", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        deleteOldClosedTransactions(begin);
                    }

                    // Saving the processed start date makes later runs for this or an earlier year
                    // stop at the check above.
                    DbAccess.SaveSetting("LastProcessedYear", begin.ToShortDateString());
                    // Locks the year just closed, so a start of 1 July 2025 locks 1 July 2024 to
                    // 30 June 2025.
                    CommonFunctions.recordLockedPeriod(begin.AddYears(-1), begin.AddDays(-1));
                    Message.ShowInfo("End of year process completed!");
                }
                catch (Exception ex)
                {
                    // Errors raised after the confirmation land here, and balance changes already
                    // written stay in place.
                    Message.Show("error in new financial year wizard", ex.Message);
                }  
            }
            catch (Exception ex)
            {
                Message.Show("Error while processing EOY wizard", ex.Message);
            }
        }

        /// <summary>
        /// Closes the wizard without processing.
        /// </summary>
        private void buttonExit_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

    }
}
