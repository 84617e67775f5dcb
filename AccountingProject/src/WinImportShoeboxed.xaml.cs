/*
 * Imports Shoeboxed receipts, bills, business cards and categories into the ledger. Load buttons
 * log in through ShoeBoxAPI, reusing a stored login result, and fill a grid with the records from
 * the last year. Window_Loaded fills the same grids from the results of scheduled background
 * tasks. Sync buttons ask the user to confirm, then turn each selected row into a card, a spend
 * entry, a purchase invoice or an expense account, and open the spend and invoice forms as dialogs
 * one row at a time. Schedule buttons pass the credentials and a task name to a scheduling dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using shoebox;
using AccountingProject.Helpers;

namespace AccountingProject
{
    public partial class WinImportShoeboxed : Window
    {
        /// <summary>
        /// These task names go both to the scheduling dialog and to TaskWorker in Window_Loaded, so
        /// both sides find a task's results by the same string.
        /// </summary>
        string tskRcp = "Shoeboxed Receipts";
        string tskCrd = "Shoeboxed Cards";
        string tskBil = "Shoeboxed Bills";
        string tskCat = "Shoeboxed Categories";
        List<Cards> cards = new List<Cards>();
        /// <summary>
        /// Holds the result of the first login call made in this window; empty means no call yet.
        /// Later Load clicks reuse a successful result instead of logging in again.
        /// </summary>
        string loginRes = string.Empty;

        /// <summary>
        /// Fills the three account pickers read later: the cheque account for spend entries, the
        /// parent for new category accounts, and the account on bill lines.
        /// </summary>
        public WinImportShoeboxed()
        {
            InitializeComponent();
            // populate combo with accounts from chart od account
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();
            comboBoxExpenseContainer.ItemsSource = globalvars.getAccountExpenseContainers();
            comboBoxIncomeAccount.ItemsSource = globalvars.getAccountIncome();
        }

        /// <summary>
        /// Turns each selected business card into a Supplier card and skips any card whose name is
        /// already a key in globalvars.cards. loadCardsMap runs first so that this check sees the
        /// current cards.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadCardsMap(); // load cards to dictionary
                string messageBoxText = "Are you sure you want to import selected business cards into Nominal Cards?";
                string caption = "Shoeboxed business cards";
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(messageBoxText, caption, button) != MessageBoxResult.Yes)
                    return;
                int importcount = 0;
                // Ids come from one starting value and are incremented only for cards actually
                // created, so skipped rows use up no id.
                int id = globalvars.getNewCardId();
                foreach (BusinessCard c in dataGridControl1.SelectedItems)
                {
                    Cards card = new Cards();
                    // The duplicate key is the first name, a space, then the last name; for
                    // example "Ann" and "Lee" is checked as "Ann Lee".
                    if (globalvars.cards.ContainsKey(c.firstName + " " + c.lastName))
                    {
                        Message.ShowInfo("Card already exists, skipping card:" + c.firstName + " " + c.lastName);
                        continue;
                    }
                    card.id = id++;
                    card.cardType = "Supplier";
                    card.contact = c.firstName + " " + c.lastName;
                    card.name = c.company;
                    card.email = c.email;
                    card.fax = c.fax;
                    card.Notes = c.note;
                    card.altphone = c.cellPhone;
                    card.phone = c.workPhone;
                    card.website = c.website;

                    Location l = new Location();
                    // The two address lines are joined with one space into a single address field.
                    l.address = c.address + " " + c.address2; 
                    l.city = c.city;
                    l.country = c.country;
                    l.postcode = c.zip;
                    l.state = c.state;
                    l.name = "Business Card";
                    card.locations.Add(l);
                    
                    // Cards are created through the main window, so the cast must succeed; if it
                    // does not, the exception ends the loop in the catch below.
                    MainWindow win = (MainWindow)Application.Current.MainWindow;
                    win.createnewCardItem(card);
                    importcount++;
                }
                Message.Popup("Created " + importcount + " Nominal cards from Shoeboxed business cards", buttonSync);
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Shoeboxed", ex.Message);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Loads receipts from the last year into the expense grid that buttonSyncExp_Click reads.
        /// </summary>
        private void buttonLoadExp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;

                ShoeBoxAPI api = new ShoeBoxAPI();
                // Logs in only when no result is stored or the stored result is an error. A good
                // result is reused by every Load button for as long as the window is open.
                if (loginRes == string.Empty || loginRes.StartsWith("ERROR"))
                    loginRes = api.GetLoginCall(textBoxUsername.Text, textBoxPassword.Password);
                // A result beginning with "ERROR" counts as a failed login; any other result is
                // passed on as the session value to the list calls.
                if (loginRes.StartsWith("ERROR"))
                {
                    Message.ShowInfo("Cannot get data from Shoeboxed, possible cause wrong credentials or empty data", loginRes);
                    return;
                }
                // get the current expenses
                DateTime dt = DateTime.Now.AddYears(-1);
                // The cutoff is one year before the current time, so older receipts are not
                // listed.
                List<Receipt> receipts = api.ListReceipt(loginRes, dt);
                // An empty result shows a popup and leaves whatever the grid already held in
                // place.
                if (receipts.Count == 0)
                {
                    Message.Popup("No records found", buttonLoadExp);
                    return;
                }
                dataGridExpenses.ItemsSource = receipts;
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Shoeboxed", ex.Message);
            }
        }

        /// <summary>
        /// Works the same way as buttonLoadExp_Click, but for bills, which go into the invoice grid
        /// read by buttonSyncInv_Click.
        /// </summary>
        private void buttonLoadInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;

                ShoeBoxAPI api = new ShoeBoxAPI();
                if (loginRes == string.Empty || loginRes.StartsWith("ERROR"))
                    loginRes = api.GetLoginCall(textBoxUsername.Text, textBoxPassword.Password);
                if (loginRes.StartsWith("ERROR"))
                {
                    Message.ShowInfo("Cannot get data from Shoeboxed, possible cause wrong credentials or empty data", loginRes);
                    return;
                }
                // get the current bills
                DateTime dt = DateTime.Now.AddYears(-1);
                List<Bill> bills = api.ListBills(loginRes, dt);
                if (bills.Count == 0)
                {
                    Message.Popup("No records found", buttonLoadInv);
                    return;
                }
                dataGridInvoices.ItemsSource = bills;
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Shoeboxed", ex.Message);
            }
        }

        /// <summary>
        /// Works the same way for business cards, which go into dataGridControl1, the grid that
        /// buttonSync_Click imports from.
        /// </summary>
        private void buttonLoadClient_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;

                ShoeBoxAPI api = new ShoeBoxAPI();
                // login to connection
                if (loginRes == string.Empty || loginRes.StartsWith("ERROR"))
                    loginRes = api.GetLoginCall(textBoxUsername.Text, textBoxPassword.Password);
                if (loginRes.StartsWith("ERROR"))
                {
                    Message.ShowInfo("Cannot get data from Shoeboxed, possible cause wrong credentials or empty data", loginRes);
                    return;
                }
                // get the current clients
                DateTime dt = DateTime.Now.AddYears(-1);
                List<BusinessCard> business_cards = api.ListBusinessCard(loginRes, dt);
                if (business_cards.Count == 0)
                {
                    Message.Popup("No records found", buttonLoadClient);
                    return;
                }
                dataGridControl1.ItemsSource = business_cards;
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying shoeboxed", ex.Message);
            }
        }

        /// <summary>
        /// For each selected receipt, builds a one-line spend entry and opens WinSpend prefilled
        /// with it. The count goes up for every row, because the dialog's result is not checked.
        /// </summary>
        private void buttonSyncExp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both maps are reloaded so that the category lookup below sees the current
                // accounts.
                globalvars.loadCardsMap(); // load cards to dictionary
                globalvars.loadAccountsMap(); // load accounts to dictionary
                string messageBoxText = "Are you sure you want to import selected recepits into Nominal records?\nPlease note that importing the same expenses again will cause duplicate records to exist";
                string caption = "Shoeboxed Receipts";
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(messageBoxText, caption, button) != MessageBoxResult.Yes)
                    return;
                int importcount = 0;
                foreach (Receipt receipt in dataGridExpenses.SelectedItems)
                {
                    RegisterItem exp = new RegisterItem();
                    exp.account = new StrTuple();
                    string category = string.Empty;
                    // Only the first category is used. If it names no existing account, a warning
                    // is shown and the line keeps an empty account, but the row is still imported.
                    if (receipt.Categories != null && receipt.Categories.Count > 0) 
                    {
                        if (globalvars.accounts.ContainsKey(receipt.Categories[0]))
                            category = receipt.Categories[0];
                        else
                            Message.ShowInfo("couldn't find category in accounts list\nPlease make sure you import category table into Nominal before loading receipts", "Import Shoeboxed receipts");
                    }
                    exp.account.str1 = category;
                    // Dollar signs are removed before parsing, so "$12.50" becomes 12.50. A total
                    // that is still not a number throws, which ends the loop for all remaining
                    // rows.
                    exp.amount = Convert.ToDecimal(receipt.total.Replace("$", ""));
                    exp.taxCode = Util.setting["DefaultTaxCode"];
                    exp.note = "Shoeboxed expense";
                    WinSpend frm = new WinSpend(RegisterType.Spend);
                    frm.RegisterRecord.dt = receipt.date;
                    frm.RegisterRecord.account = comboBoxAccount.Text;
                    frm.RegisterRecord.payeeor = receipt.store;
                    frm.RegisterRecord.reference = "Shoeboxed receipt: " + receipt.id;
                    frm.RegisterRecord.details = receipt.note;
                    // Tags store the receipt image link and the envelope code as key:value pairs
                    // separated by a semicolon.
                    frm.RegisterRecord.tags = "image:" + receipt.imgurl + ";envelopeCode:" + receipt.envelopeCode;
                    frm.RegisterRecord.checkBoxTax = true;
                    // The prepared line goes into slot 0, so the form's records must already hold
                    // an entry. Totals are then updated before the dialog opens.
                    frm.RegisterRecord.records[0] = exp;
                    frm.RegisterRecord.updateTotals();
                    frm.ShowDialog();
                    importcount++;
                }
                Message.Popup("Created " + importcount + " Nominal expenses from Shoeboxed receipts", buttonSyncExp);
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Shoeboxed", ex.Message);
            }
        }

        /// <summary>
        /// For each selected bill, fills a purchase invoice form with one line and opens it. Unlike
        /// the receipt import, a bill is counted only when its dialog returns true.
        /// </summary>
        private void buttonSyncInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Items, accounts and cards are all reloaded before any invoice form is built.
                globalvars.loadItemsMap(); // make sure we have items mapped as key value pair
                globalvars.loadAccountsMap(); // make sure we have accounts mapped as key value pair
                globalvars.loadCardsMap();
                string messageBoxText = "Are you sure you want to import selected bills into Nominal purchases?\nPlease note that importing the same bills again will cause duplicate records to exist";
                string caption = "Shoeboxed bills";
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(messageBoxText, caption, button) != MessageBoxResult.Yes)
                    return;
                int importcount = 0;
                foreach (Bill b in dataGridInvoices.SelectedItems)
                {
                    // set the data for invoice here
                    WinInvoice frm = new WinInvoice("PURCHASE");
                    string name = b.name;
                    // An empty bill name only shows a warning; the invoice still opens with an
                    // empty card.
                    if (name.Length == 0)
                        Message.ShowInfo("couldn't find bill name: " + b.name + " in supplier table\nPlease make sure you create supplier cards before loading bills", "Import Shoeboxed bills");
                    frm.InvoiceRecord.card = name;
                    // set payment method
                    if (globalvars.paymethods.ContainsKey(Util.setting["DefaultPayMethod"]))
                        frm.InvoiceRecord.paymethod = Util.setting["DefaultPayMethod"];
                    frm.InvoiceRecord.invoiceDate = b.createDate;
                    frm.InvoiceRecord.glmemo = b.note;
                    frm.InvoiceRecord.comment = b.name;
                    frm.InvoiceRecord.tags = "envelopeCode: " + b.envelopeCode.ToString() + ";modifyDate:" + b.modifyDate;
                    // add the details here
                    SaleItem l = new SaleItem();
                    l.type = "Other";
                    l.desc = b.name;
                    // documentTotal is converted as it is, without the dollar sign stripping that
                    // receipt totals get.
                    l.amount = Convert.ToDecimal(b.documentTotal);
                    // The line's account comes from the income account picker.
                    l.account.str1 = comboBoxIncomeAccount.Text;
                    l.taxCode = Util.setting["DefaultTaxCode"];
                    frm.InvoiceRecord.records.Add(l);
                    frm.InvoiceRecord.checkBoxTax = true;
                    frm.InvoiceRecord.updateTotals();
                    if (frm.ShowDialog() == true)
                        importcount++;
                }
                Message.Popup("Created " + importcount + " Nominal purchases from Shoeboxed bills", buttonSyncInv);
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Shoeboxed", ex.Message);
            }
        }

        /// <summary>
        /// Creates a Detail expense account with a zero balance for each selected category, under
        /// the account named in the container picker. When createNewAccountInParent returns false,
        /// the category is reported as existing and skipped.
        /// </summary>
        private void buttonSyncCat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadAccountsMap(); // make sure we have accounts mapped as key value pair
                string messageBoxText = "Are you sure you want to import selected categories into Nominal Accounts?";
                string caption = "Shoeboxed Categories";
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(messageBoxText, caption, button) != MessageBoxResult.Yes)
                    return;
                int importcount = 0;
                Account parent = new Account();
                // The parent is passed as a new Account that has only its name set, taken from the
                // picker.
                parent.name = comboBoxExpenseContainer.Text;
                foreach (shoebox.Category c in dataGridCategories.SelectedItems)
                {
                    Account a = new Account();
                    a.balance = 0;
                    a.group = "EXPENSE";
                    a.name = c.name;
                    a.type = "Detail"; // by default
                    if (!GLedger.createNewAccountInParent(a, parent))
                    {
                        Message.ShowInfo("Category already exists, skipping category: " + c.name);
                        continue;
                    }
                    importcount++;
                }
                Message.Popup("Created " + importcount + " Nominal accounts from Shoeboxed categories", buttonSyncCat);
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Shoeboxed", ex.Message);
            }
        }

        /// <summary>
        /// Both credentials must be non-empty. The popup points at the first empty box, and
        /// returning false stops the caller before any login or dialog.
        /// </summary>
        bool validateFields()
        {
            if (textBoxUsername.Text.Length == 0)
            {
                Message.Popup("Please enter the shoeboxed username", textBoxUsername); return false;
            }
            if (textBoxPassword.Password.Length == 0)
            {
                Message.Popup("Please enter the shoeboxed password", textBoxPassword); return false;
            }
            return true;
        }

        /// <summary>
        /// Loads categories into the grid read by buttonSyncCat_Click, reusing a stored login
        /// result in the same way as the other Load buttons.
        /// </summary>
        private void buttonLoadCat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;
                ShoeBoxAPI api = new ShoeBoxAPI(); // login to connection
                if (loginRes == string.Empty || loginRes.StartsWith("ERROR"))
                    loginRes = api.GetLoginCall(textBoxUsername.Text, textBoxPassword.Password);
                // Unlike the other lists, categories take no date cutoff.
                List<shoebox.Category> Categorys = api.ListCategory(loginRes);
                if (Categorys.Count == 0)
                {
                    Message.Popup("No records found", buttonLoadCat);
                    return;
                }
                dataGridCategories.ItemsSource = Categorys;
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Shoeboxed", ex.Message);
            }
        }

        /// <summary>
        /// Each Schedule button pairs one task name with a target label: Accounts, Cards, Purchases
        /// or Expenses. Window_Loaded uses the same pairs to read results back.
        /// </summary>
        private void buttonScheduleCat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;
                // start scheduling dialog here
                WinSchduleTask frm = new WinSchduleTask(tskCat, "Accounts", textBoxUsername.Text, textBoxPassword.Password, "", "", "");
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while scheduling task", ex.Message);
            }
        }

        /// <summary>
        /// Schedules the business card task under the Cards label.
        /// </summary>
        private void buttonScheduleCards_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;
                // start scheduling dialog here
                WinSchduleTask frm = new WinSchduleTask(tskCrd, "Cards", textBoxUsername.Text, textBoxPassword.Password, "", "", "");
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while scheduling task", ex.Message);
            }
        }

        /// <summary>
        /// Schedules the bill task under the Purchases label.
        /// </summary>
        private void buttonScheduleBills_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;
                // start scheduling dialog here
                WinSchduleTask frm = new WinSchduleTask(tskBil, "Purchases", textBoxUsername.Text, textBoxPassword.Password, "", "", "");
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while scheduling task", ex.Message);
            }
        }

        /// <summary>
        /// Schedules the receipt task under the Expenses label.
        /// </summary>
        private void buttonScheduleRec_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields())
                    return;
                // start scheduling dialog here
                WinSchduleTask frm = new WinSchduleTask(tskRcp, "Expenses", textBoxUsername.Text, textBoxPassword.Password, "", "", "");
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while scheduling task", ex.Message);
            }
        }

        /// <summary>
        /// Shows results that background tasks have already fetched, looked up by the same
        /// task-name and label pairs used when scheduling.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If any lookup throws, the grids after it stay unfilled, because all four
                // assignments share one try block.
                dataGridExpenses.ItemsSource = TaskWorker.GetLoadedReceipts(tskRcp, "Expenses");
                dataGridCategories.ItemsSource = TaskWorker.GetLoadedCategories(tskCat, "Accounts");
                dataGridInvoices.ItemsSource = TaskWorker.GetLoadedBills(tskBil, "Purchases");
                dataGridControl1.ItemsSource = TaskWorker.GetLoadedBusinessCards(tskCrd, "Cards");
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading records from background results", ex.Message);
            }
        }

        /// <summary>
        /// Opens the Shoeboxed registration dialog as a modal window.
        /// </summary>
        private void buttonRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WinRegisterShoeboxed frm = new WinRegisterShoeboxed();
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while registering shoeboxed", ex.Message);
            }
        }
    }
}
