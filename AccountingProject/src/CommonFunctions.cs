using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using FirebirdSql.Data.FirebirdClient;
using Microsoft.Win32;
using Xceed.Wpf.DataGrid;

namespace AccountingProject
{
    /// <summary>
    /// Helpers shared by the windows: the audit trail and the synchronisation log, defaults of a
    /// new company file, validation messages on controls, the line grids of invoices and
    /// purchases, locked periods, public holidays and a few file and web utilities.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>The description last filled from the line cache, so one pick fills a line once.</summary>
        public static string cacheUsed = "";

        static FbCommand command(string sql)
        {
            FbCommand cmd = new FbCommand(sql, globalvars.connection);
            if (DbAccess.transaction != null) cmd.Transaction = DbAccess.transaction;
            return cmd;
        }

        /// <summary>Adds a line to the audit trail (as_audit) of the open company file.</summary>
        public static void recordUserAction(string module, string action, string card, string description)
        {
            if (globalvars.connection == null || globalvars.connection.State != System.Data.ConnectionState.Open) return;
            try
            {
                FbCommand cmd = command("insert into as_audit(recorded,username,module,actionname,card,description) values(@recorded,@user,@module,@action,@card,@description)");
                cmd.Parameters.AddWithValue("@recorded", DateTime.Now);
                cmd.Parameters.AddWithValue("@user", Environment.UserName);
                cmd.Parameters.AddWithValue("@module", module ?? "");
                cmd.Parameters.AddWithValue("@action", action ?? "");
                cmd.Parameters.AddWithValue("@card", card ?? "");
                cmd.Parameters.AddWithValue("@description", description ?? "");
                cmd.ExecuteNonQuery();
            }
            catch (FbException)
            {
                // The audit trail never stops the action it records.
            }
        }

        /// <summary>Logs a created, updated or deleted record for online synchronisation (as_synchronise),
        /// unless the TransactionLog setting is "false", as it is while changes from online are applied.</summary>
        public static void AddSyncRecord(string recordType, string action, int recordId, string recordData)
        {
            if (globalvars.connection == null || Util.setting["TransactionLog"] == "false") return;
            try
            {
                FbCommand cmd = command("insert into as_synchronise(sy_timestamp,sy_recordtype,sy_action,sy_recordid,sy_recorddata) values(@ts,@type,@action,@id,@data)");
                cmd.Parameters.AddWithValue("@ts", DateTime.Now);
                cmd.Parameters.AddWithValue("@type", recordType ?? "");
                cmd.Parameters.AddWithValue("@action", action ?? "");
                cmd.Parameters.AddWithValue("@id", recordId);
                cmd.Parameters.AddWithValue("@data", recordData ?? "");
                cmd.ExecuteNonQuery();
            }
            catch (FbException ex)
            {
                Message.Show("Error while recording synchronisation data\n", ex.Message);
            }
        }

        /// <summary>Writes the default settings of a new company file.</summary>
        public static void SetDefaultValues()
        {
            Util.setting["DefaultTaxCode"] = Main.Default.DefaultTaxCode;
            Util.setting["DefaultPayMethod"] = Main.Default.DefaultPayMethod;
            Util.setting["DefaultTerms"] = Main.Default.DefaultTerms;
            Util.setting["DefaultCheque"] = Main.Default.DefaultCheque;
            globalvars.initDefaultAccounts();
        }

        public static string GetSetting(string key)
        {
            return Util.setting[key];
        }

