/*
 * Lets the user search one of several database tables by a chosen column and operator, lists the
 * matches in a grid, and opens the matching record's form on double-click. Choosing a search type
 * in comboBox1_SelectionChanged sets the table and key column, then fills the field combo with
 * that table's columns read from Firebird's system tables. executeSearch builds a parameterised
 * where clause from the chosen operator and the search text and runs it on the shared
 * globalvars.connection. It adds each row to the results collection the grid is bound to, and
 * dataGrid1_MouseDoubleClick uses each result's type and id to load and show the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using FirebirdSql.Data.FirebirdClient;
using System.Collections.ObjectModel;
namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinAdvSearch.xaml
    /// </summary>
    public partial class WinAdvSearch : Window
    {

        /// <summary>
        /// The grid is bound to this collection, so adding or clearing entries updates the rows
        /// shown; executeSearch clears it at the start of each search.
        /// </summary>
        public ObservableCollection<searchRes> results = new ObservableCollection<searchRes>();   // stores the result from the search
        /// <summary>
        /// Set by comboBox1_SelectionChanged and joined into the select text by executeSearch;
        /// stays empty until a listed search type is chosen.
        /// </summary>
        private string selectedTable = "";  //currently selected table
        /// <summary>
        /// Key column selected first in each query; its value becomes searchRes.id, which the
        /// double-click handler converts to an int to load the record.
        /// </summary>
        string idField = "";
        public WinAdvSearch()
        {
            InitializeComponent();
            // Columns are built in code before the items source is bound, and their order (id,
            // type, field, value) is what Window_SizeChanged relies on when it indexes Columns[0]
            // to Columns[3].
            setGrid();

            dataGrid1.ItemsSource = results;
        }
        private void setGrid()
        {

            DataGridTextColumn dgtcid = new DataGridTextColumn();

            DataGridTextColumn dgtctype = new DataGridTextColumn();
            DataGridTextColumn dgtcfield = new DataGridTextColumn();

            DataGridTextColumn dgtcvalue = new DataGridTextColumn();

            // Binding paths match the property names of searchRes; a mismatched path leaves the
            // column blank rather than throwing.
            dgtcid.Binding = new Binding("id");

            dgtctype.Binding = new Binding("type");
            dgtcfield.Binding = new Binding("field");
            dgtcvalue.Binding = new Binding("value");

            dgtcid.Width = 30;

            dgtctype.Width = 60;
            dgtcfield.Width = 100;
            // Auto is only the starting width; Window_SizeChanged replaces it with a fixed width
            // that fills the rest of the grid.
            dgtcvalue.Width = new DataGridLength(2, DataGridLengthUnitType.Auto);

            dgtcid.Header = "Id";
            dgtctype.Header = "Type";
            dgtcfield.Header = "Field";
            dgtcvalue.Header = "Value";

            dataGrid1.Columns.Add(dgtcid);

            dataGrid1.Columns.Add(dgtctype);
            dataGrid1.Columns.Add(dgtcfield);
            dataGrid1.Columns.Add(dgtcvalue);
        }

        private void searchTextBox1_Search(object sender, RoutedEventArgs e)
        {
            // Raised by the search box's Search event; the box's text is handed to executeSearch.
            string searchtext = ((UIControls.SearchTextBox)sender).Text;
            executeSearch(searchtext);
        }
        public void executeSearch(string str)
        {
            // The command starts with empty text so parameters can be added while the operator is
            // examined; CommandText is set only once the where clause is known.
            FbCommand comm = new FbCommand("", globalvars.connection);
            try
            {
                results.Clear();
                // cbField items are created by comboBox1_SelectionChanged, and each Tag holds a
                // tuple of the raw column name and its Firebird field type code.
                ComboBoxItem sellctemp = (ComboBoxItem)cbField.SelectedItem;                    // get the selected field
                Tuple<string, string> d = (Tuple<string, string>)sellctemp.Tag;   // get tuple from tag

                // Trim removes padding, since Firebird's system tables store names in fixed-width
                // CHAR columns.
                string selectedFieldName = d.Item1.Trim();

                string strselect = searchTextBox1.Text;                          // get the text from the search input
                string strq = "";                                               // construct search string such as "select tx_id from as_ledger where tx_description=@p0"
                // Each case builds the where clause and adds its parameters; index -1 (no operator
                // chosen) returns before any query runs, leaving the just-cleared results empty.
                switch (cbOperator.SelectedIndex)
                {
                    case -1: { return; }
                    case 0:  // equals
                        strq = " where " + selectedFieldName + "=@p0";
                        comm.Parameters.AddWithValue("@p0", strselect); break;
                    case 1:  // not equals
                        strq = " where " + selectedFieldName + "!=@p0";
                        comm.Parameters.AddWithValue("@p0", strselect); break;
                    case 2:                // contains 
                        // CONTAINING is Firebird's case-insensitive substring test, so "ven"
                        // matches "Seven".
                        strq = " where " + selectedFieldName + " Containing @p0";
                        comm.Parameters.AddWithValue("@p0", strselect); break;
                    case 3:                // is
                        {
                            // all items are seperated by ,
                            string[] items = strselect.Split(',');
                            // For input "3,7,12" this yields parameters @p0, @p1, @p2 with values
                            // "3", "7", "12" and the clause " where COL in (@p0,@p1,@p2)"; each
                            // item is passed exactly as typed.
                            List<string> paramNames = new List<string>();
                            for (int n = 0; n < items.Length; n++)
                            {
                                paramNames.Add("@p" + n);
                                comm.Parameters.AddWithValue("@p" + n, items[n]);
                            }
                            strq = " where " + selectedFieldName + " in (" + string.Join(",", paramNames) + ")";
                            break;
                        }
                    case 4:                // between
                        {
                            // Between needs two bounds; without a comma the user is shown the
                            // expected format and nothing is queried.
                            if (strselect.IndexOf(',') == -1)
                            {
                                Message.Popup("Please use the <#>,<#> when seaching using the between operator\n", (Control)this.cbSearchType); return;
                            }
                            // Splits at the first comma: "10,20" gives @p0 "10" and @p1 "20",
                            // while "1,2,3" gives @p1 "2,3".
                            string stra = strselect.Substring(0, strselect.IndexOf(','));
                            string strb = strselect.Substring(strselect.IndexOf(',') + 1);
                            comm.Parameters.AddWithValue("@p0", stra);
                            comm.Parameters.AddWithValue("@p1", strb);
                            strq = " where " + selectedFieldName + " between @p0 and @p1"; break;
                        }


                }
                // Table and column names cannot be SQL parameters, so they are joined into the
                // text; e.g. Ledger, TX_DESCRIPTION and equals give "select TX_ID,TX_DESCRIPTION
                // from as_ledger where TX_DESCRIPTION=@p0". The id column comes first because the
                // read loop reads by position.
                comm.CommandText = "select " + this.idField + "," + selectedFieldName + " from " + selectedTable + strq;
                FbDataReader reader = comm.ExecuteReader();

                while (reader.Read())
                {

                    // Each row becomes a searchRes holding the id, the chosen search type, the
                    // field's display name from the combo, and the found value; the type string is
                    // what the double-click handler switches on.
                    this.results.Add(new searchRes(reader[0].ToString(), (string)this.cbSearchType.SelectedValue, (string)sellctemp.Content, reader[1].ToString()));
                }
            }
            catch (FbException e)
            {
                // A value the database cannot convert to the column's type, such as text in a
                // numeric column or a bad between bound, raises an FbException and ends here with
                // a popup.
                Message.Popup("Make sure the search string is appropriate for the column you're searching in\n", (Control)this.cbSearchType);
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.cbSearchType.SelectedIndex = 0;
            // Index 2 is the Containing case in executeSearch, so the default search is a
            // substring match.
            this.cbOperator.SelectedIndex = 2;
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The value column takes what is left of the grid: a 600-wide grid with columns of 30,
            // 60 and 100 gives 600 - 190 - 25 = 385.
            int cumwidth = 0;
            // set the size of the value column to fill the rest of the grid
            cumwidth += (int)dataGrid1.Columns[0].ActualWidth;

            cumwidth += (int)dataGrid1.Columns[1].ActualWidth;
            cumwidth += (int)dataGrid1.Columns[2].ActualWidth;
            dataGrid1.Columns[3].Width = dataGrid1.ActualWidth - cumwidth - 25;
        }

        private void dataGrid1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only double-clicks on a cell's TextBlock open a record, so clicks on headers,
            // scrollbars or empty space are ignored; a null e skips this check.
            if (e != null && e.OriginalSource.GetType() != typeof(TextBlock))
                return;

            if (dataGrid1.SelectedItem == null) return;

            searchRes sr = (searchRes)dataGrid1.SelectedItem;

            // The search type text stored on the result picks the action; a type not listed falls
            // to default and does nothing.
            switch (sr.type)
            {
                
                // Item and Card results do not open the single record; they switch the main window
                // to its tab with the full list.
                case "Item":
                    {
                        ((MainWindow)Application.Current.MainWindow).hideGrids();
                        ((MainWindow)Application.Current.MainWindow).loadItems();
                        ((MainWindow)Application.Current.MainWindow).tabItems.Visibility = Visibility.Visible;
                        ((MainWindow)Application.Current.MainWindow).tabItems.IsSelected = true;
                        break;
                    }
                case "Card":
                    {
                        ((MainWindow)Application.Current.MainWindow).hideGrids();
                        ((MainWindow)Application.Current.MainWindow).loadCards(CardType.All);
                        ((MainWindow)Application.Current.MainWindow).tabCards.Visibility = Visibility.Visible;
                        ((MainWindow)Application.Current.MainWindow).tabCards.IsSelected = true;
                        break;
                    }
                case "Register":
                    {
                        // The register record's amounts pick the form: a nonzero deposit opens it
                        // as Receive, otherwise a nonzero withdrawal opens it as Spend.
                        RegisterTx rt = globalvars.loadRegisterById(Convert.ToInt32(sr.id));
                        if (rt.deposit != 0)
                        {
                            WinSpend qs = new WinSpend(RegisterType.Receive);

                            qs.RegisterRecord = rt;
                            qs.RegisterRecord.UpdateWin(false);
                            ((Button)qs.button1).IsEnabled = false;
                            qs.ShowDialog();
                        }
                        else if (rt.withdrawal != 0)
                        {
                            WinSpend qs = new WinSpend(RegisterType.Spend);

                            qs.RegisterRecord = rt;
                            qs.RegisterRecord.UpdateWin(false);
                            ((Button)qs.button1).IsEnabled = false;
                            qs.ShowDialog();
                        }
                        else
                        {
                            Message.Popup("Error:registry record has both withdrawl and deposit set to 0", dataGrid1); ;
                        }
                        
                        break;
                    }
                case "Ledger":
                    {
                        // A ledger transaction can have several lines, so every GL record for the
                        // id is loaded and passed to the ledger window along with the id.
                        List<GLrecord> glr = GLedger.loadLedgerById(Convert.ToInt32(sr.id));
                        WinLedger wgl = new WinLedger();
                        wgl.UpdateWin(glr, Convert.ToInt32(sr.id));
                        ((Button)wgl.button1).IsEnabled = false;
                        wgl.ShowDialog();
                        break;
                    }
                case "Invoice":
                    {
                        SaleRecord sr2 = globalvars.loadInvoiceById(Convert.ToInt32(sr.id));
                        
                        // Invoices and purchases share WinInvoice; the string passed selects the
                        // mode, and each record comes from its own loader.
                        WinInvoice wgl = new WinInvoice("INVOICE");
                        wgl.InvoiceRecord = sr2;
                        wgl.InvoiceRecord.UpdateWin(false);
                        wgl.ShowDialog();
                        break;
                    }
                case "Purchase":
                    {
                        SaleRecord sr2 = globalvars.loadPurchaseById(Convert.ToInt32(sr.id));
                                            WinInvoice wgl = new WinInvoice("PURCHASE");
                        wgl.InvoiceRecord = sr2;
                        wgl.InvoiceRecord.UpdateWin(false);
                        wgl.ShowDialog();
                        break;
                    }
                default: { return; }
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region private string Uppercase(string s)
        private string Uppercase(string s)
        {
            if (String.IsNullOrEmpty(s)) return string.Empty;
            // Capitalises only the first character, so "description" becomes "Description"; null
            // or empty input returns an empty string.
            return Char.ToUpper(s[0]) + s.Substring(1);
        }
        #endregion

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The search type's text picks the table and key column; a value not listed keeps
                // the previous table and key column.
                switch ((string)this.cbSearchType.SelectedValue)      // change the soruce table for the search
                {
                    case "Invoice": { selectedTable = "as_sales"; idField = "SA_INVOICEID"; break; }
                    case "Register": { selectedTable = "as_register"; idField = "RG_ID"; break; }
                    case "Ledger": { selectedTable = "as_ledger"; idField = "TX_ID"; break; }
                    case "Purchase": { selectedTable = "as_purchases"; idField = "PO_ID"; break; }
                }
                // now get all the collumn names for this table;
                try
                {
                    // Reads the table's column names and type codes from Firebird's
                    // RDB$RELATION_FIELDS and RDB$FIELDS, joined on the field source; the table
                    // name is upper-cased because Firebird stores unquoted names in upper case.
                    string qry = "select RF.RDB$FIELD_NAME,RDB$FIELD_TYPE from RDB$RELATION_FIELDS RF,RDB$FIELDS F where F.RDB$FIELD_NAME=RF.RDB$FIELD_SOURCE and RDB$RELATION_NAME='" + selectedTable.ToUpper() + "'";
                    FbCommand comm = new FbCommand(qry, globalvars.connection);
                    FbDataReader reader = comm.ExecuteReader();
                    // The list is cleared only after the query has run, so a failing query leaves
                    // the previous field list in place.
                    this.cbField.Items.Clear();
                    while (reader.Read())
                    {
                        ComboBoxItem newcb = new ComboBoxItem();
                        // The raw, padded name is kept for the query, and executeSearch trims it
                        // before use.
                        newcb.Tag = new Tuple<string, string>(reader[0].ToString(), reader[1].ToString());  // tuple contains field name and field type

                        string fieldname = reader[0].ToString().ToLower();
                        // Builds the display name: "TX_DESCRIPTION " is lower-cased, loses its
                        // "tx_" prefix and becomes "Description " after Uppercase, and the next
                        // line trims the padding.
                        fieldname = Uppercase(fieldname.Replace("tx_", "").Replace("sa_", "").Replace("po_", "").Replace("rg_", ""));
                        newcb.Content = fieldname.Trim();
                        
                        this.cbField.Items.Add(newcb);

                    }
                    cbField.SelectedIndex = 0;  // select first entry
                }
                catch (FbException fb)
                {
                    // Database errors from the column query show the driver's message; other
                    // exceptions reach the outer handler.
                    Message.Show("Error in advanced search:", fb.Message);
                }
            }
            catch (Exception e1) { Message.Show("Error in selection, please consider contacting Ledgerly support at support@ledgerly.example", e1.Message); }
        }
    }
}
