/*
 * Lets the user sign in to Salesforce, load Accounts, Contacts and Opportunities into three grids,
 * and import the selected rows as cards or invoices. A load button calls Login and then a query
 * method. The query method pages through the SOAP results 250 records at a time and maps each
 * record's XML fields, through getFieldValue, onto Cards or SaleRecord objects that become the
 * grid's ItemsSource. A sync button reads the selected rows and passes them to the main window or
 * to invoice windows. Every call shares the one SforceService client, which holds the session, and
 * the loggedOn flag. Accounts must be loaded before opportunities, because each opportunity's
 * account name is looked up by Salesforce Id in the accounts grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using AccountingProject.salesforceAPI;
using System.Xml;

namespace AccountingProject
{
    public partial class WinImportSalesForce : Window
    {
        /// <summary>
        /// Shared by every query. Login points its Url at the session's server and attaches the
        /// session header, so later query and queryMore calls reuse that session.
        /// </summary>
        SforceService client = new SforceService();
        /// <summary>
        /// Set only after a login call returns, so later loads skip the login call. If client.login
        /// throws, the flag stays false and the next load tries again.
        /// </summary>
        bool loggedOn;
        List<Cards> cards = new List<Cards>();

        public WinImportSalesForce()
        {
            this.InitializeComponent();
            // The account combo is filled once, when the window is built, from the cheque
            // accounts.
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();
        }

        /// <summary>
        /// Returns false after showing a message when any of the three text boxes is empty. Because
        /// this check comes before the loggedOn shortcut, the boxes must stay filled even after a
        /// successful logon. Login failures are not caught here; they throw to the calling button
        /// handler.
        /// </summary>
        private bool Login()
        {
            if (textBoxUser.Text.Length == 0 || textBoxPass.Text.Length == 0 || textBoxToken.Text.Length==0)
            {
                Message.ShowInfo("Please enter the SalesForce username, password and token first");
                return false;
            }

            if (loggedOn)
                return true;
           CallOptions header = new CallOptions();
           // The Salesforce API takes the security token appended to the password, so the two
           // boxes are joined into one string.
           LoginResult lr = client.login(textBoxUser.Text, textBoxPass.Text+textBoxToken.Text);
            // The login response names the server that owns the session, and later calls must go
            // there rather than to the default endpoint.
            client.Url = lr.serverUrl;
            client.SessionHeaderValue = new SessionHeader();
            client.SessionHeaderValue.sessionId = lr.sessionId;
            loggedOn = true;
            return true;
        }


        /// <summary>
        /// Returns the text of the first element whose local name matches fieldName, ignoring case,
        /// so "email" finds an Email element. Returns "" when the array is null or no element
        /// matches, which means a field left out of the query and a blank field look the same.
        /// </summary>
        private string getFieldValue(string fieldName, XmlElement[] fields)
        {
            if (fields != null)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields[i].LocalName.ToLower().Equals(fieldName.ToLower()))
                        return fields[i].InnerText;
                }
            }
            return "";
        }
        
        /// <summary>
        /// Reads all Contacts from Sforce and returns them as cards
        /// </summary>
        public List<Cards> QueryContacts()
        {
            // Each Salesforce contact becomes a "Customer" card with two locations, Mailing and
            // Other, both linked to the card's id.
            List<Cards> list = new List<Cards>();
            QueryResult qr = null;
           client.QueryOptionsValue = new QueryOptions();
           // Asks the server for batches of 250 records. The while loop below keeps calling
           // queryMore with the returned locator until qr.done is true, so every record is read
           // whatever the total.
           client.QueryOptionsValue.batchSize = 250;
            client.QueryOptionsValue.batchSizeSpecified = true;
            qr = client.query(
                "SELECT Id,IsDeleted,MasterRecordId,AccountId,LastName,FirstName,Salutation,Name,OtherStreet,"+
                "OtherCity,OtherState,OtherPostalCode,OtherCountry,MailingStreet,MailingCity,MailingState,MailingPostalCode,MailingCountry,"+
                "Phone,Fax,MobilePhone,HomePhone,OtherPhone,AssistantPhone,ReportsToId,Email,AssistantName,Description FROM Contact");
            bool done = false;
            // Card ids are handed out in a row from one starting value. If getNewCardId returns
            // 500, the first three contacts get 500, 501 and 502.
            int id = globalvars.getNewCardId();
            while (!done)
            {
                for (int i = 0; i < qr.records.Length; i++)
                {
                        Cards c = new Cards();
                        c.id = id++;
                        c.cardType = "Customer";
                        c.altcontact = getFieldValue("AssistantName", qr.records[i].Any);
                        c.email = getFieldValue("Email", qr.records[i].Any);
                        c.Notes = getFieldValue("Description", qr.records[i].Any);
                        // FirstName and LastName are joined with a space. A contact with only a
                        // last name gets a leading space, for example " Smith".
                        c.contact = getFieldValue("FirstName",qr.records[i].Any) + " "+ getFieldValue("LastName",qr.records[i].Any);
                        c.fax = getFieldValue("Fax",qr.records[i].Any);
                        c.phone = getFieldValue("Phone",qr.records[i].Any);
                        c.altphone = getFieldValue("MobilePhone",qr.records[i].Any);
                        c.name = getFieldValue("Name",qr.records[i].Any);
                        c.locations = new BindingList<Location>();
                        Location l = new Location();
                        l.address = getFieldValue("MailingStreet", qr.records[i].Any);
                        l.cardId = c.id;
                        l.city = getFieldValue("MailingCity", qr.records[i].Any);
                        l.country = getFieldValue("MailingCountry", qr.records[i].Any);
                        l.name = "Mailing";
                        l.postcode = getFieldValue("MailingPostalCode", qr.records[i].Any);
                        l.state = getFieldValue("MailingState", qr.records[i].Any);
                        c.locations.Add(l);
                        l = new Location();
                        l.address = getFieldValue("OtherStreet", qr.records[i].Any);
                        l.cardId = c.id;
                        l.city = getFieldValue("OtherCity", qr.records[i].Any);
                        l.country = getFieldValue("OtherCountry", qr.records[i].Any);
                        l.name = "Other";
                        l.postcode = getFieldValue("OtherPostalCode", qr.records[i].Any);
                        l.state = getFieldValue("OtherState", qr.records[i].Any);
                        c.locations.Add(l);
                        list.Add(c);
                }
                if (qr.done)
                    done = true;
                else
                    qr = client.queryMore(qr.queryLocator);
            }
            return list;
        }



        /// <summary>
        /// Scans the cards currently shown in the accounts grid and returns the name of the first
        /// card whose altcontact equals the given id, or "" when none matches. This works because
        /// QueryAccounts stores each account's Salesforce Id in altcontact.
        /// </summary>
        private string getAccountNameById(string id)
        {
            foreach (Cards card in dataGridAccounts.Items)
            {
                if (card.altcontact == id)
                    return card.name;
            }
            return "";
        }


        /// <summary>
        /// Reads all Accounts from Sforce and returns them as cards
        /// </summary>
        private List<Cards> QueryAccounts()
        {
            // Builds one "Customer" card per Salesforce account, with Billing and Shipping
            // locations linked to the card's id, and pages through the results the same way
            // QueryContacts does.
            List<Cards> list = new List<Cards>();

           client.QueryOptionsValue = new QueryOptions();
           client.QueryOptionsValue.batchSize = 250;
            client.QueryOptionsValue.batchSizeSpecified = true;
            QueryResult qr = null;
            qr = client.query(
                "SELECT Id,IsDeleted,MasterRecordId,Name,Type,ParentId,BillingStreet,BillingCity,"+
                "BillingState,BillingPostalCode,BillingCountry,ShippingStreet,"+
                "ShippingCity,ShippingState,ShippingPostalCode,ShippingCountry,Phone,"+
                "Fax,AccountNumber,Website,Sic,Industry,AnnualRevenue,Ownership,Description FROM Account");
            bool done = false;
            int id = globalvars.getNewCardId();
            while (!done)
            {
                for (int i = 0; i < qr.records.Length; i++)
                {
                    Cards c = new Cards();
                    c.cardType = "Customer";
                    c.id = id++;
                    // The Salesforce Id is kept in altcontact so that getAccountNameById can later
                    // match an opportunity's AccountId to this card.
                    c.altcontact = getFieldValue("Id", qr.records[i].Any);
                    c.Notes = getFieldValue("Description",qr.records[i].Any);
                    c.contact = getFieldValue("FirstName",qr.records[i].Any) + " "+ getFieldValue("LastName",qr.records[i].Any);
                    c.fax = getFieldValue("Fax",qr.records[i].Any);
                    c.phone = getFieldValue("Phone",qr.records[i].Any);
                    c.website = getFieldValue("Website",qr.records[i].Any);
                    c.name = getFieldValue("Name",qr.records[i].Any);
                    c.locations = new BindingList<Location>();
                    Location l = new Location();
                    l.address = getFieldValue("BillingStreet", qr.records[i].Any);
                    l.cardId = c.id;
                    l.city = getFieldValue("BillingCity", qr.records[i].Any);
                    l.country = getFieldValue("BillingCountry", qr.records[i].Any);
                    l.name = "Billing";
                    l.postcode = getFieldValue("BillingPostalCode", qr.records[i].Any);
                    l.state = getFieldValue("BillingState", qr.records[i].Any);
                    c.locations.Add(l);
                    l = new Location();
                    l.address = getFieldValue("ShippingStreet", qr.records[i].Any);
                    l.cardId = c.id;
                    l.city = getFieldValue("ShippingCity", qr.records[i].Any);
                    l.country = getFieldValue("ShippingCountry", qr.records[i].Any);
                    l.name = "Shipping";
                    l.postcode = getFieldValue("ShippingPostalCode", qr.records[i].Any);
                    l.state = getFieldValue("ShippingState", qr.records[i].Any);
                    c.locations.Add(l);
                    list.Add(c);
                }
                if (qr.done)
                    done = true;
                else
                    qr = client.queryMore(qr.queryLocator);
            }
            return list;
        }


        /// <summary>
        /// Reads all Opportunities from Sforce and returns them as invoices
        /// </summary>
        public List<SaleRecord> QueryOpportunities()
        {
            // Each opportunity becomes an invoice SaleRecord. Its card is the account name found
            // in the accounts grid, so the result depends on what that grid shows when this runs.
            List<SaleRecord> list = new List<SaleRecord>();
            QueryResult qr = null;
            client.QueryOptionsValue = new QueryOptions();
            client.QueryOptionsValue.batchSize = 250;
            client.QueryOptionsValue.batchSizeSpecified=true;
            qr = client.query("SELECT Id,AccountId,Name,Description,Amount,ExpectedRevenue,TotalOpportunityQuantity,CloseDate,Type,LeadSource,IsClosed,IsWon,HasOpportunityLineItem,Pricebook2Id,CreatedDate,OrderNumber__c FROM Opportunity");
            bool done = false;
            
            while (!done)
            {
                for (int i = 0; i < qr.records.Length; i++)
                {
                        SaleRecord sr = new SaleRecord(SaleRecordType.Invoice);
                        sr.type = "INVOICE";
                        string accountId = getFieldValue("AccountId", qr.records[i].Any);
                        sr.card = getAccountNameById(accountId);
                        // The message is shown once for each unmatched opportunity, and the record
                        // is still added with an empty card.
                        if (sr.card == "")
                            Message.ShowInfo("Account ID could not be found in accounts grid, please load accounts before trying to load opportunities"); 
                        sr.comment = getFieldValue("Name", qr.records[i].Any);
                        sr.customerPO = getFieldValue("OrderNumber__c", qr.records[i].Any);
                        // getFieldValue returns "" for a missing field, and Convert.ToDateTime
                        // throws on "". A blank Amount is read as zero. One opportunity without
                        // CloseDate or CreatedDate therefore ends the whole load in the caller's
                        // catch, and the grid keeps its earlier items.
                        sr.dueDate = Convert.ToDateTime(getFieldValue("CloseDate", qr.records[i].Any));
                        sr.glmemo = getFieldValue("Description", qr.records[i].Any);
                        sr.invoiceDate = Convert.ToDateTime(getFieldValue("CreatedDate", qr.records[i].Any));
                        // The pay method comes from the application setting, not from Salesforce.
                        sr.paymethod = Util.setting["DefaultPayMethod"];
                        sr.shipDate = Convert.ToDateTime(getFieldValue("CloseDate", qr.records[i].Any));
                        // The Salesforce Id is kept in the tags text, prefixed with a fixed label.
                        sr.tags = "Saleforce Opportunity: "+getFieldValue("Id", qr.records[i].Any);
                        string amount = getFieldValue("Amount", qr.records[i].Any);
                        sr.totalDue = amount.Length == 0 ? 0m : Convert.ToDecimal(amount);
                        list.Add(sr);
                }
                if (qr.done)
                    done = true;
                else
                    qr = client.queryMore(qr.queryLocator);
            }
            return list;
        }


        public void QueryPriceBookEntries()
        {
            QueryResult qr = null;
            client.QueryOptionsValue = new QueryOptions();
            client.QueryOptionsValue.batchSize = 250;
            client.QueryOptionsValue.batchSizeSpecified=true;
            // Uses the same 250-record paging loop as the other queries over PricebookEntry. Each
            // field read goes into the local value, which the next read replaces.
            qr = client.query("SELECT Id,Name,Pricebook2Id,Product2Id,UnitPrice,IsActive,UseStandardPrice,CreatedDate,CreatedById,LastModifiedDate,LastModifiedById,SystemModstamp,ProductCode,IsDeleted FROM PricebookEntry");
            bool done = false;

            while (!done)
            {
                for (int i = 0; i < qr.records.Length; i++)
                {
                    string value=getFieldValue("Id", qr.records[i].Any);
                    value = getFieldValue("Name", qr.records[i].Any);
                    value = getFieldValue("Pricebook2Id", qr.records[i].Any);
                    value = getFieldValue("Product2Id", qr.records[i].Any);
                    value = getFieldValue("UnitPrice", qr.records[i].Any);
                    value = getFieldValue("IsActive", qr.records[i].Any);
                    value = getFieldValue("UseStandardPrice", qr.records[i].Any);
                    value = getFieldValue("CreatedDate", qr.records[i].Any);
                    value = getFieldValue("CreatedById", qr.records[i].Any);
                    value = getFieldValue("LastModifiedDate", qr.records[i].Any);
                    value = getFieldValue("LastModifiedById", qr.records[i].Any);
                    value = getFieldValue("SystemModstamp", qr.records[i].Any);
                    value=getFieldValue("ProductCode", qr.records[i].Any);
                    value = getFieldValue("IsDeleted", qr.records[i].Any);
                }
                if (qr.done)
                    done = true;
                else
                    qr = client.queryMore(qr.queryLocator);
            }
        }


        private void buttonSyncContacts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reloads the card map first, so the duplicate check below sees the cards that
                // exist now.
                globalvars.loadCardsMap();
                string msg = "Are you sure you want to import selected contacts into Nominal Cards?";
                string title = "SalesForce contacts";
                MessageBoxButton buttons = (MessageBoxButton)
                    Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(msg, title, buttons) == MessageBoxResult.Yes)
                {
                    int numSyncd = 0;
                    foreach (Cards card in dataGridContacts.SelectedItems)
                    {
                        // A card whose name already exists is reported and skipped, so only new
                        // names are created and counted.
                        if (globalvars.cards.ContainsKey(card.name))
                        {
                            Message.ShowInfo("Card already exists, skipping card:" + card.name);
                            continue;
                        }
                        // The card is created through the main window, which must be a MainWindow
                        // for this cast to succeed.
                        MainWindow main = (MainWindow)Application.Current.MainWindow;
                        main.createnewCardItem(card);
                        numSyncd++;
                    }
                    Message.Popup("Created " + numSyncd + " Nominal cards from SalesForce contacts", buttonSyncContacts);
                }
            }
            catch (Exception ex) { Message.Show("Error while loading SalesForce contacts\n", ex.Message); }
        }



        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonLoadAccounts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A false result means Login has already shown its message, so the handler just
                // stops.
                if (!Login())
                    return;
                // Replaces the grid's contents with the newly loaded list. If the query throws,
                // the catch shows the error and the grid keeps its earlier items.
                dataGridAccounts.ItemsSource = QueryAccounts();
            }
            catch (Exception ex) { Message.Show("Error while loading SalesForce accounts\n", ex.Message); }
        }

        private void buttonLoadContacts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Login())
                    return;
                // Replaces the contacts grid's contents. On an exception the previous items stay.
                dataGridContacts.ItemsSource = QueryContacts();
            }
            catch (Exception ex) { Message.Show("Error while loading SalesForce contacts\n", ex.Message); }
        }

        private void buttonSyncOpportunities_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads both the card map and the account map before the invoice windows are
                // opened.
                globalvars.loadCardsMap(); globalvars.loadAccountsMap();
                string msg = "Are you sure you want to import selected opportunities into Nominal invoices?\n"+
                    "Please note that importing the same opportunities again will cause duplicate records to exist";
                string title = "Salesforce opportunities";
                MessageBoxButton buttons = (MessageBoxButton)
                    Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(msg, title, buttons) == MessageBoxResult.Yes)
                {
                    int numSyncd = 0;
                    foreach (SaleRecord sr in dataGridOpportunities.SelectedItems)
                    {
                        // Each selected opportunity opens its own invoice window filled from the
                        // SaleRecord. ShowDialog is modal, so the windows appear one after another
                        // and the user finishes each before the next opens.
                        WinInvoice wi = new WinInvoice("INVOICE");
                        wi.InvoiceRecord = sr;
                        wi.InvoiceRecord.UpdateWin(true);
                        // Adds one line for the opportunity's total, using the sales account and
                        // the non-GST tax code from the settings. updateTotals runs after the line
                        // is added, so the invoice totals include it.
                        SaleItem si = new SaleItem();
                        si.account.str1 = Util.setting["cbPPsales"];
                        si.amount = sr.totalDue;
                        si.desc = "Oppertunity";
                        si.type = "Other";
                        si.taxCode = Util.setting["cbPPNonGST"];
                        wi.InvoiceRecord.records.Add(si);
                        wi.InvoiceRecord.updateTotals();
                        wi.ShowDialog();
                    }
                    Message.Popup("Created " + numSyncd + " Nominal invoices from Salesforce opportunities", buttonSyncExp);
                }
            }
            catch (Exception ex) { Message.Show("Error while loading SalesForce opportunities\n", ex.Message); }
        }
        private void buttonSyncAccounts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the same import flow as contacts. Duplicates are found by card name, not by
                // Salesforce Id, so an account and a contact with the same name count as one card.
                globalvars.loadCardsMap();
                string msg = "Are you sure you want to import selected accounts into Nominal Cards?";
                string title = "Salesforce accounts";
                MessageBoxButton buttons = (MessageBoxButton)
                    Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(msg, title, buttons) == MessageBoxResult.Yes)
                {
                    int numSyncd = 0;
                    foreach (Cards card in dataGridAccounts.SelectedItems)
                    {
                        if (globalvars.cards.ContainsKey(card.name))
                        {
                            Message.ShowInfo("Card already exists, skipping card:" + card.name);
                            continue;
                        }
                        MainWindow main = (MainWindow)Application.Current.MainWindow;
                        main.createnewCardItem(card);
                        numSyncd++;
                    }
                    Message.Popup("Created " + numSyncd + " Nominal cards from Salesforce accounts", buttonSyncAccounts);
                }
            }
            catch (Exception ex) { Message.Show("Error while loading SalesForce accounts\n", ex.Message); }
        }
        private void buttonLoadOpportunities_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Login())
                    return;
                // Opportunities must be loaded after accounts. Otherwise each record's card lookup
                // returns "" and a message appears for every row.
                dataGridOpportunities.ItemsSource = QueryOpportunities();
            }
            catch (Exception ex) { Message.Show("Error while loading SalesForce opportunities\n", ex.Message); }
        }

    }
}