        /// <summary>
        /// Reopens the keystore, credential and password last used for a lodgement (saveSBRfields),
        /// filling the credential combo as the wizard's own keystore button does. True when all three
        /// were restored, so the caller can load the certificate at once.
        /// </summary>
        public static bool loadLastSBRfields(out List<valvovel.aldetix.auth.KeyStore.AldetixCredential> credentials, ComboBox comboBoxCredentials,
            PasswordBox passwordBox, out valvovel.aldetix.auth.KeyStore.AldetixKeyStore keyStore, Microsoft.Win32.OpenFileDialog dlg)
        {
            credentials = null;
            keyStore = null;
            string file = Main.Default.dradatixLastFile, last = Main.Default.dradatixLastABN;
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return false;
            try
            {
                keyStore = valvovel.aldetix.auth.KeyStore.AldetixKeyStore.GetInstance(new FileInfo(file));
                credentials = keyStore.GetAllCredentials().ToList();
            }
            catch (Exception)
            {
                keyStore = null;
                return false;
            }
            dlg.FileName = file;
            // The wizards show a credential either by its ABN or by name and ABN; the saved text tells which.
            bool named = last.StartsWith("Name: ");
            foreach (var c in credentials)
                comboBoxCredentials.Items.Add(named ? "Name: " + c.OrganisationLegalName + " ABN: " + c.OrganisationAbn : c.OrganisationAbn);
            comboBoxCredentials.SelectedIndex = comboBoxCredentials.Items.IndexOf(last);
            if (comboBoxCredentials.SelectedIndex < 0 || string.IsNullOrEmpty(Main.Default.dradatixLastPassword)) return false;
            passwordBox.Password = Main.Default.dradatixLastPassword;
            return true;
        }

        /// <summary>Remembers the keystore, credential and password of a lodgement whose key loaded.</summary>
        public static void saveSBRfields(string keystorePath, string credentialText, string password)
        {
            Main.Default.dradatixLastFile = keystorePath;
            Main.Default.dradatixLastABN = credentialText;
            Main.Default.dradatixLastPassword = password;
            Main.Default.Save();
        }

        /// <summary>True when the text is a single e-mail address.</summary>
        public static bool IsValidEmail(string email)
        {
            return System.Net.Mail.MailAddress.TryCreate(email, out System.Net.Mail.MailAddress address) && address.Address == email.Trim();
        }

        /// <summary>Shows the message on the control and returns false; an empty message passes.</summary>
        public static bool validateControl(string error, Control control)
        {
            if (String.IsNullOrEmpty(error)) return true;
            Message.Popup(error, control);
            control.Focus();
            return false;
        }

        /// <summary>True when a row of the grid reports an error for one of the grid's columns.</summary>
        public static bool HasValidationErrors(DataGridControl grid)
        {
            foreach (object item in grid.Items)
            {
                IDataErrorInfo info = item as IDataErrorInfo;
                if (info == null) continue;
                foreach (ColumnBase col in grid.Columns)
                    if (!String.IsNullOrEmpty(col.FieldName) && !String.IsNullOrEmpty(info[col.FieldName]))
                        return true;
            }
            return false;
        }

        public static void UnhideFirstColumnIfAllHidden(DataGridControl grid)
        {
            if (grid.Columns.Count > 0 && grid.VisibleColumns.Count == 0)
                grid.Columns[0].Visible = true;
        }

        /// <summary>Shows or hides the module tabs of the ribbon as the preferences set them.</summary>
        public static void SetRibbonTabsVisibility()
        {
            MainWindow win = Application.Current.MainWindow as MainWindow;
            if (win == null) return;
            win.ribbonSales.Visibility = Main.Default.tabSal ? Visibility.Visible : Visibility.Collapsed;
            win.ribbonPurchase.Visibility = Main.Default.tabPur ? Visibility.Visible : Visibility.Collapsed;
            win.ribbonBilling.Visibility = Main.Default.tabTim ? Visibility.Visible : Visibility.Collapsed;
            win.ribbonWeb.Visibility = Main.Default.tabWeb ? Visibility.Visible : Visibility.Collapsed;
            win.ribbonDRADATIX.Visibility = Main.Default.tabDradatix ? Visibility.Visible : Visibility.Collapsed;
            win.ribbonPayroll.Visibility = Main.Default.tabPay ? Visibility.Visible : Visibility.Collapsed;
            win.ribbonImport.Visibility = Main.Default.tabImp ? Visibility.Visible : Visibility.Collapsed;
            win.ribbonDashboard.Visibility = Main.Default.tabDas ? Visibility.Visible : Visibility.Collapsed;
        }

        public static void BringToFront(Window window)
        {
            if (window.WindowState == WindowState.Minimized) window.WindowState = WindowState.Normal;
            window.Activate();
            window.Topmost = true;
            window.Topmost = false;
            window.Focus();
        }

