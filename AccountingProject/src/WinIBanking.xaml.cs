/*
 * Drives an automated browser session against one bank's online banking: it logs in, lists the
 * bank's accounts and imports the transactions of a chosen account into a chosen nominal account.
 * The BankName passed to the constructor decides everything that follows. It sets the window
 * colours, picks the Login method the test button runs and the Sync method the sync button runs,
 * and chooses which connector Window_Closed logs out. Each Login method creates its connector
 * field and fills cbAccountList. The matching Sync method then reuses that same connector, so a
 * login has to run before syncing. Progress goes to setStatus, and failures go to the status bar
 * or to Message dialogs instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using QifApi;
using QifApi.Transactions;
namespace AccountingProject
{
    public partial class WinIBanking : Window
    {
        /// <summary>
        /// Set once in the constructor. Every switch in this window branches on it, and
        /// btnTest_Click only runs the Login method that matches it.
        /// </summary>
        private BankName bankType;
        /// <summary>
        /// Bound to progressBar1.SetValue in the constructor, so setStatus can push the progress
        /// value through the Dispatcher instead of assigning it directly.
        /// </summary>
        private UpdateProgressBarDelegate updatePbDelegate;
        /// <summary>
        /// Each connector field below is assigned by its Login method and then read by the matching
        /// Sync method and by Window_Closed. Window_Closed treats null as meaning no login was ever
        /// started.
        /// </summary>
        private ANZConnector anz;
        private BankwestConnector bankwest;
        private NABConnector nab;
        private CBAConnector cba;
        private STGConnector stg;
        private WBCConnector wbc;

        /// <summary>
        /// Has the same shape as DependencyObject.SetValue(DependencyProperty, object), which lets
        /// it wrap progressBar1.SetValue directly.
        /// </summary>
        private delegate void UpdateProgressBarDelegate(DependencyProperty dp, object value);

        public WinIBanking(BankName name)
        {
            // This settings flag is cleared and saved as soon as the window is created, whether or
            // not a login follows.
            Main.Default.showTaskList6 = false;
            Main.Default.Save();
            bankType = name;
            InitializeComponent();

            // The selected nominal entry is a string. The Sync methods later use it as the key
            // into globalvars.accounts to get the database account number.
            cbNominalList.ItemsSource = globalvars.getAccountCheque();
            updatePbDelegate = new UpdateProgressBarDelegate(progressBar1.SetValue);

            // Saved details are keyed by name.ToString(), which is the enum member's name and the
            // same key btnSave_Click writes under. They are applied only when exactly two values
            // come back, first the number and then the password; any other count leaves both boxes
            // empty.
            List<string> details = BankingHelpers.LoadSavedLoginDetails(name.ToString());
            if (details.Count == 2)
            {
                txtCRN.Text = details[0];
                txtPassword.Password = details[1];
            }

            // Only appearance is set here: the title, three band backgrounds and the label
            // colours. Cases that set no label colours keep the XAML defaults, and a BankName not
            // listed here gets no theming at all.
            switch (bankType)
            {
                case BankName.ANZ:
                    {
                        this.Title = "ANZ online banking";
                        stackTop.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#004165"));
                        stackMedium.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#007DBA"));
                        stackBottom.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF003399"));
                        lbl1.Foreground = new SolidColorBrush(Colors.White);
                        lbl2.Foreground = new SolidColorBrush(Colors.White);
                        lbl3.Foreground = new SolidColorBrush(Colors.White);
                        break;
                    }
                case BankName.Bankwest:
                    {
                        this.Title = "Bankwest online banking";
                        stackTop.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF952F"));
                        stackMedium.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
                        stackBottom.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF952F"));
                        lbl1.Foreground = new SolidColorBrush(Colors.DarkGray);
                        lbl2.Foreground = new SolidColorBrush(Colors.DarkGray);
                        lbl3.Foreground = new SolidColorBrush(Colors.DarkGray);
                        break;
                    }
                case BankName.NAB:
                    {
                        this.Title = "NAB online banking";
                        stackTop.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A31315"));
                        stackMedium.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));
                        stackBottom.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A31315"));
                        lbl1.Foreground = new SolidColorBrush(Colors.Black);
                        lbl2.Foreground = new SolidColorBrush(Colors.Black);
                        lbl3.Foreground = new SolidColorBrush(Colors.Black);
                        break;
                    }
                case BankName.CBA:
                    {
                        this.Title = "CBA online banking";
                        stackTop.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD51E"));
                        stackMedium.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));
                        stackBottom.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD51E"));
                        lbl1.Foreground = new SolidColorBrush(Colors.Black);
                        lbl2.Foreground = new SolidColorBrush(Colors.Black);
                        lbl3.Foreground = new SolidColorBrush(Colors.Black);
                        break;
                    }
                case BankName.StGeorge:
                    {
                        // This bank needs an extra number to log in, so its label and box are
                        // shown. txtNumber is passed to STGConnector and to the schedule window.
                        lblNumber.Visibility = System.Windows.Visibility.Visible;
                        txtNumber.Visibility = System.Windows.Visibility.Visible;
                        this.Title = "St George online banking";
                        stackTop.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BC021A"));
                        stackMedium.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3D676D"));
                        stackBottom.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BC021A"));
                        break;
                    }
                case BankName.Westpac:
                    {
                        this.Title = "Westpac online banking";
                        stackTop.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BC1903"));
                        stackMedium.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#46403B"));
                        stackBottom.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#BC1903"));
                        break;
                    }
                default:
                    {

                        break;
                    }
            }

        }

        /// <summary>
        /// Updates progressBar1 and lblStatus. The value is routed through Dispatcher.Invoke at
        /// Background priority. Called on the UI thread in the middle of a long synchronous login,
        /// this lets the dispatcher work off higher-priority queued work, including rendering,
        /// before the value is set, so the bar can repaint between steps. The label is assigned
        /// directly, so callers must already be on the UI thread, as the event handlers here are.
        /// </summary>
        private void setStatus(string msg, double value)
        {
            this.Dispatcher.Invoke(updatePbDelegate, System.Windows.Threading.DispatcherPriority.Background, new object[] { ProgressBar.ValueProperty, (double)(value) });
            lblStatus.Content = msg;
        }

        /// <summary>
        /// Runs the whole login synchronously on the UI thread. It creates the connector, starts
        /// the browser, waits for the page, logs in, polls for the post-login page, waits for it
        /// and lists the accounts into cbAccountList. Each ResponsePair is checked, and a false
        /// result stops the sequence with the connector's message left in the status bar at that
        /// step's percentage.
        /// </summary>
        private void LoginBankwest()
        {
            try
            {
                // Keeps this window above other windows, such as the browser the connector opens,
                // while the login runs. It is reset on success and in the catch.
                Topmost = true;
                setStatus("Starting bankwest connection", 10);
                // The field is assigned before StartBrowser, so Window_Closed calls Logout and
                // QuitBrowser even if a later step fails. The checkbox state is passed as the
                // connector's last argument.
                bankwest = new BankwestConnector("https://ibs.bankwest.com.au/BWLogin/rib.aspx",
                    txtCRN.Text, txtPassword.Password, (bool)ckVisible.IsChecked);
                setStatus("Starting internet browser", 30);
                ResponsePair pair = bankwest.StartBrowser();
                if (!pair.result)
                {
                    setStatus(pair.message, 30);
                    return;
                }
                setStatus("Waiting for page to load", 50);
                bankwest.WaitForPage();
                setStatus("Login to bankwest", 60);
                pair = bankwest.Login();
                if (!pair.result)
                {
                    setStatus(pair.message, 60);
                    return;
                }
                // Polls up to 10 times for the page opened after login, sleeping 1 s before each
                // try. n runs from 0 to 9, so the bar moves from 80 to 89 and the wait lasts about
                // 10 s before the last attempt's message is shown at 80%.
                int n = 0;
                do
                {
                    setStatus("Locating launched webpage: " + n, 80 + n);
                    System.Threading.Thread.Sleep(1000);
                    pair = bankwest.GetLoggedPage();
                    n++;
                } while (!pair.result && n < 10);
                if (!pair.result)
                {
                    setStatus(pair.message, 80);
                    return;
                }

                setStatus("Waiting for page to load", 85);
                bankwest.WaitForLoggedPage();
                setStatus("Listing bankwest accounts", 90);
                // Each entry is an array. Index 0 becomes the visible item text, and index 1 is
                // kept in Tag as the id that SyncBankwest passes to GetAccountTransactions.
                List<string[]> result = bankwest.ListAccounts();
                // An empty list stops the login at 90%. cbAccountList then has nothing to select,
                // so the selection check in btnSync_Click blocks syncing.
                if (result.Count == 0)
                {
                    setStatus("Empty list of accounts retrieved", 90);
                    return;
                }
                ComboBoxItem item;
                // New items are appended to whatever cbAccountList already holds.
                foreach (string[] act in result)
                {
                    item = new ComboBoxItem();
                    item.Content = act[0];
                    item.Tag = act[1];
                    cbAccountList.Items.Add(item);
                }
                setStatus("Bankwest login completed", 100);
                Topmost = false;
            }
            catch (Exception ex)
            {
                // Any exception from a connector step ends up here. Topmost is reset because the
                // reset at the end of the try block was skipped.
                Topmost = false;
                Message.Show(ex.Message, "Error while logging in to online banking");
            }

        }

        /// <summary>
        /// Imports the selected account's transactions through the bankwest connector created by
        /// LoginBankwest. Without a prior login, the call on the null field ends in the catch as an
        /// error dialog.
        /// </summary>
        private void SyncBankwest()
        {
            try
            {
                setStatus("Starting account synchronisation", 0);
                // Both selections must be made before anything is downloaded; these checks repeat
                // the ones in btnSync_Click.
                if (cbNominalList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select Nominal account from the drop down list, before synching with this account");
                    return;
                }
                if (cbAccountList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select bank account from the drop down list, before synching from this account");
                    return;
                }
                // The account is identified by the id stored in Tag, the second element of each
                // ListAccounts entry, not by the displayed text.
                string accntId = (string)((ComboBoxItem)cbAccountList.SelectedItem).Tag;
                List<BasicTransaction> trans = new List<BasicTransaction>();
                setStatus("Getting transactions from online banking", 50);
                // The connector fills trans in place, and the ResponsePair only reports success.
                // On failure the method returns without a message, leaving the status at 50%.
                ResponsePair pair = bankwest.GetAccountTransactions(accntId, trans);
                if (!pair.result)
                {

                    return;
                }
                // Only a non-empty download is saved. The nominal name is looked up in
                // globalvars.accounts and converted to the int account number that
                // SaveBasicToTable takes.
                if (trans.Count > 0)
                {
                    int dbaccount = Convert.ToInt32(globalvars.accounts[(string)cbNominalList.SelectedItem]);
                    BankingHelpers.SaveBasicToTable(trans, dbaccount, "", false);
                }
                else
                {
                    // An empty download is not an error; the user is told, and the status still
                    // moves on to 100%.
                    Message.ShowInfo("No transactions were found for account: " + accntId);
                }
                setStatus("Account synchronisation completed", 100);
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while syncing accounts");
            }

        }

        /// <summary>
        /// Follows the same sequence as LoginBankwest. It adds a NavigateLogin step after the first
        /// page loads, and it polls GetLoggedPage with a page name to match.
        /// </summary>
        private void LoginNAB()
        {
            try
            {
                Topmost = true;
                setStatus("Starting nab connection", 10);
                nab = new NABConnector("https://www.nab.com.au/", txtCRN.Text, txtPassword.Password, (bool)ckVisible.IsChecked);
                setStatus("Starting internet browser", 30);
                ResponsePair pair = nab.StartBrowser();
                if (!pair.result)
                {
                    setStatus(pair.message, 30);
                    return;
                }
                setStatus("Waiting for page to load", 50);
                nab.WaitForPage();
                setStatus("Navigate to login page", 55);
                // Must follow WaitForPage, since the login page is reached from the page just
                // loaded; a failure stops the sequence at 55%.
                pair = nab.NavigateLogin();
                if (!pair.result)
                {
                    setStatus(pair.message, 55);
                    return;
                }
                setStatus("Performing login to NAB", 60);
                pair = nab.Login();
                if (!pair.result)
                {
                    setStatus(pair.message, 60);
                    return;
                }
                int n = 0;
                do
                {
                    // Same polling as LoginBankwest: up to 10 tries 1 s apart, with the bar at 80
                    // to 89 and the final failure shown at 80%.
                    setStatus("Locating launched web page: " + n, 80 + n);
                    System.Threading.Thread.Sleep(1000);
                    pair = nab.GetLoggedPage("acctInfo_acctBal.ctl");
                    n++;
                } while (!pair.result && n < 10);
                if (!pair.result)
                {
                    setStatus(pair.message, 80);
                    return;

                }
                setStatus("Waiting for page to load", 85);
                nab.WaitForLoggedPage();
                setStatus("Listing NAB accounts", 90);
                // Accounts arrive as plain strings. The item's Content text is what SyncNAB later
                // passes to GetAccountTransactions, so the listed text doubles as the account key.
                List<string> result = nab.ListAccounts();
                if (result.Count == 0)
                {
                    setStatus("Empty list of accounts retrieved", 90);
                    return;
                }
                ComboBoxItem item;
                foreach (string act in result)
                {
                    item = new ComboBoxItem();
                    item.Content = act;
                    cbAccountList.Items.Add(item);
                }
                setStatus("NAB login completed", 100);
                Topmost = false;
            }
            catch (Exception ex)
            {
                Topmost = false;
                Message.Show(ex.Message, "Error while logging in to online banking");
            }
        }

        /// <summary>
        /// Differs from SyncBankwest in identifying the account by the item's Content text and in
        /// showing a 75% step before saving. A failed download also returns without a message.
        /// </summary>
        private void SyncNAB()
        {
            try
            {
                setStatus("Synchronising account", 0);
                if (cbNominalList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select Nominal account from the drop down list, before synching with this account");
                    return;
                }
                if (cbAccountList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select bank account from the drop down list, before synching from this account");
                    return;
                }
                // Reads the visible text back out of the ComboBoxItem added by LoginNAB.
                string accnt = (string)((ComboBoxItem)cbAccountList.SelectedItem).Content;
                List<BasicTransaction> trans = new List<BasicTransaction>();
                setStatus("Downloading transactions from: " + accnt, 50);
                ResponsePair pair = nab.GetAccountTransactions(accnt, trans);
                if (!pair.result)
                {

                    return;
                }
                setStatus("Saving transactions to file", 75);
                if (trans.Count > 0)
                {
                    int dbaccount = Convert.ToInt32(globalvars.accounts[(string)cbNominalList.SelectedItem]);
                    BankingHelpers.SaveBasicToTable(trans, dbaccount, "", false);
                }
                else
                {
                    Message.ShowInfo("No transactions were found for account: " + accnt);
                }
                setStatus("Account synchronisation completed", 100);
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while syncing accounts");
            }

        }

        /// <summary>
        /// There is no polling for a launched page here. After Login, WaitForPage is called again
        /// on the same connector, and the accounts are then listed. txtNumber is the extra third
        /// constructor argument.
        /// </summary>
        private void LoginStGeorge()
        {
            try
            {
                Topmost = true;
                setStatus("Starting St George connection", 10);
                stg = new STGConnector("https://ibanking.stgeorge.com.au/InternetBanking/welcome.jsp",
                    txtCRN.Text, txtNumber.Text, txtPassword.Password, (bool)ckVisible.IsChecked);
                setStatus("Starting internet browser", 30);
                ResponsePair pair = stg.StartBrowser();
                if (!pair.result)
                {
                    setStatus(pair.message, 30);
                    return;
                }
                setStatus("Waiting for page to load", 50);
                stg.WaitForPage();
                setStatus("Performing login to stg", 60);
                pair = stg.Login();
                if (!pair.result)
                {
                    setStatus(pair.message, 60);
                    return;
                }
                setStatus("Waiting for page to load", 85);
                // This second WaitForPage lets the post-login page load before ListAccounts reads
                // it.
                stg.WaitForPage();
                setStatus("Listing St George accounts", 90);

                List<string> result = stg.ListAccounts();
                if (result.Count == 0)
                {
                    setStatus("Empty list of accounts retrieved", 90);
                    return;
                }
                ComboBoxItem item;
                foreach (string act in result)
                {
                    item = new ComboBoxItem();
                    item.Content = act;
                    cbAccountList.Items.Add(item);
                }
                setStatus("St George login completed", 100);
                Topmost = false;
            }
            catch (Exception ex)
            {
                Topmost = false;
                Message.Show(ex.Message, "Error while logging in to online banking");
            }
        }

        /// <summary>
        /// Same shape as SyncNAB, using the stg connector from LoginStGeorge and the item text as
        /// the account key.
        /// </summary>
        private void SyncStGeorge()
        {
            try
            {
                setStatus("Synchronsing account", 0);
                if (cbNominalList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select Nominal account from the drop down list, before synching with this account");
                    return;
                }
                if (cbAccountList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select bank account from the drop down list, before synching from this account");
                    return;
                }
                string accnt = (string)((ComboBoxItem)cbAccountList.SelectedItem).Content;
                List<BasicTransaction> trans = new List<BasicTransaction>();
                setStatus("Downloading transactions from: " + accnt, 50);
                // A false result returns without a message, leaving the status bar at 50%.
                ResponsePair pair = stg.GetAccountTransactions(accnt, trans);
                if (!pair.result)
                {

                    return;
                }
                setStatus("Saving transactions to file", 75);
                if (trans.Count > 0)
                {
                    int dbaccount = Convert.ToInt32(globalvars.accounts[(string)cbNominalList.SelectedItem]);
                    BankingHelpers.SaveBasicToTable(trans, dbaccount, "", false);
                }
                else
                {
                    Message.ShowInfo("No transactions were found for account: " + accnt);
                }
                setStatus("Account synchronisation completed", 100);
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while syncing accounts");
            }

        }

        /// <summary>
        /// Same sequence as LoginStGeorge without the extra number: start, wait, log in, wait again
        /// on the same page, then list the accounts as plain strings.
        /// </summary>
        private void LoginWestpac()
        {
            try
            {
                Topmost = true;
                setStatus("Starting Westpac connection", 10);
                wbc = new WBCConnector("https://online.westpac.com.au/wtwt/startpage",
                    txtCRN.Text, txtPassword.Password, (bool)ckVisible.IsChecked);
                setStatus("Starting internet browser", 30);
                ResponsePair pair = wbc.StartBrowser();
                if (!pair.result)
                {
                    setStatus(pair.message, 30);
                    return;
                }
                setStatus("Waiting for page to load", 50);
                wbc.WaitForPage();
                setStatus("Performing login to wbc", 60);
                pair = wbc.Login();
                if (!pair.result)
                {
                    setStatus(pair.message, 60);
                    return;
                }
                setStatus("Waiting for page to load", 85);
                wbc.WaitForPage();
                setStatus("Listing wbc accounts", 90);
                List<string> result = wbc.ListAccounts();
                if (result.Count == 0)
                {
                    setStatus("Empty list of accounts retrieved", 90);
                    return;
                }
                ComboBoxItem item;
                foreach (string act in result)
                {
                    item = new ComboBoxItem();
                    item.Content = act;
                    cbAccountList.Items.Add(item);
                }
                setStatus("wbc login completed", 100);
                Topmost = false;
            }
            catch (Exception ex)
            {
                Topmost = false;
                Message.Show(ex.Message, "Error while logging in to online banking");
            }
        }

        /// <summary>
        /// Same shape as SyncNAB, using the wbc connector from LoginWestpac.
        /// </summary>
        private void SyncWestpac()
        {
            try
            {
                setStatus("Synchronsing account", 0);
                if (cbNominalList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select Nominal account from the drop down list, before synching with this account");
                    return;
                }
                if (cbAccountList.SelectedItem == null)
                {
                    Message.ShowInfo("Please select bank account from the drop down list, before synching from this account");
                    return;
                }
                string accnt = (string)((ComboBoxItem)cbAccountList.SelectedItem).Content;
                List<BasicTransaction> trans = new List<BasicTransaction>();
                setStatus("Downloading transactions from: " + accnt, 50);
                ResponsePair pair = wbc.GetAccountTransactions(accnt, trans);
                if (!pair.result)
                {
                    // On a failed download the connector's message is shown in the status bar at
                    // 100%, where SyncNAB and SyncStGeorge return without a message.
                    setStatus(pair.message, 100);
                    return;
                }
                setStatus("Saving transactions to file", 75);
                if (trans.Count > 0)
                {
                    int dbaccount = Convert.ToInt32(globalvars.accounts[(string)cbNominalList.SelectedItem]);
                    BankingHelpers.SaveBasicToTable(trans, dbaccount, "", false);
                }
                else
                {
                    Message.ShowInfo("No transactions were found for account: " + accnt);
                }
                setStatus("Account synchronisation completed", 100);
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while syncing accounts");
            }

        }

        /// <summary>
        /// Same sequence as LoginWestpac with its own connector. It catches with a bank-specific
        /// dialog title.
        /// </summary>
        private void LoginCBA()
        {
            try
            {
                Topmost = true;
                setStatus("Starting CBA connection", 10);
                cba = new CBAConnector("https://www.my.commbank.com.au/netbank/Logon/Logon.aspx",
                    txtCRN.Text, txtPassword.Password, (bool)ckVisible.IsChecked);
                setStatus("Starting internet browser", 30);
                ResponsePair pair = cba.StartBrowser();
                if (!pair.result)
                {
                    setStatus(pair.message, 30);
                    return;
                }
                setStatus("Waiting for page to load", 50);
                cba.WaitForPage();
                setStatus("Performing login to CBA", 60);
                pair = cba.Login();
                if (!pair.result)
                {
                    setStatus(pair.message, 60);
                    return;
                }
                setStatus("Waiting for page to load", 85);
                cba.WaitForPage();
                setStatus("Listing CBA accounts", 90);
                List<string> result = cba.ListAccounts();
                if (result.Count == 0)
                {
                    setStatus("Empty list of accounts retrieved", 90);
                    return;
                }
                ComboBoxItem item;
                foreach (string act in result)
                {
                    item = new ComboBoxItem();
                    item.Content = act;
                    cbAccountList.Items.Add(item);
                }
                setStatus("CBA login completed", 100);
                Topmost = false;
            }
            catch (Exception ex)
            {
                Topmost = false;
                Message.Show(ex.Message, "Error while logging in to CBA online banking");
            }
        }

        /// <summary>
        /// Takes the account and nominal names from btnSync_Click instead of reading the combo
        /// boxes, so it makes no selection checks of its own; btnSync_Click has already made them.
        /// </summary>
        private void SyncCBA(string accnt, string nominal)
        {
            try
            {
                setStatus("Synchronsing CBA account", 0);

                List<BasicTransaction> trans = new List<BasicTransaction>();
                setStatus("Downloading transactions from: " + accnt, 50);
                // accnt is the combo box Text, which equals the Content string that LoginCBA put
                // into each item.
                ResponsePair pair = cba.GetAccountTransactions(accnt, trans);
                if (!pair.result)
                {
                    setStatus(pair.message, 100);
                    return;
                }
                setStatus("Saving transactions to file", 75);
                if (trans.Count > 0)
                {
                    // nominal is cbNominalList.Text. Since that list holds strings, this is the
                    // same key the other Sync methods get by casting SelectedItem.
                    int dbaccount = Convert.ToInt32(globalvars.accounts[nominal]);
                    BankingHelpers.SaveBasicToTable(trans, dbaccount, "", false);
                }
                else
                {
                    Message.ShowInfo("No transactions were found for account: " + accnt);
                }
                setStatus("Account synchronisation completed", 100);
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while syncing accounts");
            }
        }

        /// <summary>
        /// Public and parameterised, unlike the other Login methods, so the credentials and the
        /// visibility flag come from the caller; btnTest_Click passes the text boxes and the
        /// checkbox. The rest follows the usual start, wait, login, poll and list sequence.
        /// </summary>
        public void LoginANZ(string crn, string password, bool visible)
        {
            try
            {
                Topmost = true;
                setStatus("Starting ANZ connection", 10);
                anz = new ANZConnector("https://www.anz.com/INETBANK/login.asp", crn, password, visible);
                setStatus("Starting internet browser", 30);
                ResponsePair pair = anz.StartBrowser();
                if (!pair.result)
                {
                    setStatus(pair.message, 30);
                    return;
                }
                setStatus("Waiting for page to load", 50);
                anz.WaitForPage();
                setStatus("Performing login to ANZ", 60);
                pair = anz.Login();
                if (!pair.result)
                {
                    setStatus(pair.message, 10);
                    return;
                }
                int n = 0;
                do
                {
                    // This loop checks before sleeping, and n is incremented before the status
                    // update. The label therefore counts attempts 1 to 10 and the bar shows 76 to
                    // 85. After 10 failures the last message is shown at 75%.
                    pair = anz.GetLoggedPage("BANKAWAY");
                    n++;
                    System.Threading.Thread.Sleep(1000);
                    setStatus("Locating launched webpage:" + n, 75 + n);
                } while (!pair.result && n < 10);
                if (!pair.result)
                {
                    setStatus(pair.message, 75);
                    return;
                }
                setStatus("Waiting for page to load", 80);
                anz.WaitForLoggedPage();
                setStatus("Listing ANZ accounts", 90);
                List<string> result = anz.ListAccounts();
                if (result.Count == 0)
                {
                    setStatus("Empty list of accounts retrieved", 90);
                    return;
                }
                // Binds the strings as ItemsSource instead of adding ComboBoxItems. SelectedItem
                // and Text are then the account strings themselves, and btnSync_Click passes them
                // straight to SyncANZ.
                cbAccountList.ItemsSource = result;
                setStatus("ANZ login completed", 100);
                Topmost = false;
            }
            catch (Exception ex)
            {
                Topmost = false;
                Message.Show(ex.Message, "Error while logging in to online banking");
            }
        }

        /// <summary>
        /// The test button runs the login for the bank chosen at construction. Each Login method
        /// assigns its own connector field, which the sync and close handlers rely on.
        /// </summary>
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            switch (bankType)
            {
                case BankName.ANZ:
                    {
                        LoginANZ(txtCRN.Text, txtPassword.Password, (bool)ckVisible.IsChecked);
                        break;
                    }
                case BankName.CBA:
                    {
                        LoginCBA();
                        break;
                    }
                case BankName.Bankwest:
                    {
                        LoginBankwest();
                        break;
                    }
                case BankName.NAB:
                    {
                        LoginNAB();
                        break;
                    }
                case BankName.StGeorge:
                    {
                        LoginStGeorge();
                        break;
                    }
                case BankName.Westpac:
                    {
                        LoginWestpac();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Public, and takes the account and nominal names as arguments. It uses the anz connector
        /// from LoginANZ and returns without a message if the download fails.
        /// </summary>
        public void SyncANZ(string accnt, string nominalAct)
        {
            try
            {
                setStatus("Starting account synchronisation", 0);

                List<BasicTransaction> trans = new List<BasicTransaction>();
                setStatus("Importing bank transactions froma account: " + accnt, 50);
                // trans is filled in place. Only pair.result decides whether anything is saved.
                ResponsePair pair = anz.GetAccountTransactions(accnt, trans);
                if (!pair.result)
                {

                    return;
                }
                setStatus("Saving imported transactions to database", 75);
                if (trans.Count > 0)
                {
                    int dbaccount = Convert.ToInt32(globalvars.accounts[nominalAct]);
                    BankingHelpers.SaveBasicToTable(trans, dbaccount, "", false);
                }
                else
                {
                    Message.ShowInfo("No transactions were found for account: " + accnt);
                }
                setStatus("Account synchronisation completed", 100);
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while syncing accounts");
            }
        }


        /// <summary>
        /// Checks both selections once and then reads their display text. For string items and for
        /// ComboBoxItems with string Content alike, ComboBox.Text is that string. SyncANZ and
        /// SyncCBA take these strings as arguments; the other Sync methods read the combo boxes
        /// again themselves.
        /// </summary>
        private void btnSync_Click(object sender, RoutedEventArgs e)
        {
            if (cbNominalList.SelectedItem == null)
            {
                Message.ShowInfo("Please select Nominal account from the drop down list, before synching with this account");
                return;
            }
            if (cbAccountList.SelectedItem == null)
            {
                Message.ShowInfo("Please select bank account from the drop down list, before synching from this account");
                return;
            }
            string accnt = cbAccountList.Text;
            string nominalAct = cbNominalList.Text;

            // An unlisted BankName does nothing, matching the default branches in the constructor
            // and in btnTest_Click.
            switch (bankType)
            {
                case BankName.ANZ:
                    SyncANZ(accnt, nominalAct);
                    break;
                case BankName.Bankwest:
                    SyncBankwest();
                    break;
                case BankName.CBA:
                    SyncCBA(accnt, nominalAct);
                    break;
                case BankName.NAB:
                    SyncNAB();
                    break;
                case BankName.StGeorge:
                    SyncStGeorge();
                    break;
                case BankName.Westpac:
                    SyncWestpac();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ends the browser session of the bank this window was opened for, logging out before
        /// quitting the browser. A null connector means its Login method never ran, so nothing is
        /// closed. Any error is shown in a dialog; the window is already closed at this point.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                switch (bankType)
                {
                    case BankName.ANZ:
                        if (anz != null)
                        {
                            anz.Logout();
                            anz.QuitBrowser();
                        }
                        break;
                    case BankName.Bankwest:
                        if (bankwest != null)
                        {
                            bankwest.Logout();
                            bankwest.QuitBrowser();
                        }
                        break;
                    case BankName.NAB:
                        if (nab != null)
                        {
                            nab.Logout();
                            // Waits one second after Logout before FindPopupToKill runs, and quits
                            // the browser last.
                            System.Threading.Thread.Sleep(1000);
                            nab.FindPopupToKill();
                            nab.QuitBrowser();
                        }
                        break;
                    case BankName.StGeorge:
                        if (stg != null)
                        {
                            stg.Logout();
                            stg.QuitBrowser();
                        }
                        break;
                    case BankName.Westpac:
                        if (wbc != null)
                        {
                            wbc.Logout();
                            wbc.QuitBrowser();
                        }
                        break;
                    case BankName.CBA:
                        if (cba != null)
                        {
                            cba.Logout();
                            cba.QuitBrowser();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while closing window");
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Closing raises Closed, which runs Window_Closed to log out and quit the browser.
            Close();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Stores the current number and password under the enum name, the key the constructor
            // loads from. txtNumber is not part of what is saved.
            BankingHelpers.SaveLoginDetails(txtCRN.Text, txtPassword.Password, bankType.ToString());
        }

        /// <summary>
        /// Passes every login input, plus the chosen account and nominal names, to WinSchduleTask
        /// as strings. With nothing selected, the combo boxes' Text values are empty strings. The
        /// dialog is modal, so this handler waits until it closes.
        /// </summary>
        private void btnSchedule_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WinSchduleTask win = new WinSchduleTask(bankType.ToString(), "Bank",
                    txtCRN.Text, txtPassword.Password, txtNumber.Text, cbAccountList.Text, cbNominalList.Text);
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while scheduling task", ex.Message);
            }
        }
    }
}
