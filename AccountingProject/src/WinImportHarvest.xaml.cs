/*
 * A window that pulls clients, expenses, invoices and expense categories from the Harvest API into
 * data grids. It then turns the rows the user selects into local records: cards, spend entries,
 * invoices and expense accounts. Each Load button checks the three credential fields, builds a new
 * Billing object and binds the result to a grid. Each Sync button reads the selected rows and the
 * shared maps in globalvars, which it reloads first. The grids also serve as lookup tables:
 * invoice sync finds clients in the client grid and expense sync finds category names in the
 * category grid, so those grids must be loaded beforehand.
 */
using AccountingProject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace AccountingProject
{
    public partial class WinImportHarvest : Window
    {
        List<Cards> cards = new List<Cards>();
        
        public WinImportHarvest()
        {
            // Fill the account pickers the sync buttons read: the cheque account for spend
            // entries, the container for new expense accounts, and the income account for invoice
            // lines.
            InitializeComponent();
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();
            comboBoxExpenseContainer.ItemsSource = globalvars.getAccountExpenseContainers();
            comboBoxIncomeAccount.ItemsSource = globalvars.getAccountIncome();
        }

        /// <summary>
        /// Creates one customer card per contact of each selected client and skips, with a message,
        /// any client that has no contacts. A contact is also skipped when globalvars.cards already
        /// holds its 'First Last' name, which is why loadCardsMap runs first. For example, a client
        /// with three contacts, one already carded, yields two cards with ids iid and iid + 1.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadCardsMap();
                string message = "Are you sure you want to import selected clients into Nominal Cards?";
                string caption = "Harvest Contacts";
                // Enum.Parse of the text 'YesNo' yields MessageBoxButton.YesNo.
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");

                if (Message.ShowInfo(message, caption, button) != MessageBoxResult.Yes)
                { return; }
                int cardsCreated = 0;
                // Ids are handed out from this starting value and advance only for cards actually
                // created, so skipped contacts take no id.
                int iid = globalvars.getNewCardId();
                foreach (Harvest.Client client in this.dataGridControl1.SelectedItems)
                {
                    if (client.contacts.Count == 0)
                    {
                        Message.ShowInfo("Client doesn't have any contacts, skipping: " + client.Organization);
                        continue;
                    }
                    foreach (Harvest.Contact contact in client.contacts)
                    {
                        Cards nomiumCard = new Cards();
                        if (globalvars.cards.ContainsKey(contact.FirstName + " " + contact.LastName))
                        {
                            Message.ShowInfo("Card already exists, skipping card:" + client.Organization);
                            continue;
                        }
                        nomiumCard.id = iid++;
                        nomiumCard.cardType = "Customer"; ;
                        nomiumCard.name = contact.FirstName + " " + contact.LastName;
                        nomiumCard.contact = client.Organization;
                        nomiumCard.email = contact.Email;
                        nomiumCard.fax = contact.Fax;
                        // Only the home phone goes into the notes, prefixed with 'home: '.
                        nomiumCard.Notes = "home: " + contact.HomePhone;
                        nomiumCard.altphone = contact.Mobile; ;
                        nomiumCard.phone = contact.WorkPhone;
                        Location location = new Location();
                        // The client's address becomes a location named Shipping on each of its
                        // contacts' cards.
                        location.address = client.AddressDetails; ;
                        location.name = "Shipping";
                        nomiumCard.locations.Add(location);
                        MainWindow mainWindow = (MainWindow)App.Current.MainWindow;
                        // Cards are created through the main window, so the cast requires the
                        // application's main window to be a MainWindow.
                        mainWindow.createnewCardItem(nomiumCard);
                        cardsCreated++;
                    } //foreach contacts
                } // foreach client
                Message.Popup("Created " + cardsCreated + " Nominal cards from Harvest clients", buttonSync);
            }
            catch (System.Exception ex)
            {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Lists users first, then requests each user's expenses over the widest possible date
        /// range. An empty user list counts as a failure because there is no one to ask about. All
        /// users' expenses go into one grid list in user order.
        /// </summary>
        private void buttonLoadExp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields()) return;
                Harvest.Billing instance = new Harvest.Billing(this.textBoxDomain.Text, this.textBoxUsername.Text, this.textBoxPassword.Password);
                List<Harvest.User> users = instance.ListUsers();
                if(users.Count==0)
                {
                    Message.ShowInfo("Cannot get data from Harvest, possible cause wrong credentials or empty data");  
                    return;
                }
                List<Harvest.Expense> expenses = new List<Harvest.Expense>();
                foreach (Harvest.User user in users) {
                    expenses.AddRange(instance.ListExpensesPerUser(user.Id,DateTime.MinValue,DateTime.MaxValue));
                }
                    this.dataGridExpenses.ItemsSource = expenses;
            }
            catch (System.Exception ex)
            {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }
        /// <summary>
        /// Each invoice needs a second request for its lines, so n invoices take n + 1 calls. The
        /// lines are stored on the invoice object for buttonSyncInv_Click to use.
        /// </summary>
        private void buttonLoadInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields()) return;
                Harvest.Billing instance = new Harvest.Billing(this.textBoxDomain.Text, this.textBoxUsername.Text, this.textBoxPassword.Password);
                List<Harvest.Invoice> invs = instance.ListInvoices();
                if (invs.Count == 0)
                {
                    Message.ShowInfo("Cannot get data from Harvest, possible cause wrong credentials or empty data");
                    return;
                }
                foreach (Harvest.Invoice inv in invs) {
                    inv.InvoceItems = instance.ListInvoiceLinesPerInvoice(inv.InvoiceId);
                }
                this.dataGridInvoices.ItemsSource = invs;
            }
            catch (System.Exception ex)
            {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }

        /// <summary>
        /// ListClients fills in each client's contacts. This grid is the source for card sync and
        /// for the client lookups in invoice sync.
        /// </summary>
        private void buttonLoadClient_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateFields()) return;
                Harvest.Billing instance = new Harvest.Billing(this.textBoxDomain.Text, this.textBoxUsername.Text, this.textBoxPassword.Password);
                List<Harvest.Client> clients = instance.ListClients();
                if (clients.Count == 0)
                {
                    Message.ShowInfo("Cannot get data from Harvest, possible cause wrong credentials or empty data");
                    return;
                }
                this.dataGridControl1.ItemsSource = clients;
            }
            catch (System.Exception ex)
            {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }
        /// <summary>
        /// Compares ids as strings against the rows now in the client grid. An empty string means
        /// not found, either because the id is absent or because the grid was never loaded.
        /// </summary>
        string getClientById(string id)
        {
            foreach (Harvest.Client client in this.dataGridControl1.Items)
            {
                if (client.Id.ToString() == id)
                    return client.Organization;
            }
            return "";
        }

        /// <summary>
        /// Returns the name of an existing card for the client: the organization itself, or the
        /// first of its contacts that has a card. Otherwise returns the given organization.
        /// </summary>
        private string getCardNameByClientId(string id, string organization)
        {
            if (globalvars.cards.ContainsKey(organization)) return organization;
            foreach (Harvest.Client client in this.dataGridControl1.Items)
            {
                if (client.Id.ToString() != id) continue;
                foreach (Harvest.Contact contact in client.contacts)
                {
                    string name = contact.FirstName + " " + contact.LastName;
                    if (globalvars.cards.ContainsKey(name)) return name;
                }
            }
            return organization;
        }
        
        /// <summary>
        /// Same lookup for categories by numeric id. Returns an empty string when the category grid
        /// is empty or lacks the id.
        /// </summary>
        string getCategoryById(int id)
        {
            foreach (Harvest.Category category in this.dataGridCategories.Items)
            {
                if (category.id == id)
                    return category.category;
            }
            return "";
        }

        /// <summary>
        /// Turns each selected expense into a spend entry shown in a WinSpend dialog. The user list
        /// is fetched again so staff ids can be shown as names, which is why the credentials are
        /// checked even though the expenses come from the grid. numExp counts every dialog shown,
        /// whatever the user does in it.
        /// </summary>
        private void buttonSyncExp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadCardsMap();
                globalvars.loadAccountsMap();
                if (!validateFields()) return;
                Harvest.Billing instance = new Harvest.Billing(this.textBoxDomain.Text, this.textBoxUsername.Text, this.textBoxPassword.Password);
                List<Harvest.User> users = instance.ListUsers();
                if (users.Count == 0)
                {
                    Message.ShowInfo("Cannot get data from Harvest, possible cause wrong credentials or empty data");
                    return;
                }

                if (Message.ShowInfo("Are you sure you want to import selected expenses into Nominal Items?\nPlease note that importing the same expenses again will cause duplicate records to exist", "Harvest Expenses", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")) != MessageBoxResult.Yes)
                { return; }
                int numExp = 0;
                foreach (Harvest.Expense exp in this.dataGridExpenses.SelectedItems)
                {
                    RegisterItem item = new RegisterItem();
                    item.account = new StrTuple();
                    string category = getCategoryById(exp.category_id);
                    // A missing account only triggers a message. The item still uses the category
                    // name as its account, and that name is empty when the category was not found.
                    if (!globalvars.accounts.ContainsKey(category))
                    {
                        Message.ShowInfo("couldn't find account: " + category + " in accounts list\nPlease make sure you import category table into Nominal before loading expenses", "Import Harvest expenses");
                    }
                    item.account.str1 = category;
                    item.amount = Convert.ToDecimal(exp.amount);
                    item.taxCode = Main.Default.cbPPGST;
                    item.note = "Harvest expense";
                    // Fallback when no user matches: staff id 42 gives 'staff:42'. The loop does
                    // not stop at a match, so the last matching user wins.
                    string userName = "staff:"+exp.staff_id;
                    foreach (Harvest.User user in users)
                    {
                        if (user.Id.ToString() == exp.staff_id)
                            userName = user.FirstName + " " + user.LastName;
                    }
                   WinSpend spend = new WinSpend(RegisterType.Spend);
                    spend.RegisterRecord.dt = exp.date;
                    spend.RegisterRecord.card = comboBoxAccount.Text;
                    spend.RegisterRecord.payeeor = userName;
                    spend.RegisterRecord.reference = "Harvest expense: " + userName;
                    spend.RegisterRecord.details = exp.notes;
                    // For project 7 the tags read 'project_id:7;isClosed:' followed by the flag's
                    // text.
                    spend.RegisterRecord.tags = "project_id:" + exp.project_id + ";isClosed:" + exp.isClosed;
                    // The item replaces the first line of the register record rather than being
                    // added. The record must therefore already hold a line at index 0; otherwise
                    // the exception ends the whole import in the catch below.
                    spend.RegisterRecord.records[0] = item;
                    spend.RegisterRecord.updateTotals();
                    spend.ShowDialog();
                    numExp++;
                }
                Message.Popup("Created " + numExp+" Nominal expenses from Harvest expenses", this.buttonSyncExp);      
            }
            catch (System.Exception ex)
            {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }

        /// <summary>
        /// Turns each selected invoice, with the lines loaded by buttonLoadInv_Click, into a
        /// WinInvoice. No server call is made, so the credentials are not checked, but the client
        /// grid must be loaded for the client lookup. An invoice counts only when its dialog
        /// returns true.
        /// </summary>
        private void buttonSyncInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadItemsMap();
                globalvars.loadAccountsMap();
                globalvars.loadCardsMap();
                if (Message.ShowInfo("Are you sure you want to import selected invoices into Nominal invoices?\nPlease note that importing the same invoices again will cause duplicate records to exist", "Harvest invoices", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")) !=MessageBoxResult.Yes) { return; }
               
                int numInvoice=0;
                foreach (Harvest.Invoice invoice in this.dataGridInvoices.SelectedItems)
                {
                    WinInvoice invoiceWindow = new WinInvoice("INVOICE");
                    // Cleared so that only the Harvest lines end up on the record.
                    invoiceWindow.InvoiceRecord.records.Clear();
                    // The client is resolved in two steps. getClientById gives the organization
                    // name, then getCardNameByClientId, assigned inside the else-if condition,
                    // swaps in the name of an existing card. Either failure only shows a message,
                    // and the invoice still gets the unresolved name, which is empty when the id
                    // was not found.
                    string client = getClientById(invoice.ClientID.ToString());
                    if (client.Length == 0)
                    {
                        Message.ShowInfo("couldn't find client id: "+invoice.ClientID+" in client table\nPlease make sure you load client table before loading invoices", "Import Harvest invoices");
                    }
                    else if (!globalvars.cards.ContainsKey(client = getCardNameByClientId(invoice.ClientID.ToString(), client)))
                    {
                        Message.ShowInfo("couldn't find card: " + client + " in cards list\nPlease make sure you import client table into Nominal before loading invoices", "Import Harvest invoices");
                    }
                    invoiceWindow.InvoiceRecord.card = client;
                   
                    // The payment method from settings is applied only when it names a known
                    // payment method; otherwise paymethod stays as the new window set it.
                    if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                    {
                        invoiceWindow.InvoiceRecord.paymethod = Util.setting["cbPPpaymethod"];
                    }
      
                
                invoiceWindow.InvoiceRecord.invoiceDate = invoice.Date;
                invoiceWindow.InvoiceRecord.glmemo = invoice.Notes;
                invoiceWindow.InvoiceRecord.comment = invoice.Subject;
                invoiceWindow.InvoiceRecord.tags = "Status: " + invoice.Status + ";Discount:" + invoice.Discount;
                invoiceWindow.InvoiceRecord.customerPO = invoice.PurchaseOrderNumber.ToString();
                invoiceWindow.InvoiceRecord.dueDate = invoice.DueAt;
                foreach (Harvest.InvoiceItem invItem in invoice.InvoceItems)
                {
                    SaleItem nomiumInvItem = new SaleItem();
                    nomiumInvItem.type = "Other";
                    nomiumInvItem.desc = invItem.description;
                    // The line amount is quantity times unit price, for example 3 × 12.5 = 37.5,
                    // converted to decimal after the product is taken.
                    nomiumInvItem.amount =Convert.ToDecimal(invItem.quantity * invItem.unit_price);
                    nomiumInvItem.account.str1 = comboBoxIncomeAccount.Text;
             
                    // A line with either tax flag set gets the GST code; only lines with neither
                    // flag get the non-GST code from settings.
                    if (invItem.taxed || invItem.taxed2)
                    {
                        nomiumInvItem.taxCode = Main.Default.cbPPGST;
                    }
                    else
                    {
                        nomiumInvItem.taxCode = Util.setting["cbPPNonGST"];
                    }

                    invoiceWindow.InvoiceRecord.records.Add(nomiumInvItem);
                }
                // Tax is switched on before updateTotals recomputes the record's totals from the
                // lines added above.
                invoiceWindow.InvoiceRecord.checkBoxTax = true;
                invoiceWindow.InvoiceRecord.updateTotals();
                if (invoiceWindow.ShowDialog() == true) { numInvoice++; } //allow changes via form then manual save
                }
                Message.Popup("Created " + numInvoice + " Nominal invoices from Harvest invoices", this.buttonSyncInv);
            }
            catch (System.Exception ex)
            {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }

        /// <summary>
        /// For each selected category, creates an expense account under the container chosen in
        /// comboBoxExpenseContainer, named after the category, with zero balance and type Detail. A
        /// false return from createNewAccountInParent is treated as an existing account and
        /// skipped.
        /// </summary>
        private void buttonSyncCat_Click(object sender, RoutedEventArgs e)
        {
             try
            {
                globalvars.loadAccountsMap();
                string message = "Are you sure you want to import selected categories into Nominal Accounts?";
                string caption = "Harvest Categories";
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");

                if (Message.ShowInfo(message, caption, button) != MessageBoxResult.Yes)
                { return; }
                int catsCreated = 0;
                // parent carries only the container name; every other field keeps its default
                // value.
                Account parent = default(Account); parent.name = comboBoxExpenseContainer.Text;
                foreach (Harvest.Category category in this.dataGridCategories.SelectedItems)
                {
                    if (!GLedger.createNewAccountInParent(new Account { balance = 0, group = "EXPENSE", name = category.category, type = "Detail" }, parent))
                    {
                        Message.ShowInfo("Category already exists, skipping category: " + category.category);
                        continue;
                    }
                    catsCreated++;
                } 
                Message.Popup("Created " + catsCreated + " Nominal accounts from Harvest categories", this.buttonSyncCat);
            }
            catch (System.Exception ex)
            {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }

        /// <summary>
        /// Checks domain, username and password in that order. The first empty field gets a popup
        /// and ends the check, so only one prompt appears at a time.
        /// </summary>
        private bool validateFields()
        {
            if (this.textBoxDomain.Text.Length == 0)
            {
                Message.Popup("Please enter the Harvest API domain", this.textBoxDomain);
                return false;
            }

            if (this.textBoxUsername.Text.Length == 0)
            {
                Message.Popup("Please enter the Harvest username", this.textBoxUsername);
                return false;
            }

            if (this.textBoxPassword.Password.Length == 0)
            {
                Message.Popup("Please enter the Harvest password", this.textBoxPassword);
                return false;
            }
            return true;
        }

        /// <summary>
        /// getCategoryById reads this grid during expense sync, so categories should be loaded
        /// before expenses are imported.
        /// </summary>
        private void buttonLoadCat_Click(object sender, RoutedEventArgs e)
        {
            try {
                if (!validateFields()) return;
                Harvest.Billing instance = new Harvest.Billing(this.textBoxDomain.Text, this.textBoxUsername.Text, this.textBoxPassword.Password);
                this.dataGridCategories.ItemsSource = instance.ListCategories();
            }
            catch (System.Exception ex) {
                Message.Show("Error while querying Harvest", ex.Message);
            }
        }

        
    }
}
