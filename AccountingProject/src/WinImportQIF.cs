/*
 * Imports bank statement lines from QIF or OFX files into a bank-register table for the chosen
 * account, then reconciles them against that account's register transactions for the same date
 * range. Imported lines live in datagridContainer, which backs datagridrecords. Register entries
 * are shown in datagridRegister, and both grids are reloaded together when the account or the date
 * range changes. Each bank line's Number and ClearedStatus fields hold its reconciliation state,
 * set by auto match, drag-and-drop, ignore, clear, or by entering a new register, invoice/purchase
 * or transfer record, and each change is written back through setClearedStatus. Entered records
 * are remembered per payee in savedImports and the database, so later lines with the same or a
 * similar payee (ranked by Compute) are prefilled and routed by their tag prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;
using QifApi;
using System.Xml.Serialization;
using System.Xml.Linq;
using Xceed.Wpf.DataGrid;
using QifApi.Transactions;
using Xceed.Wpf.DataGrid.Views;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using System.Collections.ObjectModel;

namespace AccountingProject
{
    public partial class WinImportQIF : Window
    {
        /// <summary>
        /// Bank lines shown in datagridrecords. loadBankRegister clears and refills this same
        /// collection instead of replacing it, so the ItemsSource binding set in the constructor
        /// stays valid.
        /// </summary>
        ObservableCollection<BasicTransaction> datagridContainer = new ObservableCollection<BasicTransaction>();
        
        /// <summary>
        /// Payee text mapped to the register entry last saved for that payee. It is filled by
        /// loadImportsToMap and updated in memory by saveBasicToRegisterTx, and
        /// loadRegisterFromBasicTx reads it to prefill new records.
        /// </summary>
        Dictionary<String, RegisterTx> savedImports = new Dictionary<String, RegisterTx>();
        
        public WinImportQIF()
        {
            // Drag is enabled only from the register grid and drop only on the bank grid, so a
            // register entry can be dropped onto a bank line but not the other way round.
            this.InitializeComponent();
            datagridRegister.AllowDrag = true;
            datagridRegister.AllowDrop = false;
            datagridrecords.AllowDrop = true;
            datagridrecords.AllowDrag = false;
            dateRangeBank.dateRange = "This Month";
            this.datagridrecords.DragEnter += new DragEventHandler(datagridRecords_DragEnter);
            this.datagridrecords.Drop += new DragEventHandler(datagridRecords_DragDrop);
            datagridRegister.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(List_PreviewMouseLeftButtonDown);
            datagridRegister.PreviewMouseMove += new MouseEventHandler(List_MouseMove);

            // Columns are not generated automatically, so the grid shows only the columns defined
            // in its markup.
            datagridrecords.ItemsSource = this.datagridContainer;
            datagridrecords.AutoCreateColumns = false;

            // The payee map must be loaded before any auto-match, register, invoice or transfer
            // action, because those actions all look up savedImports.
            loadImportsToMap();
            globalvars.panelAnimation(this, "Reconcile Bank/Registry Transactions",
                                "Import a QIF file downloaded from your financial institution into your Nominal Bank Account\n" +
                                "Use this file in the reconcilation process",
                                "This form is used to import bank transactions and synchronise your bank account with your registry account",
                                "There is no direct account impact for this activity, unless you add spend/receive money transactions",
                                "The purpose is to double check your bank transactions with your account transactions\n" +
                                "You will need to check each of the bank transactions and make sure it exists on your account\nThen check each of the account transactions to make sure they appear on the bank list\n" +
                                "You should reconcile all differences", false);
        }
        /// <summary>
        /// Pointer position recorded on left-button press; List_MouseMove compares against it to
        /// decide when a drag has begun.
        /// </summary>
        Point startPoint;
        //user started dragging the row in datagridRegister
        private void List_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)

        {

            // Passing null measures the position relative to the window, which matches the
            // reference List_MouseMove uses, so the two points can be subtracted.
            startPoint = e.GetPosition(null);

        }     

        //user move row in datagridRegister
        private void List_MouseMove(object sender, MouseEventArgs e)

        {
            Point mousePos = e.GetPosition(null);

            Vector diff = startPoint - mousePos;

          
            // A drag starts only while the left button is held and the pointer has moved from
            // startPoint on both axes; a purely horizontal or purely vertical move does not start
            // one.
            if (e.LeftButton == MouseButtonState.Pressed && Math.Abs(diff.X) > 0 && Math.Abs(diff.Y) > 0)

            {

                DataGridControl listView = sender as DataGridControl;

                // With no selected register row there is nothing to carry, so no drag is started.
                if (listView.SelectedItem == null) return;

                // The selected register entry is placed in the drag data under the format name
                // "tx", which datagridRecords_DragDrop looks for.
                RegisterTx registeritem = (RegisterTx)listView.SelectedItem;

                // Initialize the drag & drop operation

                DataObject dragData = new DataObject("tx", registeritem);

                // DoDragDrop blocks until the drop finishes or is cancelled, and
                // datagridRecords_DragDrop runs inside this call.
                DragDrop.DoDragDrop(listView, dragData, DragDropEffects.Move);

            }

        }
        

        //dragging over datagridRecords, sets cursor icon
        private void datagridRecords_DragEnter(object sender, DragEventArgs e)
        {
            // Sets the cursor feedback shown over the bank grid; the drop handler does not read
            // this value.
            e.Effects = DragDropEffects.Link;
        }

        //datagridRecords receives/drops dragged record from datagridRegister, update cleared status and sets icon
        private void datagridRecords_DragDrop(object sender, DragEventArgs e)
        {
            // Drops that carry no "tx" payload, such as files or text from other sources, are
            // ignored.
            if (e.Data.GetDataPresent("tx"))
            {
                RegisterTx dragrecord = (RegisterTx)e.Data.GetData("tx");
                DataGridControl listView = sender as DataGridControl;
                // The hit test finds the visual element under the drop point, which is usually a
                // cell's inner text or border rather than the row itself.
                DependencyObject dep = VisualTreeHelper.HitTest(listView, e.GetPosition(listView)).VisualHit;

                if(dep == null) return;

                // Walks up the visual tree until it reaches the DataRow that holds the hit
                // element; a drop outside any row runs out of parents and returns without changes.
                while (dep.GetType() != typeof(DataRow))
                {
                    dep = VisualTreeHelper.GetParent(dep);
                    if (dep == null) return;
                }
                DataRow row = dep as DataRow;

                // Converts the row container back to its position in the grid's items; -1 means
                // the row is not one of the grid's item containers.
                int index = datagridrecords.GetIndexFromContainer(row);
                if (index == -1) return;
                                
                BasicTransaction record = (BasicTransaction)datagridrecords.Items[index];
                

                // Check amount difference
                if(dragrecord.deposit != Math.Abs(record.Amount) &&
                    dragrecord.withdrawal != Math.Abs(record.Amount))
                {
                    // The amounts are compared as absolute values. For example, a bank line of
                    // -50.00 against a register withdrawal of 50.00 matches without a prompt,
                    // while a bank line of -49.00 asks the user to confirm.
                    if (Message.ShowInfo("Registry amount is different from Bank amount\nManually match these records?", "Amount Mismatch", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                        return;
                }

                // The item is looked up again in the backing collection so that the change is made
                // on the element the grid is bound to.
                int index3 = datagridContainer.IndexOf(record);
                // "Manual:" followed by the register id lets datagridRecordSelectionChanged find
                // and select the linked register entry later. Setting Number to a non-empty value
                // excludes the line from auto match and from the Hide matched view.
                datagridContainer[index3].ClearedStatus = "Manual:" + dragrecord.id.ToString();
                datagridContainer[index3].Number = "Manual";

                // Persists the new status before the grid is refreshed to show it.
                setClearedStatus(datagridContainer[index3]);
                    
                datagridrecords.Items.Refresh();   
            }
        }

        /// <summary>
        /// Must be called after construction for the account list to be filled, because the
        /// constructor does not populate cbBankAccount.
        /// </summary>
        public void InitWin()
        {
            prepareWin();
        }

        private void prepareWin()
        {
            // Fills the account combo box and preselects the account named in the DefaultCheque
            // setting. If that name is not in the list, IndexOf returns -1 and nothing is
            // selected.
            cbBankAccount.ItemsSource = globalvars.getAccountCheque();
            cbBankAccount.SelectedIndex = cbBankAccount.Items.IndexOf(Util.setting["DefaultCheque"]);            
        }

        /// <summary>
        /// Parses a QIF file and replaces this account's stored bank lines with its transactions,
        /// then reloads the bank grid. Any failure is reported here and is not passed on to the
        /// caller.
        /// </summary>
        public void LoadRecordsfromQIFFile(string filename)
        {
            try
            {
                QifDom qDom = new QifDom();
                qDom.Import(filename);

                // The account id is looked up by the combo box text, so an account must be
                // selected before the call; buttonLoad_Click checks this.
                int accid = Convert.ToInt32(globalvars.accounts[cbBankAccount.SelectedItem.ToString()]);

                BankingHelpers.SaveBasicToTable(qDom.BankTransactions, accid,"QIF", false); // includes datatable delete and write                
                loadBankRegister();

                // The folder and the file's creation time are saved to settings only after a
                // successful import.
                Main.Default.LastQIFFolder = System.IO.Path.GetDirectoryName(filename);
                Main.Default.LastQIFTime = System.IO.File.GetCreationTime(filename);
                Main.Default.Save();
            }
            catch(Exception ex)
            {
                Message.Show("Error while trying to import QIF file\nPossible cause: invalid date\nmake sure that computer date format corresponds to the QIF date format", ex.Message);
            }
        }

        /// <summary>
        /// Reads an OFX file as XML, maps each STMTTRN element to a BasicTransaction, saves them
        /// for the selected account and reloads the bank grid. Exceptions are not caught here; when
        /// called from buttonLoad_Click they reach that method's error message.
        /// </summary>
        public void LoadRecordsfromOFXFile(string filename)
        {
            XElement xe = ImportOfx.toXElement(filename);
            string dateFormat = "yyyyMMddHHmmss";
            DateTime callDate;
            IEnumerable<BasicTransaction> RecordsEnumerable;

            // Determine the date format
            string sampleDate = xe.Descendants("STMTTRN").Select(c => c.Element("DTPOSTED").Value).FirstOrDefault();
            // The first DTPOSTED value decides the date format for every line. A 14-digit
            // timestamp parses as yyyyMMddHHmmss, while an 8-digit date fails that format and
            // falls back to yyyyMMdd. A file with no STMTTRN gives a null sample, which also
            // throws and selects yyyyMMdd.
            try{
                 callDate = DateTime.ParseExact(sampleDate, dateFormat, null);
            }catch (Exception e){
                dateFormat = "yyyyMMdd";
            }

            // Convert OXF XElement to Basic Transaction
            RecordsEnumerable =
            from c in xe.Descendants("STMTTRN")
            select new BasicTransaction()
            {
                // Any missing element here throws when the line is read. The OFX MEMO becomes the
                // payee, and FITID is kept in the memo with an "ID:" prefix. An empty Number marks
                // the line as not yet reconciled.
                Category = c.Element("TRNTYPE").Value,
                Amount = Decimal.Parse(c.Element("TRNAMT").Value, System.Globalization.NumberFormatInfo.InvariantInfo),
                Date = DateTime.ParseExact(c.Element("DTPOSTED").Value, dateFormat,null),
                Payee = c.Element("MEMO").Value,
                Memo = "ID:" + c.Element("FITID").Value,
                Number = ""
            };

            // Convert Enumerable to list
            List<BasicTransaction> Records = new List<BasicTransaction>();
            // Turns the deferred query into a list before saving, which is where parse errors in
            // any line surface.
            for (int i = 0; i < RecordsEnumerable.Count(); ++i)
            {
                BasicTransaction bit = RecordsEnumerable.ElementAt<BasicTransaction>(i);
                Records.Add(bit);
            }

            // Save to table
            int accid = Convert.ToInt32(globalvars.accounts[cbBankAccount.SelectedItem.ToString()]);
            // Uses the same save path as the QIF import, tagged "OFX" instead of "QIF".
            BankingHelpers.SaveBasicToTable(Records, accid, "OFX", false);
            
            // Update Interface
            loadBankRegister();

            // Stored under the same QIF settings keys as a QIF import, so both formats share the
            // last-used folder.
            Main.Default.LastQIFFolder = System.IO.Path.GetDirectoryName(filename);
            Main.Default.LastQIFTime = System.IO.File.GetCreationTime(filename);
            Main.Default.Save();
        }
   
        /// <summary>
        /// Asks for a QIF or OFX file and sends it to the matching parser according to its
        /// extension, ignoring case.
        /// </summary>
        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An account is required first, because both parsers look up the account id from
                // the selected item.
                if (cbBankAccount.SelectedItem == null)
                {
                    Message.ShowInfo("Please select bank account to associate records with");
                    return;
                }

                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

                Nullable<bool> result = true;
            
                dlg.FileName = "BankRecords"; // Default file name
                dlg.DefaultExt = ".qif"; // Default file extension
                dlg.Filter = "Quicken Interchange Format|*.qif|Open Financial Exchange|*.ofx"; // Filter files by extension

                // Show open file dialog box
                result = dlg.ShowDialog();

                // Process open file dialog box results
                if (result == true)
                {
                    // A chosen file whose name ends in neither qif nor ofx is silently ignored.
                    if(dlg.FileName.ToLower().EndsWith("qif")){
                        LoadRecordsfromQIFFile(dlg.FileName);
                    }
                    else if (dlg.FileName.ToLower().EndsWith("ofx"))
                    {
                        LoadRecordsfromOFXFile(dlg.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while importing QIF file", ex.Message);
            }
        }

        /// <summary>
        /// Reloads the register grid with the selected account's entries in the date range, and
        /// updates the balance and net-movement labels. It returns early without a connection, an
        /// account or a start date.
        /// </summary>
        private void loadRegister()
        {
            String df, dt;
            if (globalvars.connection == null || cbBankAccount.SelectedItem == null) return;

            if (dateRangeBank.dateFrom == null) return;

            df = dateRangeBank.dateFromStr;
            dt = dateRangeBank.dateToStr;

            DataGridCollectionViewSource cvs = new DataGridCollectionViewSource();

            // Turns on column auto-filtering, with And meaning that a row must pass the filters of
            // every column.
            cvs.AutoFilterMode = AutoFilterMode.And;
            cvs.DistinctValuesConstraint = DistinctValuesConstraint.All;
            cvs.AutoCreateItemProperties = true;

            BindingList<RegisterTx> reportRecords = DbAccess.LoadRegister(df, dt, (string)cbBankAccount.SelectedItem);

            cvs.Source = reportRecords;
            datagridRegister.ItemsSource = cvs.View;

            int accid = globalvars.convertAccountToId((String)cbBankAccount.SelectedItem);
            // The balance is read from the general ledger as at the end of the range, not summed
            // from the rows shown.
            lblBalance.Content = String.Format("{0:C}", GLedger.getAccountBalanceAtDate(accid, dateRangeBank.dateTo));
            
            decimal withdrawal = new Decimal(0), deposit = new Decimal(0);
            foreach (var x in reportRecords)
            {
                withdrawal += x.withdrawal;
                deposit += x.deposit;
            }
            // Net movement in the range is deposits minus withdrawals. For example, deposits of
            // 300.00 and withdrawals of 120.00 show 180.00.
            lblSummary.Content = String.Format("{0:C}", deposit - withdrawal);
        }

        /// <summary>
        /// Auto-matches each unreconciled bank line against every register row currently in the
        /// register grid, using date and amount.
        /// </summary>
        private void buttonMatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Main.Default.showTaskList7 = false;
                Main.Default.Save();

                if(cbBankAccount.SelectedItem == null){
                        Message.ShowInfo("Please select account to match to from the list");
                        return;
                }

                for (int i = 0; i < datagridContainer.Count; i++)
                {
                    BasicTransaction b = datagridContainer[i];

                    // Lines that already carry any state in Number (Match, Guess, Manual, Entered
                    // or Ignore) are skipped, so clearing a line is the way to re-run matching on
                    // it.
                    if (b.Number != "")
                        continue;

                    for (int j = 0; j < datagridRegister.Items.Count; j++)
                    {
                        RegisterTx reg = (RegisterTx)datagridRegister.Items[j];

                        // Both values are compared as full DateTime values, so any time-of-day
                        // difference makes them count as different dates.
                        if (reg.dt == b.Date)
                        {
                            // if its the same date theres a good chance thats its the same, BUT a good chance its a different transaction aswell
                            if( (b.Amount < 0 && (-b.Amount) == Convert.ToDecimal(reg.withdrawal)) ||     // Withdrawal
                                ((b.Amount > 0 && (b.Amount) == Convert.ToDecimal(reg.deposit))))         // Deposit
                            {
                                // A negative bank amount is compared with the register withdrawal
                                // and a positive one with the deposit; a zero amount never
                                // matches. For example, -80.00 on the same date as a withdrawal of
                                // 80.00 becomes "Matched:" with that register id.
                                datagridContainer[i].ClearedStatus = "Matched:" + reg.id.ToString();
                                datagridContainer[i].Number = "Match";

                                setClearedStatus(datagridContainer[i]);
                                datagridrecords.Items.Refresh();
                            }
                        }
                        else if (Math.Abs((reg.dt - b.Date).Days) < 7) // Find nearby records
                        {
                            if ((b.Amount < 0 && (-b.Amount) == Convert.ToDecimal(reg.withdrawal)) ||     // Withdrawal
                                ((b.Amount > 0 && (b.Amount) == Convert.ToDecimal(reg.deposit))))         // Deposit
                            {
                                // Guesses are appended, each ending in ";", so several candidates
                                // can build up in one status. The ";" is what
                                // datagridRecordSelectionChanged uses to skip guessed lines.
                                datagridContainer[i].ClearedStatus += "Guess:" + reg.id.ToString() + ";";
                                datagridContainer[i].Number = "Guess";
                                
                                setClearedStatus(datagridContainer[i]);
                                datagridrecords.Items.Refresh();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while matching bank records", ex.Message);
            }
        }

        /// <summary>
        /// Marks a bank line as reconciled to a newly created record with the given id, saves the
        /// status, and reloads the register grid so the new entry appears there.
        /// </summary>
        private void setEntered(string id, BasicTransaction reg )
        {
            reg.Number = "Entered";
            reg.ClearedStatus = "Entered:" + id;
            setClearedStatus(reg);

            // Update Interface
            datagridContainer[datagridContainer.IndexOf(reg)] = reg;
            datagridrecords.Items.Refresh();
            
            loadRegister();
        }

        #region Diff Algorithm

        /// <summary>
        /// Levenshtein edit distance: the smallest number of single-character insertions, deletions
        /// or substitutions that turns s into t. d[z, j] holds the distance between the first z
        /// characters of s and the first j characters of t. For example, "cat" to "cart" is 1 and
        /// "abc" to "xyz" is 3.
        /// </summary>
        public static int Compute(string s, string t)
        {
            int n = s.Length;
            int m = t.Length;
            int[,] d = new int[n + 1, m + 1];

            // Step 1
            if (n == 0)
            {
                // When one string is empty, the distance is the length of the other, because every
                // character must be inserted.
                return m;
            }

            if (m == 0)
            {
                return n;
            }

            // Step 2
            for (int z = 0; z <= n; d[z, 0] = z++)
            {
            }

            // The first row and column are distances from the empty prefix: d[z, 0] = z deletions
            // and d[0, z] = z insertions.
            for (int z = 0; z <= m; d[0, z] = z++)
            {
            }

            // Step 3
            for (int z = 1; z <= n; z++)
            {
                //Step 4
                for (int j = 1; j <= m; j++)
                {
                    // Step 5
                    int cost = (t[j - 1] == s[z - 1]) ? 0 : 1;

                    // Step 6
                    d[z, j] = Math.Min(
                        Math.Min(d[z - 1, j] + 1, d[z, j - 1] + 1),
                        d[z - 1, j - 1] + cost);
                }
            }
            // Step 7
            return d[n, m];
        }
        #endregion

        // Performed before opening Register Wizard
        private void loadRegisterFromBasicTx(BasicTransaction bas, out RegisterTx rg, out RegisterItem item)
        {
            // Builds a template register entry and a single line item for a bank line, taken from
            // the saved entry whose payee is closest to the bank line's payee.
            item = new RegisterItem();
            rg = new RegisterTx();

            // Find right entry (using string diff)
            string match = "";
            // An exact payee key is used directly. Otherwise every key is scored with Compute and
            // the lowest distance wins, with ties keeping the first key found. For example, payee
            // "SHOP 13" picks key "SHOP 12" (distance 1) over "STORE" (distance 5).
            if (savedImports.ContainsKey(bas.Payee))
            {
                match = bas.Payee;
            }
            else
            {
                // Every distance is below Int32.MaxValue, so with at least one saved key some key
                // is always chosen, however far it is from the payee.
                int maxdiff = Int32.MaxValue;
                foreach (var tx in savedImports.Keys)
                {
                    int diff = Compute(tx, bas.Payee);
                    if (diff < maxdiff)
                    {
                        maxdiff = diff;
                        match = tx;
                    }
                }
            }
            
            // if good match enough, retrieve register items, else create new items
            if (savedImports.ContainsKey(match))
            {
                rg = savedImports[match];
            }
            else
            {
                // Without a saved entry, the tax code comes from the DefaultTaxCode setting and
                // the other fields keep their new-object values.
                rg.paydetails = Util.setting["DefaultTaxCode"];
            }

            // Populate single register entry the transaction
            item.account = new StrTuple();
            item.account.str1 = rg.account;
            item.taxCode = rg.paydetails;
            // The line amount is always positive; the direction is decided later from the sign of
            // the bank amount.
            item.amount = Convert.ToDecimal(Math.Abs(bas.Amount));
            item.note = bas.Payee;
            // The bank date always replaces the saved entry's date.
            rg.dt = bas.Date;
        }

        // Copy reference instead of copy object (efficiency)
        private void loadImportsToMap()
        {
            savedImports = DbAccess.LoadImportKeywords();    
        }

        // Records bank transaction using register wizard
        private void recordRegister(BasicTransaction reg)
        {
            // Opens the spend/receive wizard prefilled from the bank line and the saved payee
            // template. On OK it marks the line Entered and saves the payee template.
            RegisterItem item;
            RegisterTx rg;
            loadRegisterFromBasicTx(reg, out rg, out item);
            
            RegisterType type;
            // A positive bank amount is money received and a negative one is money spent; zero is
            // rejected before any window opens.
            if (reg.Amount > 0)
            {
                type = RegisterType.Receive;
            }
            else if (reg.Amount < 0)
            {
                type = RegisterType.Spend;
            }
            else
            {
                Message.ShowInfo("Error: Bank transaction with 0 amount");
                return;
            }
            
            RegisterTx RegisterRecord;
            RegisterRecord = new RegisterTx();
            // The bank side is always the account selected on this form, whatever account the
            // saved template holds.
            RegisterRecord.account = cbBankAccount.Text;
            RegisterRecord.type = type;
            RegisterRecord.dt = rg.dt; // load date from loadregister
            RegisterRecord.tags = rg.tags;
            RegisterRecord.payeeor = rg.payeeor;
            RegisterRecord.details = rg.details;
            RegisterRecord.card = rg.card;

            // The prefilled line replaces only an existing first line; when the new record has no
            // lines, the item is not added.
            if(RegisterRecord.records.Count > 0) {
                RegisterRecord.records[0] = item;
            }
            RegisterRecord.updateTotals();
            
            WinSpend window = new WinSpend(RegisterRecord);
            Nullable<bool> dialogResult = window.ShowDialog();
            
            if (dialogResult == true)
            {
                setEntered(window.RegisterRecord.id.ToString(), reg);

                if (window.RegisterRecord.tags == null)
                    window.RegisterRecord.tags = "";
                // The REGISTER, prefix is what showAutoMatchDialog relies on to send later lines
                // for this payee back to the register wizard instead of the sale or transfer
                // dialogs.
                if (!window.RegisterRecord.tags.StartsWith("REGISTER,"))
                    window.RegisterRecord.tags = window.RegisterRecord.tags.Insert(0, "REGISTER,");
                
                // Save entered item to imports table
                saveBasicToRegisterTx(reg, window.RegisterRecord.records[0], window.RegisterRecord);
            }
        }

        /// <summary>
        /// Runs the register wizard once for each selected bank line, one dialog after another. An
        /// error in any of them stops the rest and is reported once.
        /// </summary>
        private void buttonRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {                
                Main.Default.showTaskList7 = false;
                Main.Default.Save();

                // When SelectedItems is null, the single SelectedItem is used instead.
                if (datagridrecords.SelectedItems != null)
                {
                    for (int i = 0; i < datagridrecords.SelectedItems.Count; i++)
                    {
                        recordRegister((BasicTransaction)datagridrecords.SelectedItems[i]);
                    }
                }
                else if (datagridrecords.SelectedItem != null)
                {
                    recordRegister((BasicTransaction)datagridrecords.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating register record", ex.Message);
            }           
        }

        // Save imported bank transaction
        private void saveBasicToRegisterTx(BasicTransaction bas, RegisterItem item, RegisterTx rg)
        {
            // Replaces the stored keyword entry for this payee, then updates the in-memory map so
            // later lookups in this window see it without reloading.
            try
            {
                // Card and account names are converted to ids for storage; item.account.str1 holds
                // the account name.
                int card_id = globalvars.convertCardToId(rg.card);
                int account_id = globalvars.convertAccountToId(item.account.str1);
            
                // Delete then Save to Imports Table
                DbAccess.DeleteImportKeyword(bas.Payee);
                DbAccess.InsertImportKeyword(bas, rg, account_id, card_id, item.taxCode);
            
                // Update list:
                rg.account = item.account.str1;            
                rg.paydetails = item.taxCode;
                // Indexer assignment adds the payee or overwrites its previous entry.
                savedImports[bas.Payee] = rg;
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving Basic Transaction to Register Transaction", ex.Message);
            }
        }

        /// <summary>
        /// Marks a bank line as Ignore so that auto match and the Hide matched filter treat it as
        /// handled.
        /// </summary>
        private void recordIgnore(BasicTransaction reg)
        {
            datagridContainer[datagridContainer.IndexOf(reg)].Number = "Ignore";
            datagridContainer[datagridContainer.IndexOf(reg)].ClearedStatus = "Ignore";
            setClearedStatus(datagridContainer[datagridContainer.IndexOf(reg)]);
            datagridrecords.Items.Refresh();
        }

        /// <summary>
        /// Applies Ignore to every selected bank line, or to the single selected line when
        /// SelectedItems is null.
        /// </summary>
        private void buttonIgnore_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Main.Default.showTaskList7 = false;
                Main.Default.Save();

                if (datagridrecords.SelectedItems != null)
                {
                    foreach (BasicTransaction b in datagridrecords.SelectedItems)
                    {
                        recordIgnore(b);
                    }
                }
                else if (datagridrecords.SelectedItem != null)
                {
                    recordIgnore((BasicTransaction)datagridrecords.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while ignoring record", ex.Message);
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Resets a bank line's Number and status to empty, which makes it eligible for auto match
        /// again and visible under Hide matched.
        /// </summary>
        private void recordClear(BasicTransaction reg)
        {
            datagridContainer[datagridContainer.IndexOf(reg)].Number = "";
            datagridContainer[datagridContainer.IndexOf(reg)].ClearedStatus = "";
            setClearedStatus(datagridContainer[datagridContainer.IndexOf(reg)]);
            datagridrecords.Items.Refresh();
        }

        /// <summary>
        /// Clears every selected bank line, or the single selected line when SelectedItems is null.
        /// </summary>
        private void buttonClear_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Main.Default.showTaskList7 = false;
                Main.Default.Save();

                if (datagridrecords.SelectedItems != null)
                {
                    foreach (BasicTransaction b in datagridrecords.SelectedItems)
                    {
                        recordClear(b);
                    }
                }
                else if (datagridrecords.SelectedItem != null)
                {
                    recordClear((BasicTransaction)datagridrecords.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while clearing record", ex.Message);
            }
        }

        /// <summary>
        /// Chooses the dialog for a bank line from the tags of its saved payee entry: SALE opens
        /// invoice/purchase, TRANSFER opens transfer, and anything else opens the register wizard.
        /// </summary>
        private void showAutoMatchDialog(BasicTransaction bank)
        {
            RegisterItem item;
            RegisterTx rg;
            loadRegisterFromBasicTx(bank, out rg, out item);

            // Null tags mean there is no saved entry to decide the record type, so the user is
            // asked to create one by hand.
            if (rg.tags == null)
            {
                Message.ShowInfo("No matched records found\nCreate a specific sale, register or transfer record");
                return;
            }
                        
            if(rg.tags.StartsWith("SALE"))
            {
                // Positive amounts become invoices and the rest become purchases.
                if (bank.Amount > 0) 
                    showInvoicePurchaseDialog(bank, "INVOICE");
                else
                    showInvoicePurchaseDialog(bank, "PURCHASE");
            }
            else if (rg.tags.StartsWith("TRANSFER"))
            {
                showTransferDialog(bank);
            }
            else
                recordRegister(bank);
        }

        // Create Invoice/Purchase on behalf of user (using existing record register)
        private void showInvoicePurchaseDialog(BasicTransaction bank, string type)
        {
            // Prefills a one-line invoice or purchase, marked as paid today from the bank account,
            // with the absolute bank amount. On OK it stores the chosen card, memo, tags and first
            // line back into the payee template.
            RegisterItem item;
            RegisterTx rg;
            loadRegisterFromBasicTx(bank, out rg, out item);

            WinInvoice window = new WinInvoice(type);
            // The window's default lines are removed so that the record holds only the single line
            // built below.
            window.InvoiceRecord.records.Clear();

            window.InvoiceRecord.paidTodayAccount = cbBankAccount.Text;
            window.InvoiceRecord.invoiceDate = bank.Date;
            window.InvoiceRecord.totalPaid = Math.Abs(bank.Amount); 
            window.InvoiceRecord.card = rg.card;
            window.InvoiceRecord.glmemo = rg.details;
            window.InvoiceRecord.tags = rg.tags;

            SaleItem itm = new SaleItem();
            // The line type "Other" with an empty item carries only a description, an account, an
            // amount and a tax code.
            itm.type = "Other";
            itm.item = "";
            itm.desc = item.note;
            itm.amount = Math.Abs(bank.Amount);
            itm.account.str1 = item.account.str1;
            itm.taxCode = item.taxCode;

            window.InvoiceRecord.records.Add(itm);
            window.InvoiceRecord.checkBoxTax = true;
            window.InvoiceRecord.updateTotals();

            Nullable<bool> dialogResult = window.ShowDialog();
            if (dialogResult == true)
            {
                // The bank line is marked Entered with the new invoice id before the template is
                // saved.
                setEntered(window.InvoiceRecord.invoiceid.ToString(), bank);

                rg.card = window.InvoiceRecord.card;
                
                if(window.InvoiceRecord.tags == null)
                        window.InvoiceRecord.tags = "";
                // The SALE, prefix makes showAutoMatchDialog choose this dialog for the payee next
                // time.
                if (!window.InvoiceRecord.tags.StartsWith("SALE,"))
                    window.InvoiceRecord.tags = window.InvoiceRecord.tags.Insert(0, "SALE,");
                rg.tags = window.InvoiceRecord.tags;
                
                rg.details = window.InvoiceRecord.glmemo;

                // The template keeps the first line as edited by the user, so the next import of
                // this payee is prefilled with it.
                item.note = window.InvoiceRecord.records[0].desc;
                item.account.str1 = window.InvoiceRecord.records[0].account.str1;
                item.taxCode = window.InvoiceRecord.records[0].taxCode;

                saveBasicToRegisterTx(bank, item, rg);
            }
        }

        /// <summary>
        /// Changing the account reloads both grids for the new account.
        /// </summary>
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                cbBankAccount.SelectedIndex = cbBankAccount.SelectedIndex;
                loadBankRegister();
                loadRegister();
            }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@helpdesk.example", ex.Message);
            }
        }
        
        /// <summary>
        /// Reloads the bank lines for the selected account and date range into datagridContainer
        /// and shows their signed total. It returns early without a connection or a start date.
        /// </summary>
        private void loadBankRegister()
        {
            String df, dt;
            if (globalvars.connection == null) return;
            if (dateRangeBank.dateFrom == null) return;
            
            df = dateRangeBank.dateFromStr;
            dt = dateRangeBank.dateToStr;
            
            List<BasicTransaction> reportRecords = DbAccess.LoadBasicTransactions(df, dt, (string)cbBankAccount.SelectedItem);
            // Hide matched keeps only lines whose Number is empty, which means lines in any
            // reconciliation state are hidden.
            if (cbHideMatched.IsChecked.Value)
                reportRecords = reportRecords.Where(s => String.IsNullOrEmpty(s.Number)).ToList();            
            
            datagridContainer.Clear();
            decimal total = new decimal(0);
            
            foreach (var a in reportRecords)
            {
                datagridContainer.Add(a);
                // The total adds signed amounts. For example, +200.00 and -75.00 give 125.00,
                // counting only the lines shown after filtering.
                total += a.Amount;

            }
            
            lblBankSummary.Content = String.Format("{0:C}", total);

        }

        /// <summary>
        /// Reloads both grids from the database.
        /// </summary>
        private void buttonRefreshBank_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                loadBankRegister();
                loadRegister();
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading bank transactions\n", ex.Message);
            }
        }

        // Update cleared status in both datagrid and table 
        private void setClearedStatus(BasicTransaction bt)
        {  
            // Writes the line's Number and status to the bank register table. Refreshing the grid
            // is left to the caller.
            DbAccess.UpdateBankRegister(bt);
        }

        /// <summary>
        /// Deletes all stored bank lines for the selected account in the current date range, after
        /// confirmation, then reloads the bank grid.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (globalvars.connection == null) return;
                if (dateRangeBank.dateFrom == null) return;

                if (cbBankAccount.SelectedItem == null)
                {
                  Message.ShowInfo("Bank account must be selected from list to be able to delete records");
                    return;
                }

                // The check uses the rows visible in the grid, so with Hide matched on and every
                // line matched, the delete is refused even though stored lines remain.
                if(datagridrecords.Items.Count == 0)
                {
                    Message.Popup("There are no records in table to delete", button1);
                    return;
                }

                // The count is every line DeleteBankRegister removes for the date range and
                // account, including lines hidden by "Hide matched".
                if(Message.ShowInfo("Are you sure you want to delete: " + DbAccess.LoadBasicTransactions(dateRangeBank.dateFromStr, dateRangeBank.dateToStr, (string)cbBankAccount.SelectedItem).Count +" records from Bank Register?", "Delete", MessageBoxButton.YesNo) !=  MessageBoxResult.Yes)
                    return;
                                    
                string df = dateRangeBank.dateFromStr;
                string dt = dateRangeBank.dateToStr;
                
                int accid = Convert.ToInt32(globalvars.accounts[(String)cbBankAccount.SelectedItem]);
            
                // Deletion is by date range and account id, not by the grid's selection.
                DbAccess.DeleteBankRegister(df, dt, accid);

                loadBankRegister();
            }
            catch (Exception ex)
            {
                Message.Show("Error while deleting bank transactions\n", ex.Message);
            }
        }
        

        //select matched register record on click
        private void datagridRecordSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            try
            {
                // Continues only when SelectedItems is null, in which case the single SelectedItem
                // is used.
                if (datagridrecords.SelectedItems != null) return;

                if (datagridrecords.SelectedItem == null) return;
                
                BasicTransaction bt = (BasicTransaction)datagridrecords.SelectedItem;
                
                // Only statuses of the form "Kind:id" carry a register id. Guesses hold
                // ";"-separated lists and are skipped, because they name more than one candidate.
                if (!bt.ClearedStatus.Contains(":")) return;
                if (bt.ClearedStatus.Contains(";")) return;     // Guess

                // Everything after the first ":" is parsed as the id. For example, "Matched:42"
                // gives 42; a non-numeric tail throws and is reported below.
                Int32 id = Convert.ToInt32(bt.ClearedStatus.Substring(bt.ClearedStatus.IndexOf(":") + 1));

                for (int i = 0; i < datagridRegister.Items.Count; i++)
                {
                    RegisterTx reg = (RegisterTx)datagridRegister.Items[i];
                    if (reg.id == id)
                    {
                        datagridRegister.SelectedItem = reg;
                        datagridRegister.BringItemIntoView(reg);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@helpdesk.example", ex.Message);
            }
        }
                
        /// <summary>
        /// A new date range reloads both grids so that they cover the same period.
        /// </summary>
        private void dateRangeBank_DateRangeChanged(object sender, RoutedEventArgs e)
        {
            loadBankRegister();
            loadRegister();
        }
        
        /// <summary>
        /// Exports the bank grid to an Excel XML file named with today's date, and opens it
        /// afterwards when the AutoOpenOnSave setting is true.
        /// </summary>
        private void buttonExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.FileName = "DownloadedTransactions-" + DateTime.Today.ToString("yyyy-MM-dd");
                dlg.DefaultExt = ".xml"; // Default file extension
                dlg.Filter = "Excel (.xml)|*.xml"; // Filter files by extension
                dlg.InitialDirectory = Util.setting["DefaultSaveFolder"];

                Nullable<bool> result = dlg.ShowDialog();
                
                if(result == true)
                {
                    // The export follows the grid's current rows, so lines hidden by Hide matched
                    // are left out.
                    datagridrecords.ExportToExcel(dlg.FileName);

                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave"]) == true)
                    {
                        // Open file
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(dlg.FileName) { UseShellExecute = true });
                    }
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error in export GL", ex.Message);
            }
            
        }
        
        private void datagridrecords_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a double-click on a cell's text opens the register wizard, so clicks on
            // headers, scroll bars or empty space do nothing. A null event argument skips the
            // check.
            if (e != null && e.OriginalSource.GetType() != typeof(TextBlock))
                return;
            buttonRegister_Click(sender, e);
        }

        /// <summary>
        /// Runs the tag-based dialog choice for every selected bank line, or for the single
        /// selected line when SelectedItems is null.
        /// </summary>
        private void buttonAutoMatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridrecords.SelectedItems != null)
                {
                    foreach (BasicTransaction record in datagridrecords.SelectedItems)
                    {
                        showAutoMatchDialog(record);
                    }
                }
                else if (datagridrecords.SelectedItem != null)
                {
                    showAutoMatchDialog((BasicTransaction)datagridrecords.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating auto match records", ex.Message);
            }
        }

        /// <summary>
        /// Opens an invoice for each positive selected line and a purchase for all others,
        /// including zero amounts.
        /// </summary>
        private void buttonInvoicePO_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Main.Default.showTaskList7 = false;
                Main.Default.Save();

                if (datagridrecords.SelectedItems != null)
                {
                    foreach (BasicTransaction record in datagridrecords.SelectedItems)
                    {
                        if (record.Amount > 0)
                            showInvoicePurchaseDialog(record, "INVOICE");
                        else
                            showInvoicePurchaseDialog(record, "PURCHASE");
                    }
                }
                else if (datagridrecords.SelectedItem != null)
                {
                    if(((BasicTransaction)datagridrecords.SelectedItem).Amount > 0 )
                        showInvoicePurchaseDialog((BasicTransaction)datagridrecords.SelectedItem, "INVOICE");
                    else
                        showInvoicePurchaseDialog((BasicTransaction)datagridrecords.SelectedItem, "PURCHASE");
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating invoice/po records", ex.Message);
            }
        }

        /// <summary>
        /// Prefills a transfer between the bank account and the saved template's account. On OK it
        /// marks the line Entered with the transfer's payment id and stores the other account in
        /// the payee template.
        /// </summary>
        private void showTransferDialog(BasicTransaction bank)
        {
            RegisterItem item;
            RegisterTx rg;
            loadRegisterFromBasicTx(bank, out rg, out item);

            WinTransfer window = new WinTransfer();
            window.InitWin();

            // Money in means the transfer comes from the template account into the bank, and money
            // out means it goes from the bank to the template account. The amount is shown as a
            // positive number in both cases; for example, -120.00 shows 120.00.
            if (bank.Amount > 0)
            {
                window.comboBoxAccount.Text = rg.account;
                window.comboBoxAccountDeposit.Text = cbBankAccount.Text;
                window.textAmount.Text = bank.Amount.ToString();
            }
            else
            {
                window.comboBoxAccount.Text = cbBankAccount.Text;
                window.comboBoxAccountDeposit.Text = rg.account;
                window.textAmount.Text = (-bank.Amount).ToString();
            }
            window.datePayment.SelectedDate = bank.Date;
            window.textMemo.Text = bank.Payee;
            
            Nullable<bool> dialogResult = window.ShowDialog();
            if (dialogResult == true)
            {
                setEntered(window.textPaymentId.Text, bank);

                // The template keeps whichever side is not the bank account, as the user left it
                // in the dialog.
                rg.account = bank.Amount > 0 ? window.comboBoxAccount.Text : window.comboBoxAccountDeposit.Text;
                
                if(rg.tags == null)
                        rg.tags = "";
                // The TRANSFER, prefix makes showAutoMatchDialog choose this dialog for the payee
                // next time.
                if (!rg.tags.StartsWith("TRANSFER,"))
                    rg.tags = rg.tags.Insert(0, "TRANSFER,");
                
                // Save entered item to imports table
                saveBasicToRegisterTx(bank, item, rg);
            }
        }
        
        /// <summary>
        /// Opens the transfer dialog for each selected line, or for the single selected line when
        /// SelectedItems is null.
        /// </summary>
        private void buttonTransfer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Main.Default.showTaskList7 = false;
                Main.Default.Save();

                if (datagridrecords.SelectedItems != null)
                {
                    foreach (BasicTransaction record in datagridrecords.SelectedItems)
                    {
                        showTransferDialog(record);
                    }
                }
                else if (datagridrecords.SelectedItem != null)
                {
                    showTransferDialog((BasicTransaction)datagridrecords.SelectedItem);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating invoice/po records", ex.Message);
            }
        }
        
        /// <summary>
        /// Checking or unchecking Hide matched only reapplies the filter to the bank grid; the
        /// register grid is unchanged.
        /// </summary>
        private void cbHideMatched_Checked(object sender, RoutedEventArgs e)
        {
            loadBankRegister();
        }

        private void cbHideMatched_Unchecked(object sender, RoutedEventArgs e)
        {
            loadBankRegister();
        }
        
    }
}
