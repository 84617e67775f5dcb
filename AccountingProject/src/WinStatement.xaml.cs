/*
 * Three WPF windows share this file. The statement window reads each customer's summed outstanding
 * invoice amount from the Firebird database into a bound grid. For every ticked row it gathers
 * aged balances, the customer card, that customer's invoices and the company record, and hands
 * them to the statement template to print, email, edit or preview. The update window compares a
 * version fetched over HTTP with the running assembly, downloads a patch or an installer into the
 * temp folder, then starts a copied updater and exits. The credit dialog edits card details parsed
 * from a string and returns them through ResponseText.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using FirebirdSql.Data.FirebirdClient;

namespace AccountingProject
{
    public partial class WinStatement
    {
        /// <summary>
        /// Rows shown in the grid. InitWin binds it once, and loadCustomers clears and refills it.
        /// Because it is an ObservableCollection, those changes reach the grid without rebinding.
        /// Every button handler acts only on rows whose selected flag is set.
        /// </summary>
        private readonly ObservableCollection<Statements> records = new ObservableCollection<Statements>();
        public WinStatement()
        {
            InitializeComponent();
            // Applies the grid theme from the saved setting, then sets up the side panel's title,
            // description, account impact and prerequisite texts.
            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecords);
            globalvars.panelAnimation(this, "Customer Statement",
                                      "Generate a customer statement report",
                                      "Print or email a report summarising the unpaid invoices\nthat are outstanding for each of the selected customers",
                                      "None of your accounts are impacted by generating this report",
                                      "You will need to have at least one customer with\nat least one unpaid invoice to generate a report"
                );
        }

        /// <summary>
        /// Reloads the shared lookup maps held on globalvars, then binds the grid. Window_Loaded
        /// calls this before loadCustomers, so the maps are fresh and the grid is bound before any
        /// rows are added.
        /// </summary>
        public void InitWin()
        {
            globalvars.loadAccountsMap();
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();
            globalvars.loadPayMethodMap();
            globalvars.loadTermsMap();
            globalvars.loadtaxCodesMap();
            datagridRecords.ItemsSource = records;
        }

        private void loadCustomers()
        {
            try
            {
                // Returns one row per customer name, with total due minus paid summed over all of
                // that customer's INVOICE sales. For example, invoices of 100 with 40 paid and 50
                // with 50 paid give a balance of 60. A customer whose invoices are fully paid
                // still appears with 0, and a customer with no invoice rows does not appear at
                // all.
                const string query = "SELECT CA_NAME customer,SUM(SA_TOTALDUE-SA_PAID) as balance FROM AS_SALES S, AS_CARDS A " +
                                     "WHERE SA_TYPE='INVOICE' and CA_ID=SA_CARDID group by CA_NAME";
                var cmd = new FbCommand(query, globalvars.connection);
                FbDataReader dr = cmd.ExecuteReader();
                // The list is cleared only after the reader has executed, so a failing query
                // leaves the previous rows on screen.
                records.Clear();
                while (dr.Read())
                {
                    var statement = new Statements();
                    // Each row starts unticked and dated today; the aged balance fields stay unset
                    // until a button handler fills them.
                    statement.selected = false;
                    statement.customer = dr["customer"].ToString();
                    statement.balance = Convert.ToDecimal(dr["balance"]);
                    statement.statementDate = DateTime.Today;
                    records.Add(statement);
                }
            }
            catch (FbException ex)
            {
                // Only database exceptions are reported here; any other exception leaves the
                // method.
                Message.Show("Error while loading statements\n", ex.Message);
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// For each ticked row, builds the template data and sends it to the printer, producing one
        /// output per customer. The email, edit and preview handlers below repeat the same assembly
        /// and differ only in the viewing type and the email fields.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
//----------------------------------------------------Print

            for (int i = 0; i < records.Count; i++)
            {
                Statements s = records[i];
                if (s.selected)
                {
                    Cards card = globalvars.getCardbyName(s.customer);
                    var listObjects = new List<Object>();
                    // Periods 1 to 4 fill to30, to60, to90 and more90 in turn. The values are
                    // written onto the grid row itself, so they stay on that record after the
                    // call.
                    s.to30 = DbAccess.GetCustomerSummary(card.id.ToString(), 1);
                    s.to60 = DbAccess.GetCustomerSummary(card.id.ToString(), 2);
                    s.to90 = DbAccess.GetCustomerSummary(card.id.ToString(), 3);
                    s.more90 = DbAccess.GetCustomerSummary(card.id.ToString(), 4);
                    // The list order is the statement row, the card, every invoice for that
                    // customer name, and the company record last.
                    listObjects.Add(s);
                    listObjects.Add(card);
                    listObjects.AddRange(DbAccess.LoadInvoicesForCustomer(s.customer));
                    listObjects.Add(globalvars.mycompany);
                    UseTemplates.printToTemplate(listObjects, Main.Default.StatementTemplate, ViewingType.print);
                }
            }
        }

        /// <summary>
        /// Lookup maps and the grid binding must be ready before rows are loaded, hence InitWin
        /// first.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitWin();
            loadCustomers();
        }

        /// <summary>
        /// Same data as printing, but sent by email. The recipient is the card's email address, and
        /// the body is the saved default message. The subject is "Statement: " plus today's short
        /// date, then " from:" and the company name.
        /// </summary>
        private void buttonEmail_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < records.Count; i++)
            {
                Statements s = records[i];
                if (s.selected)
                {
                    Cards card = globalvars.getCardbyName(s.customer);
                    var listObjects = new List<Object>();
                    s.to30 = DbAccess.GetCustomerSummary(card.id.ToString(), 1);
                    s.to60 = DbAccess.GetCustomerSummary(card.id.ToString(), 2);
                    s.to90 = DbAccess.GetCustomerSummary(card.id.ToString(), 3);
                    s.more90 = DbAccess.GetCustomerSummary(card.id.ToString(), 4);
                    listObjects.Add(s);
                    listObjects.Add(card);
                    listObjects.AddRange(DbAccess.LoadInvoicesForCustomer(s.customer));
                    listObjects.Add(globalvars.mycompany);
                    var to = card.email;
                    var subject = "Statement: " + DateTime.Today.ToShortDateString() + " from:" + globalvars.mycompany.companyName;
                    var message = Main.Default.DefaultMailMessage;
                    UseTemplates.printToTemplate(listObjects, Main.Default.StatementTemplate, ViewingType.email, to, subject, message);
                }
            }
        }

        /// <summary>
        /// Opens each selected customer's statement in the template's edit mode, using the same
        /// data as printing.
        /// </summary>
        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < records.Count; i++)
            {
                Statements s = records[i];
                if (s.selected)
                {
                    Cards card = globalvars.getCardbyName(s.customer);
                    var listObjects = new List<Object>();
                    s.to30 = DbAccess.GetCustomerSummary(card.id.ToString(), 1);
                    s.to60 = DbAccess.GetCustomerSummary(card.id.ToString(), 2);
                    s.to90 = DbAccess.GetCustomerSummary(card.id.ToString(), 3);
                    s.more90 = DbAccess.GetCustomerSummary(card.id.ToString(), 4);
                    listObjects.Add(s);
                    listObjects.Add(card);
                    listObjects.AddRange(DbAccess.LoadInvoicesForCustomer(s.customer));
                    listObjects.Add(globalvars.mycompany);
                    UseTemplates.printToTemplate(listObjects, Main.Default.StatementTemplate, ViewingType.edit);
                }
            }
        }

        /// <summary>
        /// Shows each selected customer's statement in preview mode, using the same data as
        /// printing.
        /// </summary>
        private void buttonPreview_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < records.Count; i++)
            {
                Statements s = records[i];
                if (s.selected)
                {
                    Cards card = globalvars.getCardbyName(s.customer);
                    var listObjects = new List<Object>();
                    s.to30 = DbAccess.GetCustomerSummary(card.id.ToString(), 1);
                    s.to60 = DbAccess.GetCustomerSummary(card.id.ToString(), 2);
                    s.to90 = DbAccess.GetCustomerSummary(card.id.ToString(), 3);
                    s.more90 = DbAccess.GetCustomerSummary(card.id.ToString(), 4);

                    listObjects.Add(s);
                    listObjects.Add(card);
                    listObjects.AddRange(DbAccess.LoadInvoicesForCustomer(s.customer));
                    listObjects.Add(globalvars.mycompany);
                    UseTemplates.printToTemplate(listObjects, Main.Default.StatementTemplate, ViewingType.preview);
                }
            }
        }

    }

    public partial class WinCheckUpdate : Window
    {
        /// <summary>
        /// The flag is set before InitializeComponent because the Initialized handler can run while
        /// the XAML loads, and it reads this flag.
        /// </summary>
        public WinCheckUpdate(bool skip)
        {
            skipWindowLoaded = skip;
            InitializeComponent();
        }

        /// <summary>
        /// File name of the downloaded installer in the temp folder. UpdateNow and
        /// OnDownloadFileCompleted must use the same name.
        /// </summary>
        private string InstallMSI = "Nominal-Installer.msi";
        /// <summary>
        /// When true, the Initialized and Loaded handlers return at once, leaving the caller to
        /// drive UpdateNow.
        /// </summary>
        public bool skipWindowLoaded;
        private string msg = "";
        private string verInfo = "";
        /// <summary>
        /// Set by the Initialized handler and read afterwards by the Loaded handler, which relies
        /// on Initialized firing first.
        /// </summary>
        public bool updateAvailable = false;

        /// <summary>
        /// Closes with a true result. Setting DialogResult works only when the window was opened
        /// with ShowDialog.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private static string updateCheckURL { get { return Main.Default.DownloadsUrl + "Files/"; } }

        /// <summary>
        /// Static, so the check can run without a window. The out values are set on every path,
        /// including the catch. msg carries the status text, and verInfo carries any text after the
        /// end marker.
        /// </summary>
        public static bool isAvailableUpdate( out string msg, out string verInfo) {
            try
            {
                Version vCurrent = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                // The running assembly's version goes in the query string, so the server can
                // answer relative to it.
                string html = CommonFunctions.GetHTTPPage(WinCheckUpdate.updateCheckURL + "versioninfo.php?version=" + vCurrent.ToString());
                // A null reply, or one starting with "error" in any letter case, is treated as a
                // failed check rather than an exception.
                if (html == null || html.ToLower().StartsWith("error"))
                {
                    msg = "Not able to check for updates. Skipping.\n" + html;
                    verInfo = "";
                    return false;
                }
                var p = html.Split(new[] { "#versionstart#", "#versionend#" }, StringSplitOptions.None);
                if (p.Count() > 2)
                {
                    verInfo = p[2];
                }
                else
                {
                    verInfo = "";
                }
                // A malformed version string makes the Version constructor throw, which is handled
                // by the catch below.
                Version vUpdate = new Version(p[1]);
                // The comparison is strictly greater, so an equal version reports the latest as
                // installed.
                if (vUpdate > vCurrent)
                {
                    msg = "Upgrade available from version: " + vCurrent.ToString() + " to version: " + vUpdate.ToString();
                    return true;
                }
                else
                {
                    msg = "Latest version is installed: " + vCurrent;
                    return false;
                }

            }
            catch (Exception ex)
            {
                msg = "Couldn't find updated version " + ex.Message;
                verInfo = "";
                return false;
            }
        
        }

        /// <summary>
        /// Runs the check as the window initialises. A result is shown here only when no update is
        /// available; the Loaded handler deals with an available update.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            if (skipWindowLoaded)
                return;
            updateAvailable = isAvailableUpdate(out msg, out verInfo);
            if (!updateAvailable)
            {
                Message.ShowInfo(verInfo, msg);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (skipWindowLoaded)
                return;
            try
            {
                if (updateAvailable)
                {
                    // Item1 is the license check result and Item2 is text appended to the note.
                    // The cast requires the application's main window to be a MainWindow.
                    var res = ((MainWindow)System.Windows.Application.Current.MainWindow).ValidateUpgradeLicense();
                    if (!res.Item1)
                    {
                        // With a failed license check, the purchase window opens modally and no
                        // download is offered.
                        var wn = new WinBuyUpgrades();
                        wn.txtNote.Text = "Your Nominal upgrade license has expired\nShould you wish to continue to be kept up to date with the newest Nominal Accounting software releases, you can choose to extend your upgrade license\n\n" + res.Item2;
                        wn.ShowDialog();
                        return;
                    }
                    else { 
                        var b = Message.ShowInfo(verInfo, "An upgrade for Nominal Accounting is available. Do you want to download and install it now?", MessageBoxButton.YesNo);
                        if (b == MessageBoxResult.Yes) {
                            this.UpdateNow();
                       }
                    }
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error in update:\n", ex.Message);
            }            

        }

        /// <summary>
        /// Shows the progress bar at zero, then asks the patch endpoint for a download URL for the
        /// running version. ".patch" is tested first, so a reply containing both extensions takes
        /// the patch route. A reply containing neither starts no download and leaves the bar
        /// visible.
        /// </summary>
        public void UpdateNow()
        {
            DownloadingLabel.Content = "Downloading Updates:";
            DownloadingProgressBar.Visibility = System.Windows.Visibility.Visible;
            DownloadingProgressBar.Value = 0;
            var vN = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            var updURL = CommonFunctions.GetHTTPPage(Main.Default.DownloadsUrl + "patches/versioninfo-patch.php?version=" + vN.ToString());

            // Each completion handler disposes this client, so ownership passes to whichever
            // handler is attached.
            var client = new System.Net.WebClient();
            client.DownloadProgressChanged += OnDownloadFileProgress;
            if (updURL.Contains(".patch"))
            {
                var filename = Environment.ExpandEnvironmentVariables("%TEMP%") + "\\nominal.patch";
                // Any older file is removed first, because the completion handler decides whether
                // to go on by checking that the file exists.
                if (System.IO.File.Exists(filename))
                    System.IO.File.Delete(filename);
                client.DownloadFileCompleted += client_DownloadFileCompleted;
                // The download runs asynchronously, so UpdateNow returns at once and the rest
                // happens in client_DownloadFileCompleted.
                client.DownloadFileAsync(new Uri(updURL), filename);
                return;
            }
            if (updURL.Contains(".msi"))
            {
                var filename = Environment.ExpandEnvironmentVariables("%TEMP%")+"\\"+this.InstallMSI;
                if (System.IO.File.Exists(filename))
                    System.IO.File.Delete(filename);
                client.DownloadFileCompleted += OnDownloadFileCompleted;
                client.DownloadFileAsync(new Uri(updURL), filename);
            }
        }

        /// <summary>
        /// Handles a finished patch download. It builds a new executable beside the current one,
        /// copies the updater to the temp folder, and after confirmation starts the updater and
        /// ends the process. Declining leaves the .new file and the copied updater in place.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                System.Net.WebClient client = (System.Net.WebClient)sender;
                client.Dispose();
                var filePath = Environment.ExpandEnvironmentVariables("%TEMP%") + "\\nominal.patch";
                var dirPath = Environment.ExpandEnvironmentVariables("%TEMP%");
                const string updaterName = "NominalUpdater.exe";
                var currentUpdaterPath = String.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, updaterName);
                var updaterPath = String.Format("{0}\\{1}", Environment.ExpandEnvironmentVariables("%TEMP%"), updaterName);
                var patchFile = String.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, "bspatch.exe");
                var nominalFile = String.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, "Nominal.exe");
                var nominalFileNew = String.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, "Nominal.exe.new");

                // The patcher's arguments are the current executable, the output file and the
                // patch, each quoted so that paths containing spaces stay whole.
                var siPatcher = "\"" + nominalFile + "\" \"" + nominalFileNew + "\" \"" + filePath + "\"";
                //Run patcher
                if (System.IO.File.Exists(nominalFileNew)) System.IO.File.Delete(nominalFileNew);
                var procPatcher = new System.Diagnostics.ProcessStartInfo(patchFile, siPatcher);
                var patcher = System.Diagnostics.Process.Start(procPatcher);
                patcher.WaitForExit();
                // Success requires both a zero exit code and the new file being present; otherwise
                // the update stops before anything is replaced.
                if (patcher.ExitCode != 0 || !System.IO.File.Exists(nominalFileNew))
                {
                    Message.ShowInfo("The update could not be applied", "Error while upgrading Nominal Accounting");
                    return;
                }

                //copy updater
                if (System.IO.File.Exists(updaterPath)) System.IO.File.Delete(updaterPath);
                // The updater is run from the temp folder rather than from the application folder.
                System.IO.File.Copy(currentUpdaterPath, updaterPath);

                if (System.IO.File.Exists(filePath))
                {
                    var result = Message.ShowInfo("Nominal Accounting is about to exit to complete the installation, continue?", "Appliaction Restart Required",
                             MessageBoxButton.YesNo);
                    if (result != MessageBoxResult.Yes) return;

                    // The updater gets the current executable's path as its argument and runs in
                    // the temp folder.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(updaterPath, nominalFile) { WorkingDirectory = dirPath });
                    System.Windows.Application.Current.MainWindow.Close();
                    // Ends the process outright even if closing the main window was cancelled or
                    // left other windows open.
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                Message.ShowInfo(ex.Message, "Error while upgrading Nominal Accounting");
            }
        }

        /// <summary>
        /// Copies the 0 to 100 percentage into the bar for both download kinds.
        /// </summary>
        protected virtual void OnDownloadFileProgress(object sender, System.Net.DownloadProgressChangedEventArgs e) {
            DownloadingProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Handles a finished installer download. It follows the patch route without a patching
        /// step: it copies the updater, asks for confirmation, and starts the updater with no
        /// arguments. It also closes this window before the main one.
        /// </summary>
        protected virtual void OnDownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                System.Net.WebClient client = (System.Net.WebClient)sender;
                client.Dispose();
                string filePath = Environment.ExpandEnvironmentVariables("%TEMP%")+"\\"+this.InstallMSI;
                var dirPath = Environment.ExpandEnvironmentVariables("%TEMP%");
                const string updaterName = "NominalUpdater.exe";
                var currentUpdaterPath = String.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, updaterName);
                var updaterPath = String.Format("{0}\\{1}", Environment.ExpandEnvironmentVariables("%TEMP%"), updaterName);
                //copy updater
                if (System.IO.File.Exists(updaterPath)) 
                    System.IO.File.Delete(updaterPath);
                System.IO.File.Copy(currentUpdaterPath, updaterPath);

                if (System.IO.File.Exists(filePath))
                {
                    var result = Message.ShowInfo("Nominal Accounting is about to exit to complete the installation, continue?", "Appliaction Restart Required",
                             MessageBoxButton.YesNo);
                    if (result != MessageBoxResult.Yes) return;
                     
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(updaterPath) { WorkingDirectory = dirPath });
                    Close();
                    System.Windows.Application.Current.MainWindow.Close();
                    Environment.Exit(0);
                }

            }
            catch (Exception ex)
            {
                Message.ShowInfo(ex.Message, "Error while upgrading Nominal Accounting");
            }
        }

    }

    public partial class WinCreditDialog : Window
    {
        /// <summary>
        /// Card details parsed from the constructor string. Only a successful OK overwrites them,
        /// and ResponseText serialises them.
        /// </summary>
        private CreditDetails c;

        public WinCreditDialog(string s)
        {
            InitializeComponent();
            c = new CreditDetails(s);
            textBoxName.Text = c.cardName;
            textBoxNumber.Text = c.cardNumber;
            // A zero month or year is treated as unset, so its box is left empty rather than
            // showing 0.
            if (c.cardExpiryMonth != 0)
                textBoxMonth.Text = c.cardExpiryMonth.ToString();
            if (c.cardExpiryYear != 0)
                textBoxYear.Text = c.cardExpiryYear.ToString();
            textBoxCode.Text = c.cardCode;
            // Single-letter codes select a radio button; an unknown or empty code leaves every
            // button unticked.
            switch (c.cardType)
            {
                case "V": radioVisa.IsChecked = true; break;
                case "M": radioMaster.IsChecked = true; break;
                case "A": radioAmex.IsChecked = true; break;
                case "D": radioDiners.IsChecked = true; break;
                case "B": radioDebit.IsChecked = true; break;
                default: break;
            }
        }

        /// <summary>
        /// Reflects edits only after a successful OK. After a cancel or failed validation, it
        /// serialises the details as parsed from the original string.
        /// </summary>
        public string ResponseText
        {
            get { return c.getString(); }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Month must parse as 1 to 12 and year as a two-digit value from 0 to 99. For example,
            // "2027" fails while "27" passes. Nothing is written to the details until both checks
            // succeed.
            int month;
            if (!int.TryParse(textBoxMonth.Text, out month) || month < 1 || month > 12)
            {
                Message.Popup("Month is invalid", textBoxMonth);
                return;
            }
            int year;
            if (!int.TryParse(textBoxYear.Text, out year) || year < 0 || year > 99)
            {
                Message.Popup("Year is invalid", textBoxYear);
                return;
            }
            c.cardExpiryMonth = month;
            c.cardCode = textBoxCode.Text;
            c.cardExpiryYear = year;
            c.cardName = textBoxName.Text;
            c.cardNumber = textBoxNumber.Text;
            // The buttons are tested in a fixed order. If none is ticked, the previous card type
            // is kept.
            if (radioAmex.IsChecked == true) c.cardType = "A";
            else if (radioVisa.IsChecked == true) c.cardType = "V";
            else if (radioDebit.IsChecked == true) c.cardType = "B";
            else if (radioDiners.IsChecked == true) c.cardType = "D";
            else if (radioMaster.IsChecked == true) c.cardType = "M";
            DialogResult = true;
            Close();
        }
    }
}
