/*
 * Lets a user load nominal ledger rows from an Excel XML spreadsheet, check them, and post them to
 * the ledger. Load parses the file into a list of GLrecord held in itemsImported and shows that
 * list in the grid. Validate and Sync both read the same list without reloading it, so Load must
 * run first or they see an empty list. Both split the list into runs of consecutive rows that
 * share one id and hand each run to GLedger. Sync also gets a fresh transaction id for every run.
 * The load, validate and sync handlers report errors through Message instead of letting them
 * escape.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Xceed.Wpf.DataGrid;  
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinImportGLNominal.xaml
    /// </summary>
    public partial class WinImportGLNominal : Window
    {
        /// <summary>
        /// Records from the last load that parsed without error. The list is replaced only when a
        /// load succeeds and is empty until then, so Validate and Sync process nothing before a
        /// file is loaded.
        /// </summary>
        private List<GLrecord> itemsImported = new List<GLrecord>();

        public WinImportGLNominal()
        {
            InitializeComponent();
        }


        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.DefaultExt = ".xml"; // Default file extension
                dlg.Filter = "Excel(.xml)|*.xml"; // Filter files by extension           
                bool? result = dlg.ShowDialog();                
                // A cancelled dialog leaves the current list and grid untouched.
                if (result == false)
                {
                    return;
                }
                // GetItemsFromFile catches its own errors and returns null on failure, so a bad
                // row leaves the previous list in the grid.
                List<GLrecord> loaded = GetItemsFromFile(dlg.FileName);
                if (loaded == null)
                {
                    return;
                }
                // The field and the grid source are set together, so the grid shows exactly the
                // list that Validate and Sync will process.
                itemsImported = loaded;
                dataGridControl1.ItemsSource =  itemsImported;
                Message.Popup("Loaded " + itemsImported.Count + " records from " + dlg.FileName, button1);               
            }
            catch (Exception ex1)
            {
                Message.Show("Error while loading Nominal excel", ex1.Message);
            }
        } 


        /// <summary>
        /// Reads the SpreadsheetML file and turns each non-header row of the worksheet named Sheet1
        /// into a GLrecord. It returns an empty list when Sheet1 is absent, which the caller still
        /// accepts and shows as zero records. It returns null when any step throws, so one bad cell
        /// rejects the whole file.
        /// </summary>
        private List<GLrecord> GetItemsFromFile(string filename)
        {
            List<GLrecord> itemsimported = null;
            try
            {
                itemsimported = new List<GLrecord>();
                XDocument xdoc = XDocument.Load(filename);
                XNamespace workbookNameSpace = "urn:schemas-microsoft-com:office:spreadsheet";

                // A matching worksheet without a Name attribute makes Attribute return null, and
                // the Value access then throws into the catch.
                var sheet1 = xdoc.Elements(workbookNameSpace + "Workbook").Elements(workbookNameSpace + "Worksheet").Where(w => w.Attribute(workbookNameSpace + "Name").Value.Equals("Sheet1"));
                List<XElement> xsheet1list = sheet1.ToList();
                if (xsheet1list.Count() <= 0)
                {
                    Message.Show("Worksheet Sheet1 could not be found","");
                    return itemsimported;
                }
                // If several worksheets are named Sheet1, only the first one is read.
                XElement xsheet1 = xsheet1list[0];
                // Every Row is considered. A row whose first cell reads exactly Tx Date is treated
                // as the header and skipped, and a row with no cells throws at that check.
                foreach (var eventMember in xsheet1.Elements(workbookNameSpace + "Table").Elements(workbookNameSpace + "Row"))
                {

                    // Skip the Header label
                    if (eventMember.Elements().ToList()[0].Value != "Tx Date")
                    {                    
                        // Cells are taken by position: 0 date, 1 id, 2 account, 3 details, 4
                        // reference, 5 debit, 6 credit, 7 source, 8 tags. A row with fewer than
                        // nine cells throws an index error and fails the import.
                        GLrecord item = new GLrecord();
                        // Date and decimal text is parsed with the current culture, so the same
                        // file can read differently under other regional settings.
                        item.date = Convert.ToDateTime(eventMember.Elements().ToList()[0].Value);
                        item.id = Convert.ToInt32(eventMember.Elements().ToList()[1].Value);
                        item.account = eventMember.Elements().ToList()[2].Value;
                        item.details = eventMember.Elements().ToList()[3].Value;
                        item.reference = eventMember.Elements().ToList()[4].Value;
                        item.debit= Convert.ToDecimal(eventMember.Elements().ToList()[5].Value);
                        item.credit = Convert.ToDecimal(eventMember.Elements().ToList()[6].Value);
                        item.source = eventMember.Elements().ToList()[7].Value;
                        item.tags = eventMember.Elements().ToList()[8].Value;
                        itemsimported.Add(item);
                    }
                }
            }
            catch (Exception ex1)
            {
                Message.Show("Error while importing records, please make sure you use Nominal ledger export format (Excel xml)", ex1.Message);
                // Rows parsed before the failure are discarded.
                itemsimported = null;
            }
            return itemsimported;
        }

        /// <summary>
        /// Asks for confirmation, then passes each run of consecutive same-id records, with the
        /// run's first date, to GLedger.validateLedgerRecord. It shows nothing on success, and an
        /// exception from any run stops the remaining runs.
        /// </summary>
        private void buttonValidate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string msgNotSelected = "Validate all transactions?";
                string msgSelected = "Transactions validate";
                MessageBoxResult boxResult = Message.ShowInfo(msgNotSelected, msgSelected, MessageBoxButton.YesNo);
                if (boxResult != MessageBoxResult.Yes)
                {
                    return;
                }

                int processcount = 0;
                int currentid=0;
                // Seeding currentid with the first record's id makes the first item join the first
                // run instead of closing an empty one.
                if (itemsImported.Count > 0)
                    currentid = itemsImported[0].id;
                List<GLrecord> glentries = new List<GLrecord>();
                foreach (GLrecord item in itemsImported)
                {

                    // A run ends at any change of id, so rows of one transaction must be
                    // contiguous. For example, ids 5,5,7,5 form three runs, [5,5], [7] and [5],
                    // not two.
                    if (item.id == currentid)
                    {
                        glentries.Add(item);
                    }
                    else
                    {
                        if (glentries.Count == 0)
                            continue;
                        string strDt = glentries[0].date.ToString("dd.MM.yyyy");
                        GLedger.validateLedgerRecord(glentries, glentries[0].date);
                        glentries.Clear();
                        currentid = item.id;
                        glentries.Add(item);
                        processcount++;
                    }
                }
                // The loop only flushes a run when a different id appears, so the final run is
                // handled here.
                if (glentries.Count > 0)
                {
                   GLedger.validateLedgerRecord(glentries, glentries[0].date);
                   processcount++;               
                }

            }
            catch (Exception ex1)
            {
                Message.Show("Error while validating Nominal excel", ex1.Message);
            }
        }

        /// <summary>
        /// Uses the same confirmation and run grouping as Validate, but inserts each run as one
        /// ledger entry. Tags, date, details and reference come from the run's first record, and
        /// the constant GL is passed as the last argument.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string msgNotSelected = "Are you sure you want to import all transactions into Nominal ledger?";
                string msgSelected = "Transactions import";
                MessageBoxResult boxResult = Message.ShowInfo(msgNotSelected, msgSelected, MessageBoxButton.YesNo);
                if (boxResult != MessageBoxResult.Yes)
                {
                    //don't import data
                    return;
                }

                int processcount = 0;
                int currentid = 0;
                List<GLrecord> glentries = new List<GLrecord>();
                if (itemsImported.Count > 0)
                    currentid = itemsImported[0].id;             
                foreach (GLrecord item in itemsImported)
                {                   
                    if (item.id == currentid)
                    {
                        glentries.Add(item);
                    }
                    else
                    {
                        if (glentries.Count == 0)
                            continue;
                        // The transaction number passed comes from GLedger, not from the file's id
                        // column, which only decides grouping.
                        int newTransid = GLedger.getTransactionId();
                        GLedger.insertLedgerRecord(glentries[0].tags, glentries, glentries[0].date, newTransid.ToString(),
                         glentries[0].details, glentries[0].reference, "GL");
                        glentries.Clear();
                        currentid = item.id;
                        glentries.Add(item);
                        processcount++;
                    }
                }
                // The final run is never flushed inside the loop, so it is inserted here.
                if (glentries.Count > 0)
                {
                    int newTransid = GLedger.getTransactionId();
                    GLedger.insertLedgerRecord(glentries[0].tags, glentries, glentries[0].date, newTransid.ToString(),
                     glentries[0].details, glentries[0].reference, "GL");
                    processcount++;
                }
                // processcount counts runs, not rows; ids 5,5,7 report 2. An exception midway
                // skips this popup, and this code does not undo the runs already inserted.
                Message.Popup("Imported " + processcount + " Nominal transactions from excel file", buttonSync);

                
            }
            catch (Exception ex1)
            {
                Message.Show("Error while synching Nominal excel", ex1.Message);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
