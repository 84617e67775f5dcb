using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Serialization;
using FirebirdSql.Data.FirebirdClient;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Settings;
using Xceed.Wpf.DataGrid.Views;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for ReportSimpleSQLX.xaml
    /// </summary>
    public partial class ReportSimpleSQLX : Window
    {
        /// <summary>
        /// Native call that brings the given window to the front. Window_Deactivated uses it from a
        /// background worker to pull this report back in front once.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(
            IntPtr hWnd,
            bool fAltTab
        );

        /// <summary>
        /// Query text run by runReportSimple for every repKey without its own builder. It may
        /// contain the markers #STARTDT# and #ENDDT#, which are replaced only when both are
        /// present, and ##RG_TAGS##, ##SA_TAGS## or ##PO_TAGS##, which are replaced with a tag
        /// filter.
        /// </summary>
        public string SQLquery = "";
        public string repDescription = "";
        /// <summary>
        /// Chooses the builder in runReport and the double-click action. It also names the settings
        /// files (repKey.xml, repKey.header.xml) and the scheduled export (repKey.xps), so two
        /// reports that share a key share saved layouts.
        /// </summary>
        public string repKey = "";
        /// <summary>
        /// Set once from the constructor argument. When true, the window starts minimized, and each
        /// activation exports the grid to XPS and then closes the window.
        /// </summary>
        private bool _scheduled;
        /// <summary>
        /// Accounts the report is limited to. With exactly one entry the account picker shows it,
        /// or shows its first item when the entry is 0. With several entries the picker is hidden
        /// and runReportAccountTx filters on all of them. With none, the saved date range is
        /// restored on activation.
        /// </summary>
        public List<int> accountId = new List<int>();
        /// <summary>
        /// Tags checked in the tag dialog. buttonTags_Click rebuilds this list and
        /// runReportSimple(true) turns it into LIKE parameters.
        /// </summary>
        private List<string> tags = new List<string>();
        /// <summary>
        /// When false, the date range control is hidden, and runReport fills the header's dates
        /// text from dateSingle instead of from the range.
        /// </summary>
        public bool useDateRange = false;
        /// <summary>
        /// True until the first deactivation or the first row double-click. While true,
        /// Window_Deactivated brings this window back to the front one time.
        /// </summary>
        private bool first = true;

        /// <summary>
        /// Passing scheduled as true makes the window run unattended: it is minimized at once and
        /// closes after its first activation has exported the report.
        /// </summary>
        public ReportSimpleSQLX(bool scheduled = false)
        {
            InitializeComponent();
            // The setter stores the object in the reportSettingsKey resource, which only exists
            // after InitializeComponent. A fresh instance is set here so that the title and date
            // defaults in Window_Activated have an object to write to even when no header file
            // exists.
            reportSettings = new ReportSettings();
            _scheduled = scheduled;
            if (_scheduled)
            {
                WindowState = WindowState.Minimized;
            }
            ((INotifyCollectionChanged)dataGridRep.VisibleColumns).CollectionChanged +=
                MainWindow_CollectionChanged;
        }

        /// <summary>
        /// Runs on every activation, not only the first. Each time the window regains focus, the
        /// account list is refilled, the saved settings are reloaded and the report runs again.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            try
            {
                // The bank balance report lists only cheque accounts, and it starts on the account
                // named in the DefaultCheque setting.
                if (repKey == "repBankBalance")
                {
                    comboBoxAccounts.ItemsSource = globalvars.getAccountCheque();
                    comboBoxAccounts.Text = Util.setting["DefaultCheque"];
                }
                else
                {
                    comboBoxAccounts.ItemsSource = globalvars.getAccountDetails();
                }
                // Exactly one account: select it by name, or select the first list entry when its
                // id is 0.
                if (accountId.Count == 1)
                {
                    if (accountId[0] != 0)
                        comboBoxAccounts.Text = globalvars.convertIdToAccount(accountId[0]);
                    else
                        comboBoxAccounts.SelectedIndex = 0;
                }
                else
                {
                    // Zero or several accounts hide the picker here. runReportRegisterBalance and
                    // runReportAccountTx make it visible again when they run.
                    comboBoxAccounts.Visibility = Visibility.Hidden;
                }
                if (!useDateRange)
                {
                    dateRangeReport.Visibility = Visibility.Hidden;
                }
                // The balance sheet works from a single date, which defaults to today.
                // runrepTreeBalanceSheet refuses to run without one.
                if (repKey == "repBalanceSheet")
                {
                    dateSingle.Visibility = Visibility.Visible;
                    dateSingle.SelectedDate = DateTime.Today;
                }
                // loadSettings can replace reportSettings with the saved header object, so the
                // title fallback below must come after it or it would be lost.
                loadSettings();
                if (reportSettings.title == null || reportSettings.title.Length == 0)
                    reportSettings.title = this.Title;
                // The saved or common date range is applied only when no account was passed in.
                // With accounts, the range already on dateRangeReport is kept.
                if (accountId.Count == 0)
                {
                    if (reportSettings.dateRange == null || reportSettings.dateRange == "")
                        dateRangeReport.dateRange = globalvars.commonDateRange;
                    else
                        dateRangeReport.dateRange = reportSettings.dateRange;
                }
                // The report is built before the scheduled export below, so the exported XPS holds
                // the freshly loaded rows.
                runReport();
                if (_scheduled)
                {
                    // Scheduled runs write the grid as XPS to the Nominal folder under the roaming
                    // application data folder, and create that folder first if it is missing.
                    string savefolder = Environment.GetFolderPath
                        (Environment.SpecialFolder.ApplicationData);
                    if (!Directory.Exists(savefolder + "\\Nominal\\"))
                        Directory.CreateDirectory(savefolder + "\\Nominal\\");
                    var filename =
                        savefolder + "\\Nominal\\" + repKey + ".xps";
                    dataGridRep.ExportToXps(filename, new Size(640, 480), false);
                    // Closing here also runs Window_Closing, so a scheduled run saves its layout
                    // and settings as well.
                    Close();
                }
            }
            catch (Exception ex)
            {
                // Any failure above lands here, including a bad settings file. In that case a
                // scheduled window skips Close and stays open.
                Message.Show("Error in report activation", ex.Message);
            }
        }

        /// <summary>
        /// When a Reset leaves no visible columns (for example, after the user hides them all), one
        /// column is made visible again so the grid is never left without any column.
        /// </summary>
        void MainWindow_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if ((e.Action == NotifyCollectionChangedAction.Reset) &&
            (dataGridRep.VisibleColumns.Count == 0))
            {
                CommonFunctions.UnhideFirstColumnIfAllHidden(dataGridRep);
            }
        }

        /// <summary>
        /// Reads up to two optional files named after repKey, and leaves the current state
        /// unchanged for each file that does not exist. A file that cannot be deserialized throws,
        /// and the caller's catch reports the error.
        /// </summary>
        private void loadSettings()
        {
            var savefolder = Environment.GetFolderPath
                (Environment.SpecialFolder.ApplicationData);
            if (File.Exists(savefolder + "\\Nominal\\" + repKey + ".xml"))
            {
                SettingsRepository settingsRepository;
                using (FileStream fileStream = new FileStream(savefolder + "\\Nominal\\" + repKey + ".xml",
                       FileMode.Open, FileAccess.Read))
                {
                    var xmlSerializer = new XmlSerializer(typeof(SettingsRepository));
                    settingsRepository = xmlSerializer.Deserialize(fileStream)
                        as SettingsRepository;
                }
                // Restores every saved grid setting, such as column order, widths and visibility,
                // from the repository read out of repKey.xml.
                dataGridRep.LoadUserSettings(settingsRepository, UserSettings.All);
            }
            // if there is a header description file, load it
            if (File.Exists(savefolder + "\\Nominal\\" + repKey + ".header.xml"))
            {
                using (FileStream fileStream = new FileStream(savefolder + "\\Nominal\\" + repKey + ".header.xml",
                       FileMode.Open, FileAccess.Read))
                {
                    var xmlSerializer = new XmlSerializer(typeof(ReportSettings));
                    // Replaces the whole settings object through the reportSettings setter, so
                    // anything bound to the provider picks up the saved title, theme and date
                    // range. The theme is then applied to the grid straight away.
                    reportSettings = xmlSerializer.Deserialize(fileStream) as ReportSettings;
                    globalvars.setTheme(reportSettings.theme, dataGridRep);
                }
            }
        }

        /// <summary>
        /// Mirror of loadSettings. It writes the grid layout to repKey.xml and the header object to
        /// repKey.header.xml, creating the Nominal folder if needed. FileMode.Create truncates any
        /// earlier file.
        /// </summary>
        private void SaveSettings()
        {
            // save the regular settings
            SettingsRepository settingsRepository = new SettingsRepository();
            // Captures the current grid state, including columns the user moved, resized or hid,
            // so the next loadSettings restores it.
            dataGridRep.SaveUserSettings(settingsRepository, UserSettings.All);

            var xmlSerializer = new XmlSerializer(typeof(SettingsRepository));
            var savefolder = Environment.GetFolderPath
                (Environment.SpecialFolder.ApplicationData);
            var filename = savefolder + "\\Nominal\\" + repKey + ".xml";
            if (!Directory.Exists(savefolder + "\\Nominal\\"))
                Directory.CreateDirectory(savefolder + "\\Nominal\\");
            using (FileStream fileStream = new FileStream(filename,
                FileMode.Create))
            {
                xmlSerializer.Serialize(fileStream, settingsRepository);
            }
            //save the report settings
            xmlSerializer =
                new XmlSerializer(typeof(ReportSettings));

            filename = savefolder + "\\Nominal\\" + repKey + ".header.xml";
            using (FileStream fileStream = new FileStream(filename,
                FileMode.Create))
            {
                xmlSerializer.Serialize(fileStream, reportSettings);
            }
        }

        /// <summary>
        /// Builds a profit and loss statement in three sections for the account groups INCOME, COS
        /// and EXPENSE. Each section has a header row, one row per account with ledger activity in
        /// the date range, and a total row. INCOME balances are credit minus debit, and the other
        /// groups use debit minus credit. For example, income 1000, cost of sale 400 and expenses
        /// 250 give a gross profit of 600 and a net profit of 350. The Bold column carries a true
        /// or false value that boldenTheRow later reads.
        /// </summary>
        private void runrepProfitLoss()
        {
            try
            {
                DataTable dataTable = null;
                object[] objects = null;

                // Columns are added without types, so every value, including the true or false in
                // Bold and the currency text in Amount, is stored as a string.
                dataTable = new DataTable("Data");
                dataTable.Columns.Add("Header");
                dataTable.Columns.Add("Id");
                dataTable.Columns.Add("Account");
                dataTable.Columns.Add("Amount");
                dataTable.Columns.Add("Bold");

                // The order of these groups matches the section numbers 0, 1 and 2 in both switch
                // statements below. Reordering the list would swap the section labels and the
                // totals.
                var st = new List<string>();
                st.Add("INCOME");
                st.Add("COS");
                st.Add("EXPENSE");

                // gross holds total income, and gross2 holds total cost of sale. The two are
                // subtracted for gross profit and again for net profit.
                decimal gross = new decimal(0);
                decimal gross2 = new decimal(0);
                decimal totalexpenses = new decimal(0);
                int i;
                for (i = 0; i < st.Count; i++)
                {
                    // A new array per section. The same array is reused for every row of the
                    // section, which works because Rows.Add copies the values into a new DataRow.
                    objects = new object[5];

                    switch (i)
                    {
                        case 0:
                            objects[0] = "Income:";
                            break;
                        case 1:
                            objects[0] = "Cost Of Sale:";
                            break;
                        case 2:
                            objects[0] = "Expenses:";
                            break;
                    }
                    objects[4] = true;
                    dataTable.Rows.Add(objects);

                    decimal income = new decimal(0);
                    // The CASE flips the sign for INCOME so that income and cost or expense
                    // amounts all come out positive. The section's group name is placed into the
                    // WHERE clause.
                    string fmt =
                        "select O.AC_ID \"Account Id\", "
                        + "outtbl.AC_NAME \"Account Name\", "
                        + "case when AC_GROUP='INCOME' then sum(tx_credit-tx_debit) "
                        + "else sum(tx_debit-tx_credit) end as \"Balance\" "
                        + " from AS_LEDGER O INNER JOIN AS_ACCOUNTS outtbl ON (outtbl.AC_ID = O.AC_ID) where "
                        + "tx_date>='" + dateRangeReport.dateFromStr +
                        "' and tx_date<='" + dateRangeReport.dateToStr +
                        "' and outtbl.ac_group='" + st[i] + "' group by  " +
                        " outtbl.AC_GROUP,O.ac_id,outtbl.AC_NAME";
                    var command2 = new FbCommand(fmt, globalvars.connection);
                    var reader2 = command2.ExecuteReader();
                    while (reader2.Read())
                    {
                        // Column 2 is the signed balance. It is added raw to the section total and
                        // shown as currency text.
                        decimal v = Convert.ToDecimal(reader2[2]);
                        income += v;
                        // The header label is cleared so that detail rows don't repeat the section
                        // name.
                        objects[0] = "";
                        objects[1] = reader2[0].ToString();
                        objects[2] = reader2[1].ToString();
                        objects[3] = String.Format("{0:C}", v);
                        objects[4] = false;
                        dataTable.Rows.Add(objects);
                    }
                    // Each section closes with its total row. Cost of sale also adds a blank
                    // spacer, the Gross Profit line and another blank line, and expenses add the
                    // Net Profit line.
                    switch (i)
                    {
                        case 0:

                            objects[0] = "";
                            objects[1] = "";
                            objects[2] = "Total Income:";
                            gross = income;
                            objects[3] = String.Format("{0:C}", income);
                            objects[4] = true;
                            dataTable.Rows.Add(objects);
                            break;
                        case 1:
                            objects[0] = "";
                            objects[1] = "";
                            objects[2] = "Total Cost Of Sale:";
                            gross2 = income;
                            objects[3] = String.Format("{0:C}", income);
                            objects[4] = true;
                            dataTable.Rows.Add(objects);

                            // Spacer row: columns 0 and 1 are already empty from the total row,
                            // and clearing 2 and 3 leaves the row blank.
                            objects[2] = "";
                            objects[3] = "";
                            objects[4] = false;
                            dataTable.Rows.Add(objects);

                            objects[0] = "Gross Profit:";
                            objects[1] = "";
                            objects[2] = "";
                            // Gross profit is total income minus total cost of sale, for example
                            // 1000 - 400 = 600.
                            objects[3] = String.Format("{0:C}", gross - gross2);
                            objects[4] = true;
                            dataTable.Rows.Add(objects);

                            objects[0] = "";
                            objects[1] = "";
                            objects[4] = false;
                            dataTable.Rows.Add(objects);
                            break;
                        case 2:
                            objects[0] = "";
                            objects[1] = "";
                            objects[2] = "Total Expenses:";
                            totalexpenses = income;
                            objects[3] = String.Format("{0:C}", income);
                            objects[4] = true;
                            dataTable.Rows.Add(objects);

                            objects[0] = "Net Profit:";
                            objects[1] = "";
                            objects[2] = "";
                            objects[3] = String.Format("{0:C}",
                                gross - gross2 - totalexpenses);
                            objects[4] = true;
                            dataTable.Rows.Add(objects);
                            break;
                    }
                }

                var source2 = new DataGridCollectionViewSource();
                source2.AutoFilterMode = AutoFilterMode.And;
                source2.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source2.AutoCreateItemProperties = true;
                source2.Source = dataTable;
                dataGridRep.ItemsSource = source2.View;
                // Index 4 is the Bold column, the fifth column added above. It only drives the
                // formatting, so it is hidden and kept out of the column chooser.
                dataGridRep.Columns[4].Visible = false;
                dataGridRep.Columns[4].ShowInColumnChooser = false;

                // Bringing each item into view makes the grid create its row container. The
                // bolding is queued at Background priority so that it runs after layout, when
                // GetContainerFromItem can find that container. Passing null for the row makes
                // boldenTheRow look the container up itself.
                for (int j = 0; j < dataGridRep.Items.Count; j++)
                {
                    dataGridRep.BringItemIntoView(dataGridRep.Items[j]);
                    Dispatcher.BeginInvoke(new Action<object, Row>(boldenTheRow),
                        System.Windows.Threading.DispatcherPriority.Background, dataGridRep.Items[j], null);
                }
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Bolds the row shown for one profit and loss item when its Bold value is true. It returns
        /// quietly when the item is null or no container exists for it, for example when the row is
        /// not realized.
        /// </summary>
        private void boldenTheRow(object targetItem, Row targetContainer)
        {
            if (targetItem == null)
                return;

            // Get the associated container if not provided
            if (targetContainer == null)
                targetContainer = dataGridRep.GetContainerFromItem(targetItem) as Row;

            // Apply style to that container
            if (targetContainer == null)
                return;

            DataRowView row = (DataRowView)targetItem;
            // Bold is an untyped DataTable column, so the stored value is the string "True", not a
            // boolean.
            if (row.Row.ItemArray[4].ToString() == "True")
            {
                targetContainer.FontWeight = FontWeights.Bold;
            }
        }

        // function to traverse all children from root node recursively 
        decimal visitChildNodes(System.Windows.Controls.TreeViewItem node,
            DataTable dt, int depth)
        {
            // Each level needs depth+1 columns: one for the header and one for the balance. The
            // table starts with only "Header", so depth 1 adds "Sub Header 1", depth 2 adds "Sub
            // Header 2", and so on.
            if (dt.Columns.Count < depth + 1)
                dt.Columns.Add("Sub Header " + depth);
            var objects = new object[depth + 1];
            objects[depth - 1] = node.Header.ToString();
            dt.Rows.Add(objects);

            // The row count is captured now because the children add their own rows after this
            // one. j-1 stays the index of this node's row for the write at the end.
            int j = dt.Rows.Count;

            decimal balance = 0;
            // Only leaves look up a balance. They expect an Account in Tag. A node with children
            // gets its total only from the recursion below.
            if (node.Items.Count == 0)
            {
                Account acc = (Account)node.Tag;
                // The account named in the cbRetainedEarnings setting is valued with
                // getCurrentRetainedEarning at the selected date instead of its ledger balance.
                if (acc.name == Util.setting["cbRetainedEarnings"])
                {
                    // runrepTreeBalanceSheet checks SelectedDate.HasValue before walking, so this
                    // cast relies on that check.
                    DateTime eoy = (DateTime)dateSingle.SelectedDate;
                    balance = Convert.ToDecimal
                          (CommonFunctions.getCurrentRetainedEarning(eoy));
                }
                else
                {
                    balance = GLedger.getAccountBalanceAtDate
                        (acc.id, (DateTime)dateSingle.SelectedDate);
                }
            }
            for (int i = 0; i < node.Items.Count; i++)
            {
                balance += visitChildNodes((System.Windows.Controls.TreeViewItem)(node.Items[i]), dt, depth + 1);
            }
            // The total is stored as currency text in column depth, which is the same column that
            // holds the children's headers.
            dt.Rows[j - 1][depth] = String.Format("{0:C}", balance);
            return balance;
        }

        /// <summary>
        /// Builds the balance sheet from the account tree in the main window rather than from a
        /// query. Three children of the tree's first top-level item are walked in turn, each adding
        /// its own block of rows and its total. The report needs a date in dateSingle.
        /// </summary>
        private void runrepTreeBalanceSheet()
        {
            try
            {
                // Without a date, the user is prompted and the grid keeps its previous contents.
                if (!dateSingle.SelectedDate.HasValue)
                {
                    Message.Popup("Enter a valid date for Balance sheet report", dateSingle);
                    return;
                }
                DataTable dataTable = new DataTable("Data");
                dataTable.Columns.Add("Header");

                int depth = 1;
                MainWindow w = (MainWindow)System.Windows.Application.Current.MainWindow;
                // The nodes are taken by position: children 0, 5 and 2 of the first top-level
                // item, walked in that order. Changing the order of the main tree changes which
                // accounts appear here.
                System.Windows.Controls.TreeViewItem treenode =
                    (System.Windows.Controls.TreeViewItem)w.accountsTree.Items[0];
                System.Windows.Controls.TreeViewItem assetnode =
                    (System.Windows.Controls.TreeViewItem)treenode.Items[0];
                System.Windows.Controls.TreeViewItem liabilitynode =
                    (System.Windows.Controls.TreeViewItem)treenode.Items[5];
                System.Windows.Controls.TreeViewItem equitynode =
                    (System.Windows.Controls.TreeViewItem)treenode.Items[2];
                visitChildNodes(assetnode, dataTable, depth);
                visitChildNodes(liabilitynode, dataTable, depth);
                visitChildNodes(equitynode, dataTable, depth);
                // Whichever column the deepest walk added last gets the caption "Balance".
                dataTable.Columns[dataTable.Columns.Count - 1].Caption = "Balance";
                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;
                source1.Source = dataTable;
                dataGridRep.ItemsSource = source1.View;
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// General ledger summary, with one row per account that has a nonzero debit or credit in
        /// the range. Each row holds the opening balance, the account id and name, the debit and
        /// credit totals, the net activity and the closing balance. The opening balance is taken at
        /// the day before the range starts, so that activity inside the range is not counted twice.
        /// The closing balance is taken at the range end.
        /// </summary>
        private void runReportGLsummary()
        {
            try
            {
                DataTable dataTable = null;
                object[] objects = null;

                dataTable = new DataTable("Data");
                string fmt = "SELECT  A.AC_ID AS \"Account Id\", A.AC_NAME AS \"Account Name\", sum(TX_DEBIT) " +
                    "AS \"Total Debit\", sum(TX_CREDIT) AS \"Total Credit\", (sum(TX_DEBIT) - sum(TX_CREDIT)) AS \"Net Activity\" " +
                    " FROM AS_ACCOUNTS A JOIN AS_LEDGER L ON (A.AC_ID = L.AC_ID) " +
                    " where (tx_credit>0 or tx_debit>0) and tx_date>='" + dateRangeReport.dateFromStr +
                    "' and tx_date<='" + dateRangeReport.dateToStr + "'  " + // <= is correct
                    " GROUP BY A.AC_ID, A.AC_NAME";

                var command = new FbCommand(fmt, globalvars.connection);
                var reader = command.ExecuteReader();

                // The array holds the query's fields plus two extra slots: slot 0 for the opening
                // balance and slot FieldCount+1 for the closing balance. With the query's five
                // fields, that makes seven slots, with the query fields at 1 to 5 and the closing
                // balance at 6.
                objects = new object[reader.FieldCount + 2];
                // The Opening Balance column is added before the reader's columns so that the
                // table's column order matches the slot order of the array.
                dataTable.Columns.Add("Opening Balance");

                for (int i = 0; i < reader.FieldCount; i++)
                {
                    dataTable.Columns.Add(reader.GetName(i));
                }

                dataTable.Columns.Add("Closing Balance");

                while (reader.Read())
                {
                    // The range start minus one day gives the balance before any activity in the
                    // range.
                    objects[0] =
                        String.Format("{0:C}",
                        GLedger.getAccountBalanceAtDate(Convert.ToInt32(reader[0]),
                        dateRangeReport.dateFrom.AddDays(-1)));
                    // Untyped table columns turn the id into a string. That is why the
                    // double-click handler for repGLsummary reads item 1 as a string and converts
                    // it.
                    objects[1] = reader[0];
                    objects[2] = reader[1];
                    objects[3] = String.Format("{0:C}", reader[2]); //debit
                    objects[4] = String.Format("{0:C}", reader[3]); //credit
                    objects[5] = String.Format("{0:C}", reader[4]); //net activity
                    objects[reader.FieldCount + 1] =
                        String.Format("{0:C}",
                        GLedger.getAccountBalanceAtDate(Convert.ToInt32(reader[0]),
                        dateRangeReport.dateTo));
                    dataTable.Rows.Add(objects);
                }

                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;
                source1.Source = dataTable;
                dataGridRep.ItemsSource = source1.View;
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Single entry point for building the report, used on activation, by the Run button and
        /// after picking tags. It first clears the showTaskList8 user setting and saves it. It then
        /// sets the dates text in the header and calls exactly one builder chosen by repKey. Any
        /// key not listed runs SQLquery through runReportSimple without tag filtering.
        /// </summary>
        private void runReport()
        {
            Main.Default.showTaskList8 = false;
            Main.Default.Save();
            if (useDateRange)
            {
                reportSettings.dates = dateRangeReport.dateFromStr + " - " + dateRangeReport.dateToStr;
            }
            else
            {
                // A null SelectedDate compares false here, so a missing single date leaves the
                // dates text empty.
                if (dateSingle.SelectedDate > DateTime.MinValue)
                    reportSettings.dates = dateSingle.SelectedDate.Value.ToShortDateString();
                else
                    reportSettings.dates = "";
            }
            if (repKey == "repGLsummary")
            {
                runReportGLsummary();
                return;
            }
            if (repKey == "repBalanceSheet")
            {
                runrepTreeBalanceSheet();
                return;
            }
            if (repKey == "repProfitLoss")
            {
                runrepProfitLoss();
                return;
            }
            if (repKey == "repGLdetail")
            {
                runReportGLdetail();
                return;
            }
            if (repKey == "repAccountTrnasactions")
            {
                runReportAccountTx();
                return;
            }
            if (repKey == "repGSTDetailCash")
            {
                runReportGSTCash();
                return;
            }
            // The three tag register reports share runReportSimple, with the tag filter switched
            // on.
            if (repKey == "repTagRegisterIn" || repKey == "repTagRegisterOut" || repKey == "repTagTransactions")
            {
                runReportSimple(true);
                return;
            }
            if (repKey == "repBankBalance")
            {
                runReportRegisterBalance();
                return;
            }
            if (repKey == "repReconcileReceivables")
            {
                runReconcilePayablesReceivables(true);
                return;
            }
            if (repKey == "repReconcilePayables")
            {
                runReconcilePayablesReceivables(false);
                return;
            }
            
            // The fallback for every other key: SQLquery runs with only the date markers replaced.
            runReportSimple(false);
        }

        /// <summary>
        /// Compares open documents against the control account. For receivables it lists each
        /// customer's unpaid invoice total (total due minus paid, invoices only), and for payables
        /// each supplier's unpaid purchase total, both within the date range. After a blank row it
        /// shows the grand total, the ledger balance of the trade debtors or creditors account at
        /// the range end, and the difference between them.
        /// </summary>
        private void runReconcilePayablesReceivables(bool receivables)
        {
            try
            {
                string fmt = string.Empty;
                DataTable dataTable = new DataTable("Data");

                if (receivables)
                {
                    fmt = "SELECT CA_NAME as \"Customer\",  sum(SA_TOTALDUE)-sum(SA_PAID) as \"Remaining\" " +
                        " FROM AS_SALES S,AS_CARDS C  where CA_ID=SA_CARDID and SA_TYPE='INVOICE' " +
                        "and SA_DATE>='" + dateRangeReport.dateFromStr +
                        "' and SA_DATE<='" + dateRangeReport.dateToStr + "' group by CA_NAME";
                }
                else
                {
                    fmt = "SELECT CA_NAME as \"Supplier\",  sum(PO_TOTALDUE)-sum(PO_PAID) as \"Remaining\" " +
                        " FROM AS_PURCHASES S,AS_CARDS C  where CA_ID=PO_CARDID " +
                        "and PO_DATE>='" + dateRangeReport.dateFromStr +
                        "' and PO_DATE<='" + dateRangeReport.dateToStr + "' group by CA_NAME";
                }
                var command = new FbCommand(fmt, globalvars.connection);
                var reader = command.ExecuteReader();

                // The array is sized from the query's two fields and is reused for every row,
                // including the summary rows, since Rows.Add copies the values.
                var objects = new object[reader.FieldCount];

                // The table's column names differ from the query aliases because rows are copied
                // into this table by position, not by name.
                if (receivables)
                    dataTable.Columns.Add("Customer:");
                else
                    dataTable.Columns.Add("Supplier:");

                dataTable.Columns.Add("Amount Due:");
                decimal totalremained = new decimal(0);

                while (reader.Read())
                {
                    objects[0] = reader[0];
                    objects[1] = String.Format("{0:C}", Convert.ToDecimal(reader[1]));
                    // The raw decimal is added to the running total before formatting, so the
                    // total is not rounded by the currency text.
                    totalremained += Convert.ToDecimal(reader[1]);
                    dataTable.Rows.Add(objects);
                }
                objects[0] = "";
                objects[1] = "";
                dataTable.Rows.Add(objects);

                if (receivables)
                    objects[0] = "Total Invoices Due:";
                else
                    objects[0] = "Total Purchases Due:";
                objects[1] = String.Format("{0:C}", totalremained);
                dataTable.Rows.Add(objects);

                decimal actualbalance;

                // The comparison uses the account named by tradeDebtors or tradeCreditors,
                // converted to its id, valued at the range end.
                if (receivables)
                {
                    objects[0] = "Accounts Receivables Balance:";
                    actualbalance = GLedger.getAccountBalanceAtDate
                        (globalvars.convertAccountToId(globalvars.tradeDebtors()), dateRangeReport.dateTo);
                }
                else
                {
                    objects[0] = "Accounts Payables Balance:";
                    actualbalance = GLedger.getAccountBalanceAtDate
                        (globalvars.convertAccountToId(globalvars.tradeCreditors()), dateRangeReport.dateTo);
                }

                objects[1] = String.Format("{0:C}", actualbalance);
                dataTable.Rows.Add(objects);

                objects[0] = "Out of balance:";
                // The sign depends on the side. For receivables it is invoices due minus the
                // ledger balance. For example, 1200 due against a ledger balance of 1000 shows
                // 200. For payables it is the ledger balance minus purchases due.
                if (receivables)
                    objects[1] = String.Format("{0:C}", totalremained - actualbalance);
                else
                    objects[1] = String.Format("{0:C}", actualbalance - totalremained);
                dataTable.Rows.Add(objects);

                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;
                source1.Source = dataTable;
                dataGridRep.ItemsSource = source1.View;
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Works out the tax rate of a document from its ledger rows that share the reference. On a
        /// GST collected row it divides that row's credit by the sum of credits on all other
        /// accounts of the reference. On a GST paid row it does the same with debits. For example,
        /// a net credit of 100 and a GST credit of 10 give 0.1, which is returned as 10.00. It
        /// returns 0 when the reference has no GST row. It returns -1 when the ratio is null or the
        /// database raises an FbException.
        /// </summary>
        private decimal getGSTPercent(string reference)
        {
            // The GST account names are passed as parameters rather than spelled out in the SQL,
            // so the same query follows whatever accounts globalvars reports.
            string fmt =
            "SELECT case when AC_NAME=@gstCollected" +
                  "  then TX_CREDIT/" +
                  "(select sum(TX_CREDIT) from as_ledger INNER JOIN AS_ACCOUNTS ON (AS_LEDGER.AC_ID = AS_ACCOUNTS.AC_ID) where AC_NAME!=@gstCollected" +
                    " and tx_reference=@reference)" +
                  "  else TX_DEBIT/" +
                  "(select sum(TX_DEBIT) from as_ledger INNER JOIN AS_ACCOUNTS ON (AS_LEDGER.AC_ID = AS_ACCOUNTS.AC_ID) where AC_NAME!=@gstPaid" +
                    " and tx_reference=@reference)" +
                  "  end as \"Percent\"," +
                  " AS_ACCOUNTS.AC_NAME as \"Account\"" +
                  " FROM AS_LEDGER INNER JOIN AS_ACCOUNTS ON (AS_LEDGER.AC_ID = AS_ACCOUNTS.AC_ID)" +
                  " WHERE tx_reference=@reference AND" +
                  " AC_NAME in (@gstPaid,@gstCollected)";

            var command = new FbCommand(fmt, globalvars.connection);
            command.Parameters.AddWithValue("@gstCollected", globalvars.accountGSTCollected());
            command.Parameters.AddWithValue("@gstPaid", globalvars.accountGSTPaid());
            command.Parameters.AddWithValue("@reference", reference);
            try
            {
                using (var reader = command.ExecuteReader())
                if (reader.Read())
                {
                    // A null ratio happens, for example, when the reference has no other rows on
                    // the same side, so the subquery's sum is null.
                    if (reader[0].GetType() == typeof(System.DBNull))
                        return -1;
                    return Math.Round(Convert.ToDecimal(reader[0]) * 100, 2);
                }
                return 0;
            }
            catch (FirebirdSql.Data.FirebirdClient.FbException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Cash-basis GST detail. It selects customer receipts and supplier payments (sources CR
        /// and PM) posted to the receivable or payable accounts, plus GST account rows from sources
        /// SM and RM, within the range. It then adds Tax Paid, Tax Collected and Tax Percent
        /// columns, fills them row by row using getGSTPercent, and shows running totals in a fixed
        /// footer.
        /// </summary>
        private void runReportGSTCash()
        {
            try
            {
                string fmt = "SELECT TX_ID AS \"Id\", TX_DATE AS \"Date\", " +
                "TX_DETAILS as \"Details\", TX_REFERENCE as \"Reference\", "
                + "TX_DEBIT as \"Debit\", TX_CREDIT as \"Credit\", "
                + "AS_ACCOUNTS.AC_NAME as \"Account\", "
                + "AS_CODELOOKUP.LU_NAME as \"Source\" FROM AS_LEDGER "
                + " INNER JOIN AS_ACCOUNTS ON (AS_LEDGER.AC_ID = AS_ACCOUNTS.AC_ID) "
                + " INNER JOIN AS_CODELOOKUP ON (AS_LEDGER.TX_SOURCE = AS_CODELOOKUP.LU_CODE) "
                + "WHERE ((tx_source IN ('CR','PM') AND AC_NAME in ('Accounts Receivable','Accounts Payable'))"
                + " OR " +
                "   (tx_source in ('SM','RM') AND AC_NAME in (@gstCollected,@gstPaid)) " +
                ") AND TX_DATE >= '" +
                dateRangeReport.dateFromStr + "' and TX_DATE<='" + dateRangeReport.dateToStr + "'";

                var command = new FbCommand(fmt, globalvars.connection);
                command.Parameters.AddWithValue("@gstCollected", globalvars.accountGSTCollected());
                command.Parameters.AddWithValue("@gstPaid", globalvars.accountGSTPaid());
                var adapter = new FbDataAdapter(command);
                var dataSet = new DataSet();
                adapter.Fill(dataSet, "table");

                // The three new columns land at indices 8, 9 and 10, after the eight query columns
                // 0 to 7. The index-based writes below depend on that query column order.
                var type0 = Type.GetType("System.Decimal");
                dataSet.Tables["table"].Columns.Add(new DataColumn("Tax Paid", type0));
                dataSet.Tables["table"].Columns.Add(new DataColumn("Tax Collected", type0));
                dataSet.Tables["table"].Columns.Add(new DataColumn("Tax Percent", type0));

                decimal totalcredit = new decimal(0);
                decimal totaldebit = new decimal(0);
                decimal totalcollected = new decimal(0);
                decimal totalpaid = new decimal(0);
                foreach (System.Data.DataRow row in dataSet.Tables["table"].Rows)
                {
                    string reference = row[3].ToString();

                    // A receipt's reference is mapped to its invoice reference by replacing CR
                    // with IV, and that invoice's rate is used. The tax collected inside the
                    // receipt is credit × rate / (100 + rate). For example, 110 at 10% gives 110 ×
                    // 10 / 110 = 10.
                    if (reference.StartsWith("CR"))
                    {
                        reference = reference.Replace("CR", "IV");
                        decimal per = getGSTPercent(reference);

                        row[8] = 0;
                        row[9] = Math.Round(Convert.ToDecimal(row[5]) * per / (100 + per), 2);
                        row[10] = Math.Round(per, 2);
                    }
                    else if (reference.StartsWith("PM"))
                    {
                        reference = reference.Replace("PM", "PO");
                        decimal per = getGSTPercent(reference);

                        row[8] = Math.Round(Convert.ToDecimal(row[4]) * per / (100 + per), 2);
                        row[9] = 0;
                        row[10] = Math.Round(per, 2);
                    }
                    else if (reference.StartsWith("SM"))
                    {
                        // report the sales in removing the GST and put the value in paid column
                        decimal per = getGSTPercent(reference);
                        // Here the GST row's debit is the tax itself, so it moves to Tax Paid, and
                        // the debit is grossed up to tax plus net: debit × 100 / rate + debit. For
                        // example, 10 at 10% gives 10 × 100 / 10 + 10 = 110. A rate of -1 or 0
                        // leaves the amount unchanged.
                        row[8] = row[4];
                        if (per != -1 && per != 0)
                        {
                            row[4] = (Convert.ToDecimal(row[4]) * 100 / per) + Convert.ToDecimal(row[4]);
                        }
                        else
                        {
                            row[4] = Convert.ToDecimal(row[4]);
                        }
                        row[9] = 0;
                        row[10] = Math.Round(per, 2);
                    }
                    else if (reference.StartsWith("RM"))
                    {
                        // report the sales in removing the GST and put the value in paid column
                        decimal per = getGSTPercent(reference);
                        row[8] = 0;
                        // Same as SM on the credit side. The tax moves to Tax Collected and the
                        // credit is grossed up. For example, 20 at 10% becomes 220.
                        row[9] = row[5];
                        if (per != -1 && per != 0)
                        {
                            row[5] = (Convert.ToDecimal(row[5]) * 100 / per) + Convert.ToDecimal(row[5]);
                        }
                        else
                        {
                            row[5] = Convert.ToDecimal(row[5]);
                        }
                        row[10] = Math.Round(per, 2);
                    }
                    // The totals are taken after the rows are rewritten, so the debit and credit
                    // totals include the grossed-up SM and RM amounts.
                    totaldebit += Convert.ToDecimal(row[4]);
                    totalcredit += Convert.ToDecimal(row[5]);
                    totalpaid += Convert.ToDecimal(row[8]);
                    totalcollected += Convert.ToDecimal(row[9]);
                }

                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;
                source1.Source = dataSet.Tables["table"];
                dataGridRep.ItemsSource = source1.View;

                // The templates can only be applied after ItemsSource is set, because the grid
                // creates its columns from the bound source.
                applyCurrencyTemplate();
                // Fills the footer row's cells when it loads. It captures the four totals computed
                // above, so the footer reflects this run's rows and not later filtering.
                RoutedEventHandler handler2 = delegate (object sender, RoutedEventArgs e)
                {
                    var row = sender as Xceed.Wpf.DataGrid.DataRow;
                    var cell = row.Cells["Debit"];
                    var cell2 = row.Cells["Credit"];
                    var cell3 = row.Cells["Tax Collected"];
                    var cell4 = row.Cells["Tax Paid"];
                    cell.Content = "Total debit: " + Math.Round(totaldebit, 2);
                    cell2.Content = "Total credit: " + Math.Round(totalcredit, 2);
                    cell3.Content = "Total collected: " + Math.Round(totalcollected, 2);
                    cell4.Content = "Total paid: " + Math.Round(totalpaid, 2);
                };

                var template2 = new DataTemplate();
                var viewFactory2 = new FrameworkElementFactory(typeof(Xceed.Wpf.DataGrid.DataRow));
                viewFactory2.AddHandler(FrameworkElement.LoadedEvent, handler2);
                template2.VisualTree = viewFactory2;
                // Clearing the footers first stops repeated runs, or a switch from another
                // builder, from stacking several footer rows.
                dataGridRep.View.FixedFooters.Clear();
                dataGridRep.View.FixedFooters.Add(template2);
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Running balance for one bank register account picked in the combo box. It lists the
        /// account's register entries in the range by date and adds a Balance column holding the
        /// ledger balance at each entry's date. Entries on the same date show the same balance,
        /// since the same id and date are passed. With no account picked, or a name that is not
        /// known, it returns and leaves the grid as it was.
        /// </summary>
        private void runReportRegisterBalance()
        {
            try
            {
                labelSelectAccount.Visibility = Visibility.Visible;
                comboBoxAccounts.Visibility = Visibility.Visible;
                if (comboBoxAccounts.Text == "")
                    return;
                string fmt =
                "select RG_ID as \"Id\", " +
                " RG_DATE " +  // header = "Date"
                "\"Date\", AC_NAME " + // header = "Account"
                "\"Account\" , RG_PAYEEPAYOR " + // header = "Payee/Payer"
                "\"Payee/Payer\", RG_DEPOSIT " +
                "\"Deposit\", RG_WITHDRAWAL " +
                "\"Withdrawal\" " +
                "from " +
                "AS_REGISTER r, " +
                "as_accounts a " +
                "where " +
                "a.ac_id=r.rg_accountid " +
                "and RG_DATE>='" + dateRangeReport.dateFromStr + "' " +
                "and RG_DATE<='" + dateRangeReport.dateToStr + "' " +
                "and AC_NAME=@account " +
                "order by RG_DATE";

                // convertAccountToId returns -1 for a name it does not know, and that case stops
                // the report before any query runs.
                int id = globalvars.convertAccountToId(comboBoxAccounts.Text);
                if (id == -1)
                    return;
                var command = new FbCommand(fmt, globalvars.connection);
                // The account is matched by name as a parameter, while the balance below uses the
                // id resolved above.
                command.Parameters.AddWithValue("@account", comboBoxAccounts.Text);
                var adapter = new FbDataAdapter(command);
                var ds = new DataSet();
                adapter.Fill(ds, "table");
                // Added without a type, so each balance is stored as text. applyCurrencyTemplate
                // still matches the column by its Balance field name.
                ds.Tables["table"].Columns.Add(new DataColumn("Balance"));
                foreach (var row in ds.Tables["table"].Rows)
                {
                    (row as System.Data.DataRow)["Balance"] =
                        GLedger.getAccountBalanceAtDate(id, Convert.ToDateTime((row as System.Data.DataRow)["Date"]));
                }
                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;
                source1.Source = ds.Tables["table"];
                dataGridRep.ItemsSource = source1.View;
                applyCurrencyTemplate();
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Ledger lines for one or more accounts in the range, ordered by account name and then
        /// date, with a footer row that totals debit and credit. With more than one id in
        /// accountId, every id is turned into a name and matched with an IN list. Otherwise, the
        /// name currently in the combo box is used.
        /// </summary>
        private void runReportAccountTx()
        {
            try
            {
                labelSelectAccount.Visibility = Visibility.Visible;
                comboBoxAccounts.Visibility = Visibility.Visible;
                DataTable dataTable = new DataTable("Data");
                String selectaccounts = "";
                var accountNames = new List<string>();
                if (accountId.Count > 1)
                {
                    // One placeholder per account, numbered in the order the names are added. For
                    // example, ids 3 and 7 give "and AC_NAME in (@account0,@account1)", and the
                    // loop after the query binds each name to its number.
                    selectaccounts = "and AC_NAME in (";
                    foreach (var val in accountId)
                    {
                        selectaccounts += "@account" + accountNames.Count + ",";
                        accountNames.Add(globalvars.convertIdToAccount(val));
                    }
                    // Drops the trailing comma left by the loop before closing the parenthesis.
                    selectaccounts = selectaccounts.Substring(0,
                        selectaccounts.Length - 1);
                    selectaccounts += ")";
                }
                else
                {
                    // With zero or one id, the combo box text is the only name. An empty picker
                    // therefore matches only accounts with an empty name.
                    selectaccounts = "and AC_NAME=@account0";
                    accountNames.Add(comboBoxAccounts.Text);
                }

                string fmt =
                "select " +
                "TX_ID " + // header = "Id"
                "as \"Id\",  " +
                "TX_SOURCE " + // header="Source"
                "as \"Source\", " +
                "TX_DATE " + // header="Date"
                "\"Date\", " +
                "A.AC_ID " + // header="Account Id"
                "\"Account Id\" , " +
                "AC_NAME " + // header="Account Name"
                "\"Account Name\" , " +
                "TX_DETAILS " + // header="Memo"
                "\"Memo\", " +
                "TX_DEBIT " + // header="Debit"
                "\"Debit\", " +
                "TX_CREDIT " + // header="Credit"
                "\"Credit\", " +
                "TX_TAGS " + // header="Tags"
                "\"Tags\" " +
                "from " +
                "as_ledger l, " +
                "as_accounts a " +
                "where " +
                "a.ac_id=l.ac_id " +
                "and tx_date>='" + dateRangeReport.dateFromStr + "' " +
                "and tx_date<='" + dateRangeReport.dateToStr + "' " +
                selectaccounts + " " +
                "order by a.ac_name,tx_date";

                var command = new FbCommand(fmt, globalvars.connection);
                for (int i = 0; i < accountNames.Count; i++)
                {
                    command.Parameters.AddWithValue("@account" + i, accountNames[i]);
                }
                var adapter = new FbDataAdapter(command);
                var dataSet = new DataSet();
                adapter.Fill(dataSet, "table");
                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;

                // The totals are computed when the footer row loads, by walking the filled table.
                // Any "$" is stripped before parsing in case the values arrive as currency text.
                // If either cell is missing, the footer is left as it is.
                RoutedEventHandler handler1 = delegate (object sender, RoutedEventArgs e)
                {
                    var row = sender as Xceed.Wpf.DataGrid.DataRow;
                    var cell = row.Cells["Debit"];
                    var cell2 = row.Cells["Credit"];
                    if (cell == null || cell2 == null)
                        return;
                    decimal debitTotal = new decimal(0);
                    decimal creditTotal = new decimal(0);
                    foreach (System.Data.DataRow row1 in dataSet.Tables["table"].Rows)
                    {
                        debitTotal += Convert.ToDecimal(row1["Debit"].ToString().Replace("$", ""));
                        creditTotal += Convert.ToDecimal(row1["Credit"].ToString().Replace("$", ""));
                    }
                    cell.Content = "Total debit: " + String.Format("{0:C}", debitTotal);
                    cell2.Content = "Total credit: " + String.Format("{0:C}", creditTotal);
                };

                var template1 = new DataTemplate();
                var viewFactory1 = new FrameworkElementFactory(typeof(Xceed.Wpf.DataGrid.DataRow));
                viewFactory1.AddHandler(FrameworkElement.LoadedEvent, handler1);
                template1.VisualTree = viewFactory1;
                // The footer is installed before ItemsSource is set, and the handler reads dataSet
                // when it runs, so it sees the filled rows.
                dataGridRep.View.FixedFooters.Clear();
                dataGridRep.View.FixedFooters.Add(template1);

                source1.Source = dataSet.Tables["table"];
                dataGridRep.ItemsSource = source1.View;
                applyCurrencyTemplate();
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Detailed ledger listing, limited to one account when accountId holds exactly one nonzero
        /// id. Rows come ordered by account name and then date. Before each account's first row, a
        /// summary row is inserted with the name in column 0, "Opening Balance" and its amount in
        /// columns 1 and 2, and "Closing Balance" and its amount in columns 3 and 4, so these
        /// labels overlay the Id to Account Name columns.
        /// </summary>
        private void runReportGLdetail()
        {
            try
            {
                DataTable dataTable = null;
                object[] objects = null;

                dataTable = new DataTable("Data");
                String selectaccounts = "";

                if (accountId.Count == 1 && accountId[0] != 0)
                {
                    selectaccounts = " and a.ac_id=" + accountId[0];
                }
                string fmt =
                "select " +
                "TX_ID " + // header = "Id"
                "as \"Id\",  " +
                "TX_SOURCE " + // header="Source"
                "as \"Source\", " +
                "TX_DATE " + // header="Date"
                "\"Date\", " +
                "A.AC_ID " + // header="Account Id"
                "\"Account Id\" , " +
                "AC_NAME " + // header="Account Name"
                "\"Account Name\" , " +
                "TX_DETAILS " + // header="Memo"
                "\"Memo\", " +
                "TX_DEBIT " + // header="Debit"
                "\"Debit\", " +
                "TX_CREDIT " + // header="Credit"
                "\"Credit\" " +
                "from " +
                "as_ledger l, " +
                "as_accounts a " +
                "where " +
                "a.ac_id=l.ac_id " +
                "and tx_date>='" + dateRangeReport.dateFromStr + "' " +
                "and tx_date<='" + dateRangeReport.dateToStr + "' " +
                selectaccounts + " " +
                "order by a.ac_name,tx_date";

                var command = new FbCommand(fmt, globalvars.connection);
                var reader = command.ExecuteReader();
                // The same array is reused for every detail row, since Rows.Add copies its values.
                objects = new object[reader.FieldCount];

                for (int i = 0; i < reader.FieldCount; i++)
                {
                    dataTable.Columns.Add(reader.GetName(i));
                }

                String acc = "";

                while (reader.Read())
                {
                    // acc starts empty, so the first row always triggers a summary row unless its
                    // account name is empty. Later rows trigger one only when the name changes,
                    // which relies on the ORDER BY keeping each account's rows together.
                    if (acc != reader[4].ToString())
                    {
                        object[] objects2 = new object[reader.FieldCount];
                        objects2[0] = reader[4].ToString();
                        objects2[1] = "Opening Balance";
                        // The opening balance is taken the day before the range starts, and the
                        // closing balance on the range's last day, both for the account id in
                        // column 3.
                        objects2[2] =
                            String.Format("{0:C}",
                            GLedger.getAccountBalanceAtDate(Convert.ToInt32(reader[3]),
                            dateRangeReport.dateFrom.AddDays(-1)));
                        objects2[3] = "Closing Balance";
                        objects2[4] =
                            String.Format("{0:C}",
                            GLedger.getAccountBalanceAtDate(Convert.ToInt32(reader[3]),
                            dateRangeReport.dateTo));
                        dataTable.Rows.Add(objects2);
                    }
                    acc = reader[4].ToString();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Values are converted by their runtime type. Doubles and decimals become
                        // currency text. DateTimes keep only the text before the first space,
                        // which drops the time part. Everything else uses ToString, so DBNull
                        // becomes an empty string.
                        if (reader[i].GetType() == typeof(double) ||
                            reader[i].GetType() == typeof(decimal))
                        {
                            objects[i] = String.Format("{0:C}", Convert.ToDecimal(reader[i]));
                        }
                        else if (reader[i].GetType() == typeof(DateTime))
                        {
                            objects[i] = (reader[i].ToString()).Split(' ')[0];
                        }
                        else
                        {
                            objects[i] = reader[i].ToString();
                        }
                    }
                    dataTable.Rows.Add(objects);
                }

                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;
                source1.Source = dataTable;
                dataGridRep.ItemsSource = source1.View;
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs SQLquery after filling in its markers. The date markers are replaced only when both
        /// #STARTDT# and #ENDDT# are present. With useTags and a "TAGS##" marker in the text, a
        /// LIKE filter built from the tags list replaces ##RG_TAGS##, ##SA_TAGS## and ##PO_TAGS##.
        /// When the result has both Debit and Credit columns, a footer shows their totals.
        /// </summary>
        private void runReportSimple(bool useTags)
        {
            try
            {
                string fmt = SQLquery;
                var tagParameters = new List<string>();

                if (useDateRange)
                {
                    if (SQLquery.Contains("#STARTDT#") && SQLquery.Contains("#ENDDT#"))
                    {
                        fmt = SQLquery.Replace("#STARTDT#", dateRangeReport.dateFromStr);
                        fmt = fmt.Replace("#ENDDT#", dateRangeReport.dateToStr);
                    }
                    reportSettings.dates = dateRangeReport.dateFromStr + " - " + dateRangeReport.dateToStr;
                }
                if (useTags)
                {
                    buttonTags.Visibility = Visibility.Visible;
                    String tagsformat = "";
                    // With no tags, the loop below adds nothing, so every tag marker is replaced
                    // by an empty string and the report is not filtered by tag.
                    if (fmt.Contains("TAGS##"))
                    {
                        if (tags.Count == 1)
                        {
                            tagsformat += " and ( #TAG# like @tag0 )";
                        }
                        else
                        {
                            // For three tags this yields " and ( #TAG# like @tag0  or #TAG# like
                            // @tag1  or #TAG# like @tag2 ) ". The first tag opens the parenthesis
                            // and the last one closes it, which is why a single tag needs its own
                            // branch above.
                            for (int i = 0; i < tags.Count; i++)
                            {
                                if (i == 0)
                                    tagsformat += " and ( #TAG# like @tag" + i + " ";
                                else if (i == (tags.Count - 1))
                                    tagsformat += " or #TAG# like @tag" + i + " ) ";
                                else
                                    tagsformat += " or #TAG# like @tag" + i + " ";
                            }
                        }
                        tagParameters.AddRange(tags);
                        // The same clause is reused for each marker with the matching column name,
                        // so one query can filter register, sales and purchase tables by the same
                        // tags.
                        fmt = fmt.Replace("##RG_TAGS##",
                            tagsformat.Replace("#TAG#", "RG_TAGS"));
                        fmt = fmt.Replace("##SA_TAGS##",
                            tagsformat.Replace("#TAG#", "SA_TAGS"));
                        fmt = fmt.Replace("##PO_TAGS##",
                            tagsformat.Replace("#TAG#", "PO_TAGS"));
                    }

                }
                var command = new FbCommand(fmt, globalvars.connection);
                // Each tag is wrapped in % so LIKE matches it anywhere in the stored tag text.
                // Parameters are added only when a tag clause was built.
                for (int i = 0; i < tagParameters.Count; i++)
                {
                    command.Parameters.AddWithValue("@tag" + i, "%" + tagParameters[i] + "%");
                }
                var adapter = new FbDataAdapter(command);
                var dataSet = new DataSet();
                adapter.Fill(dataSet, "table");
                var source1 = new DataGridCollectionViewSource();
                source1.AutoFilterMode = AutoFilterMode.And;
                source1.DistinctValuesConstraint =
                    Xceed.Wpf.DataGrid.DistinctValuesConstraint.All;
                source1.AutoCreateItemProperties = true;
                source1.Source = dataSet.Tables["table"];
                dataGridRep.ItemsSource = source1.View;

                applyCurrencyTemplate();
                // The totals footer is only added when both columns exist. Otherwise, any footer
                // left from a previous run is kept.
                if (dataSet.Tables["table"].Columns["Debit"] != null &&
                    dataSet.Tables["table"].Columns["Credit"] != null)
                {
                    var totalDebit = new decimal(0);
                    var totalCredit = new decimal(0);
                    foreach (System.Data.DataRow row1 in dataSet.Tables["table"].Rows)
                    {
                        // The totals are computed once here, and the footer handler only displays
                        // these captured values.
                        totalCredit += Convert.ToDecimal(row1["Credit"]);
                        totalDebit += Convert.ToDecimal(row1["Debit"]);
                    };
                    RoutedEventHandler handler1 = delegate (object sender, RoutedEventArgs e)
                    {
                        var row = sender as Xceed.Wpf.DataGrid.DataRow;
                        // A footer row that has no cells yet is left as it is.
                        if (row.Cells.Count == 0)
                            return;

                        var cell = row.Cells["Debit"];
                        var cell2 = row.Cells["Credit"];
                        cell.Content = "Total debit: " + String.Format("{0:C}", totalDebit);
                        cell2.Content = "Total credit: " + String.Format("{0:C}", totalCredit);
                    };

                    // display totals
                    var template1 = new DataTemplate();
                    var viewFactory1 = new FrameworkElementFactory(typeof(Xceed.Wpf.DataGrid.DataRow));
                    viewFactory1.AddHandler(FrameworkElement.LoadedEvent, handler1);
                    template1.VisualTree = viewFactory1;
                    dataGridRep.View.FixedFooters.Clear();
                    dataGridRep.View.FixedFooters.Add(template1);
                }
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message + "\n" + ex.GetType() + "\n" + ex.StackTrace,
                    ex.GetType().ToString(), System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Gives every grid column whose field name is in the first list the
        /// currencyCellDataTemplate resource, and every Date, Date Due or Sale Date column the
        /// CellContentDateFormat resource. All other columns keep their content template. It must
        /// run after ItemsSource is set, because the columns are created from the bound source.
        /// </summary>
        private void applyCurrencyTemplate()
        {
            var template =
                dataGridRep.FindResource("currencyCellDataTemplate")
                as DataTemplate;
            var templateDate =
                dataGridRep.FindResource("CellContentDateFormat")
                as DataTemplate;
            for (int i = 0; i < dataGridRep.Columns.Count; i++)
            {
                if (dataGridRep.Columns[i].FieldName == "Debit" ||
                    dataGridRep.Columns[i].FieldName == "Credit"
                    || dataGridRep.Columns[i].FieldName == "Deposit"
                    || dataGridRep.Columns[i].FieldName == "Withdrawal"
                    || dataGridRep.Columns[i].FieldName == "Sale Price"
                    || dataGridRep.Columns[i].FieldName == "YTD Debit"
                    || dataGridRep.Columns[i].FieldName == "YTD Credit"
                    || dataGridRep.Columns[i].FieldName == "Balance"
                    || dataGridRep.Columns[i].FieldName == "Paid"
                    || dataGridRep.Columns[i].FieldName == "Remaining"
                    || dataGridRep.Columns[i].FieldName == "Total"
                    || dataGridRep.Columns[i].FieldName == "Sell Price"
                    || dataGridRep.Columns[i].FieldName == "Buy Price"
                    || dataGridRep.Columns[i].FieldName == "Tax Paid"
                    || dataGridRep.Columns[i].FieldName == "Tax Collected"
                    || dataGridRep.Columns[i].FieldName == "Account Balance"
                    || dataGridRep.Columns[i].FieldName == "Total Credit"
                    || dataGridRep.Columns[i].FieldName == "Total Debit"
                    || dataGridRep.Columns[i].FieldName == "Net Activity"
                    || dataGridRep.Columns[i].FieldName == "Total Balance"
                    || dataGridRep.Columns[i].FieldName == "Banking Withdrawals"
                    || dataGridRep.Columns[i].FieldName == "Banking Deposits"
                    || dataGridRep.Columns[i].FieldName == "Difference"
                    || dataGridRep.Columns[i].FieldName == "Amount"
                   )
                    dataGridRep.Columns[i].CellContentTemplate = template;
                else if (dataGridRep.Columns[i].FieldName == "Date"
                    || dataGridRep.Columns[i].FieldName == "Date Due"
                    || dataGridRep.Columns[i].FieldName == "Sale Date"
                    )
                    dataGridRep.Columns[i].CellContentTemplate = templateDate;
            }
        }

        /// <summary>
        /// Exports the grid to an Excel XML file chosen by the user. The default name is the window
        /// title with "/" replaced, a dash, and today's date as yyyy-MM-dd, starting in the
        /// DefaultSaveFolder setting.
        /// </summary>
        private void buttonExportExcel_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.FileName = Title.Replace("/", "_") + "-" + DateTime.Today.ToString("yyyy-MM-dd");
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Excel (.xml)|*.xml";
            dlg.InitialDirectory = Util.setting["DefaultSaveFolder"];
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // Save document
                while (((DataGridCollectionView)dataGridRep.ItemsSource).StatFunctions.Count > 0)
                    ((DataGridCollectionView)dataGridRep.ItemsSource).StatFunctions.RemoveAt(0);
                dataGridRep.ExportToExcel(dlg.FileName);
                // The AutoOpenOnSave setting defaults to "true". When it is true, the saved file
                // is opened with the shell's default program.
                if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"]))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(dlg.FileName) { UseShellExecute = true });
                }
            }
        }

        /// <summary>
        /// Opens the grid's print preview titled with the window title plus " Print". The two sizes
        /// are passed to the preview call as given, and ProgressionCallBack receives page progress.
        /// </summary>
        private void button_PrintGrid(object sender, RoutedEventArgs e)
        {
            Size pageSize = new Size(816, 1056);
            dataGridRep.ShowPrintPreviewWindow(this.Title +
             " Print", true, new EventHandler<Xceed.Wpf.DataGrid.Print.ProgressEventArgs>
             (ProgressionCallBack), true, new Size(640, 480), pageSize);
        }

        void ProgressionCallBack(object sender,
            Xceed.Wpf.DataGrid.Print.ProgressEventArgs e)
        {
            // Shows a message with the number of each page as it is prepared.
            Message.Show("\nPreparing page " + e.ProgressInfo.CurrentPageNumber, "");
        }

        private void buttonRun_Click(object sender, RoutedEventArgs e)
        {
            // Reruns the report with the current date range, account and single date.
            runReport();
        }

        /// <summary>
        /// The settings object lives in the reportSettingsKey ObjectDataProvider resource instead
        /// of a field, so elements bound to that provider follow it when it is replaced. Reading it
        /// before InitializeComponent would fail, because the resource does not exist yet.
        /// </summary>
        public ReportSettings reportSettings
        {
            get
            {
                return (FindResource("reportSettingsKey") as ObjectDataProvider)
                    .ObjectInstance as ReportSettings;
            }
            set
            {
                (FindResource("reportSettingsKey") as ObjectDataProvider).ObjectInstance = value;
            }
        }

        /// <summary>
        /// Edits the header settings in WinRepSettings. When the dialog returns true, the edited
        /// object replaces the current one and its theme is applied. The change is written to disk
        /// only when the window closes.
        /// </summary>
        private void buttonSettings_Click(object sender, RoutedEventArgs e)
        {
            WinRepSettings win = new WinRepSettings(this, repKey);
            win.rep = reportSettings;
            bool? result = win.ShowDialog();
            if (result == true)
            {
                reportSettings = win.rep;
                globalvars.setTheme(reportSettings.theme, dataGridRep);
            }
        }

        /// <summary>
        /// Copies the current date range into the settings before saving, so the next activation
        /// without accounts restores this range.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            reportSettings.dateRange = dateRangeReport.dateRange;
            SaveSettings();
        }

        /// <summary>
        /// Opens the ledger entry with the given transaction id in WinLedger. It shows a notice
        /// when no records exist, and returns when the main window reports it already has a window
        /// open for these records. Only entries whose first record has a source other than "GL" are
        /// locked: the button is disabled and the grid made read-only. A GL entry opens with its
        /// controls enabled.
        /// </summary>
        private void openLedgerReadOnly(int txId)
        {
            List<GLrecord> ledgerBasket = GLedger.loadLedgerById(txId);

            if (ledgerBasket.Count == 0)
            {
                Message.ShowInfo("No records found for transaction id:" + txId);
                return;
            }

            if (((MainWindow)Application.Current.MainWindow).
                isOpenedGLWithSpecificForm(ledgerBasket))
                return;

            WinLedger WinLedger = new WinLedger();
            WinLedger.UpdateWin(ledgerBasket, txId);
            if (ledgerBasket[0].source != "GL")
            {
                WinLedger.button1.IsEnabled = false;
                WinLedger.datagridRecords.ReadOnly = true;
            }
            WinLedger.ShowDialog();
        }

        /// <summary>
        /// Opens a register record in WinSpend with its record control read-only and button1
        /// disabled. Deposit and withdrawal records open the same way, with the deposit checked
        /// first. A record with both amounts at 0 only produces a message.
        /// </summary>
        private void openRegisterReadOnly(int txid)
        {
            RegisterTx reg = globalvars.loadRegisterById(txid);

            if (reg.deposit != 0)
            {
                WinSpend win = new WinSpend(reg);
                win.RegisterRecord.UpdateWin(false);
                win.button1.IsEnabled = false;
                win.RegisterRecord.ReadOnly = true;
                win.ShowDialog();
            }
            else if (reg.withdrawal != 0)
            {
                WinSpend win = new WinSpend(reg);
                win.RegisterRecord.UpdateWin(false);
                win.button1.IsEnabled = false;
                win.RegisterRecord.ReadOnly = true;
                win.ShowDialog();
            }
            else
                Message.Show("Error:registry record has both withdrawl and deposit set to 0", "");
        }

        /// <summary>
        /// Opens a sales or purchase document in WinInvoice, created for its type, with the button
        /// disabled and the line grid read-only. Only the types INVOICE, QUOTE and PURCHASE open a
        /// window. Any other type string does nothing.
        /// </summary>
        private void openSaleRecordReadOnly(int invId)
        {
            SaleRecord inv = globalvars.loadInvoiceById(invId);
            if (inv.type == "INVOICE")
            {
                WinInvoice win = new WinInvoice("INVOICE");
                win.InvoiceRecord = inv;
                win.InvoiceRecord.UpdateWin(false);
                win.button1.IsEnabled = false;
                win.datagridRecords.ReadOnly = true;
                win.ShowDialog();
            }
            else if (inv.type == "QUOTE")
            {
                WinInvoice win = new WinInvoice("QUOTE");
                win.InvoiceRecord = inv;
                win.InvoiceRecord.UpdateWin(false);
                win.button1.IsEnabled = false;
                win.datagridRecords.ReadOnly = true;
                win.ShowDialog();
            }
            else if (inv.type == "PURCHASE")
            {
                WinInvoice win = new WinInvoice("PURCHASE");
                win.InvoiceRecord = inv;
                win.InvoiceRecord.UpdateWin(false);
                win.button1.IsEnabled = false;
                win.datagridRecords.ReadOnly = true;
                win.ShowDialog();
            }
        }

        /// <summary>
        /// Drill-down from a selected row, chosen by repKey. Each case reads the id from a fixed
        /// position in the row, so changing a report's column order means changing the index here
        /// too. Most cases cast directly to int, which needs an integer column from the query,
        /// while repBankBalance converts and repGLsummary parses text. Keys not listed do nothing.
        /// </summary>
        private void dataGridRep_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (dataGridRep.SelectedItem == null)
                return;
            // Clearing first stops Window_Deactivated from pulling this report back in front of
            // the window the double-click opens.
            first = false;
            switch (repKey)
            {
                case "repAccountsList":
                    {
                        int accountId1 =
                            (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0];
                        ReportsClass.repAccountTrnasactions(
                            false, accountId1, dateRangeReport.dateFrom,
                            dateRangeReport.dateTo, dateRangeReport.dateRange);
                        break;
                    }
                case "repAccountTrnasactions":
                    {
                        int txId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0];
                        openLedgerReadOnly(txId);
                        break;
                    }
                case "repGLsummary":
                    {
                        // The summary table's columns are untyped, so the account id in column 1
                        // is a string and must be parsed.
                        string idstr = (string)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[1];
                        int accountId1 = Convert.ToInt32(idstr);
                        ReportsClass.repGLdetail(false, accountId1, dateRangeReport.dateFrom,
                            dateRangeReport.dateTo, dateRangeReport.dateRange);
                        break;
                    }
                case "repTrialBalance":
                    {
                        int accountId1 = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0];
                        ReportsClass.repAccountTrnasactions(false, accountId1, dateRangeReport.dateFrom,
                            dateRangeReport.dateTo, dateRangeReport.dateRange);
                        break;
                    }
                case "repBalanceSheet":
                    {
                        // Balance sheet rows carry the node header in whichever column matches
                        // their depth, so the first string value in the row is taken as the name.
                        // It is used only if globalvars.accounts has that name, which excludes
                        // group headers that are not accounts.
                        string accountName = "";
                        int accountId1 = 0;
                        int count =
                            ((DataRowView)dataGridRep.SelectedItem).Row.ItemArray.Length;
                        for (int i = 0; i < count; i++)
                        {
                            if (((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[i].GetType()
                                == typeof(string))
                            {
                                accountName = (string)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[i];
                                break;
                            }
                        }
                        if (globalvars.accounts.ContainsKey(accountName))
                        {
                            accountId1 = globalvars.convertAccountToId(accountName);
                            if (accountId1 != -1)
                                ReportsClass.repAccountTrnasactions(false, accountId1, dateRangeReport.dateFrom,
                                    dateRangeReport.dateTo, "");
                        }
                        break;
                    }
                case "repTransactionJournal":
                    {
                        int txId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0];
                        openLedgerReadOnly(txId);
                        break;
                    }
                case "repBankRegister":
                    {
                        int regId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0];
                        openRegisterReadOnly(regId);
                        break;
                    }
                case "repBankBalance":
                    {
                        int regId = Convert.ToInt32(((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0]);
                        openRegisterReadOnly(regId);
                        break;
                    }
                case "repBankDeposit":
                    {
                        int regId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0];
                        openRegisterReadOnly(regId);
                        break;
                    }
                case "repBankWithdrawal":
                    {
                        int regId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[0];
                        openRegisterReadOnly(regId);
                        break;
                    }
                case "repJournalDisbursment":
                    {
                        int txId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[1];
                        openLedgerReadOnly(txId);
                        break;
                    }
                case "repJournalReceipt":
                    {
                        int txId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[1];
                        openLedgerReadOnly(txId);
                        break;
                    }
                case "repInvoicesAll":
                    {
                        int invId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[2];
                        openSaleRecordReadOnly(invId);
                        break;
                    }
                case "repInvoicesClosed":
                    {
                        int invId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[2];
                        openSaleRecordReadOnly(invId);
                        break;
                    }
                case "repInvoicesOpen":
                    {
                        int invId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[2];
                        openSaleRecordReadOnly(invId);
                        break;
                    }
                case "repInvoicesQuote":
                    {
                        int invId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[2];
                        openSaleRecordReadOnly(invId);
                        break;
                    }
                case "repInvoicesCredit":
                    {
                        int invId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[2];
                        openSaleRecordReadOnly(invId);
                        break;
                    }
                case "repCardTransactions":
                    {
                        int txId = (int)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[2];
                        string debitCredit = (string)((DataRowView)dataGridRep.SelectedItem).Row.ItemArray[1];
                        // Column 1 tells register entries (Deposit or Withdrawal) apart from sale
                        // records, and column 2 holds the id for either kind.
                        if (debitCredit == "Deposit" || debitCredit == "Withdrawal")
                        {
                            openRegisterReadOnly(txId);
                        }
                        else
                        {
                            openSaleRecordReadOnly(txId);
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens WinTags with the current tags passed as one semicolon-separated string, with the
        /// add and save controls hidden, so the user can only check or uncheck tags. However the
        /// dialog is closed, the tag list is rebuilt from the checked boxes and the report runs
        /// again.
        /// </summary>
        private void buttonTags_Click(object sender, RoutedEventArgs e)
        {
            String tagStr = "";
            for (int i = 0; i < tags.Count; i++)
            {
                tagStr += tags[i] + ";";
            }
            var win = new WinTags(tagStr);
            win.buttonAdd.Visibility = Visibility.Hidden;
            win.buttonSave.Visibility = Visibility.Hidden;
            win.textboxAddedTag.Visibility = Visibility.Hidden;
            win.ShowDialog();

            tags.Clear();
            // The list items are expected to be CheckBox controls whose Content is the tag text.
            for (int i = 0; i < win.listBox1.Items.Count; i++)
            {
                if ((bool)((CheckBox)(win.listBox1.Items[i])).IsChecked)
                {
                    tags.Add((string)((CheckBox)(win.listBox1.Items[i])).Content);
                }
            }

            runReport();
        }

        /// <summary>
        /// On the first deactivation only, the native call is made on a BackgroundWorker thread to
        /// bring this window back in front. The handle is read on the UI thread beforehand, and
        /// only the native call runs on the worker.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            if (first)
            {
                var handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                var worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += (param0, param1) => SwitchToThisWindow(handle, true);
                worker.RunWorkerAsync();
                first = false;
            }
        }

        void buttonPrintInvoices_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops handlers further along its route from acting on the
            // same double-click.
            e.Handled = true;
        }

    }
}
