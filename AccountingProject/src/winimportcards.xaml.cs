/*
 * Loads contact cards from a file, shows them in the grid for review, and on sync creates them
 * through the main window. The public importType field ("QuickBooks", "CFM" or "QuickBooksIIF")
 * picks the file dialog filter, the parser and the sample file. For tab-delimited files,
 * buttonLoad_Click fills the shared cards list through GetContactsFromFile.
 * comboBoxCardType_SelectionChanged can then mark selected rows and set their type, and
 * buttonSync_Click creates only the cards whose imported flag is set. For "QuickBooksIIF", load
 * parses with the qbh field and sync calls ImportData with no arguments on that same instance, so
 * load must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Xceed.Wpf.DataGrid;
using System.IO;
using System.Data;
using System.Windows.Forms;

using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

using AccountingProject.Integrations;





namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinImportCards.xaml
    /// </summary>
    public partial class WinImportCards : Window
    {
        /// <summary>
        /// Hides the card type picker and its label when importType is "CFM" or "QuickBooksIIF",
        /// reading importType as it stands while the constructor runs.
        /// </summary>
        public WinImportCards()
        {
            InitializeComponent();

            if (importType == "CFM")
            {
                comboBoxCardType.Visibility = Visibility.Collapsed;
                label4.Visibility = Visibility.Collapsed;
            }
            else if (importType == "QuickBooksIIF")
            {
                comboBoxCardType.Visibility = Visibility.Collapsed;
                label4.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Compared by exact string throughout. Any value other than "QuickBooksIIF" takes the
        /// tab-delimited path when loading. A value matching neither parser branch yields a list
        /// with no cards.
        /// </summary>
        public string importType = "QuickBooks";
        /// <summary>
        /// The same instance is used by ParseIIF during load and by ImportData during sync.
        /// </summary>
        AccountingProject.Integrations.QBHandler qbh = new AccountingProject.Integrations.QBHandler();
        /// <summary>
        /// Replaced on every tab-delimited load. It becomes null when GetContactsFromFile rejects
        /// the header, and buttonSync_Click then returns without creating anything.
        /// </summary>
        List<Cards> cards = new List<Cards>();
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    
        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Configure open file dialog box
                
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

                // An IIF file is parsed into a DataSet and shown as a single merged table. The
                // cards list is left untouched on this path.
                if (importType == "QuickBooksIIF")
                {
                    dlg.DefaultExt = ".iif";
                    dlg.Filter = "Quickbooks IIF(.iif)|*.iif";

                    Nullable<bool> resultx = dlg.ShowDialog();
                    if (resultx == false)
                        return;

                    DataSet books = qbh.ParseIIF(dlg.FileName);
                    DataTable importableTable = new DataTable();

                    // Merging every parsed table into one lets the grid show all rows through a
                    // single view. DataTable.Merge adds columns the target lacks by default, so
                    // the result holds the union of all tables' columns.
                    foreach (DataTable dt in books.Tables)
                    {
                        importableTable.Merge(dt);
                    }


                    // Clears columns from an earlier source before binding the merged view.
                    dataGridControl1.Columns.Clear();
                    dataGridControl1.ItemsSource = importableTable.DefaultView;

                }
                else
                {

                    dlg.DefaultExt = ".txt";
                    dlg.Filter = "Tab Delimited File(.txt)|*.txt";

                    // Show open file dialog box
                    Nullable<bool> result = dlg.ShowDialog();

                    // Process open file dialog box results
                    if (result == false)
                    {
                        return;
                    }

                    // A null result means the header was rejected and GetContactsFromFile has
                    // already shown the expected field list.
                    cards = GetContactsFromFile(dlg.FileName);
                    if (cards == null)
                    {
                        return;
                    }
                    else
                    {
                        dataGridControl1.ItemsSource = cards;
                        string filename = dlg.FileName;
                        Message.Popup("Loaded " + cards.Count + " contacts from " + filename, button1);
                    }
                }

            }
            catch (Exception ex)
            {
                // Also catches the ApplicationException that GetContactsFromFile throws for any
                // read or parse failure.
                Message.Show("Error while importing cards", ex.Message);
            }
        }

        /// <summary>
        /// Reads the file line by line, splitting each line on tabs. The first line is checked as a
        /// header for the current importType, and every later line becomes one card with a
        /// consecutive id. It returns null when the header does not match, and an empty list when
        /// validateImportFile fails for any type other than "QuickBooks".
        /// </summary>
        List<Cards> GetContactsFromFile(string filename)
        {
            List<Cards> cards = null;
            try
            {
                cards = new List<Cards>();
                // Ids are handed out locally from this one starting value; for example, a start of
                // 50 gives three data rows ids 50, 51 and 52.
                int id = globalvars.getNewCardId();

                if (importType != "QuickBooks" && !CommonFunctions.validateImportFile(filename, '\t'))
                {
                    return cards;
                }

                using (TextReader reader = File.OpenText(filename))
                {
                    int i = 0;
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        String[] fields = line.Split('\t');

                        if (importType == "QuickBooks")
                        {
                            if (i == 0)
                            {
                                // Needs at least 15 fields, and only the first six column names
                                // are checked; later headers may differ without rejection.
                                if (fields.Count() < 15 || fields[0] != "Salutation" || fields[1] != "First Name" || fields[2] != "M.I." || fields[3] != "Last Name" || fields[4] != "Company Name" || fields[5] != "City")
                                {
                                    Message.ShowInfo("Salutation\nFirst Name\nM.I.\nLast Name\nCompany Name\nCity\nState\nPost\nCountry\nContact\nAlt Contact\nAddress 1\nAddress 2\nAddress 3\nAddress 4\nShipping Address 1\nShipping Address 2\nShipping Address 3\nShipping Address 4\nShipping City\nShipping State\nShipping Post\nShipping Country"
                                                , "Incorrect number of fields in file, expecting following fields:\n");
                                    return null;
                                }
                                i++;
                            }
                            else
                            {
                                Cards card = new Cards();
                                card.id = id++;
                                // The Company Name column (index 4) becomes the card name, and
                                // Contact and Alt Contact follow at indexes 9 and 10.
                                card.name = fields[4];
                                card.contact = fields[9];
                                card.altcontact = fields[10];
                                card.cardType = "Customer";

                                Location busloc = new Location();
                                // Joins Address 1 to Address 4 with single spaces. When all four
                                // are empty the result is three spaces, which the Trim check below
                                // treats as empty, so no business location is added.
                                busloc.address = fields[11] + " " + fields[12] +
                                                " " + fields[13] + " " + fields[14];
                                busloc.city = fields[5];
                                busloc.country = fields[8];
                                busloc.name = "Business";
                                busloc.postcode = fields[7];
                                busloc.state = fields[6];
                                busloc.cardId = card.id;

                                Location shippingloc = new Location();
                                // Shipping fields sit at indexes 15 to 22 in the same order as the
                                // business block: address lines, then City, State, Post and
                                // Country.
                                shippingloc.address = fields[15] + " " + fields[16] +
                                                " " + fields[17] + " " + fields[18];
                                shippingloc.city = fields[19];
                                shippingloc.country = fields[22];
                                shippingloc.name = "shipping";
                                shippingloc.postcode = fields[21];
                                shippingloc.state = fields[20];
                                shippingloc.cardId = card.id;

                                // A location is attached only when its joined address has
                                // non-space text; city, state or postcode alone do not create one.
                                if (busloc.address.Trim() != "")
                                    card.locations.Add(busloc);
                                if (shippingloc.address.Trim() != "")
                                    card.locations.Add(shippingloc);

                                // This branch does not set imported, so these cards are created on
                                // sync only after being selected and given a type through
                                // comboBoxCardType_SelectionChanged.
                                cards.Add(card);
                                i++;
                            }
                        }
                        else if (importType == "CFM")
                        {
                            if (i == 0)
                            {
                                // The whole header line must match exactly, including case and tab
                                // separators, so an extra or renamed column rejects the file.
                                if (line != "ContactType\tContactCode\tCompanyName\tContactName\tABN\tAddressLine1\tAddressLine2\tCity\tState\tPostCode\tCountry\tShippingAddressLine1\tShippingAddressline2\tShippingCity\tShippingState\tShippingPostCode\tShippingCountry\tPhone\tPhoneAlternate\tPhoneMobile\tFax\tEmail\tDeleted\tCreditLimit\tExtraField1\tExtraField2\tExtraField3\tExtraField4\tCustomerType\tPurchaseInvoiceTerms\tCreditOwed\tCreditReceived")
                                {
                                    Message.ShowInfo("ContactType\nContactCode\nCompanyName\nContactName\nABN\nAddressLine1\nAddressLine2\nCity\nState\nPostCode\nCountry\nShippingAddressLine1\nShippingAddressline2\nShippingCity\nShippingState\nShippingPostCode\nShippingCountry\nPhone\nPhoneAlternate\nPhoneMobile\nFax\nEmail\nDeleted\nCreditLimit\nExtraField1\nExtraField2\nExtraField3\nExtraField4\nCustomerType\nPurchaseInvoiceTerms\nCreditOwed\nCreditReceived"
                                                , "Incorrect number of fields in file, expecting following fields (tab delimited):\n");
                                    return null;
                                }
                                i++;
                            }
                            else
                            {
                                Cards card = new Cards();
                                card.id = id++;
                                card.name = fields[2];
                                card.contact = fields[3];
                                // Indexes follow the header: Phone 17, PhoneAlternate 18, Fax 20,
                                // Email 21, and ExtraField1 at 24 becomes Notes.
                                card.phone = fields[17];
                                card.altphone = fields[18];
                                card.email = fields[21];
                                card.fax = fields[20];
                                card.Notes = fields[24];
                                card.cardType = "Customer";

                                Location busloc = new Location();
                                // Only two address lines exist in this format, so they are joined
                                // with one space; the same empty-after-Trim rule decides whether
                                // each location is kept.
                                busloc.address = fields[5] + " " + fields[6];
                                busloc.city = fields[7];
                                busloc.country = fields[10];
                                busloc.name = "Business";
                                busloc.postcode = fields[9];
                                busloc.state = fields[8];
                                busloc.cardId = card.id;

                                Location shippingloc = new Location();
                                shippingloc.address = fields[11] + " " + fields[12];
                                shippingloc.city = fields[13];
                                shippingloc.country = fields[16];
                                shippingloc.name = "shipping";
                                shippingloc.postcode = fields[15];
                                shippingloc.state = fields[14];
                                shippingloc.cardId = card.id;

                                if (busloc.address.Trim() != "")
                                    card.locations.Add(busloc);
                                if (shippingloc.address.Trim() != "")
                                    card.locations.Add(shippingloc);

                                // Setting imported here lets CFM cards be created on sync without
                                // any selection in the grid.
                                card.imported = true;

                                cards.Add(card);
                                i++;
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // Only the original message is carried over, and buttonLoad_Click displays it.
                throw new ApplicationException(ex.Message);
            }
            return cards;
        }

        /// <summary>
        /// Both paths ask for confirmation first. The tab-delimited path passes each card marked
        /// imported to MainWindow.createnewCardItem and reports how many it created.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (importType == "QuickBooksIIF")
                {
                    MessageBoxResult res = Message.ShowInfo("Import all QuickBooks data from the IIF file into Nominal?", "QuickBooks import", MessageBoxButton.YesNo);
                    if (res != MessageBoxResult.Yes)
                        return;

                    qbh.ImportData();
                }
                else
                {
                    string message = "Are you sure you want to import selected contacts into Nominal Cards?";
                    string caption = "File Contacts";
                    // Enum.Parse on "YesNo" yields MessageBoxButton.YesNo.
                    var buttons = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");

                    if (Message.ShowInfo(message, caption, buttons) != MessageBoxResult.Yes)
                        return;

                    int counter = 0;
                    if (cards == null)
                        return;
                    foreach (Cards c in cards)
                    {
                        if (c.imported)
                        {
                            // The cast throws InvalidCastException if the application's main
                            // window is not a MainWindow, and the catch below reports it.
                            MainWindow mainWin = (MainWindow)System.Windows.Application.Current.MainWindow;
                            mainWin.createnewCardItem(c);
                            counter++;
                        }
                    }
                    Message.Popup("Created " + counter + " Nominal cards from Tab Delimeted File", buttonSync);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while synching cards", ex.Message);
            }
        }

        /// <summary>
        /// Applies the chosen type string to every row currently selected in the grid and marks
        /// those rows for creation on sync. This is how "QuickBooks" cards become eligible for
        /// sync.
        /// </summary>
        private void comboBoxCardType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Catch some conditions
                if (comboBoxCardType.SelectedItem == null)
                    return;

                // Need to swap out values of the entities collection
                foreach (Cards c in dataGridControl1.SelectedItems)
                {
                    c.imported = true;
                    // The combo box items must be strings; any other item type makes this cast
                    // throw, and the catch reports it.
                    c.cardType = (String)comboBoxCardType.SelectedItem;

                }
            }
            catch (Exception ex)
            {
                // Shows the failure with the exception message instead of letting it escape the
                // event handler.
                Message.Show("Error in selection, please consider contacting Nominal support at support@vendor.example", ex.Message);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the sample file matching importType; any other value opens nothing.
        /// </summary>
        private void btnSample_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (importType == "QuickBooks")
                {
                    CommonFunctions.openSample("qb-names.TXT"); 
                }    
                else if (importType == "CFM")
                {
                    CommonFunctions.openSample("CFM_customers.txt");
                }
                else if (importType == "QuickBooksIIF")
                {
                    CommonFunctions.openSample("FullExport.IIF");
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while opening sample file", ex.Message);
            }
        }
    }
}
