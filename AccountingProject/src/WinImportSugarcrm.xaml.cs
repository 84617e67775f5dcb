/*
 * Imports the SugarCRM records the user has selected in three data grids. Selected contacts and
 * accounts become Nominal cards, each with two Locations, and selected opportunities become
 * invoices opened one by one in WinInvoice. Each sync handler asks for confirmation, then reads
 * columns by name from the DataRowView behind each selected row. The card handlers refresh the
 * card map first and skip any row whose built name is already a key in globalvars.cards. An
 * exception ends processing at the failing row and is reported in a message box.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AccountingProject;
using System.Data;
using System.Xml.XPath;
using Xceed.Wpf.DataGrid;
using DataRow = System.Data.DataRow;

namespace AccountingProject
{
    public partial class WinImportSugarcrm : Window
    {
        public WinImportSugarcrm()
        {
            InitializeComponent();
            // Fills the account combo box with the cheque-account list when the window opens.
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();

        }

        private void buttonSyncContacts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Refreshes the card map before the loop uses it for the existing-name lookup.
                globalvars.loadCardsMap();


                //Check whether user wants to import selected records...
                string message = "Are you sure you want to import selected contacts into Nominal Cards?";
                string caption = "SugarCRM contacts";
                if (AccountingProject.Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
              
                int count = 0;
                // Ids are consecutive from getNewCardId, and a skipped duplicate still uses up an
                // id. Starting at 10 with the second row a duplicate, the created cards get ids 10
                // and 12.
                int newid = globalvars.getNewCardId();

                // Only the selected rows are read. Each item must be a DataRowView, so the grid
                // has to be bound to a DataTable; any other item type throws and is reported
                // below.
                foreach (DataRowView rowview in dataGridContacts.SelectedItems)
                {
                    DataRow row = rowview.Row;
                    Cards card = new Cards();
                    card.id = newid++;
                    // A missing column throws ArgumentException, while a DBNull value turns into
                    // an empty string through ToString.
                    card.altcontact = row["assistant"].ToString();
                    card.altphone = row["phone_mobile"].ToString();
                    card.cardType = "Customer";
                    card.email = row["email1"].ToString();
                    card.fax = row["phone_fax"].ToString();
                    // DBNull joins as an empty string, so a contact with only a last name "X" gets
                    // the name " X" with a leading space. That name is also the key for the
                    // existing-card check.
                    card.name = row["first_name"] + " " + row["last_name"];
                    card.Notes = row["description"].ToString();
                    card.phone = row["phone_work"].ToString();

                    Location pLoc = new Location();
                    pLoc.address = row["primary_address_street"].ToString();
                    // Both locations carry the new card's id, which links them to the card they
                    // are added to.
                    pLoc.cardId = card.id;
                    pLoc.city = row["primary_address_city"].ToString();
                    pLoc.country = row["primary_address_country"].ToString();
                    pLoc.name = "Primary";
                    pLoc.postcode = row["primary_address_postalcode"].ToString();
                    pLoc.state = row["primary_address_state"].ToString();

                    Location aLoc = new Location();
                    aLoc.address = row["alt_address_street"].ToString();
                    aLoc.cardId = card.id;
                    aLoc.city = row["alt_address_city"].ToString();
                    aLoc.country = row["alt_address_country"].ToString();
                    aLoc.name = "Alternative";
                    aLoc.postcode = row["alt_address_postalcode"].ToString();
                    aLoc.state = row["alt_address_state"].ToString();

                    // Both locations are always added, even when every address column is empty.
                    card.locations.Add(pLoc);
                    card.locations.Add(aLoc);
                    // Existence is judged by name alone, after the card is built. Each skipped row
                    // shows its own info box, so many duplicates mean many dialogs.
                    if (globalvars.cards.ContainsKey(card.name))
                    {
                        AccountingProject.Message.ShowInfo("Card already exists, skipping card:"+card.name);
                        continue;
                    }

                    MainWindow pa = (MainWindow)Application.Current.MainWindow;
                    pa.createnewCardItem(card);
                    count++;

                }

                AccountingProject.Message.Popup("Created " + count + " Nominal cards from SugarCRM contacts", buttonSyncContacts);

              
            }
            catch (Exception exc)
            {
                AccountingProject.Message.Show("Error while loading contacts", exc.Message);
            }                
            
        }

        public static bool UrlIsValid(string url)
        {
            if (!url.Contains("."))
                return false;
            if (!url.Contains("http"))
                return false;

            return true;
        }

        private bool Login()
        {
            return true;
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonLoadAccounts_Click(object sender, RoutedEventArgs e)
        {

        }

        private void buttonLoadContacts_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Follows the same steps as the contact sync but uses account columns: name, office and
        /// alternate phone, website, and billing and shipping locations.
        /// </summary>
        private void buttonSyncAccounts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadCardsMap();

                //Check whether user wants to import selected records...
                string message = "Are you sure you want to import selected accounts into Nominal Cards?";
                string caption = "SugarCRM accounts";
                if (AccountingProject.Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
              
                int count = 0;
                int newid = globalvars.getNewCardId();

                foreach (DataRowView rowview in dataGridAccounts.SelectedItems)
                {
                    DataRow row = rowview.Row;
                    Cards card = new Cards();
                    // Ids are consecutive from getNewCardId, and a skipped duplicate still uses up
                    // an id.
                    card.id = newid++;

                    card.altphone = row["phone_alternate"].ToString();
                    card.cardType = "Customer";
                    card.email = row["email1"].ToString();
                    card.fax = row["phone_fax"].ToString();
                    card.name = row["name"].ToString();
                    card.Notes = row["description"].ToString();
                    card.phone = row["phone_office"].ToString();
                    card.website = row["website"].ToString();

                    Location pLoc = new Location();
                    pLoc.address = row["billing_address_street"].ToString();
                    pLoc.cardId = card.id;
                    pLoc.city = row["billing_address_city"].ToString();
                    pLoc.country = row["billing_address_country"].ToString();
                    pLoc.name = "Billing";
                    pLoc.postcode = row["billing_address_postalcode"].ToString();
                    pLoc.state = row["billing_address_state"].ToString();

                    Location aLoc = new Location();
                    aLoc.address = row["shipping_address_street"].ToString();
                    aLoc.cardId = card.id;
                    aLoc.city = row["shipping_address_city"].ToString();
                    aLoc.country = row["shipping_address_country"].ToString();
                    aLoc.name = "Shipping";
                    aLoc.postcode = row["shipping_address_postalcode"].ToString();
                    aLoc.state = row["shipping_address_state"].ToString();

                    card.locations.Add(pLoc);
                    card.locations.Add(aLoc);
                    // The account name alone is the key for the existing-card check.
                    if (globalvars.cards.ContainsKey(card.name))
                    {
                        AccountingProject.Message.ShowInfo("Card already exists, skipping card:" + card.name);
                        continue;
                    }
                    MainWindow pa = (MainWindow)Application.Current.MainWindow;
                    pa.createnewCardItem(card);
                    count++;

                }

                AccountingProject.Message.Popup("Created " + count + " Nominal cards from SugarCRM accounts", buttonSyncAccounts);

              
            }
            catch (Exception exc)
            {
                AccountingProject.Message.Show("Error while syncing accounts", exc.Message);
            }                
        }

        /// <summary>
        /// Walks the account grid items as Cards and returns the name of the first one whose
        /// altcontact equals id, or an empty string if none matches.
        /// </summary>
        private string getAccountNameById(string id)
        {
            foreach (Cards c in dataGridAccounts.Items)
            {
                if (c.altcontact == id)
                {
                    return c.name;
                }
            }
            return "";
        }

        private void buttonLoadOpportunities_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Turns each selected opportunity into a one-line invoice and opens it modally, so the
        /// loop waits on each dialog before going to the next row. Nothing here detects
        /// opportunities that were already imported.
        /// </summary>
        private void buttonSyncOpportunities_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                globalvars.loadCardsMap();
                // Refreshes both the card and account maps before any invoice window is created.
                globalvars.loadAccountsMap();

                //Check whether user wants to import selected records...
                string message = "Are you sure you want to import selected opportunities into Nominal invoices?\nPlease note that importing the same opportunities again will cause duplicate records to exist";
                string caption = "SugarCRM opportunities";
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");

                if (AccountingProject.Message.ShowInfo(message, caption, button) != MessageBoxResult.Yes)
                    return;

                int count = 0;

                foreach (DataRowView rowview in dataGridOpportunities.SelectedItems)
                {
                    DataRow row = rowview.Row;
                    WinInvoice inv = new WinInvoice("INVOICE");
                    SaleRecord s = new SaleRecord(SaleRecordType.Invoice);
                    // The account name is copied as the invoice card text, with no lookup against
                    // existing cards.
                    s.card = row["account_name"].ToString();
                    s.comment = row["name"].ToString();
                    // Builds semicolon-separated key:value pairs. Lead source Web, an empty
                    // campaign and type New give
                    // "lead_source:Web;campaign_name:;opportunity_type:New".
                    s.tags = "lead_source:" + row["lead_source"].ToString() + ";campaign_name:" + row["campaign_name"].ToString()+";opportunity_type:"+row["opportunity_type"].ToString();
                    s.glmemo = row["description"].ToString();
                    s.paydetails = "";
                    s.paymethod = Util.setting["DefaultPayMethod"];
                    // Uses date_closed when present and falls back to date_updated. If
                    // date_updated is DBNull, Convert.ToDateTime throws and processing stops at
                    // this row.
                    if (row["date_closed"] != null && row["date_closed"] != DBNull.Value)
                        s.invoiceDate = Convert.ToDateTime(row["date_closed"]);
                    else
                       s.invoiceDate = Convert.ToDateTime(row["date_updated"]);
                    // The amount becomes both the total due and the single line item's amount; a
                    // DBNull amount makes Convert.ToDecimal throw.
                    s.totalDue = Convert.ToDecimal(row["amount"]);
                    inv.InvoiceRecord = s;
                    inv.InvoiceRecord.UpdateWin(true);
                    inv.InvoiceRecord.terms = Util.setting["DefaultTerms"];
                    inv.InvoiceRecord.card = s.card;
                    // One line item carries the full amount, posted to the sales account and tax
                    // code read from the cbPPsales and cbPPGST settings.
                    SaleItem i = new SaleItem();
                    i.account.str1 = Util.setting["cbPPsales"];
                    i.amount = s.totalDue;
                    i.desc = "Oppertunity";
                    i.type = "Other";
                    i.taxCode = Util.setting["cbPPGST"];
                    inv.InvoiceRecord.records.Add(i);
                    // Totals are recalculated after the line item is added and before the dialog
                    // opens.
                    inv.InvoiceRecord.updateTotals();
                    // Blocks until the user closes this invoice window, then the loop moves to the
                    // next selected row.
                    inv.ShowDialog();

                }

                AccountingProject.Message.Popup("Created " + count + " Nominal invoices from SugarCRM opportunities", buttonSyncExp);

            }
            catch (Exception exc)
            {
                AccountingProject.Message.Show("Error while synching oppertunites", exc.Message);
            }
        }


    }
}
