using FirebirdSql.Data.FirebirdClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinPayment.xaml
    /// </summary>
    public partial class WinPayment : Window
    {


        // Currently inserting or updating payment?
        bool isUpdate = false;

        // What type of payment - receive or paying a supplier?
        PayType type;

        // Records being shown currently
        System.Collections.ObjectModel.ObservableCollection<Payments> records = new System.Collections.ObjectModel.ObservableCollection<Payments>();


        /// <summary>
        /// Setup payment window for receiving or paying money (type param)
        /// </summary>
        /// <param name="paytype">PayType.Receive or PayType.PaySupplier</param>
        public WinPayment(PayType paytype)
        {
            type = paytype;                 // Save payment type for later
            InitializeComponent();

            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecords);

            if(type == PayType.Receive)
            {
                Title = "Receive Payment";
                globalvars.panelAnimation(this, "Customer Payment", "Record payment for an invoice",
                    "Record the reciept of funds from a customer for all unpaid invoices\n" +
                    "Funds are recorded to a selected bank account\n", 
                    "Funds are reduced from Accounts Receivable and added to the selected bank account",
                    "You will need to have at least one customer with at least one unpaid invoice");
            }
            else if(type == PayType.PaySupplier)
            {
                Title = "Pay Supplier";
                globalvars.panelAnimation(this, "Pay Supplier", "Record payment to a supplier/purchase order",
                    "Record the expense of funds to a supplier for all unpaid orders\n" +
                    "Funds are recorded to a selected bank account\n", 
                    "Funds are added from Accounts Payabales and reduced from the selected bank account",
                    "You will need to have at least one supplier with at least one unpaid order");
            }

        }


        // Easy access to determine what type of payment
        public bool isPayment { get { if (type == PayType.Receive) return true; else return false; } }
        public bool isPaySupplier { get { if (type == PayType.PaySupplier) return true; else return false; } }
        public bool isApplyCredit { get { if (type == PayType.ApplyCredit) return true; else return false; } }

        /// <summary>
        /// Update an existing payment in the database or create new one if id is -1
        /// </summary>
        /// <param name="id">The payment id in the database table, if -1 create a new record</param>
        /// <param name="payDate">The date of payment</param>
        /// <param name="refe">Reference to debit/credit transaction</param>
        /// <param name="bankAct">Bank account transaction is deposited/withdrawn for</param>
        /// <param name="amount">Total amount of payment before conversion for bankAct</param>
        /// <param name="memo">Description of payment</param>
        public void UpdatePayment(int id, DateTime payDate, string refe, string bankAct, string tradeAct, decimal amount, string memo)
        {
            // Must be set before the customer is added below. Adding it raises
            // comboBoxCustomer_SelectionChanged, which returns early while isUpdate is true, so
            // the invoice row is not replaced by a fresh load of outstanding invoices.
            isUpdate = true;                    //When the payment date changes and user starts to type a memo, don't update memo
            globalvars.loadAccountsMap();
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();
            globalvars.loadPayMethodMap();
            globalvars.loadTermsMap();
            globalvars.loadtaxCodesMap();

            // Ids are shown padded to five digits, for example 42 becomes "00042". The same
            // padding builds the "IV", "PM" and "CR" references.
            textPaymentId.Text = id.ToString().PadLeft(5,'0');
            datePayment.SelectedDate = payDate;
            textMemo.Text = memo;


            globalvars.loadComboWithButton(globalvars.getPayMethods(), globalvars.quickAddPay, comboBoxPayMethod);
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();


            // Load payment record from database
            int invid = Convert.ToInt32(refe.Substring(2));
            SaleRecord sale = globalvars.loadInvoiceById(invid);
            comboBoxPayMethod.SelectedItem = sale.paymethod;         // Select pay method
            buttonPayDetails.Tag = sale.paydetails;                  // Update payment details
            // The customer list gets only this invoice's card. ItemsSource is left unset on this
            // path, which is what lets Items.Add be used.
            comboBoxCustomer.Items.Add(sale.card);                      // Add customer select to list
            comboBoxCustomer.SelectedIndex = 0;                         // Select/add entry
            comboBoxAccount.SelectedItem = bankAct;

            // Add invoice record to list and show
            Payments p = new Payments();
            p.appliedAmount = amount;
            p.date = sale.invoiceDate.ToShortDateString();
            p.saleAmount = sale.totalDue;
            // Only the outstanding part is shown. buttonPayment_Click ignores this value when
            // editing and writes appliedAmount as the invoice's paid total.
            p.dueAmount = sale.totalDue - sale.totalPaid;       // Outstanding, however this invoice will no longer be outstanding
            p.invoiceID = invid.ToString();
            records.Add(p);
            datagridRecords.ItemsSource = records;

        }

        /// <summary>
        /// Button to confirm and save payment to supplier
        /// </summary>
        private void buttonPaySupplier_Click(object sender, RoutedEventArgs e)
        {

            if (!validatePaymentRecordSupplier())
            {
                // Bail, validation didn't pass
                return;
            }

            // Setup transaction
            DbAccess.BeginTransaction();

            try
            {


                // Validation has already checked that this pay method name is in the map.
                int payMethod = Convert.ToInt32(globalvars.paymethods[comboBoxPayMethod.Text]);
                string payDetails = (string)buttonPayDetails.Tag;


                // One transaction id is shared by every purchase in this save. The customer path
                // takes a new id per invoice instead.
                int transactionId = GLedger.getTransactionId(); // All these entries will share the same transaction id

                // Iterate through all purchase, updating database and creating income records for them
                for (int i = 0; i < datagridRecords.Items.Count; i++)
                {

                    Payments pr = (Payments)datagridRecords.Items[i];

                    // if amount paid to this purchase is zero don't bother to update
                    if (pr.appliedAmount == 0)
                    {
                        continue;
                    }

                    // Same arithmetic as for invoices. Example: sale 250, due 250, applied 100
                    // gives due 150, and covers = 100 is stored as the order's total paid.
                    decimal newDue = pr.dueAmount - pr.appliedAmount;                                                 // Calculate new amount does not cover total
                    decimal covers = pr.saleAmount - newDue;                                                  // Calculate new amount this payment covers

                    // Update invoice with payment
                    if (!DbAccess.UpdatePurchasePayment(payMethod, payDetails, covers, pr.invoiceID))
                    {
                        // Any failed step rolls back everything written so far in this save and
                        // leaves the window open for another try.
                        DbAccess.RollbackTransaction();
                        return;
                    }

                    // The register amount is negative because money leaves the bank account. It
                    // carries the "IV" reference while the ledger uses "PM".
                    Register.addRegisterRecord(comboBoxAccount.Text, "Payment made to supplier", -pr.appliedAmount,
                        comboBoxSupplier.Text, globalvars.tradeCreditors(), datePayment.SelectedDate.Value,
                        "PAYMENT", "IV" + pr.invoiceID.PadLeft(5, '0'));

                    // Insert Ledger Records for first and seconds entries
                    // Debit Trade Creditors, Credit Bank Account
                    List<GLrecord> records = new List<GLrecord>();

                    // Credit to the bank and debit to trade creditors for the same amount, so the
                    // two lines always balance.
                    records.Add(new GLrecord
                    {
                        account = comboBoxAccount.Text,
                        debit = 0,              // We take money away from bank account (credit for asset)
                        credit = pr.appliedAmount
                    });

                    records.Add(new GLrecord
                    {
                        account = globalvars.tradeCreditors(),
                        debit = pr.appliedAmount,     // We take money away from trade creditors
                        credit = 0
                    });

                    if (!GLedger.insertLedgerRecord("", records, datePayment.SelectedDate.Value, transactionId.ToString(), textMemo.Text,
                        "PM" + pr.invoiceID.PadLeft(5, '0'), "PM"))
                    {
                        DbAccess.RollbackTransaction();
                        return;
                    }
                }

                // All looks great, save data to database
                DbAccess.EndTransaction();

            }
            catch (Exception ex)
            {
                // Any exception rolls back the whole save. Nothing is committed unless
                // EndTransaction was reached.
                Message.Show("Error while applying payment to purchase \n", ex.Message);
                DbAccess.RollbackTransaction();
                return;
            }

            // Save last date entered...
            globalvars.lastDate = datePayment.Text;

            // Close form, telling the caller that the payment was saved
            this.DialogResult = true;
        }

        /// <summary>
        /// Validate input for a payment
        /// </summary>
        /// <returns>False on failure</returns>
        private bool validatePaymentRecordSupplier()
        {

            if (datePayment.SelectedDate == null)
            {
                Message.Popup("Please select a valid date", datePayment);
                return false;
            }
            if (comboBoxAccount.SelectedIndex == -1)
            {
                Message.Popup("Please select a valid account", comboBoxAccount);
                return false;
            }
            int accountId = globalvars.convertAccountToId(comboBoxAccount.Text);
            if (accountId == -1)
            {
                Message.Popup("Please select a valid cheque account", comboBoxAccount);
                return false;
            }

            // If no payment method selected, bail...
            try
            {
                // The value is discarded. The lookup only proves the selected text is a known pay
                // method, and any failure, such as an unknown key or a non-numeric id, is reported
                // as no method selected.
                int paymentId = Convert.ToInt32(globalvars.paymethods[comboBoxPayMethod.Text]);
            }
            catch (Exception)
            {
                Message.Popup("Please select a valid payment method", comboBoxPayMethod);
                return false;
            }

            // Check for at least one value, and not too large!
            if (datagridRecords.Items.Count == 0)
            {
                Message.Popup("Can't save an empty payment record", datagridRecords);
                return false;
            }

            for (int i = 0; i < datagridRecords.Items.Count; i++)
            {
                Payments r = (Payments)datagridRecords.Items[i];

                // Applied amounts must not exceed int.MaxValue.
                if (r.appliedAmount > int.MaxValue)
                {
                    Message.Popup("Please enter a valid (smaller) amount for all rows", datagridRecords);
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Initialize window with prior dataset NULL for new data, non-null if editing old data
        /// </summary>
        /// <param name="selected"></param>
        public void InitWin(SaleRecordType type, SaleRecord selected = null)
        {

            globalvars.loadAccountsMap();
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();
            globalvars.loadPayMethodMap();
            globalvars.loadTermsMap();
            globalvars.loadtaxCodesMap();

            int paymentId;

            // Purchases draw the displayed number from the purchase sequence and sales from the
            // invoice sequence.
            if(type == SaleRecordType.Purchase)
            {
                paymentId = globalvars.getPurchaseId();
            } else
            {
                paymentId = globalvars.getInvoiceId();
            }

            textPaymentId.Text = paymentId.ToString().PadLeft(5,'0');
            // Reuses the date from the last successful save. Both save paths store it before
            // closing.
            datePayment.Text = globalvars.lastDate;                       // Default to last date entered

            if (type == SaleRecordType.Purchase)
            {
                comboBoxSupplier.ItemsSource = globalvars.getActiveSuppliers();

                if (comboBoxSupplier.Items.Count == 0)
                {
                    Message.Popup("Your supplier list is empty you'll need to have at least one supplier to record payment", comboBoxSupplier);
                }

                // A passed record preselects its card, which fires the selection handler and loads
                // that card's open items.
                if (selected != null)
                {
                    comboBoxSupplier.SelectedItem = selected.card;          // Select customer
                }
                else
                {
                    comboBoxSupplier.SelectedIndex = 0;                     // Else select first item in combo, assuming it has something in it
                }

            } else
            {
                comboBoxCustomer.ItemsSource = globalvars.getActiveCustomers();

                if (comboBoxCustomer.Items.Count == 0)
                {
                    Message.Popup("Your customer list is empty you'll need to have at least one customer to record payment", comboBoxCustomer);
                }

                if (selected != null)
                {
                    comboBoxCustomer.SelectedItem = selected.card;          // Select customer
                }
                else
                {
                    comboBoxCustomer.SelectedIndex = 0;                     // Else select first item in combo, assuming it has something in it
                }

            }


            globalvars.loadComboWithButton(globalvars.getPayMethods(), globalvars.quickAddPay, comboBoxPayMethod);
            // IndexOf gives -1 when the saved default is not in the list, which leaves nothing
            // selected. Validation then asks for a method.
            comboBoxPayMethod.SelectedIndex = comboBoxPayMethod.Items.IndexOf(Util.setting["DefaultPayMethod"]);

            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();            // Show all cheque accounts only
            // Selects the default cheque account only if it is among the listed cheque accounts.
            // Otherwise nothing is selected.
            comboBoxAccount.SelectedIndex = comboBoxAccount.Items.IndexOf(Util.setting["DefaultCheque"]);

            datagridRecords.ItemsSource = records;
            return;
        }


        /// <summary>
        /// Button to confirm and save payment
        /// </summary>
        private void buttonPayment_Click(object sender, RoutedEventArgs e)
        {
            if (!validatePaymentRecord())
            {
                // Bail, validation didn't pass
                return;
            }

            // Confirm replacing the previous payments when editing
            if (isUpdate && Message.ShowInfo("All previous payments for this invoice will be replaced, continue?", "Update Payment", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
            {
                return;
            }

            // Setup transaction
            DbAccess.BeginTransaction();

            try
            {
                int payMethod = Convert.ToInt32(globalvars.paymethods[comboBoxPayMethod.Text]);
                string payDetails = (string)buttonPayDetails.Tag;

                // Iterate through all invoices, updating database and creating income records for them
                for (int i = 0; i < datagridRecords.Items.Count; i++)
                {

                    Payments pr = (Payments)datagridRecords.Items[i];

                    // if amount paid to this invoice is zero don't bother to update
                    if (pr.appliedAmount == 0)
                    {
                        continue;
                    }

                    decimal totalPaid = 0;

                    // This payment has been modified, then delete the payment before
                    if (isUpdate)
                    {
                        // Editing replaces the earlier payment rather than adding to it. Its
                        // ledger entries ("CR" + number) and register entries ("IV" + number) are
                        // removed inside the same transaction, so a rollback restores them.
                        GLedger.deleteGLedgerbyRef("CR" + pr.invoiceID.PadLeft(5, '0'));       // Delete general ledger entry for this payment
                        Register.deleteRegisterbyRef("IV" + pr.invoiceID.PadLeft(5, '0'));      // Delete register item for this payment
                        // The old entries are gone, so the invoice's paid total becomes just the
                        // newly applied amount instead of accumulating.
                        totalPaid = pr.appliedAmount;  // Update total records with paid amount only!
                    }
                    else
                    {
                        // The new due amount is computed without changing the row object. Example:
                        // sale 100, due 60, applied 20 gives due 40 and totalPaid 100 - 40 = 60,
                        // the cumulative amount paid on the invoice.
                        decimal newDue = pr.dueAmount - pr.appliedAmount;                                                 // Calculate new amount does not cover total
                        totalPaid = pr.saleAmount - newDue;                                                  // Calculate new amount this payment covers
                    }



                    // Update invoice with payment
                    if (!DbAccess.UpdateInvoiceSetPayment(payMethod, payDetails, totalPaid, pr.invoiceID))
                    {
                        DbAccess.RollbackTransaction();
                        return;
                    }

                    // Create income payment to be added to create and update register
                    Register.addRegisterRecord(comboBoxAccount.Text, "Payment received from: " + comboBoxCustomer.Text, pr.appliedAmount,
                        comboBoxCustomer.Text, globalvars.tradeDebtors(), datePayment.SelectedDate.Value,
                        "PAYMENT", "IV" + pr.invoiceID.PadLeft(5, '0'));

                    // Insert Ledger Records for first and seconds entries
                    // Debit Account, Credit Income
                    List<GLrecord> records = new List<GLrecord>();

                    // Debit to the bank and credit to trade debtors for the same amount, so the
                    // entry balances.
                    records.Add(new GLrecord
                    {
                        account = comboBoxAccount.Text,
                        debit = pr.appliedAmount,    // We add money to bank account (debit for asset)
                        credit = 0              // Doesn't matter weather it has been paid
                    });

                    records.Add(new GLrecord
                    {
                        account = globalvars.tradeDebtors(),
                        debit = 0,               // We take money away from trade debtors
                        credit = pr.appliedAmount
                    });

                    // A fresh transaction id for each invoice, so each invoice's pair of ledger
                    // lines forms its own transaction.
                    int transactionId = GLedger.getTransactionId();

                    if (!GLedger.insertLedgerRecord("", records, datePayment.SelectedDate.Value, transactionId.ToString(), textMemo.Text,
                        "CR" + pr.invoiceID.PadLeft(5, '0'), "CR"))
                    {
                        DbAccess.RollbackTransaction();
                        return;
                    }

                }

                // All looks great, save data to database
                DbAccess.EndTransaction();

            }
            catch (FbException ex)
            {
                // Only FbException is handled here. Other exception types are not caught by this
                // handler.
                Message.Show("Error while applying invoice\n", ex.Message);
                DbAccess.RollbackTransaction();
                return;
            }

            // Close form, telling the caller that the payment was saved
            globalvars.lastDate = datePayment.Text;
            this.DialogResult = true;
        }

        // Update totals from payment records

        private void updateTotals()
        {
            decimal totalPayment = 0;
            decimal totalSale = 0;


            for (int i = 0; i < records.Count(); i++)
            {
                totalPayment = records.ElementAt(i).appliedAmount;
                totalSale += totalPayment;
            }

            // Shown with two decimal places, for example 12.5 becomes "12.50".
            textTotalPaid.Text = string.Format("{0:0.00}", totalSale);

        }

        private void ButtonDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This handler is attached to every DataCell's left mouse press, so clicks on
                // other elements are ignored.
                if (sender.GetType() != typeof(DataCell))
                {
                    return;
                }

                DataCell dc = (DataCell)sender;

                // If sender is amount cell, then update the total amount for apply date
                if (dc.ParentColumn.FieldName == "dueAmount")
                {
                    dc.ParentRow.Cells["appliedAmount"].Content = dc.Content;
                    Payments inv = (Payments)dc.ParentRow.DataContext;
                    inv.appliedAmount = Convert.ToDecimal(dc.Content);
                    updateTotals();
                }



            }
            catch (Exception ex)
            {
                Message.Show("Error in Payment click", ex.Message);
            }

        }

        private void dataRecords_CurrentCellChanged(object sender, EventArgs e)
        {
            try
            {
                // The grid is refreshed only when the collection view reports it needs it, before
                // the total is recomputed.
                if (datagridRecords.Items.NeedsRefresh)
                {
                    datagridRecords.Items.Refresh();
                }
                updateTotals();
            }
            catch (Exception ex)
            {
                Message.Show("Error in data grid, please consider contacting Nominal support at help@vendor.example", ex.Message);
            }
        }

        /// <summary>
        /// Load all outstanding invoices for selected card
        /// </summary>
        private void comboBoxCustomer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {

                // If we are updating existing payment, then setup and don't overwrite
                if (isUpdate)
                {
                    return;
                }

                if (isPayment)
                {

                    // Grab list of outstanding items from database
                    try
                    {
                        // Both card combo boxes share this handler. A selection that is not a card
                        // name clears any popup and loads nothing.
                        if (comboBoxCustomer.SelectedValue.GetType() != typeof(string))
                        {
                            Message.PopupDismiss();
                            return;
                        }

                        int cardid = globalvars.convertCardToId((string)comboBoxCustomer.SelectedValue);
                        List<Payments> predicts = DbAccess.LoadPaymentsByCard(cardid);       // Payment record... confusing shoul dbe called sale record

                        // Only show records with amount due greter then zero
                        records.Clear();
                        foreach (Payments p in predicts)
                        {
                            // Customer invoices are filtered to those still owing. Supplier rows
                            // are shown exactly as loaded.
                            if (p.dueAmount > 0)
                            {
                                records.Add(p);
                            }
                        }


                        // The memo is reset on every card change. On the edit path the earlier
                        // return keeps the stored memo.
                        textMemo.Text = "Payment:" + (string)comboBoxCustomer.SelectedItem;

                        // If no records, show error
                        if (records.Count == 0)
                        {
                            Message.Popup("No unpaid invoices found for selected customer, you won't be able to record payment", datagridRecords);
                        }
                        else
                        {
                            Message.PopupDismiss();
                        }

                    }
                    catch (FbException ex)
                    {
                        Message.Show("Error while loading payment records\n", ex.Message);
                    }

                }
                else if (type == PayType.PaySupplier)
                {

                    if (comboBoxSupplier.SelectedValue.GetType() != typeof(string))
                    {
                        Message.PopupDismiss();
                        return;
                    }

                    int supplierId = globalvars.convertCardToId((string)comboBoxSupplier.SelectedValue);
                    List<Payments> predicts = DbAccess.LoadPurchasePayments(supplierId);

                    records.Clear();
                    foreach (Payments p in predicts)
                    {
                        records.Add(p);
                    }


                    textMemo.Text = "Payment:" + (string)comboBoxSupplier.SelectedItem;

                    // If no records, show error
                    if (records.Count == 0)
                    {
                        Message.Popup("No unpaid purchases found for selected supplier, you wont be able to record payment", datagridRecords);
                    }
                    else
                    {
                        Message.PopupDismiss();
                    }

                }

            }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at help@vendor.example", ex.Message);
            }
        }





        /// <summary>
        /// Validate input for a payment
        /// </summary>
        /// <returns>False on failure</returns>
        private bool validatePaymentRecord()
        {

            if (datePayment.SelectedDate == null)
            {
                Message.Popup("Please select a valid date", datePayment);
                return false;
            }
            if (comboBoxAccount.SelectedIndex == -1)
            {
                Message.Popup("Please select a valid account", comboBoxAccount);
                return false;
            }
            try
            {
                int accountId = globalvars.convertAccountToId(comboBoxAccount.Text);
                // An account that is not found fails validation without a popup.
                if (accountId == -1)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Message.Show("Please select a valid account", ex.Message);
                return false;
            }


            // If no payment method selected, bail...
            try
            {
                int paymentId = Convert.ToInt32(globalvars.paymethods[comboBoxPayMethod.Text]);
            }
            catch (Exception)
            {
                Message.Popup("Please select a valid payment method", comboBoxPayMethod);
                return false;
            }


            // Check for at least one value, and not too large!
            for (int i = 0; i < datagridRecords.Items.Count; i++)
            {
                Payments r = (Payments)datagridRecords.Items[i];

                // Same upper limit as the supplier path. Every row is checked, including rows
                // applying zero.
                if (r.appliedAmount > int.MaxValue)
                {
                    Message.Popup("Please enter a valid (smaller) amount for all rows", datagridRecords);
                    return false;
                }
            }

            // Check for at least one value, and not too large!
            if (datagridRecords.Items.Count == 0)
            {
                Message.Popup("Can't save an empty payment record", datagridRecords);
                return false;
            }



            return true;
        }

        /// <summary>
        /// Button to close payment window
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }




        /// <summary>
        /// Reset cell entry to orignal value if invalid
        /// </summary>
        private void datagridRecords_EditEnding(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
        {
            DataCell dc = (DataCell)e.OriginalSource;

            // A cell with a validation error is reverted to its value before the edit.
            if (dc.HasValidationError)
            {
                // CancelEdit restores the cell's value from before the edit, so an invalid entry
                // never reaches the row.
                dc.CancelEdit();
            }

        }


        /// <summary>
        /// Button to show payment details dialog (cheque, Cr card info etc.)
        /// </summary>
        private void buttonPayDetails_Click(object sender, RoutedEventArgs e)
        {
            WinCreditDialog dlg = new WinCreditDialog((string)buttonPayDetails.Tag);
            dlg.ShowDialog();
            // The details text from the dialog is kept in Tag and saved with each invoice or
            // purchase update.
            buttonPayDetails.Tag = dlg.ResponseText;
        }

        private void btnSavePayment_Click(object sender, RoutedEventArgs e)
        {
            // Receive and PaySupplier each have a save path here. ApplyCredit matches neither
            // branch, so Save does nothing for it.
            if(isPayment)
            {
                buttonPayment_Click(sender, e);
                return;
            }
            if (type == PayType.PaySupplier)
            {
                buttonPaySupplier_Click(sender, e);
                return;
            }
        }
    }
}
