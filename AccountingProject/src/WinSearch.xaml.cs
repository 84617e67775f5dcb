/*
 * Searches several accounting tables for a text and opens the matching record. executeSearch runs
 * one Firebird CONTAINING query per searchTerm and appends a searchRes for each hit to the results
 * collection bound to dataGrid1. It runs on load with the text given to the constructor and again
 * on each search event from the text box. Double-clicking a result reads its type and id. It then
 * either switches the main window to the matching tab or opens a dialog for that register entry,
 * ledger transaction, invoice or purchase.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;


namespace AccountingProject
{
    public partial class WinSearch : Window
    {
        /// <summary>
        /// Observable, so the grid refreshes as executeSearch adds rows; it is cleared at the start
        /// of every search.
        /// </summary>
        public ObservableCollection<searchRes> results = new ObservableCollection<searchRes>();


        /// <summary>
        /// Only stores the initial text; the search itself waits for Window_Loaded.
        /// </summary>
        public WinSearch(string src)
        {            
            InitializeComponent();
            dataGrid1.ItemsSource = results;
            searchTextBox1.Text = src;
            

        }

        private void searchTextBox1_Search(object sender, RoutedEventArgs e)
        {
            string search = searchTextBox1.Text;
            executeSearch(search);
        }


        /// <summary>
        /// Builds the detail text for a hit: one "NAME = value" line per column. Everything is then
        /// lowercased and each word capitalized, so a value ACME LTD shows as Acme Ltd.
        /// </summary>
        private string getKeyVal(FirebirdSql.Data.FirebirdClient.FbDataReader rdr)
        {
            string tmp="";
            for (int a =0 ; a<rdr.FieldCount;a++)          
                tmp += rdr.GetName(a) +" = "+  rdr[a].ToString()+ "\n" ;
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(tmp.ToLower());
        }



        public void executeSearch( string str)
        {
            try
            {
                // Each entry gets its own query, so a row matching several searched fields of its
                // table appears once per matching field. The last argument (Item, Card, Register,
                // ...) must match a case in dataGrid1_MouseDoubleClick.
                List<searchTerm> terms = new List<searchTerm>();

                terms.Add(new searchTerm("IT_ID", "IT_ID", "Item Id", "AS_ITEMS", "Item"));
                terms.Add(new searchTerm("IT_ID", "IT_NAME", "Item Name", "AS_ITEMS", "Item"));

                terms.Add(new searchTerm("CA_ID", "CA_ID", "Card Id", "AS_CARDS", "Card"));
                terms.Add(new searchTerm("CA_ID", "CA_NAME", "Card Name", "AS_CARDS", "Card"));
                terms.Add(new searchTerm("CA_ID", "CA_CONTACT", "Card Contact", "AS_CARDS", "Card"));

                terms.Add(new searchTerm("RG_ID", "RG_ID", "Registry Id", "AS_REGISTER", "Register"));
                terms.Add(new searchTerm("RG_ID", "RG_PAYEEPAYOR", "Registry Payee/er", "AS_REGISTER", "Register"));
                terms.Add(new searchTerm("RG_ID", "RG_MEMO", "Registry Memo", "AS_REGISTER", "Register"));
                terms.Add(new searchTerm("RG_ID", "RG_REFERENCE", "Registry Reference", "AS_REGISTER", "Register"));
                terms.Add(new searchTerm("RG_ID", "RG_TAGS", "Registry Tags", "AS_REGISTER", "Register"));

                terms.Add(new searchTerm("TX_ID", "TX_ID", "Tx Id", "AS_LEDGER", "Ledger"));
                terms.Add(new searchTerm("TX_ID", "TX_DETAILS", "Tx Details", "AS_LEDGER", "Ledger"));
                terms.Add(new searchTerm("TX_ID", "TX_REFERENCE", "Tx Reference", "AS_LEdGER", "Ledger"));
                terms.Add(new searchTerm("TX_ID", "TX_TAGS", "Tx Tags", "AS_LEdGER", "Ledger"));

                terms.Add(new searchTerm("SA_INVOICEID", "SA_INVOICEID", "Invoice Id", "AS_SALES", "Invoice"));
                terms.Add(new searchTerm("SA_INVOICEID", "SA_COMMENT", "Invoice Comment", "AS_SALES", "Invoice"));
                terms.Add(new searchTerm("SA_INVOICEID", "SA_GLMEMO", "Invoice Memo", "AS_SALES", "Invoice"));
                terms.Add(new searchTerm("SA_INVOICEID", "SA_TAGS", "Invoice Tags", "AS_SALES", "Invoice"));

                terms.Add(new searchTerm("PO_ID", "PO_ID", "Purchase Id", "AS_PURCHASES", "Purchase"));
                terms.Add(new searchTerm("PO_ID", "PO_COMMENT", "Purchase Comment", "AS_PURCHASES", "Purchase"));
                terms.Add(new searchTerm("PO_ID", "PO_GLMEMO", "Purchase Memo", "AS_PURCHASES", "Purchase"));
                terms.Add(new searchTerm("PO_ID", "PO_TAGS", "Purchase Tags", "AS_PURCHASES", "Purchase"));

                     

            
                using FirebirdSql.Data.FirebirdClient.FbCommand cmd = new FirebirdSql.Data.FirebirdClient.FbCommand
                    ("", globalvars.connection);
                results.Clear();
                // The text passes through globalvars.quote before being placed between single
                // quotes in each query.
                str = globalvars.quote(str);
                // Terms run in list order, so results appear grouped by table in that order.
                for (int a = 0; a < terms.Count; a++)
                {
                    searchTerm term = terms[a];
                    // CONTAINING is Firebird's case-insensitive substring test.
                    cmd.CommandText = "select * from " + term.table + " where " + term.field + " Containing '" +
                        str + "'";
                   
                    using FirebirdSql.Data.FirebirdClient.FbDataReader rdr = cmd.ExecuteReader();

                    while (rdr.Read())
                    {
                        // The hit's id comes from the term's id column and the shown text from its
                        // searched field; getKeyVal adds every column of the row.
                        results.Add(new searchRes(rdr[term.id].ToString(),
                            term.type, term.title, rdr[term.field].ToString(), getKeyVal(rdr)));
                    }
                }
            }
            catch (FirebirdSql.Data.FirebirdClient.FbException ex)
            {
                // Only Firebird errors are caught, and results found before the failing query stay
                // in the grid.
                Message.Show("Error while searching...\n", ex.Message);
            }
            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            executeSearch(searchTextBox1.Text);
            
        }

        /// <summary>
        /// A null event argument skips the source check. Otherwise only double-clicks whose
        /// original source is a TextBlock act; clicks elsewhere in the grid are ignored.
        /// </summary>
        private void dataGrid1_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e != null) 
                if (e.OriginalSource.GetType() != typeof(System.Windows.Controls.TextBlock))
                    return;
                        
            if (dataGrid1.SelectedItem == null) return;
            searchRes sr = (searchRes)dataGrid1.SelectedItem;            

            switch (sr.type)
            {
                // Item and Card hits only switch the main window to the full list tab; the hit's
                // id is not used.
                case "Item":
                    ((MainWindow)Application.Current.MainWindow).hideGrids();
                    ((MainWindow)Application.Current.MainWindow).loadItems();                   
                    ((MainWindow)Application.Current.MainWindow).tabItems.Visibility = Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).tabItems.IsSelected = true;
                    break;

                case "Card":
                    ((MainWindow)Application.Current.MainWindow).hideGrids();
                    ((MainWindow)Application.Current.MainWindow).loadCards(CardType.All);
                    ((MainWindow)Application.Current.MainWindow).tabCards.Visibility = Visibility.Visible;
                    ((MainWindow)Application.Current.MainWindow).tabCards.IsSelected = true;
                    break;
                case "Register":
                    RegisterTx rec = globalvars.loadRegisterById(Convert.ToInt32(sr.id));                            
                    // Deposit is checked first. An entry with a deposit opens the receive view;
                    // otherwise one with a withdrawal opens the spend view.
                    if (rec.deposit != 0)
                    {
                        WinSpend page = new WinSpend(RegisterType.Receive);
                        page.RegisterRecord = rec;           
                        page.RegisterRecord.UpdateWin(false);
                        page.button1.IsEnabled = false; // destoying functioanlity
                        page.ShowDialog();
                    }
                    else if (rec.withdrawal != 0)
                    {
                        WinSpend page = new WinSpend(RegisterType.Spend);
                        page.RegisterRecord = rec;
                        page.RegisterRecord.UpdateWin(false);
                        page.button1.IsEnabled = false; // destoying functioanlity
                        page.ShowDialog();
                    }
                    else
                    {
                        Message.Popup("Error: registry record has both withdrawl and deposit set to 0",dataGrid1);
                    }
                    break;
                case "Ledger":
                    // Ledger hits load all lines of the transaction by id and show them in
                    // WinLedger.
                    List<GLrecord> recs = GLedger.loadLedgerById(Convert.ToInt32(sr.id));
                    WinLedger page1 = new WinLedger();
                    page1.UpdateWin(recs, Convert.ToInt32(sr.id));
                    page1.button1.IsEnabled = false; // destoying functioanlity
                    page1.ShowDialog();
                    break;
                case "Invoice":
                    // Invoice and purchase hits open WinInvoice in the matching mode, and button1
                    // stays enabled there.
                    SaleRecord rec1 = globalvars.loadInvoiceById(Convert.ToInt32(sr.id));
                    WinInvoice page2 = new WinInvoice("INVOICE");
                    page2.InvoiceRecord = rec1;
                    page2.InvoiceRecord.UpdateWin(false);
                    page2.ShowDialog();
                    break;
                case "Purchase":
                    SaleRecord rec2 = globalvars.loadPurchaseById(Convert.ToInt32(sr.id));
                    WinInvoice page3 = new WinInvoice("PURCHASE");
                    page3.InvoiceRecord = rec2;
                    page3.InvoiceRecord.UpdateWin(false);
                    page3.ShowDialog();
                    break;
            }

        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