        /// <summary>
        /// The embedded database needs the company file on a local drive; a network or removable
        /// drive is refused with a message.
        /// </summary>
        public static bool testLocalDrive(string filename)
        {
            try
            {
                string root = Path.GetPathRoot(Path.GetFullPath(filename));
                if (String.IsNullOrEmpty(root) || root.StartsWith(@"\\"))
                {
                    Message.Show("Company files must be kept on a local drive", filename);
                    return false;
                }
                DriveInfo drive = new DriveInfo(root);
                if (drive.DriveType == DriveType.Network || drive.DriveType == DriveType.CDRom)
                {
                    Message.Show("Company files must be kept on a local drive", filename);
                    return false;
                }
                return true;
            }
            catch (ArgumentException ex)
            {
                Message.Show("Invalid company file name", ex.Message);
                return false;
            }
        }

        public static string GetHTTPPage(string url)
        {
            using (var client = new System.Net.Http.HttpClient())
                return client.GetStringAsync(url).GetAwaiter().GetResult();
        }

        /// <summary>Opens a sample import file from the Samples folder beside the program.</summary>
        public static void openSample(string name)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", name);
            if (!File.Exists(file))
            {
                Message.Show("Sample file not found", file);
                return;
            }
            Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
        }

        /// <summary>
        /// Checks that a delimited file exists and that each line has as many fields as its
        /// header line.
        /// </summary>
        public static bool validateImportFile(string filename, char delimiter)
        {
            if (!File.Exists(filename))
            {
                Message.Show("File not found", filename);
                return false;
            }
            string[] lines = File.ReadAllLines(filename).Where(l => l.Trim().Length > 0).ToArray();
            if (lines.Length < 2)
            {
                Message.Show("The file holds no records", filename);
                return false;
            }
            int fields = lines[0].Split(delimiter).Length;
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Split(delimiter).Length != fields)
                {
                    Message.Show("Line " + (i + 1) + " does not have the " + fields + " fields of the header line", filename);
                    return false;
                }
            }
            return true;
        }

        public static bool IsValidImage(string filename)
        {
            try
            {
                using (FileStream fs = File.OpenRead(filename))
                    BitmapFrame.Create(fs, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The program that opens the Office component, from the registered application paths.</summary>
        public static string GetComponentPath(OfficeComponent component)
        {
            string exe = component == OfficeComponent.Excel ? "excel.exe" : component == OfficeComponent.PowerPoint ? "powerpnt.exe" :
                         component == OfficeComponent.Outlook ? "outlook.exe" : "winword.exe";
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + exe))
                {
                    object path = key == null ? null : key.GetValue("");
                    if (path != null) return path.ToString();
                }
            }
            catch (Exception)
            {
                // No registry here; the bare program name is left to the shell.
            }
            return exe;
        }

        public static DateTime getPayCycleStartDate(int cycleId)
        {
            FbCommand cmd = command("select pc_fromdate from as_paycycles where pc_id=@id");
            cmd.Parameters.AddWithValue("@id", cycleId);
            object o = cmd.ExecuteScalar();
            return o == null || o == DBNull.Value ? DateTime.Today : Convert.ToDateTime(o);
        }

        /// <summary>
        /// Retained earnings at a date: the balance of the retained earnings account plus the
        /// profit so far (income less cost of sales and expenses).
        /// </summary>
        public static decimal getCurrentRetainedEarning(DateTime date)
        {
            decimal result = 0;
            int re = globalvars.convertAccountToId(Util.setting["cbRetainedEarnings"]);
            if (re != -1) result += GLedger.getAccountBalanceAtDate(re, date);
            foreach (Account a in DbAccess.LoadAllAccounts())
            {
                if (a.type == "Container") continue;
                if (a.group == "INCOME") result += GLedger.getAccountBalanceAtDate(a.id, date);
                else if (a.group == "EXPENSE" || a.group == "COS") result -= GLedger.getAccountBalanceAtDate(a.id, date);
            }
            return result;
        }

        //------------------------------------------------------------ locked periods

        /// <summary>The locked (lodged) periods, kept as "start-end;" pairs in the LockedPeriods setting.</summary>
        public static List<LockedPeriod> loadLockedPeriod()
        {
            List<LockedPeriod> list = new List<LockedPeriod>();
            string stored = Util.setting["LockedPeriods"];
            if (String.IsNullOrEmpty(stored)) return list;
            foreach (string pair in stored.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] dates = pair.Split('-');
                if (dates.Length != 2) continue;
                list.Add(new LockedPeriod
                {
                    periodStart = DateTime.ParseExact(dates[0], "dd.MM.yyyy", CultureInfo.InvariantCulture),
                    periodEnd = DateTime.ParseExact(dates[1], "dd.MM.yyyy", CultureInfo.InvariantCulture)
                });
            }
            return list;
        }

        public static void recordLockedPeriod(DateTime start, DateTime end)
        {
            string stored = Util.setting["LockedPeriods"] ?? "";
            stored += start.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) + "-" + end.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) + ";";
            Util.setting["LockedPeriods"] = stored;
            globalvars.LockedPeriods = loadLockedPeriod();
        }

        //------------------------------------------------------------ public holidays

        /// <summary>
        /// Stores the Australian national public holidays of this year and the next that are not
        /// stored yet (state "All").
        /// </summary>
        public static void SavePublicHolidays()
        {
            HashSet<DateTime> stored = new HashSet<DateTime>(DbAccess.LoadPublicHolidays().Select(h => h.day.Date));
            int year = DateTime.Today.Year;
            for (int y = year; y <= year + 1; y++)
                foreach (KeyValuePair<string, DateTime> holiday in nationalHolidays(y))
                    if (!stored.Contains(holiday.Value))
                        DbAccess.CreatePublicHoliday(holiday.Key, "All", holiday.Value);
        }

        static IEnumerable<KeyValuePair<string, DateTime>> nationalHolidays(int year)
        {
            DateTime easter = easterSunday(year);
            yield return new KeyValuePair<string, DateTime>("New Year's Day", weekdayOf(new DateTime(year, 1, 1)));
            yield return new KeyValuePair<string, DateTime>("Australia Day", weekdayOf(new DateTime(year, 1, 26)));
            yield return new KeyValuePair<string, DateTime>("Good Friday", easter.AddDays(-2));
            yield return new KeyValuePair<string, DateTime>("Easter Monday", easter.AddDays(1));
            yield return new KeyValuePair<string, DateTime>("Anzac Day", new DateTime(year, 4, 25));
            DateTime christmas = new DateTime(year, 12, 25);
            DateTime christmasObserved = weekdayOf(christmas);
            yield return new KeyValuePair<string, DateTime>("Christmas Day", christmasObserved);
            DateTime boxing = christmasObserved.AddDays(1);
            while (boxing.DayOfWeek == DayOfWeek.Saturday || boxing.DayOfWeek == DayOfWeek.Sunday) boxing = boxing.AddDays(1);
            yield return new KeyValuePair<string, DateTime>("Boxing Day", boxing);
        }

        /// <summary>A holiday on a weekend is observed the following Monday.</summary>
        static DateTime weekdayOf(DateTime day)
        {
            if (day.DayOfWeek == DayOfWeek.Saturday) return day.AddDays(2);
            if (day.DayOfWeek == DayOfWeek.Sunday) return day.AddDays(1);
            return day;
        }

        /// <summary>Easter Sunday by the anonymous Gregorian algorithm.</summary>
        static DateTime easterSunday(int year)
        {
            int a = year % 19, b = year / 100, c = year % 100, d = b / 4, e = b % 4, f = (b + 8) / 25, g = (b - f + 1) / 3;
            int h = (19 * a + b - d - g + 15) % 30, i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7, m = (a + 11 * h + 22 * l) / 451;
            int month = (h + l - 7 * m + 114) / 31, day = (h + l - 7 * m + 114) % 31 + 1;
            return new DateTime(year, month, day);
        }

        //------------------------------------------------------------ addresses

        /// <summary>An address as lines of text: street, city state postcode, country.</summary>
        public static string formatAddress(Location loc)
        {
            List<string> lines = new List<string>();
            if (!String.IsNullOrEmpty(loc.address)) lines.Add(loc.address);
            string city = String.Join(" ", new[] { loc.city, loc.state, loc.postcode }.Where(s => !String.IsNullOrEmpty(s)));
            if (city.Length > 0) lines.Add(city);
            if (!String.IsNullOrEmpty(loc.country)) lines.Add(loc.country);
            return String.Join("\r\n", lines);
        }

        /// <summary>Keeps the shipping address typed on an invoice as the card's "Shipping" location.</summary>
        public static void saveUpdatedShippingAddress(string shipping, string cardName)
        {
            int cardId = globalvars.convertCardToId(cardName);
            if (cardId == -1 || String.IsNullOrEmpty(shipping)) return;
            Location current = DbAccess.LoadLocationByCard(cardId).FirstOrDefault(l => l.name == "Shipping");
            if (current != null && formatAddress(current) == shipping) return;
            FbCommand cmd = command(current == null
                ? "insert into as_locations(ca_id,lo_name,lo_address,lo_city,lo_state,lo_postcode,lo_country) values(@card,'Shipping',@address,'','','','')"
                : "update as_locations set lo_address=@address,lo_city='',lo_state='',lo_postcode='',lo_country='' where ca_id=@card and lo_name='Shipping'");
            cmd.Parameters.AddWithValue("@card", cardId);
            cmd.Parameters.AddWithValue("@address", shipping);
            cmd.ExecuteNonQuery();
        }

        //------------------------------------------------------------ line grids

        /// <summary>
        /// Completes an invoice or purchase line after a cell edit: picking an item fills its price
        /// (sell price on sales, buy price on purchases), tax code and description; picking a
        /// description used before fills the line as it was; quantity and price give the amount.
        /// </summary>
        public static void datagrid_Autocomplete(object sender, RoutedEventArgs e, DataGridControl grid, Dispatcher dispatcher, bool isSale)
        {
            Cell cell = e.OriginalSource as Cell;
            SaleItem line = grid.CurrentItem as SaleItem;
            if (cell == null || line == null) return;
            switch (cell.FieldName)
            {
                case "item":
                    if (String.IsNullOrEmpty(line.item)) return;
                    ItemClass it = globalvars.getItemByName(line.item);
                    if (it == null) return;
                    line.type = it.type;
                    line.price = isSale ? it.sellprice : it.buyprice;
                    if (!String.IsNullOrEmpty(it.taxcode)) line.taxCode = it.taxcode;
                    if (String.IsNullOrEmpty(line.desc)) line.desc = it.name;
                    if (line.quantity == 0) line.quantity = 1;
                    line.amount = line.quantity * line.price;
                    break;
                case "desc":
                    if (String.IsNullOrEmpty(line.desc) || line.desc == cacheUsed) return;
                    cacheUsed = line.desc;
                    App app = Application.Current as App;
                    List<SaleItem> cache = isSale ? app.cacheSaleItems : app.cachePurchaseItems;
                    SaleItem earlier = cache.FirstOrDefault(c => c.desc == line.desc);
                    if (earlier == null) return;
                    line.account = earlier.account;
                    line.type = earlier.type;
                    line.item = earlier.item;
                    line.price = earlier.price;
                    line.quantity = earlier.quantity;
                    line.amount = earlier.amount;
                    line.taxCode = earlier.taxCode;
                    break;
                case "quantity":
                case "price":
                    line.amount = line.quantity * line.price;
                    break;
            }
            if (String.IsNullOrEmpty(line.taxCode))
                line.taxCode = Util.setting["DefaultTaxCode", Main.Default.DefaultTaxCode];
        }

        /// <summary>Enter on the last line of an invoice or purchase starts a new blank line.</summary>
        public static void datagridRecord_previewkeyUp(object sender, KeyEventArgs e, Dispatcher dispatcher)
        {
            DataGridControl grid = sender as DataGridControl;
            if (grid == null || e.Key != Key.Enter) return;
            BindingList<SaleItem> lines = grid.ItemsSource as BindingList<SaleItem>;
            if (lines == null || lines.Count == 0 || grid.CurrentItem != lines[lines.Count - 1]) return;
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                SaleItem line = new SaleItem();
                lines.Add(line);
                grid.CurrentItem = line;
            }));
        }

        /// <summary>Shows the lines of a record opened for editing as they were loaded.</summary>
        public static void datagrid_UpdateRecords(DataGridControl grid)
        {
            grid.Items.Refresh();
        }
    }
}
