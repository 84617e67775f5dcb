/*
 * Runs the Highrise import window. Three load buttons fetch categories, parties and deals through
 * Billing into separate grids, and three sync buttons turn the selected rows into Nominal
 * accounts, cards and invoices. The domain and username text boxes go straight to Billing, which
 * uses the username as the API token. Deal import finds its party and category among the rows
 * already loaded into the other two grids and expects matching cards and accounts to exist. The
 * working order is therefore to load and sync categories and parties first, then deals. Each load
 * and sync handler catches failures and shows them through Message.Show.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Highrise;

namespace AccountingProject
{
    public partial class WinImportHighrise : Window
    {
        List<Cards> cards = new List<Cards>();
        public WinImportHighrise()
        {
            this.InitializeComponent();
            // The expense containers listed here supply the parent account that
            // buttonSyncCat_Click uses for category import.
            comboBoxExpenseContainer.ItemsSource = globalvars.getAccountExpenseContainers();

        }

        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Called before the duplicate check below, which reads globalvars.cards.
                globalvars.loadCardsMap();
                // Enum.Parse of "YesNo" yields MessageBoxButton.YesNo. Any answer other than Yes
                // cancels the import before anything is created.
                if (!Message.ShowInfo("Are you sure you want to import selected parties into Nominal Cards?", "Highrise parties", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")).Equals(MessageBoxResult.Yes))
                {
                    return;
                }
                int count = 0;
                // New card ids come from next, which is incremented only for cards actually
                // created, so skipped duplicates use no id.
                int next = globalvars.getNewCardId();
                Cards card;
                foreach (Highrise.Party item in dataGridControl1.SelectedItems)
                {
                    card= new Cards();
                    // A party with a non-empty Name becomes a card under that name, with first and
                    // last name as the contact. Otherwise the card is named by first and last name
                    // joined by a space.
                    if (!string.IsNullOrEmpty(item.Name))
                    {
                        card.name = item.Name;
                        card.contact = item.firstName + " " + item.lastName;
                    }
                    else
                    {
                        card.name = item.firstName + " " + item.lastName;
                    }
                    // Cards are matched by name only. An existing name shows a message, and the
                    // party is skipped without being counted.
                    if (globalvars.cards.ContainsKey(card.name))
                    {
                        Message.ShowInfo("Card already exists, skipping card:" + card.name);
                        continue;
                    }
                    card.id = next++;
                    card.cardType = "Customer";
                    card.email = item.email;
                    card.fax = item.fax;
                    card.Notes = item.notes;
                    card.altphone = item.mobilePhone;
                    card.phone = item.workPhone;
                    card.website = item.website;
                    // The Highrise party id and company id are kept in the alternate contact text,
                    // for example "Id:17 Company:0" for a party with no company-id element.
                    card.altcontact = "Id:" + item.id + " Company:" + item.companyId;
                    // A location is added only when its location label is non-empty, so the first
                    // and second Highrise addresses become up to two card locations.
                    if (!string.IsNullOrEmpty(item.slocation))
                    {
                        Location sloc = new Location();
                        sloc.address = item.sstreet1;
                        sloc.city = item.scity;
                        sloc.country = item.scountry;
                        sloc.postcode = item.scode;
                        sloc.state = item.sstate;
                        sloc.name = item.slocation;
                        card.locations.Add(sloc);
                    }
                    if (!string.IsNullOrEmpty(item.blocation))
                    {
                        Location bloc = new Location();
                        bloc.address = item.bstreet1;
                        bloc.city = item.bcity;
                        bloc.country = item.bcountry;
                        bloc.postcode = item.bcode;
                        bloc.state = item.bstate;
                        bloc.name = item.blocation;
                        card.locations.Add(bloc);
                    }
                    MainWindow mw = (MainWindow)Application.Current.MainWindow;
                    // Each card is created through the main window, so that window must be the
                    // application's MainWindow.
                    mw.createnewCardItem(card);
                    count++;
                }
                Message.Popup("Created " + count + " Nominal cards from Highrise parties", this.buttonSync);
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching cards Highrise", ex.Message);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonLoadInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both boxes must be non-empty. Nothing else is validated before Billing builds
                // its URL from the domain.
                if (this.textBoxDomain.Text.Length == 0 || this.textBoxUsername.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the Highrise API domain, username and password first");
                    return;
                }
                Highrise.Billing highriseAuth = new Billing(this.textBoxDomain.Text, this.textBoxUsername.Text);
                // Billing reports its own connection and parse errors and hands back an empty or
                // partial list, so the grid shows whatever was read.
                List<Highrise.Invoice> invoices = highriseAuth.ListInvoices();
                dataGridInvoices.ItemsSource = invoices;
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading invoices Highrise", ex.Message);
            }
        }

        private void buttonLoadClient_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.textBoxDomain.Text.Length == 0 || this.textBoxUsername.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the Highrise API domain, username and password first");
                    return;
                }
                Highrise.Billing highriseAuth = new Billing(this.textBoxDomain.Text, this.textBoxUsername.Text);
                List<Highrise.Party> clients = highriseAuth.ListParties();
                this.dataGridControl1.ItemsSource = clients;
            }
            catch (Exception ex)
            {
                Message.Show("Error while importing client highrise", ex.Message);
            }
        }

        /// <summary>
        /// Returns the party's Name, or first and last name when Name is null or empty, for the
        /// first row in the parties grid whose id matches. An empty string means no loaded party
        /// has that id.
        /// </summary>
        private string getPartyById(int id)
        {
            foreach (Highrise.Party client in this.dataGridControl1.Items)
            {
                if (client.id == id)
                {
                    if ((client.Name != null) && (client.Name != ""))
                        return client.Name;
                    else
                        return client.firstName + " " + client.lastName;
                }
            }
            return "";
        }

        /// <summary>
        /// Category ids are strings, so the int is converted for comparison; for example, 12
        /// matches id "12". An empty string means the categories grid holds no such row.
        /// </summary>
        private string getCategoryById(int id)
        {
            foreach (Highrise.Category cat in this.dataGridCategories.Items)
            {
                if (cat.id == id.ToString())
                {
                    return cat.name;
                }
            }
            return "";
        }
        private void buttonSyncInv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadAccountsMap();
                globalvars.loadCardsMap();
                if (!Message.ShowInfo("Are you sure you want to import selected deals into Nominal invoices?\nPlease note that importing the same deals again will cause duplicate records to exist", "Highrise deals", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")).Equals(MessageBoxResult.Yes))
                {
                    return;
                }
                int count = 0;
                foreach (Highrise.Invoice inv in dataGridInvoices.SelectedItems)
                {
                    // Each selected deal gets its own WinInvoice window, which is emptied of
                    // records before one line is added.
                    WinInvoice sales = new WinInvoice("INVOICE");
                    sales.InvoiceRecord.records.Clear();
                    //invoice
                    string name = getPartyById(inv.partyId);
                    // A missing party or card only produces a message. The invoice is still built,
                    // with an empty card name when the party was not found.
                    if (name.Length == 0)
                    {
                        Message.ShowInfo("couldn't find party id: " + inv.partyId + " in client table\nPlease make sure you load client table before loading invoices", "Import Highrise deals");
                        
                    }
                    else if (!globalvars.cards.ContainsKey(name))
                    {
                        Message.ShowInfo("couldn't find card: " + name + " in cards list\nPlease make sure you import client table into Nominal before loading invoices", "Import Highrise invoices");
                    }

                    sales.InvoiceRecord.card = name;
                    // The payment method from the setting cbPPpaymethod is applied only when it
                    // names a method in globalvars.paymethods. Otherwise paymethod is left
                    // untouched.
                    if (globalvars.paymethods.ContainsKey(Util.setting["cbPPpaymethod"]))
                        sales.InvoiceRecord.paymethod = Util.setting["cbPPpaymethod"];
                    // The deal's update time becomes the invoice date, its background becomes the
                    // GL memo and its name becomes the comment.
                    sales.InvoiceRecord.invoiceDate = inv.updateAt;
                    sales.InvoiceRecord.glmemo = inv.background;
                    sales.InvoiceRecord.comment = inv.name;
                    SaleItem item = new SaleItem();
                    string categoryname = getCategoryById(inv.categoryId);
                    if (categoryname.Length == 0)
                    {
                        Message.ShowInfo("couldn't find category id: " + inv.categoryId + " in category table\nPlease make sure you load category table before loading invoices", "Import Highrise deals");
                    }
                    else if (!globalvars.accounts.ContainsKey(categoryname))
                    {
                        Message.ShowInfo("couldn't find account: " + categoryname + " in account list\nPlease make sure you import categories table into Nominal before loading invoices", "Import Highrise invoices");
                    }
                    // With a duration, the amount is price times duration. For example, price "50"
                    // and duration "3" give 150, with a description reading "$150 for 3 hour(s) at
                    // $50/hour" when priceType is hour. Without a duration, the price is the whole
                    // amount.
                    if ((inv.duration != null) && (inv.duration != ""))
                    {
                        item.amount = Convert.ToDecimal(inv.price) * Convert.ToInt32(inv.duration);
                        item.desc = "$" + item.amount + " for " + inv.duration + " " + inv.priceType + "(s) at $" + inv.price + "/" + inv.priceType;
                    }
                    else
                    {
                        item.desc = inv.name + " " + inv.priceType;
                        item.amount = Convert.ToDecimal(inv.price);
                    }
                    // The line posts to the account named like the category, even when that name
                    // was empty or not found above.
                    item.account.str1 = categoryname;
                    item.type = "Other";
                    item.taxCode = Main.Default.cbPPGST;
                    sales.InvoiceRecord.records.Add(item);
                    sales.InvoiceRecord.updateTotals();
                    // ShowDialog blocks until the user closes that invoice window. count rises
                    // once per window shown, whether or not the invoice was saved.
                    sales.ShowDialog();
                    count++;
                }
                Message.Popup("Created " + count + " Nominal invoices from Highrise invoices", this.buttonSyncInv);
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching invoices Highrise", ex.Message);
            }
        }

        private void buttonSyncCat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadAccountsMap();
                if (!Message.ShowInfo("Are you sure you want to import selected categories into Nominal Accounts?", "Highrise deal categories", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")).Equals(MessageBoxResult.Yes))
                {
                    return;
                }
                int count = 0;
                // The parent is the account named by the combo box text.
                Account parent = new Account();
                // The parent account is looked up by the combo box text. A name missing from
                // globalvars.accounts throws KeyNotFoundException, which is caught below.
                parent.name = this.comboBoxExpenseContainer.Text;
                parent.id = Convert.ToInt32(globalvars.accounts[parent.name]);
                foreach (Highrise.Category invCat in dataGridCategories.SelectedItems)
                {
                    Account Account = new Account();
                    // Each new account is a zero-balance EXPENSE Detail account under the chosen
                    // parent, with id -1 passed to createNewAccountInParent.
                    Account.id = -1;
                    Account.parent = parent.id;
                    Account.balance = 0;
                    Account.group = "EXPENSE";
                    Account.name = invCat.name;
                    Account.type = "Detail";
                    // A false result from createNewAccountInParent is reported as an existing
                    // category, and that category is skipped without being counted.
                    if (!GLedger.createNewAccountInParent(Account, parent))
                    {
                        Message.ShowInfo("Category already exists, skipping category: " + invCat.name);
                        continue;
                    }
                    count++;
                }
                Message.Popup("Created " + count + " Nominal accounts from Highrise categories", this.buttonSyncCat);
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching categories Highrise", ex.Message);
            }
        }

        private void buttonLoadCat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.textBoxDomain.Text.Length == 0 || this.textBoxUsername.Text.Length == 0)
                {
                    Message.ShowInfo("Please enter the Highrise API domain, username and password first");
                    return;
                }
                Highrise.Billing highriseAuth = new Billing(this.textBoxDomain.Text, this.textBoxUsername.Text);
                // The loaded categories also serve getCategoryById during deal import, so this
                // grid must be filled before syncing deals.
                List<Highrise.Category> categories = highriseAuth.ListCategories();
                dataGridCategories.ItemsSource = categories;
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading categories Highrise", ex.Message);
            }
        }

    }
}
