/*
 * A startup wizard window that lets the user open an existing, last-used or online company file,
 * exit, or create a new company, and reports the choice through the public result code and info
 * fields that its opener reads after it closes. The constructor writes demo license keys to the
 * registry when none exist and shows the license text. It also loads the template chart of
 * accounts into the tree and starts a background update check whose outcome is shown when the
 * worker completes. The new-company path runs from the details tab, through the options tab on
 * first use and the registration tab for demo copies, and ends by turning the tree into SQL insert
 * strings in globalvars.insertAccounts.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Collections.Generic;



using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;


using System.IO;
using System.Threading;
using System.Windows.Media.Effects;
using System.Windows.Shapes;


using System.IO.Ports;


using System.Windows.Ink;
using System.Windows.Threading;

namespace AccountingProject
{
    public partial class WizPage1 : Window
    {
        /// <summary>
        /// Written by UpdateUpgradeInfo on the worker thread and read in bg_RunWorkerCompleted,
        /// which the worker raises only after DoWork has finished, so the value is complete by
        /// then.
        /// </summary>
        private bool updateExists;

        BackgroundWorker bg = new BackgroundWorker();

        /// <summary>
        /// Filled through the out parameters of the update check; shown as the status text and as
        /// the upgrade button tooltip.
        /// </summary>
        string upgradeMsg = string.Empty;
        string upgradeVersion = string.Empty;
        /// <summary>
        /// Choice code for the opener: 1 new company, 2 open existing, 3 exit, 4 open last file, 5
        /// file downloaded online; 0 means nothing chosen yet and is turned into 3 by
        /// Window_Closed.
        /// </summary>
        public int result;

        /// <summary>
        /// Holds the company details copied from the details tab once the user moves past that tab.
        /// </summary>
        public CompanyInfo info;

        /// <summary>
        /// Flat list read from the static accounts file; each entry points to its parent by id, and
        /// a parent of -1 marks the root.
        /// </summary>
        List<Account> accounts = new List<Account>();

        public WizPage1()
        {
            // The theme dictionary is assigned before InitializeComponent so the theme is already
            // in place when the XAML elements are built.
            this.Resources = Application.LoadComponent(
                new System.Uri("Nominal;Component/Themes/Cosmopolitan/Corestyles.xaml",
                System.UriKind.Relative)) as ResourceDictionary;


            InitializeComponent();

            result = 0;

            // Runs before the license is validated so that, on a machine with no stored keys, demo
            // and upgrade keys exist by the time the check is made.
            generateDemoLicense2();

            info = new CompanyInfo();

            // Item2 is the license description shown to the user; Item1 is not used here.
            Tuple<bool, string> res = ((MainWindow)App.Current.MainWindow).ValidateLicense2();
            textBlockLicInfo.Text = res.Item2;


            // The registration tab (tabItem4) is only part of the flow for demo copies.
            if (((MainWindow)App.Current.MainWindow).isDemo == false)
            {
                this.tabItem4.Visibility = System.Windows.Visibility.Collapsed;
            }
            // Determine last opened file
            if (string.IsNullOrEmpty(Main.Default.LastOpenedFile))
            {
                textLastFilename.Text = "(none)";
            }
            else
            {
                textLastFilename.Text = "(" + System.IO.Path.GetFileNameWithoutExtension(Main.Default.LastOpenedFile) + ")";
            }



            formatATOcategory(); // colourification of everything

            // DoWork runs on a thread-pool thread, so it only fills fields; RunWorkerCompleted is
            // raised back on the UI thread because RunWorkerAsync is called from it, which makes
            // touching controls there allowed.
            bg.DoWork += new DoWorkEventHandler(
                (param, arg) =>
                {
                    UpdateUpgradeInfo();
                });
            bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_RunWorkerCompleted);
            bg.RunWorkerAsync();

            // Called directly to fill the tree at construction; the handler ignores both
            // arguments, so nulls are fine.
            treeView1_Loaded(null, null);

            // control the vissibility of the nominal tab
            if (Main.Default.nominalFirstUse == false)
            {
                tabItem3Options.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #region update
        /// <summary>
        /// Shows the update message, and when an update exists reveals the upgrade button and
        /// checks the upgrade license; an invalid one opens a modal offer to extend it, with the
        /// validation text appended.
        /// </summary>
        void bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            textBlockUpgrade.Text = upgradeMsg;
            textBlockUpgrade.ToolTip = upgradeMsg;

            if (updateExists)
            {
                buttonUpgrade.Visibility = Visibility.Visible;
                buttonUpgrade.ToolTip = upgradeVersion;


                Tuple<bool, string> res = ((MainWindow)App.Current.MainWindow).ValidateUpgradeLicense();

                if (res.Item1 == false)
                {
                    WinBuyUpgrades winBuys = new WinBuyUpgrades();
                    winBuys.txtNote.Text = "Your Nominal upgrade license has expired\nShould you wish to continue to be kept up to date with the newest Nominal Accounting software releases, you can choose to extend your upgrade license" + "\n\n" + res.Item2;
                    winBuys.ShowDialog();

                }
            }
        }

        /// <summary>
        /// Runs on the worker thread, so it must not touch any control.
        /// </summary>
        private void UpdateUpgradeInfo()
        {
            updateExists = WinCheckUpdate.isAvailableUpdate(out upgradeMsg, out upgradeVersion);
        }
        #endregion


        /// <summary>
        /// Items whose text starts with a space act as group headings: they become bold, coloured
        /// and disabled, so they can be seen but not chosen.
        /// </summary>
        private void formatATOcategory()
        {
            foreach (ComboBoxItem item in cbATOcategory.Items)
            {

                if (((string)item.Content).StartsWith(" "))
                {
                    item.FontWeight = FontWeights.Bold;
                    item.IsEnabled = false;
                    item.Background = new SolidColorBrush(Color.FromArgb(255, 129, 199, 229));
                }

            }
        }

        /// <summary>
        /// Reveals the details tab and, on first use, the options tab; demo copies continue to
        /// registration (label NEXT), while licensed copies finish on this step (label CREATE).
        /// </summary>
        private void buttonNewCompany_Click_1(object sender, RoutedEventArgs e)
        {
            this.tabItem2.Visibility = System.Windows.Visibility.Visible;
            if (Main.Default.nominalFirstUse)
            {
                tabItem3Options.Visibility = System.Windows.Visibility.Visible; // show the nominal setup
            }

            if (((MainWindow)App.Current.MainWindow).isDemo)
            {
                this.tabItem4.Visibility = System.Windows.Visibility.Visible;
                NextTextBlock.Text = "NEXT";
            }
            else
            {
                this.NextTextBlock.Text = "CREATE";
                // Hidden keeps the tab's header space in the layout, unlike Collapsed.
                this.tabItem4.Visibility = System.Windows.Visibility.Hidden; // do not show users info

            }

            this.tabItem2.IsSelected = true;
        }

        private void buttonOpenExisting_Click_1(object sender, RoutedEventArgs e)
        {
            result = 2;
            this.Close();
        }

        private void buttonExit_Click_1(object sender, RoutedEventArgs e)
        {
            result = 3;
            this.Close();
        }

        /// <summary>
        /// Copies every details field into info before checking the company name, so a blank name
        /// stops here with the user sent back to textBox1 while the other fields are already
        /// stored.
        /// </summary>
        private void buttonNewCompanyDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                result = 1; // returns new from wizard
                info.companyName = textBox1.Text;
                info.companyABN = textBox2.Text;
                info.companyAddress1 = textBox3.Text;
                info.companyAddress2 = textBox4.Text;
                info.companyCity = textBox5.Text;
                info.companyState = textBox6.Text;
                int v;
                // A postcode that parses, such as "2000", gives 2000; text such as "abc" or an
                // empty box gives 0.
                if (int.TryParse(textBox7.Text, out v))
                {
                    info.companyPostCode = Convert.ToInt32(textBox7.Text);
                }
                else
                {
                    info.companyPostCode = 0;
                }

                info.companyCountry = textBox8.Text;
                info.phoneNumber = textBox9.Text;
                info.faxNumber = textBox10.Text;
                info.emailAddress = textBox11.Text;
                info.webSite = textBox12.Text;

                if (info.companyName.Length == 0)
                {
                    Message.Popup("Please enter a company name", textBox1);
                    return; // exit 
                }


                // On first use the options tab comes next; otherwise licensed copies finish now
                // and demo copies move on to registration with the details carried over.
                if (Main.Default.nominalFirstUse == false)
                {
                    if (((MainWindow)App.Current.MainWindow).isDemo == false)
                    {
                        // The list is cleared before the tree walk so a repeated attempt does not
                        // add the same inserts twice; Items[0] throws if the tree is empty, and
                        // the catch below reports it.
                        globalvars.insertAccounts.Clear();
                        getNodeDetailsToSQL(treeView1.Items[0]);
                        result = 1; // returns new from wizard
                        this.Close();
                    }
                    else
                    {
                        textboxName.Text = info.companyName;
                        textBoxEmail.Text = info.emailAddress;
                        textBoxAddress.Text = info.companyAddress1;
                        textBoxPostcode.Text = info.companyPostCode.ToString();
                        textBoxState.Text = info.companyState;
                        textboxSuburb.Text = info.companyCity;
                        textBoxATOcategory.Text = cbATOcategory.Text;

                        tabItem4.IsSelected = true; // show user infos
                    }
                }
                else
                {
                    tabItem3Options.IsSelected = true;
                }




            }
            catch (Exception err)
            {
                Message.Show("Error in company wizard new compny file", err.Message);
            }

        }

        private void buttonOpenLast_Click(object sender, RoutedEventArgs e)
        {
            result = 4;
            this.Close();
        }

        /// <summary>
        /// Goes to the options tab on first use, otherwise to the details tab.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (Main.Default.nominalFirstUse == false)
                {
                    this.tabItem2.IsSelected = true;                    
                }
                else
                {
                    tabItem3Options.IsSelected = true;

                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while selecting 3rd tab",ex.Message);
            }
        }

        /// <summary>
        /// Builds the tree from the root account, the first one with parent -1, whose header is
        /// just its name, then adds its descendants; if no account has parent -1 the children go to
        /// an item that is never added, and the tree stays empty.
        /// </summary>
        private void loadAccountTree()
        {
            treeView1.Items.Clear();

            int i = 0;
            int id = 0;
            TreeViewItem rootItem = new TreeViewItem();

            Account a;

            for (i = 0; i < accounts.Count; i++)
            {
                a = accounts[i];

                if (a.parent == -1)
                {
                    rootItem = new TreeViewItem();
                    rootItem.Header = a.name;
                    rootItem.Tag = a;


                    treeView1.Items.Add(rootItem);
                    id = a.id;
                    break;
                }
            }

            addChildrensOf(id, rootItem);
        }

        /// <summary>
        /// Scans the whole list for children of parentId and recurses into each, so the tree
        /// mirrors the parent links depth first. Non-container accounts get a ticked checkbox, a
        /// label and a balance box, in that order; containers get only the label.
        /// getNodeDetailsToSQL depends on these positions.
        /// </summary>
        private void addChildrensOf(int parentId, Object parent)
        {

            for (int i = 0; i < accounts.Count; i++)
            {
                Account a = accounts[i];

                if (a.parent == parentId)
                {
                    StackPanel p = new StackPanel();
                    p.Orientation = Orientation.Horizontal;

                    // add txtbox for entery into opening balance
                    TextBox txt = new TextBox();
                    txt.Text = a.balance.ToString();
                    txt.ToolTip = "You can enter an opening balance for this account now";
                    txt.VerticalAlignment = VerticalAlignment.Center;

                    Label o = new Label();
                    o.Content = a.name;
                    o.ToolTip = a.String();
                    o.VerticalAlignment = VerticalAlignment.Center;

                    CheckBox m = new CheckBox();
                    m.IsChecked = true;
                    m.VerticalAlignment = VerticalAlignment.Center;

                    // stackpanel consist of checkbox, label, amount
                    if (a.type != "Container")
                        p.Children.Add(m);

                    p.Children.Add(o);

                    if (a.type != "Container")
                        p.Children.Add(txt);


                    TreeViewItem child = new TreeViewItem();
                    child.Header = p;
                    child.Tag = a;


                    ((TreeViewItem)parent).Items.Add(child);

                    addChildrensOf(a.id, child);
                }

            }
        }

        /// <summary>
        /// Hides every later tab so the wizard starts over from the first step.
        /// </summary>
        private void buttonBackToOne_Click_1(object sender, RoutedEventArgs e)
        {
            this.tabItem2.Visibility = System.Windows.Visibility.Hidden;
            this.tabItem3Options.Visibility = System.Windows.Visibility.Collapsed;
            this.tabItem4.Visibility = System.Windows.Visibility.Hidden;

            this.tabItem1.IsSelected = true;
        }


        /// <summary>
        /// Walks the tree in preorder, so each parent's insert comes before its children's. An
        /// unticked checkbox leaves out only that node's row; its children are still visited and
        /// written if ticked. Container nodes have a label at index 0, so they are always written.
        /// Example: account 5 under 1 with "250" in its box gives
        /// values(5,1,'name','type','group',250).
        /// </summary>
        private void getNodeDetailsToSQL(object obj)
        {

            TreeViewItem node = obj as TreeViewItem;
            Account a = (Account)node.Tag;

            bool write = true;

            // this nodes excludes main account parent objects
            if (a.parent != -1)
            {
                StackPanel p = (StackPanel)node.Header;

                if (p.Children[0].GetType() == typeof(CheckBox))
                {
                    if (((CheckBox)p.Children[0]).IsChecked == true)
                    {
                        write = true;
                    }
                    else
                    {
                        write = false;
                    }
                }

                if (p.Children.Count > 2 && p.Children[2].GetType() == typeof(TextBox))
                {
                    // The typed balance is written back into the Account object; text that is not
                    // a decimal number, including an empty box, makes Convert.ToDecimal throw.
                    a.balance = Convert.ToDecimal(((TextBox)p.Children[2]).Text);
                }




            }

            string sql = "insert into as_accounts(ac_id,ac_parent,ac_name," +
                    "ac_type,ac_group,ac_balance) values(" +
                    a.id + "," +
                    a.parent + ",'" +
                    globalvars.quote(a.name) + "','" +
                    globalvars.quote(a.type) + "','" +
                    globalvars.quote(a.group) + "'," +
                    a.balance + ")";

            if (write)
            {
                globalvars.insertAccounts.Add(sql);
            }

            // for all it's children recursively
            foreach (TreeViewItem C in node.Items)
            {

                getNodeDetailsToSQL(C);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the window by other means leaves result at 0, which is treated as exit.
            result = (result == 0) ? 3 : result; // closed without an option, then assume to be exit

        }


        /// <summary>
        /// Ensures the current user's registry key holds a license key and an upgrade key. Each
        /// missing value is read as "EMPTY" and replaced by a new serial with a random id, tagged
        /// "demo" or "upgrade" and expiring 45 days from today.
        /// </summary>
        private void generateDemoLicense2()
        {
            try
            {
                SeriousBit.Licensing.SerialsManager m = new SeriousBit.Licensing.SerialsManager(globalvars.developerName, globalvars.developerKey);

                m.PublicKey = globalvars.publicKey;
                m.PrivateKey = globalvars.privateKey;

                // write to registry if none exists
                Microsoft.Win32.RegistryKey key;

                // OpenSubKey returns null when the key does not exist, so the GetValue calls below
                // throw and the inner catch reports an installation problem.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\welreVia Consulting Pty Ltd\\Nominal Accounting", true);

                string str, upstr;
                try
                {
                    str = key.GetValue("LICENSE-KEY", "EMPTY").ToString();
                    upstr = key.GetValue("UPGRADE-KEY", "EMPTY").ToString();
                }
                catch (Exception ex)
                {
                    Message.Show("Failed locating license registry, possibly Nominal was not installed correctly on this machine", ex.Message);
                    return;
                }


                if (str == "EMPTY")
                {
                    string demoLicense = m.CreateSerial(new Random().Next(), DateTime.Today.AddDays(45), "demo");
                    // A demo key status change is reported to the tracker only when a new demo
                    // license is written.
                    Trackerbird.Tracker.App.KeyStatusChange(Trackerbird.Tracker.KeyType.Demo, false, true, false, false);
                    key.SetValue("LICENSE-KEY", demoLicense);



                }

                if (upstr == "EMPTY")
                {
                    string upgradeKey = m.CreateSerial(new Random().Next(), DateTime.Today.AddDays(45), "upgrade");
                    key.SetValue("UPGRADE-KEY", upgradeKey);
                }

            }
            catch (Exception ex)
            {

                Message.Show("Failed generating demo license\n", ex.Message);
            }


        }


        /// <summary>
        /// Reads the template accounts from staticAccounts.dat next to the executable and rebuilds
        /// the tree from them; a missing file or an unreadable or disallowed type is reported, and
        /// the previous account list is kept.
        /// </summary>
        private void treeView1_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Stream stream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "\\staticAccounts.dat", FileMode.Open, FileAccess.Read);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // The binder restricts which types the binary formatter may create while reading
                // the file.
                formatter.Binder = new StaticAccountsBinder();
                accounts = (List<Account>)formatter.Deserialize(stream);
                stream.Close();

                loadAccountTree();
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading static accounts file\n", ex.Message);
            }




        }

        // only lets the static accounts file produce account data types
        private sealed class StaticAccountsBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Any type that cannot be resolved or is not allowed throws a SerializationException,
            /// which stops deserialization and is reported by treeView1_Loaded.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowed(type))
                {
                    return type;
                }
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in static accounts file: " + typeName);
            }

            /// <summary>
            /// Arrays are judged by their element type, generics only as List&lt;&gt; or
            /// Nullable&lt;&gt; with allowed arguments, so List&lt;Account&gt; passes while
            /// Dictionary&lt;string, Account&gt; fails. Otherwise only primitives, enums, string,
            /// decimal, DateTime and types from Account's assembly are allowed.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                if (type.IsGenericType)
                {
                    Type definition = type.GetGenericTypeDefinition();
                    if (definition != typeof(List<>) && definition != typeof(Nullable<>))
                    {
                        return false;
                    }
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                       type == typeof(DateTime) || type.Assembly == typeof(Account).Assembly;
            }
        }

        /// <summary>
        /// Built by buttonSubmit_Click before the registration thread starts, then read by
        /// submitRegistration on that thread.
        /// </summary>
        static string param = string.Empty;
        /// <summary>
        /// Sends the registration as a GET query to the trial registration address; the response is
        /// not used.
        /// </summary>
        public void submitRegistration()
        {

            string res = CommonFunctions.GetHTTPPage(Main.Default.TrialRegistrationUrl + "?" + param);

        }

        /// <summary>
        /// Choosing "No Thanks" asks once more: OK returns the user to the form, while Cancel goes
        /// ahead. The query built below looks like "name=Jo%20Smith&amp;email=…&amp;" with a
        /// trailing ampersand. The request runs on its own thread while the accounts are built and
        /// the window closes without waiting for it.
        /// </summary>
        private void buttonSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (comboboxSource.Text == "No Thanks")
                {
                    if (Message.Show("It will be great if you could tell us how you found us :-)" + "\n" + "Cancel to skip...", "Marketing is hard", MessageBoxButton.OKCancel, MessageBoxImage.Question) !=
                        System.Windows.MessageBoxResult.Cancel)
                        return;
                }
                // send data
                param = "name=" + Uri.EscapeDataString(textboxName.Text) + "&";
                param += "email=" + Uri.EscapeDataString(textBoxEmail.Text) + "&";
                param += "address=" + Uri.EscapeDataString(textBoxAddress.Text) + "&";
                param += "postcode=" + Uri.EscapeDataString(textBoxPostcode.Text) + "&";
                param += "state=" + Uri.EscapeDataString(textBoxState.Text) + "&";
                param += "suburb=" + Uri.EscapeDataString(textboxSuburb.Text) + "&";
                param += "source=" + Uri.EscapeDataString(comboboxSource.Text) + "&";
                param += "category=" + Uri.EscapeDataString(textBoxATOcategory.Text) + "&";

                // A new Thread is a foreground thread by default, so the process stays alive until
                // the request finishes, even if the app closes first.
                System.Threading.Thread threReg = new System.Threading.Thread(submitRegistration);
                threReg.Start();

                globalvars.insertAccounts.Clear();
                getNodeDetailsToSQL(treeView1.Items[0]);
                result = 1; // returns new from wizard
                this.Close();
            }
            catch (Exception ex)
            {

                Message.Show("Error while submitting registration data", ex.Message);
            }
        }

        /// <summary>
        /// Starts an update only when the upgrade license is valid, using a non-modal update window
        /// with its own button disabled; this window's upgrade button is then disabled so the
        /// update is not started twice.
        /// </summary>
        private void buttonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Tuple<bool, string> res = ((MainWindow)App.Current.MainWindow).ValidateUpgradeLicense();

                if (res.Item1 == true)
                {
                    WinCheckUpdate win = new WinCheckUpdate(true);
                    win.Show();
                    win.button1.IsEnabled = false;
                    win.UpdateNow();
                    buttonUpgrade.IsEnabled = false;

                }
            }

            catch (Exception ex)
            {
                Message.Show("Error while clicking upgrade", ex.Message);
            }

        }

        private void buttonActivate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WinValidateLicense w = new WinValidateLicense();
                w.ShowDialog();
            }
            catch (Exception ex)
            {

                Message.Show("Error while activating license", ex.Message);
            }


        }

        /// <summary>
        /// After a successful download, the last opened file is set to the file under the user's
        /// application data folder, and result 5 tells the opener to load it.
        /// </summary>
        private void buttonOpenOnline_Click(object sender, RoutedEventArgs e)
        {
            // open online load file screen
            try
            {

                Windows.WinLoginRegister win = new Windows.WinLoginRegister(AccountingProject.Windows.OnlineOperation.Download);

                if (win.ShowDialog() == true)
                {
                    Main.Default.LastOpenedFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\nominal\\online\\" + win.Filename;
                    result = 5; // new from online download
                    this.Close();
                }
            }
            catch (Exception ex)
            {

                Message.Show("Error while downloading from Nominal online services", ex.Message);

            }
        }



        /// <summary>
        /// Leaves the options tab: on first use the tab choices are saved first, then licensed
        /// copies finish and demo copies move on to registration, as in the details step.
        /// </summary>
        private void buttonStep3Forward_Click(object sender, RoutedEventArgs e)
        {

            if (Main.Default.nominalFirstUse == true) // hide certain elements from ribbon
            {
                SaveTabAndHideShowTabs();
            }

            if (((MainWindow)App.Current.MainWindow).isDemo == false)
            {
                globalvars.insertAccounts.Clear();
                getNodeDetailsToSQL(treeView1.Items[0]);
                result = 1; // returns new from wizard
                this.Close();
            }
            else
            {
                textboxName.Text = info.companyName;
                textBoxEmail.Text = info.emailAddress;
                textBoxAddress.Text = info.companyAddress1;
                textBoxPostcode.Text = info.companyPostCode.ToString();
                textBoxState.Text = info.companyState;
                textboxSuburb.Text = info.companyCity;
                textBoxATOcategory.Text = cbATOcategory.Text;

                tabItem4.IsSelected = true; // show user infos
            }

        }

        private void buttonStep3Backward_Click(object sender, RoutedEventArgs e)
        {
            tabItem2.IsSelected = true;
        }

        /// <summary>
        /// Stores each ribbon tab checkbox in the settings, saves them, then applies the
        /// visibility; .Value throws if a checkbox is in its indeterminate (null) state.
        /// </summary>
        private void SaveTabAndHideShowTabs()
        {
            Main.Default.tabSal = cbSal.IsChecked.Value;
            Main.Default.tabPur = cbPur .IsChecked.Value;
            Main.Default.tabTim = cbTim.IsChecked.Value;
            Main.Default.tabDradatix = cbDradatix.IsChecked.Value;
            Main.Default.tabPay = cbPay.IsChecked.Value;
            Main.Default.tabWeb = cbWeb.IsChecked.Value;
            Main.Default.tabDas = cbDas.IsChecked.Value;
            Main.Default.tabImp = cbImp.IsChecked.Value;

            Main.Default.Save();

            CommonFunctions.SetRibbonTabsVisibility();
                    
        }

        /// <summary>
        /// DragMove is only valid while the left button is down, which the check ensures.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
    }
}
