/*
 * Imports PayPal account activity into the accounting ledger in two steps the user starts. Load
 * queries the PayPal SOAP API for the chosen date range and fills translist. It then folds
 * currency-conversion amounts into their matching foreign-currency rows and fetches details for
 * each remaining row, which adds items, shipping and subject and creates missing contact cards.
 * Import walks translist and opens a prefilled transfer, payment, invoice, purchase or fee window
 * for each usable row, and the user saves each one. Both steps share translist, the account combo
 * boxes and the form's credentials, so Import has rows to process only after Load has run.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Threading;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FirebirdSql.Data.FirebirdClient;
using AccountingProject;
using Xceed.Wpf.DataGrid;
using com.paypal.soap.api;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinPayPalSync.xaml
    /// </summary>
    public partial class WinPayPalSync : Window
    {
        /// <summary>
        /// Register rows that only the select-all checkbox handlers touch; they mark each row and
        /// rebind the grid to this collection.
        /// </summary>
        ObservableCollection<RegisterTx> transactions = new ObservableCollection<RegisterTx>();
        ObservableCollection<RegisterItem> lines = new ObservableCollection<RegisterItem>();
        /// <summary>
        /// PayPal rows built by GetRecordsFromPayPal, shown in the grid and read by
        /// buttonSync_Click; each load clears it first.
        /// </summary>
        ObservableCollection<PPtransaction> translist = new ObservableCollection<PPtransaction>();

        /// <summary>
        /// Matches DependencyObject.SetValue so that progress bar updates can be queued through
        /// Dispatcher.Invoke at a chosen priority.
        /// </summary>
        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, object value);

        public WinPayPalSync()
        {
            InitializeComponent();

            // Cheque accounts are offered for the two money-holding accounts (PayPal and bank),
            // and detail accounts are offered for sales, purchases and fees.
            comboBoxPPAccount.ItemsSource = globalvars.getAccountCheque();
            comboBoxBankAccount.ItemsSource = globalvars.getAccountCheque();
            comboBoxPPSaleAccount.ItemsSource = globalvars.getAccountDetails();
            comboBoxPPPurchaseAccount.ItemsSource = globalvars.getAccountDetails();
            comboBoxFeesAccount.ItemsSource = globalvars.getAccountDetails();

			// Saved defaults come partly from Main.Default and partly from Util.setting; a saved
			// name that matches no item leaves the box without a selection, and buttonSync_Click
			// then refuses to import.
			comboBoxPPAccount.Text = Main.Default.cbPPaccount;
			comboBoxBankAccount.Text = Util.setting["DefaultCheque"];
			comboBoxPPSaleAccount.Text = Util.setting["cbPPsales"];
			comboBoxPPPurchaseAccount.Text = Main.Default.cbPPpurchase;
			comboBoxFeesAccount.Text = Util.setting["cbPPfees"];

            globalvars.panelAnimation(this, "PayPal Transactions Sync","Import transactions from your PayPal account into your PayPal Nominal Account",
                "Record spending and receiving funds on your PayPal account\n",
                "Tax amounts if exist are recorded against GST Paid or Received\n" +
                "Amount for the item sold/purchased is recorded on the item account selected\n" +
                "PayPal fee if exists will be recorded on the fee account selected\n"+
                "The total amount is reduced\u0007dded on the selected PayPal account",
                "If you sync your transactions and contacts do not exist they will be created\n"+
                "When you click Import after selecting the default accounts a an appropriate screen will appear for each transaction\n"+
                "where you are able to review and save it",
                false
                );
        }

        /// <summary>
        /// Prefills the date range and the API username, password and signature from saved
        /// settings, and sets the bank account again once the window has loaded.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            dateRangePayPal.dateRange = globalvars.commonDateRange;
            textBoxPassword.Password = Main.Default.paypalPassword;
            textBoxAccount.Text = Main.Default.paypalUsername;
            textBoxSignature.Text = Main.Default.paypalSignature;
            comboBoxBankAccount.Text = Util.setting["DefaultCheque"];
        }

        /// <summary>
        /// Checks account, password and signature in that order and stops at the first empty one,
        /// showing a popup at that control; it checks only for emptiness, not for validity.
        /// </summary>
        private bool validateFields()
        {
            if (textBoxAccount.Text.Length == 0)
            {
                Message.Popup("Please enter account name", textBoxAccount);
                return false;
            }
            if (textBoxPassword.Password.Length == 0)
            {
                Message.Popup("Please enter password", textBoxPassword);
                return false;
            }
            if (textBoxSignature.Text.Length == 0)
            {
                Message.Popup("Please enter signature", textBoxSignature);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs validation, then binds the grid and starts the fetch; any exception that escapes
        /// the fetch is reported here rather than closing the window.
        /// </summary>
        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;

                // Binding before the fetch lets rows appear in the grid as they are added to
                // translist.
                dataGridControl1.ItemsSource = translist;
                GetRecordsFromPayPal();
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying PayPal", ex.Message);
            }
        }

        /// <summary>
        /// Finds a contact card by payer display name, or builds a new one from the detail
        /// response, and sets its role from the transaction's type and the sign of its gross
        /// amount. Only a card carrying the freshly issued id is passed to the main window for
        /// creation, so an existing card is never saved here.
        /// </summary>
        private void checkAndCreateCard(PPtransaction tx, GetTransactionDetailsResponseType res)
        {
            Cards card = globalvars.getCardbyName(tx.PayerDisplayName);
            int newId = globalvars.getNewCardId();

            if (card == null)
            {
                card = new Cards();
                // Payer info from the detail call supplies the phone number and address; the two
                // street lines are joined with a space.
                PayerInfoType payerdets = res.PaymentTransactionDetails.PayerInfo;

                card.id = newId;
                card.name = tx.PayerDisplayName;
                card.email = tx.Payer;
                card.phone = payerdets.ContactPhone;
                card.cardType = "";

                card.locations = new BindingList<Location>();

                // A new card gets exactly one location named "Billing", linked to the new id.
                card.locations.Add(new Location());
                card.locations[0].cardId = card.id;
                card.locations[0].address = payerdets.Address.Street1 + " " + payerdets.Address.Street2;
                card.locations[0].city = payerdets.Address.CityName;
                card.locations[0].country = payerdets.Address.CountryName;
                card.locations[0].name = "Billing";
                card.locations[0].postcode = payerdets.Address.PostalCode;
                card.locations[0].state = payerdets.Address.StateOrProvince;
            }

            // Money received (positive gross on a payment) marks a customer, and a negative gross
            // marks a supplier; refunds reverse this, so money refunded out (negative gross) still
            // marks a customer. A new card starts with an empty type, so the early returns can
            // only fire for an existing card.
            if (tx.Type == "Payment" || tx.Type == "Recurring Payment")
            {
                if (tx.GrossAmount > 0)
                {
                    if (card.cardType == "Customer") return;
                    else card.cardType = "Customer";
                }
                else
                {
                    if (card.cardType == "Supplier") return;
                    else card.cardType = "Supplier";
                }
            }
            else if (tx.Type == "Refund")
            {
                if (tx.GrossAmount < 0)
                {
                    if (card.cardType == "Customer") return;
                    else card.cardType = "Customer";
                }
                else
                {
                    if (card.cardType == "Supplier") return;
                    else card.cardType = "Supplier";
                }
            }

            // Types other than payment and refund fall through to here with no role change, and
            // a new card is still created.
            MainWindow m = (MainWindow)Application.Current.MainWindow;

            // A card that already exists under this name is kept as it is; later imports use it
            // by that name.
            if (card.id != newId) return;

            // The main window receives the built card, including its single location, and creates
            // it.
            m.createnewCardItem(card);
        }

        /// <summary>
        /// Runs entirely on the UI thread under a wait cursor: a search call, then one detail call
        /// per row that still needs details, with per-row failures reported and skipped so the rest
        /// continue.
        /// </summary>
        private void GetRecordsFromPayPal()
        {
            Cursor = Cursors.Wait;
            translist.Clear();

            try
            {
                // Timeout is in milliseconds, so 300000 allows five minutes per call.
                PayPalAPISoapBinding service = new PayPalAPISoapBinding();
                service.Timeout = 300000;

                CustomSecurityHeaderType credentials = new CustomSecurityHeaderType();
                // API credentials come straight from the form; the same object is reused for every
                // detail request below.
                UserIdPasswordType cr = new UserIdPasswordType();
                cr.Password = textBoxPassword.Password;
                cr.Username = textBoxAccount.Text;
                cr.Signature = textBoxSignature.Text;
                cr.Subject = "";

                service.RequesterCredentials = new CustomSecurityHeaderType();
                service.RequesterCredentials.Credentials = cr;
                service.Url = "https://api-3t.paypal.com/2.0/";

                // Searches by date range only; EndDateSpecified must be true or the serializer
                // leaves EndDate out of the request.
                TransactionSearchReq trs = new TransactionSearchReq();

                trs.TransactionSearchRequest = new TransactionSearchRequestType();
                trs.TransactionSearchRequest.Version = "64.4";
                trs.TransactionSearchRequest.StartDate = dateRangePayPal.dateFrom;
                trs.TransactionSearchRequest.EndDate = dateRangePayPal.dateTo;
                trs.TransactionSearchRequest.EndDateSpecified = true;
                
                TransactionSearchResponseType response = service.TransactionSearch(trs);

                // Errors are shown but do not stop processing; the null check below decides
                // whether anything is imported.
                if (response.Errors != null)
                {
                    Message.Show("PayPal error", "Error connecting to PayPal, possibly wrong credentials\n" + response.Errors[0].LongMessage);
                }

                // The cursor is reset here because returning from inside the try skips the reset
                // at the end of the method.
                if (response.PaymentTransactions == null)
                {
                    Message.Show("PayPal import", "No records returned");
                    Cursor = Cursors.Arrow;
                    return;
                }

                this.progressBar1.Value = 0;
                // The maximum is one more than the raw count, but the bar only counts rows left
                // after conversions are removed, so the final SetValue after the loop fills it.
                this.progressBar1.Maximum = response.PaymentTransactions.Count() + 1;
                UpdateProgressBarDelegate updProgress = new UpdateProgressBarDelegate(progressBar1.SetValue);

                // Walking the response backwards stores the rows in translist in the reverse of
                // the response's order.
                for (int i = response.PaymentTransactions.Count() - 1; i >= 0; i--)
                {
                    PaymentTransactionSearchResultType paypaltx = response.PaymentTransactions[i];
                    PPtransaction tx = new PPtransaction();

                    // Each amount is copied only when present; a missing amount keeps
                    // PPtransaction's initial value.
                    if (paypaltx.FeeAmount != null) tx.FeeAmount = Convert.ToDecimal(paypaltx.FeeAmount.Value);

                    if (paypaltx.GrossAmount != null)
                    {
                        tx.GrossAmount = Convert.ToDecimal(paypaltx.GrossAmount.Value);
                        // A row's currency is taken from its gross amount, so a row without a
                        // gross amount has no currency set.
                        tx.Currency = (paypaltx.GrossAmount.currencyID).ToString();
                    }

                    if (paypaltx.NetAmount != null) tx.NetAmount = Convert.ToDecimal(paypaltx.NetAmount.Value);

                    tx.Payer = paypaltx.Payer;
                    tx.PayerDisplayName = paypaltx.PayerDisplayName;
                    tx.Status = paypaltx.Status;
                    tx.Timestamp = paypaltx.Timestamp;
                    tx.Timezone = paypaltx.Timezone;
                    tx.TransactionID = paypaltx.TransactionID;
                    tx.Type = paypaltx.Type;
                   
                    translist.Add(tx);
                }

                // First pass: every AUD conversion row pushes its AUD amounts onto the
                // foreign-currency rows that share its timestamp. The conversion rows are removed
                // only afterwards, so all of them are still present as sources during this pass.
                foreach (PPtransaction fx in translist)
                {
                    if (fx.Type == "Currency Conversion (debit)" || fx.Type == "Currency Conversion (credit)")
                    {
                        ConvertAmountToAUD(fx);
                    }
                }

                // Second pass removes the conversion rows; going backwards keeps RemoveAt from
                // shifting rows that have not been checked yet.
                for (int i = translist.Count-1; i >= 0; i--)
                {
                    if (translist[i].Type == "Currency Conversion (debit)" || translist[i].Type == "Currency Conversion (credit)")
                    {
                        translist.RemoveAt(i);
                    }
                }

                int cnt = 0;

                foreach (PPtransaction trr in translist)
                {
                    // Invoking at Background priority from the UI thread lets queued rendering run
                    // first, so the bar moves while this long loop blocks the window.
                    this.Dispatcher.Invoke(updProgress, System.Windows.Threading.DispatcherPriority.Background,
                        new object[] { ProgressBar.ValueProperty, (double)cnt++ });
                    // These rows get no detail call. Transfers and the statuses listed here stay
                    // in translist with summary data only, and buttonSync_Click still handles
                    // transfers from that data.
                    if (trr.Status == "Cleared" || 
                        trr.Status == "Canceled" || 
                        trr.Status == "Created" || 
                        trr.Type == "Pending Balance Payment" || 
                        trr.Type == "Temporary Hold" ||
                        trr.Type == "Bill" ||
                        trr.Type.Contains("Currency Conversion") ||
                        trr.Type.Contains("Transfer"))
                    {
                        continue;
                    }

                    // A fresh binding is made per row with the same timeout, credentials and
                    // endpoint as the search.
                    PayPalAPISoapBinding s1 = new PayPalAPISoapBinding();
                    s1.Timeout = 300000;
                    s1.RequesterCredentials = new CustomSecurityHeaderType();
                    s1.RequesterCredentials.Credentials = cr;
                    s1.Url = "https://api-3t.paypal.com/2.0/";

                    GetTransactionDetailsReq pp = new GetTransactionDetailsReq();
                    pp.GetTransactionDetailsRequest = new GetTransactionDetailsRequestType();
                    pp.GetTransactionDetailsRequest.TransactionID = trr.TransactionID;
                    pp.GetTransactionDetailsRequest.Version = "64.4";

                    GetTransactionDetailsResponseType ptd = new GetTransactionDetailsResponseType();

                    // A failed detail call is reported and only that row is skipped. Shipping is
                    // parsed from the string field only when it is non-empty, and stays in the
                    // transaction's original currency.
                    try
                    {
                        ptd = s1.GetTransactionDetails(pp);
                        if (!string.IsNullOrEmpty(ptd.PaymentTransactionDetails.PaymentInfo.ShipAmount))
                        {
                            trr.ShippingAmount = Convert.ToDecimal(ptd.PaymentTransactionDetails.PaymentInfo.ShipAmount);
                        }
                    }
                    catch (Exception ex)
                    {
                        Message.Show("Error while getting transaction details from PayPal", ex.Message);
                        continue;
                    }

                    // An API-level error is shown with the payer, type and status, and that row
                    // gets no subject, items or card check.
                    if (ptd.Errors != null)
                    {
                        Message.Show(ptd.Errors[0].LongMessage + "\n" + trr.Payer + "\n" + trr.Type + "\n" + trr.Status, "");
                    }
                    else
                    {
                        trr.Subject = ptd.PaymentTransactionDetails.PaymentInfo.Subject;

                        // Each item's quantity is parsed when non-empty, and the first option's
                        // name and value are appended to its name. The item amount takes the gross
                        // amount's sign: with a gross of -25 and an item amount of 10.00, the item
                        // gets -10. An item with no amount takes the whole gross only when it is
                        // the sole item.
                        if (ptd.PaymentTransactionDetails.PaymentItemInfo.PaymentItem != null)
                        {
                            foreach (PaymentItemType itt in ptd.PaymentTransactionDetails.PaymentItemInfo.PaymentItem)
                            {
                                PPitem ppit = new PPitem();
                                if (itt.Quantity != "") ppit.Quantity = Convert.ToInt32(itt.Quantity);
                                ppit.Name = itt.Name;
                                if (itt.Options != null) ppit.Name += " " + itt.Options[0].name + " " + itt.Options[0].value;

                                if (itt.Amount != null)
                                {
                                    if (trr.GrossAmount < 0)
                                    {
                                        ppit.Amount = -Math.Abs(Convert.ToDecimal(itt.Amount.Value));
                                    }
                                    else ppit.Amount = Math.Abs(Convert.ToDecimal(itt.Amount.Value));
                                }
                                else if (ptd.PaymentTransactionDetails.PaymentItemInfo.PaymentItem.Count() == 1)
                                {
                                    ppit.Amount = trr.GrossAmount;
                                }
                                    
                                ppit.Code = itt.Number;
                                trr.Items.Add(ppit);
                            }
                        }
                        // Card creation runs only after a detail call that succeeded without
                        // errors, because it needs the payer's address and phone.
                        checkAndCreateCard(trr, ptd);
                    }
                }
                // Fills the bar, since the loop stops one short of the maximum.
                progressBar1.SetValue(ProgressBar.ValueProperty, progressBar1.Maximum);
            }
            catch (Exception ex)
            {
                // Any failure outside the per-row detail call, including the search itself, ends
                // the load here, keeping the rows added so far.
                Message.Show("Error in PayPal integration", ex.Message);
            }
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Applies only to AUD conversion rows. It copies fee, gross, net and shipping onto every
        /// non-AUD row with an identical timestamp, while leaving that row's Currency unchanged.
        /// For example, a USD payment of +100 and an AUD conversion credit of +140 at the same time
        /// leave the payment row with a gross of 140. Shipping is copied before any detail call
        /// sets it, and a row that later gets details has its shipping replaced in the original
        /// currency.
        /// </summary>
        private void ConvertAmountToAUD(PPtransaction fx)
        {
            if (fx.Currency != "AUD") 
                return;
            
            for (int i = 0; i < translist.Count; i++)
            {
                if (translist[i].Timestamp == fx.Timestamp && translist[i].Currency != "AUD")
                {
                    translist[i].FeeAmount = fx.FeeAmount;
                    translist[i].GrossAmount = fx.GrossAmount;
                    translist[i].NetAmount = fx.NetAmount;
                    translist[i].ShippingAmount = fx.ShippingAmount;
                }
            }
        }

        /// <summary>
        /// Opens a one-line register entry for the PayPal fee against the fees account, with the
        /// non-GST tax code; no window opens when the fee is zero. A positive fee opens a Receive
        /// window and any other non-zero fee opens a Spend window, with the absolute fee as the
        /// amount either way.
        /// </summary>
        private void showExpenseDialog(PPtransaction tx)
        {
            if (tx.FeeAmount == 0) return;

            RegisterItem it = new RegisterItem();

            it.account = new StrTuple();
            it.account.str1 = comboBoxFeesAccount.Text;
            it.amount = Math.Abs(tx.FeeAmount);

            it.taxCode = Util.setting["cbPPNonGST"];
            it.note = "PayPal fee:" + tx.Subject;

            RegisterTx reg = new RegisterTx();
            reg.account = comboBoxPPAccount.Text;

            // When the cbPPSupplier setting is non-empty, the payer becomes the card on the fee
            // entry; otherwise the payee is recorded as "PayPal".
            if (Main.Default.cbPPSupplier != "")
            {
                reg.card = tx.PayerDisplayName;
            }
            else
            {
                reg.payeeor = "PayPal";
            }
            reg.reference = tx.Subject;
            reg.details = "PayPal Fee: " + tx.Type + " " + tx.Status + " " + tx.Subject;

            // A new RegisterTx that already holds one record has it replaced, so the fee does not
            // sit beside a blank line.
            if (reg.records.Count == 1)
            {
                reg.records[0] = it;
            }
            else 
                reg.records.Add(it);

            reg.updateTotals();

            if (tx.FeeAmount > 0)
            {
                WinSpend sw = new WinSpend(RegisterType.Receive);
                sw.RegisterRecord = reg;
                sw.ShowDialog();
            }
            else
            {
                WinSpend sw = new WinSpend(RegisterType.Spend);
                sw.RegisterRecord = reg;
                sw.ShowDialog();
            }
        }

        /// <summary>
        /// Builds an invoice or purchase that is paid in full from the PayPal account (total paid
        /// is the absolute gross) and opens it modally for review. It adds one line per PayPal
        /// item, or a single line for the whole gross when there are no items, plus a shipping line
        /// when shipping is positive.
        /// </summary>
        private void showInvoicePurchaseDialog(PPtransaction tx, string type, SaleRecordType recType)
        {
            SaleRecord sl = new SaleRecord(recType);
            sl.records.Clear();

            sl.type = type;
            sl.paidTodayAccount = comboBoxPPAccount.Text;
            sl.card = tx.PayerDisplayName;

            // The saved pay method is applied only when it is one of the known pay methods;
            // otherwise the record keeps its own.
            if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                sl.paymethod = Util.setting["cbPPpaymethod"];

            sl.invoiceDate = tx.Timestamp;
            sl.totalPaid = Math.Abs(tx.GrossAmount);
            sl.glmemo = "PayPal: " + tx.Type + " " + tx.Status + " " + tx.Subject;

            if (tx.Items.Count > 0)
            {
                foreach (PPitem it in tx.Items)
                {
                    SaleItem si = new SaleItem();
                    // An item whose code exists in the catalog becomes an "Item" line with the
                    // catalog name, price and quantity. An unknown or empty code becomes an
                    // "Other" line described by the item name, or by the subject when the name is
                    // empty.
                    ItemClass iit = getItemByCode(it.Code);

                    if (iit.id != -1)
                    {
                        si.code = it.Code;
                        si.item = iit.name;
                        si.price = Math.Abs(it.Amount);
                        si.quantity = it.Quantity;
                        si.type = "Item";
                        si.desc = it.Code;
                    }
                    else
                    {
                        si.type = "Other";
                        si.item = "";
                        if (it.Name != "")
                        {
                            si.desc = it.Name;
                        }
                        else
                        {
                            si.desc = tx.Subject;
                        }
                    }

                    // The line amount is the absolute item amount, not price times quantity.
                    si.amount = Math.Abs(it.Amount);
                    if (recType == SaleRecordType.Purchase)
                    {
                        si.account.str1 = comboBoxPPPurchaseAccount.Text;
                    }
                    else
                    {
                        si.account.str1 = comboBoxPPSaleAccount.Text;
                    }
                    // Item lines in a non-AUD currency get the non-GST code; the no-item line and
                    // the shipping line below always get the GST code.
                    if (tx.Currency != "AUD") si.taxCode = Main.Default.cbPPNonGST;
                    else
                        si.taxCode = Main.Default.cbPPGST;
                    sl.records.Add(si);
                }
            }
            else
            {
                SaleItem si = new SaleItem();
                si.type = "Other";
                si.item = "";
                si.desc = tx.Subject;

                si.amount = Math.Abs(tx.GrossAmount);

                if (recType == SaleRecordType.Purchase)
                {
                    si.account.str1 = comboBoxPPPurchaseAccount.Text;
                }
                else
                {
                    si.account.str1 = comboBoxPPSaleAccount.Text;
                }
                si.taxCode = Main.Default.cbPPGST;
                sl.records.Add(si);
            }
            // The shipping line uses the amount read from the detail call, still in the
            // transaction's original currency, as its description says.
            if (tx.ShippingAmount > 0)
            {
                SaleItem si = new SaleItem();
                si.type = "Other";
                si.item = "";
                si.desc = "Shipping (Original currency)";
                si.amount = Math.Abs(tx.ShippingAmount);
                if (recType == SaleRecordType.Purchase)
                {
                    si.account.str1 = comboBoxPPPurchaseAccount.Text;
                }
                else
                {
                    si.account.str1 = comboBoxPPSaleAccount.Text;
                }
                si.taxCode = Main.Default.cbPPGST;
                sl.records.Add(si);
            }
            // Tax is switched on and totals are recalculated before the window opens, so it shows
            // computed totals.
            sl.checkBoxTax = true;
            sl.updateTotals();
            WinInvoice win = new WinInvoice(type);
            win.InvoiceRecord = sl;
            win.ShowDialog();
        }

        /// <summary>
        /// Requires all five default accounts to be selected and a Yes confirmation. It then opens
        /// one modal window per usable row in translist order, so the user saves the transactions
        /// one at a time.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (comboBoxBankAccount.SelectedItem == null || comboBoxFeesAccount.SelectedItem == null
                    || comboBoxPPAccount.SelectedItem == null
                    || comboBoxPPPurchaseAccount.SelectedItem == null
                    || comboBoxPPSaleAccount.SelectedItem == null)
                {
                    Message.ShowInfo("Please select all default accounts before importing transactions");
                    return;
                }
                
                string message = "Are you sure you want to import selected PayPal transactions into Nominal?\n" +
                    "You will need to save each of the transactions after selecting the required accounts";
                string txt = "PayPal Transactions";

                if (Message.ShowInfo(message, txt, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                int count = 0;
                foreach (PPtransaction tx in translist)
                {
                    // Canceled and Created rows are skipped and not counted; any other type that
                    // matches no case still adds to the count.
                    if (tx.Status == "Canceled" || tx.Status == "Created")
                        continue;

                    switch (tx.Type)
                    {
                        case "Transfer":
                            {
                                WinTransfer tff = new WinTransfer();
                                tff.InitWin();
                                // A positive gross moves money from the bank account into PayPal;
                                // a negative one moves the negated amount from PayPal back to the
                                // bank.
                                if (tx.GrossAmount > 0)
                                {
                                    tff.comboBoxAccount.Text = comboBoxBankAccount.Text;
                                    tff.comboBoxAccountDeposit.Text = comboBoxPPAccount.Text;
                                    tff.textAmount.Text = tx.GrossAmount.ToString();
                                    tff.textMemo.Text = "Transfer to PayPal";
                                }
                                else
                                {
                                    tff.comboBoxAccount.Text = comboBoxPPAccount.Text;
                                    tff.comboBoxAccountDeposit.Text = comboBoxBankAccount.Text;
                                    tff.textAmount.Text = (-tx.GrossAmount).ToString();
                                    tff.textMemo.Text = "Transfer from PayPal";
                                }
                                tff.textBoxRefe.Text = tx.Payer;
                                tff.textMemo.Text = "PayPal: " + tx.Type + " " + tx.Status + " " + tx.Subject;
                                tff.datePayment.SelectedDate = tx.Timestamp;
                                tff.ShowDialog();
                                break;
                            }
                        case "Recurring Payment":
                        case "Payment":
                            // Money received is applied to an open invoice for the payer when one
                            // exists, and otherwise becomes a new paid invoice; the fee dialog
                            // follows in both cases.
                            if (tx.GrossAmount > 0)
                            {
                                // Only whether an open invoice exists matters; its number is not
                                // passed on, and the payment window is given only the customer
                                // name.
                                int invno = getOpenInvoice(tx.PayerDisplayName);

                                if (invno != -1)
                                {
                                    WinPayment win = new WinPayment(PayType.Payment);
                                    win.InitWin(SaleRecordType.Invoice);
                                    win.comboBoxAccount.Text = comboBoxPPAccount.Text;
                                    win.comboBoxCustomer.Text = tx.PayerDisplayName;
                                    if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                                        win.comboBoxPayMethod.Text = Util.setting["cbPPpaymethod"];
                                    win.datePayment.SelectedDate = tx.Timestamp;
                                    win.textTotalPaid.Text = tx.GrossAmount.ToString();
                                    win.textMemo.Text = "PayPal: " + tx.Type + " " + tx.Status + " " + tx.Subject;
                                    win.ShowDialog();
                                }
                                else
                                {
                                    showInvoicePurchaseDialog(tx,"INVOICE", SaleRecordType.Invoice);
                                }
                                showExpenseDialog(tx);
                            }
                            else
                            {
                                // Money paid out is applied to an open purchase for the payee when
                                // one exists, and otherwise becomes a new paid purchase.
                                int purchno = getOpenPurchase(tx.PayerDisplayName);

                                if (purchno != -1)
                                {
                                    WinPayment win = new WinPayment(PayType.PaySupplier);
                                    win.InitWin(SaleRecordType.Purchase);
                                    win.comboBoxAccount.Text = comboBoxPPAccount.Text;
                                    win.comboBoxSupplier.Text = tx.PayerDisplayName;
                                    if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                                        win.comboBoxPayMethod.Text = Util.setting["cbPPpaymethod"];
                                    win.datePayment.SelectedDate = tx.Timestamp;
                                    // For supplier payments the amount is the negated gross, as
                                    // PayPal returns it negative.
                                    win.textTotalPaid.Text = (-tx.GrossAmount).ToString();
                                    win.textMemo.Text = "PayPal: " + tx.Type + " " + tx.Status + " " + tx.Subject;
                                    win.ShowDialog();
                                }
                                else
                                {
                                    showInvoicePurchaseDialog(tx,"PURCHASE", SaleRecordType.Purchase);
                                }
                                showExpenseDialog(tx);
                            }
                            break;
                        case "Refund":
                            // A negative refund is money returned to a buyer, recorded on an
                            // invoice; a positive refund is money received back from a seller,
                            // recorded on a purchase.
                            if (tx.GrossAmount < 0)
                            {
                                showInvoicePurchaseDialog(tx, "INVOICE", SaleRecordType.Invoice);
                            }
                            else
                            {
                                showInvoicePurchaseDialog(tx, "PURCHASE", SaleRecordType.Purchase);
                            }
                            showExpenseDialog(tx);
                            break;
                    }
                    ++count;
                }

                Message.ShowInfo("Imported " + count + " Nominal transactions from your PayPal account");
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying PayPal", ex.Message);
            }
        }

        /// <summary>
        /// Returns the id of the first non-quote sale for the named card whose total due exceeds
        /// the amount paid, or -1 when there is none or a Firebird error occurs. Without an ORDER
        /// BY, which open sale comes first is unspecified. A null name is sent as DBNull, which
        /// matches no rows.
        /// </summary>
        private int getOpenInvoice(String card)
        {
            int invoiceno = -1;
            try
            {
                String command2 = "select SA_INVOICEID from AS_SALES S, AS_CARDS C where SA_TYPE!='QUOTE' and S.SA_CARDID=C.CA_ID and SA_TOTALDUE>SA_PAID and CA_NAME=@cardName";
                FbCommand fbCom2 = new FbCommand(command2, globalvars.connection);
                fbCom2.Parameters.AddWithValue("@cardName", (object)card ?? DBNull.Value);
                FbDataReader fbr2 = fbCom2.ExecuteReader();
                if (fbr2.Read())
                {
                    invoiceno = Convert.ToInt32(fbr2[0]);
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading open invoice" + ex.Message, "");
            }
            return invoiceno;
        }

        /// <summary>
        /// Same lookup for purchases, with no type filter; it returns -1 when no purchase is open
        /// or on a Firebird error.
        /// </summary>
        private int getOpenPurchase(String card)
        {
            int invoiceno = -1;
            try
            {
                String command2 = "select PO_ID from AS_PURCHASES S, AS_CARDS C where S.PO_CARDID=C.CA_ID and PO_TOTALDUE>PO_PAID and CA_NAME=@cardName";
                FbCommand fbCom2 = new FbCommand(command2, globalvars.connection);
                fbCom2.Parameters.AddWithValue("@cardName", (object)card ?? DBNull.Value);
                FbDataReader fbr2 = fbCom2.ExecuteReader();
                if (fbr2.Read())
                {
                    invoiceno = Convert.ToInt32(fbr2[0]);
                }
            }
            catch (FbException ex)
            {
                Message.Show("Error while loading open purchase" + ex.Message, "");
            }
            return invoiceno;
        }

        /// <summary>
        /// Linear search of the app's item list. Empty codes never match, so an empty or unknown
        /// code returns a placeholder whose id is -1, which callers check for.
        /// </summary>
        public static ItemClass getItemByCode(string item)
        {
            for (int i = 0; i < ((App)System.Windows.Application.Current).itemlistObserv.Count; i++)
            {
                ItemClass tmp = ((App)System.Windows.Application.Current).itemlistObserv[i];
                if (tmp.code == item && tmp.code != "") return tmp;
            }
            return new ItemClass() {id = -1};
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Marks every row in transactions as selected and rebinds the grid to that collection,
        /// replacing the translist binding set by Load.
        /// </summary>
        private void checkBoxAll_Checked(object sender, RoutedEventArgs e)
        {
            foreach (RegisterTx t in transactions)
            {
                t.selected = true;
            }
            dataGridControl1.ItemsSource = transactions;
        }

        /// <summary>
        /// Clears the selection on every row in transactions and likewise rebinds the grid away
        /// from translist.
        /// </summary>
        private void checkBoxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            foreach (RegisterTx t in transactions)
            {
                t.selected = false;
            }
            dataGridControl1.ItemsSource = transactions;
        }
    }
}
