/*
 * Provides a window that fetches clients, items, expenses, invoices and categories from a
 * FreshBooks account and imports the rows the user selects into the local nominal ledger. Each
 * Load button checks that a URL and token were entered, builds a fresh Billing client and binds
 * one list call's result to a grid. Each Sync button reloads the relevant global lookup maps, asks
 * for confirmation, and converts the selected grid rows. Clients become cards, items become items
 * and categories become expense accounts. Expenses and invoices each open a prefilled dialog for
 * the user to save. Expense and invoice import resolve names through the client and category
 * grids, so those grids must be loaded first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Xml.XPath;
using BillingAPI;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinImportFreshbooks.xaml
    /// </summary>
    public partial class WinImportFreshbooks : Window
    {

        private List<Cards> cards = new List<Cards>();

        /// <summary>
        /// The three combo boxes supply account names by their Text. These are the paying cheque
        /// account for expenses, the parent container for imported categories, and the income
        /// account for invoice lines.
        /// </summary>
        public WinImportFreshbooks()
        {
            InitializeComponent();
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();
            comboBoxExpenseContainer.ItemsSource = globalvars.getAccountExpenseContainers();
            comboBoxIncomeAccount.ItemsSource = globalvars.getAccountIncome();

        }

        /// <summary>
        /// Cards are matched by organization name. A selected client whose organization already
        /// names a card is skipped with a message. Any exception aborts the rest of the loop, but
        /// cards created before it remain.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reloaded so the duplicate check below sees the current card list.
                globalvars.loadCardsMap();
                string sMessageBoxText = "Are you sure you want to import selected clients into Nominal Cards?";
                string sCaption = "Freshbooks Contacts";

                if (Message.ShowInfo(sMessageBoxText, sCaption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                int addedContacts = 0;

                // Ids come from one starting value and increase by one per created card. With a
                // starting id of 40 and three new clients, they get 40, 41 and 42, and skipped
                // clients use none.
                int id = globalvars.getNewCardId();

                foreach (BillingAPI.Client guestData in dataGridControl1.SelectedItems)
                {
                    Cards card = new Cards();
                    if (globalvars.cards.ContainsKey(guestData.Organization))
                        Message.ShowInfo("Card already exists, skipping card:"+guestData.Organization);
                    else
                    {
                        card.id = id++;
                        card.altcontact = guestData.Username;
                        card.altphone = guestData.Mobile;
                        card.cardType = "Customer";
                        card.contact = guestData.FirstName + " " + guestData.LastName;
                        card.email = guestData.Email;
                        card.fax = guestData.Fax;
                        card.name = guestData.Organization;
                        card.Notes = guestData.Notes;
                        card.phone = guestData.HomePhone;

                        // The client's P-prefixed address becomes the "Shipping" location and the
                        // S-prefixed address the "Billing" one. Both street lines are joined with
                        // a space, so an empty second line leaves a trailing space.
                        Location location = new Location();
                        location.address = guestData.PStreet1 + " " + guestData.PStreet2;
                        location.cardId = card.id;
                        location.city = guestData.PCity;
                        location.country = guestData.PCountry;
                        location.name = "Shipping";
                        location.postcode = guestData.PCode;
                        location.state = guestData.PState;

                        Location location2 = new Location();
                        location2.address = guestData.SStreet1 + " " + guestData.SStreet2;
                        location2.cardId = card.id;
                        location2.city = guestData.SCity;
                        location2.country = guestData.SCountry;
                        location2.name = "Billing";
                        location2.postcode = guestData.SCode;
                        location2.state = guestData.SState;

                        card.locations.Add(location);
                        card.locations.Add(location2);

                        // The application's main window must be a MainWindow, or this cast throws
                        // and ends the import.
                        MainWindow mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;

                        mainWindow.createnewCardItem(card);
                        addedContacts++;
                    }
                }
                Message.Popup("Created " + addedContacts + " Nominal cards from Freshbooks clients", buttonSync);
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying FreshBooks", ex.Message);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonLoadItems_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both fields are needed to build the Billing client. A malformed URL makes new
                // Uri throw, which the catch reports.
                if (textBoxURL.Text.Length == 0 || textBoxToken.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the FrehsBooks API URL and Token first");
                    return;
                }
                Billing billing = new Billing(new Uri(textBoxURL.Text), textBoxToken.Text, null);
                dataGridItems.ItemsSource = billing.ListItems("active");
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading Freshbooks items", ex.Message);

            }
        }
        private void buttonLoadExp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (textBoxURL.Text.Length == 0 || textBoxToken.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the FrehsBooks API URL and Token first");
                    return;
                }
                Billing billing = new Billing(new Uri(textBoxURL.Text), textBoxToken.Text, null);
                // Requests active expenses, passing an empty string and DateTime.MinValue for the
                // remaining filter arguments.
                dataGridExpenses.ItemsSource = billing.ListExpenses("active","",DateTime.MinValue,DateTime.MinValue);
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading Freshbooks expenses", ex.Message);

            }
        }
        private void buttonLoadInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (textBoxURL.Text.Length == 0 || textBoxToken.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the FrehsBooks API URL and Token first");
                    return;
                }
                Billing billing = new Billing(new Uri(textBoxURL.Text), textBoxToken.Text, null);
                // Requests active invoices, passing empty strings and DateTime.MinValue for the
                // remaining filter arguments.
                dataGridInvoices.ItemsSource = billing.ListInvoices("", "", "", "active", DateTime.MinValue, DateTime.MinValue,DateTime.MinValue,DateTime.MinValue);
            }
            catch (Exception ex)
            {
                Message.Show("Error while querying Freshbooks invoices", ex.Message);

            }
        }
        private void buttonLoadClient_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (textBoxURL.Text.Length == 0 || textBoxToken.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the FrehsBooks API URL and Token first");
                    return;
                }
                Billing billing = new Billing(new Uri(textBoxURL.Text), textBoxToken.Text, null);
                dataGridControl1.ItemsSource = billing.ListClients("active");
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading clients from Freshbooks", ex.Message);
            }
        }

        

        /// <summary>
        /// Items are matched by name against the global items map and skipped when present. The
        /// FreshBooks description becomes the item code. Every imported item is marked for selling
        /// only.
        /// </summary>
        private void buttonSyncItems_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadItemsMap();
                string sMessageBoxText = "Are you sure you want to import selected items into Nominal Items?";
                string sCaption = "Freshbooks Items";

                if (Message.ShowInfo(sMessageBoxText, sCaption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                int addedItems = 0;

                int id = globalvars.getNewItemId();

                foreach (BillingAPI.Item item in dataGridItems.SelectedItems)
                {
                    ItemClass currentItem = new ItemClass();
                    if (globalvars.items.ContainsKey(item.Name))
                        Message.ShowInfo("Item already exists, skipping item:" + item.Name);
                    else
                    {
                        currentItem.id = id++;
                        currentItem.buying = false;
                        currentItem.code = item.Description;
                        currentItem.name = item.Name;
                        currentItem.selling = true;
                        currentItem.sellprice = Convert.ToDecimal(item.Unit_cost);
                        // Convert.ToInt16 throws OverflowException for quantities outside
                        // -32768..32767. The catch then stops the loop with earlier items already
                        // created.
                        currentItem.stock = Convert.ToInt16(item.Quantity);
                        currentItem.type = "Item";

                        globalvars.createNewItem(currentItem);
                        addedItems++;
                    }
                }
                Message.Popup("Created " + addedItems + " Nominal items from Freshbooks items", buttonSyncItems);
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching items from Freshbooks", ex.Message);
            }
        }

        /// <summary>
        /// Scans only the rows currently loaded in the categories grid. It returns an empty string
        /// when the grid is empty or no category has that id, and callers treat that as "not
        /// found".
        /// </summary>
        private string getCategoryById(int id)
        {
            foreach (Category cat in dataGridCategories.Items)
                if (cat.category_id == id)
                {
                    return cat.category;
                }
            return "";
        }
        /// <summary>
        /// Ids are compared as strings, so the caller's id must match FreshBookIdClient's ToString
        /// form exactly. It returns an empty string when the clients grid lacks the id.
        /// </summary>
        private string getClientById(string id)
        {
            foreach (Client cli in dataGridControl1.Items)
                if (cli.FreshBookIdClient.ToString() == id)
                {
                    return cli.Organization;
                }
            return "";
        }

        /// <summary>
        /// Each selected expense opens a modal spend dialog, one after another. The count rises
        /// once per dialog shown, whether or not the user saves it. Lookup failures only show a
        /// message, and the expense still continues with whatever name was found, possibly empty.
        /// </summary>
        private void buttonSyncExp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadCardsMap();
                globalvars.loadAccountsMap();
                string sMessageBoxText = "Are you sure you want to import selected expenses into Nominal Items?\nPlease note that importing the same expenses again will cause duplicate records to exist";
                string sCaption = "Freshbooks Expenses";

                if (Message.ShowInfo(sMessageBoxText, sCaption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                int addedExpenses = 0;


                foreach (BillingAPI.Expense expense in dataGridExpenses.SelectedItems)
                {
                    RegisterItem item = new RegisterItem();

                    item.account = new StrTuple();
                    // The category name becomes the expense line's account, so categories must
                    // already be imported as accounts with the same names.
                    item.account.str1 = getCategoryById(Convert.ToInt32(expense.category_id)) ;
                    if (item.account.str1.Length == 0)
                        Message.ShowInfo("couldn't find category id: " + expense.category_id +
                            " in category table\nPlease make sure you load category table before loading expenses", "Import Freshbooks expenses");
                    else if (!globalvars.accounts.ContainsKey(item.account.str1))
                        Message.ShowInfo("couldn't find account: " + item.account.str1 + " in accounts list\nPlease make sure you import category table into Nominal before loading expenses", "Import Freshbooks expenses");
                    item.amount = Convert.ToDecimal(expense.amount);
                    item.taxCode = expense.tax1_name;
                    item.note = "Freshbook expense";
                    
                    string cardName = getClientById(expense.client_id);
                    if (cardName.Length == 0)
                        Message.ShowInfo("couldn't find client id: " + expense.client_id +
                            " in client table\nPlease make sure you load client table before loading expenses","Import Freshbooks expenses");
                    else if (!globalvars.cards.ContainsKey(cardName))
                        Message.ShowInfo("couldn't find card: " + cardName + " in cards list\nPlease make sure you import client table into Nominal before loading expenses", "Import Freshbooks expenses");

                    // The paying account is the account currently chosen in comboBoxAccount.
                    WinSpend wins = new WinSpend(RegisterType.Spend);
                    wins.RegisterRecord.dt = expense.date;
                    wins.RegisterRecord.account = comboBoxAccount.Text;
                    // A known card name links the record to that card. Otherwise the name,
                    // possibly empty, is stored as free-text payee.
                    if (globalvars.cards.ContainsKey(cardName))
                        wins.RegisterRecord.card = cardName;
                    else
                        wins.RegisterRecord.payeeor = cardName;
                    wins.RegisterRecord.reference = "Freshbook expense: " + cardName;
                    wins.RegisterRecord.details = expense.notes;
                    // The expense line replaces the first row of the new record, and updateTotals
                    // recomputes the totals from it.
                    wins.RegisterRecord.records[0] = item;
                    wins.RegisterRecord.updateTotals();
                    
                    wins.ShowDialog();

                    addedExpenses++;
                }
                Message.Popup("Created " + addedExpenses + " Nominal expenses from Freshbooks expenses",buttonSyncItems);
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching Freshbooks expenses", ex.Message);
            }
        }
        /// <summary>
        /// Each selected invoice opens a modal invoice dialog prefilled with its client, date,
        /// notes, status and lines. Like expenses, lookup failures only warn, and the count
        /// includes every dialog shown.
        /// </summary>
        private void buttonSyncInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadItemsMap();
                globalvars.loadAccountsMap();
                globalvars.loadCardsMap();
                string sMessageBoxText = "Are you sure you want to import selected invoices into Nominal invoices?\nPlease note that importing the same invoices again will cause duplicate records to exist";
                string sCaption = "Freshbooks invoices";

                if (Message.ShowInfo(sMessageBoxText, sCaption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                int addedInvoices = 0;


                foreach (BillingAPI.Invoice invoice in dataGridInvoices.SelectedItems)
                {
                    WinInvoice wini = new WinInvoice("INVOICE");
                    // Clears any default lines so the record holds only the imported invoice
                    // lines.
                    wini.InvoiceRecord.records.Clear();
                    
                    string cardName = getClientById(invoice.ClientID.ToString());
                    if (cardName.Length == 0)
                        Message.ShowInfo("couldn't find client id: " + invoice.ClientID +
                            " in client table\nPlease make sure you load client table before loading invoices", "Import Freshbooks invoices");
                    else if (!globalvars.cards.ContainsKey(cardName))
                        Message.ShowInfo("couldn't find card: " + cardName + " in cards list\nPlease make sure you import client table into Nominal before loading invoices", "Import Freshbooks invoices");

                    wini.InvoiceRecord.card = cardName;
                    // The stored payment method from settings is applied only if it exists in the
                    // payment methods map. Otherwise the dialog's default stays.
                    if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                        wini.InvoiceRecord.paymethod = Util.setting["cbPPpaymethod"];
                    wini.InvoiceRecord.invoiceDate = invoice.Date;
                    wini.InvoiceRecord.glmemo = invoice.Notes;
                    wini.InvoiceRecord.comment = "Status: " + invoice.Status;
                    wini.InvoiceRecord.customerPO = invoice.PurchaseOrderNumber.ToString();

                    foreach (BillingAPI.InvoiceItem invitem in invoice.InvoceItems)
                    {
                        SaleItem item = new SaleItem();
                        ItemClass icitem = globalvars.getItemByName(invitem.Name);
                        // getItemByName signals a missing item with id -1. A known name becomes an
                        // "Item" line with price and quantity. An unknown one becomes an "Other"
                        // line carrying only the description.
                        if (icitem.id != -1)
                        {
                            item.code = invitem.Description;
                            item.item = invitem.Name;
                            item.price = ((decimal)(double)invitem.UnitCost);
                            item.quantity = (decimal)(double)invitem.Quantity;
                            item.type = "Item";
                            item.desc = invitem.Description;
                        }
                        else
                        {
                            item.type = "Other";
                            item.item = "";
                            item.desc = invitem.Description;
                        }
                        // The amount is computed for both kinds of line. For example, a quantity
                        // of 3 at a unit cost of 12.50 gives 37.50.
                        item.amount = Convert.ToDecimal(invitem.Quantity * invitem.UnitCost);
                        item.account.str1 =comboBoxIncomeAccount.Text;
                        
                        // Tax1Name wins when it is a known tax code, then Tax2Name, and otherwise
                        // the default tax code from settings.
                        if (globalvars.taxCodesMap.ContainsKey(invitem.Tax1Name))
                            item.taxCode = invitem.Tax1Name;
                        else if (globalvars.taxCodesMap.ContainsKey(invitem.Tax2Name))
                            item.taxCode = invitem.Tax2Name;
                        else
                            item.taxCode = Main.Default.cbPPGST;

                        wini.InvoiceRecord.records.Add(item);
                    }

                    // Tax is switched on before updateTotals so the totals include it.
                    wini.InvoiceRecord.checkBoxTax = true;
                    wini.InvoiceRecord.updateTotals();

                    wini.ShowDialog();
                    addedInvoices++;
                }
                Message.Popup("Created " + addedInvoices + " Nominal invoices from Freshbooks invoices", buttonSyncItems);
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching Freshbooks invoices", ex.Message);
            }
        }
        // all freshbooks categories are imported as expense accounts.
        private void buttonSyncCat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadAccountsMap();

                string sMessageBoxText = "Are you sure you want to import selected categories into Nominal Accounts?";
                string sCaption = "Freshbooks Categories";

                if (Message.ShowInfo(sMessageBoxText, sCaption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                int addedCategories = 0;


                // The chosen container name is looked up in the accounts map. A name missing from
                // the map throws KeyNotFoundException, and the catch reports it before any account
                // is made.
                Account parent = new Account() { id = Convert.ToInt32(globalvars.accounts[comboBoxExpenseContainer.Text]) };
                // Each category becomes an EXPENSE "Detail" account under the container, with id
                // -1 and a zero balance. A false result from createNewAccountInParent is reported
                // as an existing category and not counted.
                foreach (Category category in dataGridCategories.SelectedItems)
                {   if (!GLedger.createNewAccountInParent(new Account()
                    {
                        id = -1,
                        parent = parent.id,
                        balance = 0,
                        group = "EXPENSE",
                        name = category.category,
                        type = "Detail"
                    }, parent))
                        Message.ShowInfo("Category already exists, skipping category: " + category.category);
                    else
                        addedCategories++;
                }
                Message.Popup("Created " + addedCategories + " Nominal accounts from Freshbooks categories", buttonSyncCat);
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching categories from Freshbooks", ex.Message);
            }
        }

        private void buttonLoadCat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (textBoxURL.Text.Length == 0 || textBoxToken.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the FrehsBooks API URL and Token first");
                    return;
                }
                Billing billing = new Billing(new Uri(textBoxURL.Text), textBoxToken.Text, null);
                // Expense import resolves category ids against this grid's rows, so this load must
                // come before syncing expenses.
                dataGridCategories.ItemsSource = billing.ListCategories();

            }
            catch (Exception ex)
            {
                Message.Show("Error while loading categories from Freshbooks", ex.Message);

            }
        }
    }
}
