/*
 * Lets the user spend a customer's credit note on that customer's unpaid invoices. InitWin must
 * run first, because it fills the customer box that loadCustomerOpenInvoices reads and sets the
 * credit fields. loadCustomerOpenInvoices then fills the records collection behind the grid. Grid
 * edits recompute the totals. On save, each invoice with an applied amount is updated and gets a
 * ledger entry, and the credit note's paid amount is reduced, all in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using System.Windows;

using FirebirdSql.Data.FirebirdClient;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinApplyCredit.xaml
    /// </summary>
    public partial class WinApplyCredit : Window
    {
        /// <summary>
        /// Open invoices shown and edited in the grid, bound as its ItemsSource in InitWin; the
        /// totals and validation read from it.
        /// </summary>
        ObservableCollection<Payments> records = new ObservableCollection<Payments>();
        private int creditId = 0;
        /// <summary>
        /// Together with origtotalPaid, this gives the available credit as paid minus due, the
        /// limit checked in validatePaymentRecord.
        /// </summary>
        private decimal origtotalDue = 0.0M;
        private decimal origtotalPaid = 0.0M;

        public WinApplyCredit()
        {

            this.InitializeComponent();
            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecords);
            globalvars.panelAnimation(this, "Apply credit",
                "Apply customer credit to unpaid invoices\nSelect the unpaid invoice from the list\nand set the amount you want to apply\n", "", "",
                "You can apply credit only when you have unpaid invoices\nfor the same customer as the credit invoice", true);
        }

        public void InitWin(string customer,int creditTxId,decimal totaPaid,decimal totaldue)
        {
            globalvars.loadAccountsMap();
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();
            globalvars.loadPayMethodMap();
            globalvars.loadTermsMap();
            globalvars.loadtaxCodesMap();
            int pid = globalvars.getInvoiceId();
            // The number is shown zero-padded to five digits, so 42 displays as 00042.
            textPaymentId.Text = pid.ToString().PadLeft(5, '0');
            datePayment.Text = globalvars.lastDate;
            
            textBoxCustomer.Text = customer;
            // The credit available is what was overpaid; for example paid 500 and due 300 gives
            // 200.
            textBoxCredit.Text = (totaPaid - totaldue).ToString();
            creditId = creditTxId;
            origtotalDue = totaldue;
            origtotalPaid = totaPaid;
            textMemo.Text = "Credit from TX:" + creditTxId.ToString()+" customer:"+customer;
            datagridRecords.ItemsSource = records;

        }

        /// <summary>
        /// Returns false and shows a popup on the first rule broken, so the user sees only one
        /// problem at a time.
        /// </summary>
        private bool validatePaymentRecord()
        {
            if (datagridRecords.Items.Count == 0)
            {
                Message.Popup("Can't save an empty credit record", datagridRecords);
                return false;
            }

            decimal total = 0.0M;
            foreach (Payments p in records)
            {
                // Rows left at zero are ignored, so the user only fills in the invoices they want
                // to pay.
                if (p.appliedAmount == 0)
                {
                    continue;
                }
                if (p.appliedAmount < 0 || p.appliedAmount > p.dueAmount)
                {
                    Message.Popup("The applied amount must be between zero and the invoice due amount", datagridRecords);
                    return false;
                }
                total += p.appliedAmount;
            }
            // The sum of applied amounts may equal the credit exactly but not go over it.
            if (total > origtotalPaid - origtotalDue)
            {
                Message.Popup("The total applied can't exceed the available credit", datagridRecords);
                return false;
            }
           
            return true;
        }

        // Save Record
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (validatePaymentRecord() == false)
            {
                return;
            }

            // The invoices, their ledger entries and the credit note are saved together or not at all.
            DbAccess.BeginTransaction();
            try
            {
                // One transaction id is taken before the loop and shared by every ledger entry
                // this save writes.
                int txId = GLedger.getTransactionId();
                int i;
                // The loop walks the grid's items, which are the same Payments objects held in
                // records.
                for (i =0; i < datagridRecords.Items.Count;i++)
                {
                    Payments p = (Payments)datagridRecords.Items[i];
                    if (p.appliedAmount != 0)
                    {
                        // The new due amount is computed without changing the row, so the amount
                        // below is the invoice's total paid so far and not just this credit. For
                        // example, sale 300, due 200, applied 50 gives due 150 and paid 150.
                        decimal amountpaid = p.saleAmount - (p.dueAmount - p.appliedAmount);
                        // Any failed step rolls back and returns without closing, so the user can
                        // retry.
                        if (!DbAccess.UpdateInvoiceSetPaid(amountpaid, p.invoiceID))
                        {
                            DbAccess.RollbackTransaction();
                            return;
                        }
                        // Debit invoice amount from the client trade account
                        // GL Ledger
                        List<GLrecord> glrecords = new List<GLrecord>();
                        glrecords.Add(new GLrecord { account = globalvars.tradeDebtors(), debit = amountpaid, credit = 0.00M });
                        glrecords.Add(new GLrecord { account = globalvars.tradeDebtors(), debit = 0.00M, credit = amountpaid });
                        if (GLedger.insertLedgerRecord("", glrecords, datePayment.SelectedDate.Value, txId.ToString(), textMemo.Text, "CN" + p.invoiceID.PadLeft(5, '0'), "CN") == false)
                        {
                            Message.Show("Error while trying to insert a GL record applying credit please contact support@helpdesk.example", "");
                            DbAccess.RollbackTransaction();
                            return;
                        }

                    }
                }
                // Update the credit notice paid amount
                updateTotals();
                // The credit note's paid amount drops by what was applied; for example paid 500
                // and applied 150 leaves 350.
                decimal creditpaid = origtotalPaid - Convert.ToDecimal(textTotalApplied.Text);
                if (!DbAccess.UpdateInvoiceSetPaid(creditpaid, creditId.ToString()))
                {
                    DbAccess.RollbackTransaction();
                    return;
                }
                DbAccess.EndTransaction();
            }
            catch (Exception fbe)
            {
                Message.Show("Error while applying credit\n", fbe.Message);
                DbAccess.RollbackTransaction();
                return;
            }

            // Store last payment date
            globalvars.lastDate = datePayment.Text;

            // Setting DialogResult to true tells the caller the credit was applied. Closing
            // through button2 leaves it unset.
            this.DialogResult = true;
            this.Close();
        }



        /// <summary>
        /// Sums the applied amounts and writes the total and the remaining balance with two
        /// decimals; for example credit 200 and applied 150 shows 150.00 and 50.00.
        /// </summary>
        private void updateTotals()
        {
            decimal recvalue = 0.0M;
            decimal total = 0.0M;

            for (int i = 0; i < records.Count; i++)
            {
                recvalue = records.ElementAt(i).appliedAmount;
                total += recvalue;
            }
            // Update the totals
            textTotalApplied.Text = String.Format("{0:0.00}", total);
            // The balance is parsed from the credit text box, so it depends on the value InitWin
            // wrote there.
            textBalance.Text = String.Format("{0:0.00}", (Convert.ToDecimal(textBoxCredit.Text) - total));

        }

        private void dataRecords_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                // The grid is refreshed before summing, so edited rows show their new values while
                // the totals follow each edit.
                if (datagridRecords.Items.NeedsRefresh)
                {
                    datagridRecords.Items.Refresh();
                }
                

                updateTotals();

            }
            catch (Exception ex)
            {
                Message.Show("Error in data grid, please consider contacting Nominal support at support@helpdesk.example", ex.Message);
            }
        }
        
        public void loadCustomerOpenInvoices()
        {
            // The customer is resolved from the name in textBoxCustomer, so InitWin must have run
            // first.
            int cartid = globalvars.convertCardToId(textBoxCustomer.Text);
            // Clearing first keeps repeated calls from adding the same invoices twice.
            records.Clear();
            List<Payments> openInvoices = DbAccess.LoadPaymentsByCard(cartid);
            foreach (Payments ri in openInvoices)
            {
                // Fully paid invoices are skipped, so only rows with something still due can take
                // credit.
                if (ri.dueAmount != 0.00M){
                    records.Add(ri);
                }
            }
            if (records.Count == 0) {
                Message.Popup("You need at least one unpaid invoice to apply the invoice in credit for this customer", datagridRecords);
            }
        }

        // Close
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



        private void datagridRecords_EditEnding(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
        {
            // A cell that fails validation has its edit cancelled, so the bad value never reaches
            // the Payments row or the totals.
            if (((Xceed.Wpf.DataGrid.DataCell)e.OriginalSource).HasValidationError)
                ((Xceed.Wpf.DataGrid.DataCell)e.OriginalSource).CancelEdit();


        }

    }
}
