/*
 * Opens or creates a company data file and then fills the main window's account tree and its data
 * grids from the database. Opening a file sets the open database connection and the shared lookup
 * maps in globalvars, which the loaders and account handlers then read. Accounts live in two
 * places at once, the app-wide observable list bound to the accounts grid and the name-to-id
 * dictionary in globalvars, so every add or delete updates both and then rebuilds or edits the
 * tree. The invoice, purchase, register and ledger loaders share one pattern: save the grid's user
 * settings, rebind the grid to a fresh filterable view, refill the backing collection from the
 * database, then restore the settings. The remaining handlers log the click and open the matching
 * dialog, reporting any exception in a message box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Ribbon;
using Microsoft.Win32;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Settings;
using AccountingProject;
using FirebirdSql.Data.FirebirdClient;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.IO.Packaging;
using System.Windows.Input.StylusPlugIns;
using Microsoft.Win32.TaskScheduler;


using System.Windows.Interop;
using System.Windows.Threading;
using SeriousBit.Licensing;
using System.Resources;

using System.Security.Cryptography;
using System.Xml.Xsl;
using System.Data.SqlClient;

using System.Security.AccessControl;
using System.Security.Principal;
using System.Net.Mail;


namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow
    {

         /// <summary>
         /// Shows the wizard with only the company-creation tab, then creates the file and saves
         /// the entered company details against it. The details are saved only when the user
         /// pressed create (result 1) and FileNew_Click reports success.
         /// </summary>
         private void FileNew_ClickRelay(object sender, RoutedEventArgs e)
        {
            try
            {
                WizPage1 info = new WizPage1();
                // The open-company tab and its button are hidden, so this run of the wizard can
                // only create a company.
                info.tabItem2.Visibility = Visibility.Visible; //default company tab2

                info.tabItem1.Visibility = Visibility.Collapsed;  //collapse tab1 (open company)
                info.button5.Visibility = Visibility.Collapsed;   //hide this button.
                info.NextTextBlock.Text = "CREATE";
                info.tabItem2.IsSelected = true;
                info.ShowDialog();


                if (info.result == 1)  //if user pressed create
                {
                    // The company name is copied into the global company object before
                    // FileNew_Click runs, so that call can already read it.
                    globalvars.mycompany.companyName = info.info.companyName;
                        
                    bool result = FileNew_Click(new object(), new RoutedEventArgs());

                    if (result == true)
                    {
                        // tmpFileName is read only after FileNew_Click has returned true, and it
                        // becomes the file name stored with the company info.
                        info.info.FileName = tmpFileName;
                        saveComapnyInfo(info.info);
                    }
                }

            }
            catch (Exception ex)
            {
                Message.Show("Error while creating a new file (relay)", ex.Message);
            }

        }

        /// <summary>
        /// Opens a company data file and loads everything the main window needs from it, returning
        /// true only when every step got through. When openLast is set, no dialog is shown and the
        /// file from the last session is reopened; otherwise the user picks a .cdf file.
        /// </summary>
        public bool FileOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                OpenFileDialog openFileDialog = new OpenFileDialog();

                // Starts as true so the openLast path, which shows no dialog, still goes on to
                // open the file.
                Nullable<bool>  result = true;

                if (openLast == false)
                {
                    openFileDialog.FileName = "CompanyFile.cdf";
                    openFileDialog.DefaultExt = ".cdf";
                    openFileDialog.Filter = "Company Data File|*.cdf";
                    result = openFileDialog.ShowDialog();
                }
                else
                    openFileDialog.FileName = Main.Default.LastOpenedFile;
                    
                if (result == true)
                {

                    try
                    {

                        // A remembered last file may have been moved or deleted since it was
                        // saved, so its existence is checked before anything else.
                        if (!File.Exists(openFileDialog.FileName))
                        {
                            Message.Show("Company data file does not exist: " + openFileDialog.FileName, "");
                            return false;       
                        }

                        if (CommonFunctions.testLocalDrive(openFileDialog.FileName) == false)
                        {
                            return false;
                        }

                        // filename and the saved LastOpenedFile are set before the database is
                        // opened, so a file that then fails to open is still the one offered next
                        // time.
                        filename = openFileDialog.FileName;

                        Main.Default.LastOpenedFile = openFileDialog.FileName;
                        Main.Default.Save();

                        // The database must be open before the company info, upgrade step and maps
                        // below are loaded, since they all read from it.
                        if(DbAccess.OpenDatabase(filename) == false)
                        {
                            return false;
                        }


                        loadComapnyInfo(openFileDialog.FileName);

                        globalvars.updateTemplateFolder();

                        // The version check and upgrade run before the company file and maps are
                        // loaded, so those loads see the upgraded data.
                        Upgrades.validateVersionandUpgrade();

                        //Load Company File
                        loadCompanyFile();
                        // These maps feed the lookups used by the account, card, item, payment,
                        // terms and tax handlers; they are rebuilt on every open so nothing from a
                        // previously opened company is left in them.
                        globalvars.loadAccountsMap();
                        globalvars.loadCardsMap();
                        globalvars.loadItemsMap();
                        globalvars.loadPayMethodMap();
                        globalvars.loadTermsMap();
                        globalvars.loadtaxCodesMap();

                        splashScreen.ProgressTextBlock.Text = "loaded company file";
                        // The splash screen is left showing at 70 percent for the caller to
                        // finish; only the failure paths hide it.
                        splashScreen.LoadProgressBar.Value = 70;

                        return true;
                    }
                    catch (FbException ex)
                    {
                        Message.Show(ex.Message, "Error while loading user file");
                        // A Firebird error clears the global connection, so the loaders that check
                        // for a null connection return without touching the database.
                        globalvars.connection = null;
                        splashScreen.Hide();
                        
                        return false;
                    }

                }
                else
                {
                    splashScreen.Hide();
                    return false;
                }
            }
            catch (Exception ex)
            {
                Message.Show(ex.Message, "Error while opening company file");
                splashScreen.Hide();
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the account tree from the app's account list, starting from the first account
        /// whose parent is -1. The loop stops at that first root, and only that root's subtree is
        /// added.
        /// </summary>
        private void loadAccountTree()
        {
            accountsTree.Items.Clear();
            int i = 0;
            // Stays 0 if no root is found; the empty parent item is then filled with accounts
            // whose parent is 0, but it is never added to the tree.
            int parentId = 0;

            TreeViewItem parent = new TreeViewItem();

            Account row = new Account();

            for (i = 0; i < ((App)Application.Current).accountListObserv.Count; i++)
            {
            try
            {
                // An element that can't be read is skipped rather than ending the whole tree
                // build.
                row = ((App)Application.Current).accountListObserv.ElementAt(i);
            } catch (Exception e)
            {
                continue;
            }
                if (row.parent == -1)
                {
                    parent = new TreeViewItem();
                    parent.Header = row.name;
                    parent.Tag = row;

                    accountsTree.Items.Add(parent);
                    parentId = row.id;
                    break;
                }
            }
            addChildrensOf(parentId, parent);
        }

        /// <summary>
        /// Walks the whole account list once per call and, for each account whose parent matches
        /// parentId, adds a tree item and recurses into that account's own children. Work grows
        /// with accounts times tree depth; for example 50 accounts three levels deep give about 150
        /// list scans.
        /// </summary>
        private void addChildrensOf(int parentId, object parent)
        {


            for (int i = 0; i < ((App)Application.Current).accountListObserv.Count; i++)
            {
                Account childRow;
                TreeViewItem child;

                try
                {
                    childRow = ((App)Application.Current).accountListObserv.ElementAt(i);
                }
                catch (Exception e)
                {
                    continue;
                }

                if (childRow.parent == parentId)
                {
                    child = new TreeViewItem();
                    child.Header = childRow.name;
                    // The Account itself is kept in Tag, so selection and delete handlers get back
                    // the record, not just its name.
                    child.Tag = childRow;

                    // Only Container accounts accept drops, so dragged accounts can be moved under
                    // folders but never under detail accounts.
                    if (childRow.type == "Container")
                    {
                        child.AllowDrop = true;
                        child.Drop += AccountDroppedHere;
                    }

                    ((TreeViewItem)parent).Items.Add(child);
                    addChildrensOf(childRow.id, child);
                }
            }
        }



        /// <summary>
        /// Reloads every account from the database into the app-wide list and the global name-to-id
        /// dictionary, then rebuilds the tree and works out balances from its root.
        /// </summary>
        public void loadAccountTab()
        {

            //Accounts Page

            dataGridCollectionViewAL = new DataGridCollectionView(((App)Application.Current).accountListObserv);
            // The grid is bound to a view over the shared list before the list is cleared and
            // refilled, so it follows those changes as they happen.
            datagridAccounts.ItemsSource = dataGridCollectionViewAL;

            ((App)Application.Current).accountListObserv.Clear();
            globalvars.accounts.Clear();

            List<Account> accountList = DbAccess.LoadAllAccounts();
            foreach (Account row in accountList)
            {

                ((App)Application.Current).accountListObserv.Add(row);
                // The dictionary is keyed by account name; two accounts with the same name keep
                // only the id of the last one loaded.
                globalvars.accounts[row.name] = row.id.ToString();
            }

            loadAccountTree();
            // Items[0] is the single root added by loadAccountTree; with no root account this
            // index throws.
            globalvars.calcBalancesInTree((TreeViewItem)accountsTree.Items[0]);
        }

        /// <summary>
        /// Depth-first search that selects the tree item whose account id matches. Each branch is
        /// expanded while it is searched and collapsed again if the account isn't inside it, so
        /// only the path down to the match is left open.
        /// </summary>
        public static bool searchTreeForAccount(TreeViewItem item, int account)
        {

            if (((Account)item.Tag).id == account)
            {
                item.IsSelected = true;
                return true;
            }
            else
            {
                item.IsExpanded = true;
                for (int i = 0; i < item.Items.Count; i++)
                {
                    if (searchTreeForAccount((TreeViewItem)item.Items[i], account) == true)
                        return true;
                }
                item.IsExpanded = false;
            }
            return false;
        }

        /// <summary>
        /// Moves the accounts grid to the account chosen in the tree. The gridAccountsChanging
        /// check keeps a selection started from the grid from bouncing back; treeSelectionChanging
        /// tells the grid's own handler that this change came from the tree.
        /// </summary>
        private void accountsTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                if (gridAccountsChanging == true)
                    return;

                treeSelectionChanging = true;

                if (accountsTree.SelectedItem == null)
                    return;

                Account ac = (Account)((TreeViewItem)accountsTree.SelectedItem).Tag;
                // IndexOf works because tree items and grid rows share the same Account objects
                // from the app's account list.
                datagridAccounts.SelectedIndex = datagridAccounts.Items.IndexOf(ac);
                datagridAccounts.BringItemIntoView(datagridAccounts.SelectedItem);

                treeSelectionChanging = false;
            }
            catch (Exception ex)
            {
                Message.Show("Error in accounts tree", ex.Message);
            }
        }


        /// <summary>
        /// Logs the click and opens the tax calculator as a modal dialog.
        /// </summary>
        private void taxCalc_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "clicked", "", "Clicked tax calculator");
            try
            {
                AccountingProject.WinTaxCalc wnd = new WinTaxCalc();
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while showing Tax Calculator", ex.Message);
            }
        }

        /// <summary>
        /// Adds a folder (Container) account under the selected tree item, giving it the parent's
        /// group and BAS field and a name not yet in the accounts dictionary.
        /// </summary>
        private void buttonAddFolderAcc_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Manage", "add", "", "Create a new folder account");

            try
            {
                var selectedItem = accountsTree.SelectedItem;
                if (selectedItem == null)
                    return;
                
                Account row = (Account)((TreeViewItem)selectedItem).Tag;

                Account newRow = new Account();
                // The new id comes from the selected account, which becomes the new account's
                // parent.
                newRow.id = globalvars.getNewAccountId(row);
                newRow.parent = row.id;

                newRow.type = "Container";
                newRow.balance = 0;
                newRow.name = "New Folder";

                int i = 1;
                // The counter is appended to the name already built, not to the base name: a first
                // clash gives "New Folder1", a second gives "New Folder12", then "New Folder123".
                while(globalvars.accounts.ContainsKey(newRow.name) == true)
                {
                    newRow.name = newRow.name + (i++);

                }

                newRow.group = row.group;
                newRow._BASfield = row._BASfield;

                // Nothing is added to the in-memory list or dictionary unless the database insert
                // succeeds.
                if (DbAccess.CreateAccount(newRow) == false)
                {
                    return;
                }


                ((App)Application.Current).accountListObserv.Add(newRow);
                globalvars.accounts[newRow.name] = newRow.id.ToString();

                // The flag is raised while the tree is rebuilt and the new account reselected, so
                // the selection handler can tell this change came from code.
                treeSelectionChanging = true;

                loadAccountTree();
                searchTreeForAccount((TreeViewItem)accountsTree.Items[0], newRow.id);

                treeSelectionChanging = false;
            }
            catch (Exception ex)
            {
                Message.Show("Error while adding folder", ex.Message);
            }
        }

        /// <summary>
        /// Adds a detail or cheque account under the selected tree item, using details entered in
        /// the account dialog. The group field is fixed to the parent's group, and the root account
        /// can't take children.
        /// </summary>
        private void buttonAddAcc_Click(object sender, RoutedEventArgs e)
        {

            CommonFunctions.recordUserAction("Manage", "add", "", "Create a new account");

            try
            {
                var selectedItem = accountsTree.SelectedItem;
                if (selectedItem == null)
                    return;

                // Selecting a parent and starting to add an account turns off the showTaskList2
                // setting and saves it at once, even if the dialog is then cancelled.
                Main.Default.showTaskList2 = false;
                Main.Default.Save();

                Account row = (Account)((TreeViewItem)selectedItem).Tag;
                if (row.parent == -1)
                {
                    Message.ShowInfo("Can't add accounts to the top level");
                    return;
                }

                WinAccount tDialog = new WinAccount();
                tDialog.textBoxAccGroup.IsReadOnly = true;
                tDialog.textBoxAccGroup.Text = row.group;
                tDialog.cbBASField.Text = row.BASfield;

                

                if (tDialog.ShowDialog() == true)
                {
                    Account newRow = new Account();
                    newRow.id = globalvars.getNewAccountId(row);
                    newRow.parent = row.id;

                    // If neither radio button is checked, type is left at whatever a new Account
                    // holds by default.
                    if (tDialog.radioButton1.IsChecked == true)
                    {
                        newRow.type = "Detail";
                    }
                    else if (tDialog.radioButton2.IsChecked == true)
                    {
                        newRow.type = "Cheque";
                    }

                    // Text that isn't a valid decimal makes Convert.ToDecimal throw, and the outer
                    // catch reports it; no account is created.
                    newRow.balance = Convert.ToDecimal(tDialog.textBoxAmount.Text);
                    newRow.name = tDialog.textBoxAccName.Text;
                    newRow.group = tDialog.textBoxAccGroup.Text;

                    // The BAS field is taken from the combo's selection, not its text, so the
                    // parent's value shown at first is only kept when it is also selected in the
                    // list.
                    if (tDialog.cbBASField.SelectedItem != null)
                    {
                    newRow._BASfield = tDialog.cbBASField.SelectedItem.ToString();
                    }

                    if (DbAccess.CreateAccount(newRow) == false)
                    {
                        return;
                    }

                    ((App)Application.Current).accountListObserv.Add(newRow);
                    globalvars.accounts[newRow.name] = newRow.id.ToString();

                    treeSelectionChanging = true;

                    loadAccountTree();
                    searchTreeForAccount((TreeViewItem)accountsTree.Items[0], newRow.id);

                    treeSelectionChanging = false;

                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while adding account", ex.Message);
            }


        }

        /// <summary>
        /// Deletes the selected account after a series of guards: it must not be a default account,
        /// must not be top level, must have no children in the tree and must not be in use. The
        /// user then has to confirm.
        /// </summary>
        private void buttonDelAcc_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                var selectedItem = accountsTree.SelectedItem;
                if (selectedItem == null)
                    return;

                Account row = (Account)((TreeViewItem)selectedItem).Tag;

                CommonFunctions.recordUserAction("Account", "delete", "", "Delete selected account: " + row.name);

                if (isAccountDefaultAccount(row.name))
                {
                    Message.ShowInfo("Account is used as a default account under Tools->Settings->Accounts\nMust replace this account with another account before deleting it");
                    return;
                }

                // Both -1 and 0 count as top level here, so the root and any account directly
                // under parent id 0 are protected.
                if (row.parent == -1 || row.parent == 0)
                {
                    Message.ShowInfo("You can't delete top level accounts");
                    return;
                }

                // Child count is taken from the tree item, so only children actually shown in the
                // tree block the delete.
                if (((TreeViewItem)selectedItem).Items.Count > 0)
                {
                    Message.ShowInfo("Please delete all children accounts first");
                    return;
                }

                if (globalvars.isAccountInUse(row.name, row.id) == true)
                {
                    Message.ShowInfo("Account is in use and can't be deleted");
                    return;
                }

                String msg = "Delete Account: " + row.name + "?";
                String title = "Delete";

                if (Message.ShowInfo(msg, title, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }

                // The database row is removed first; the tree item, list entry and dictionary
                // entry are then removed by hand, with no tree rebuild.
                DbAccess.DeleteAccount(row);


                // Parent is null for a root item, which the guard above has already excluded.
                TreeViewItem _Parent = (TreeViewItem)((TreeViewItem)accountsTree.SelectedItem).Parent;
                if (_Parent != null)
                {
                    _Parent.Items.Remove(accountsTree.SelectedItem);

                }


                //remove item with accountname in accountlist
                for (int i = 0; i < ((App)Application.Current).accountListObserv.Count; i++)
                {
                    // Matching is by id, so only the deleted account is removed even when another
                    // account has the same name; the loop stops at the first match.
                    if (((App)Application.Current).accountListObserv[i].id == row.id)
                    {
                        ((App)Application.Current).accountListObserv.RemoveAt(i);
                        globalvars.accounts.Remove(row.name);

                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to delete account", ex.Message);
            }
        }


        #region "sales invoices"


        /// <summary>
        /// Loads invoices in the date range and keeps those that fit the chosen filter. Quotes are
        /// shown only under InvoiceType.Quote, and every other filter leaves them out.
        /// </summary>
        public void loadInvoice(InvoiceType inv = InvoiceType.All)
        {
            if (globalvars.connection == null)
                return;

            String df = dateRangeInvoice.dateFromStr;

            SettingsRepository settingsRep = new SettingsRepository();
            // The grid's user settings are saved before it is rebound and restored after the
            // reload; the same settings value is passed to both calls.
            datagridInvoices.SaveUserSettings(settingsRep, (UserSettings)65536);

            String df2 = dateRangeInvoice.dateFromStr;
            String dt2 = dateRangeInvoice.dateToStr;

            try
            {

                // A new filterable view is built on each load, with auto filters combined with And
                // and distinct values offered from all items.
                DataGridCollectionViewSource dss = new DataGridCollectionViewSource();
                dss.AutoFilterMode = AutoFilterMode.And;
                dss.DistinctValuesConstraint = DistinctValuesConstraint.All;
                dss.AutoCreateItemProperties = true;

                dss.Source = invoiceRecords;

                datagridInvoices.ItemsSource = dss.View;
                // The collection is cleared after the grid is bound to the new view, so the grid
                // follows the refill item by item.
                invoiceRecords.Clear();

                List<SaleRecord> list = DbAccess.LoadInvoicesByType(df2, dt2);
                foreach (SaleRecord row in list)
                {
                    switch(inv)
                    {
                        case InvoiceType.All:
                            if(row.type != "QUOTE")
                                invoiceRecords.Add(row);
                            break;
                        // For example, due 100 and paid 40 is Open, due 100 and paid 100 is
                        // Closed, and due 100 and paid 120 is Credit. Each non-quote invoice lands
                        // in exactly one of these three.
                        case InvoiceType.Open:
                            if(row.type != "QUOTE")
                            {
                             if(row.totalDue > row.totalPaid)
                                    invoiceRecords.Add(row);
                            }
                            break;
                        case InvoiceType.Closed:
                            if (row.type != "QUOTE")
                            {
                                if(row.totalDue == row.totalPaid)
                                    invoiceRecords.Add(row);
                            }
                            break;
                        case InvoiceType.Credit:
                            if (row.type != "QUOTE")
                            {
                                if(row.totalDue < row.totalPaid)
                                    invoiceRecords.Add(row);
                            }
                            break;
                        case InvoiceType.Quote:
                            if (row.type == "QUOTE")
                                invoiceRecords.Add(row);
                            break;


                    }

                }
                datagridInvoices.LoadUserSettings(settingsRep, (UserSettings)65536);
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading invoices\n", ex.Message);
            }

        }


        #endregion

        #region "purchases"


        /// <summary>
        /// Loads purchases in the date range and keeps those that fit the chosen filter, in the
        /// same way as loadInvoice but with no quote or credit handling.
        /// </summary>
        public void loadPurchases(PurchaseType inv = PurchaseType.All)
        {

            if (globalvars.connection == null)
                return;

            String df = dateRangePurchase.dateFromStr;

            SettingsRepository settingsRep = new SettingsRepository();
            dataGridPurchases.SaveUserSettings(settingsRep, (UserSettings)65536);

            String df2 = dateRangePurchase.dateFromStr;
            String dt2 = dateRangePurchase.dateToStr;
            try
            {

                DataGridCollectionViewSource dss = new DataGridCollectionViewSource();
                dss.AutoFilterMode = AutoFilterMode.And;
                dss.DistinctValuesConstraint = DistinctValuesConstraint.All;
                dss.AutoCreateItemProperties = true;

                dss.Source = purchaseRecords;

                dataGridPurchases.ItemsSource = dss.View;
                purchaseRecords.Clear();

                List<SaleRecord> list = DbAccess.LoadPurchases(df2, dt2);

                foreach (SaleRecord row in list)
                {
                    switch (inv)
                    {
                        case PurchaseType.All:
                            purchaseRecords.Add(row);
                            break;
                        // Unlike invoices, overpaid purchases count as Closed here, since Closed
                        // uses <=; due 100 and paid 120 is Closed, not a separate credit group.
                        case PurchaseType.Open:
                            
                                if (row.totalDue > row.totalPaid)
                                    purchaseRecords.Add(row);

                            
                            break;
                        case PurchaseType.Closed:
                            
                                if (row.totalDue <= row.totalPaid)
                                    purchaseRecords.Add(row);
                            
                            break;



                    }


                }

                dataGridPurchases.LoadUserSettings(settingsRep, (UserSettings)65536);
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading purchases\n", ex.Message);
            }

        }

        #endregion



        /// <summary>
        /// Loads register entries for the account chosen in the combo box and the selected date
        /// range, with the same save-settings, rebind and restore-settings steps as the other
        /// grids.
        /// </summary>
        public void loadRegister()
        {

            if (globalvars.connection == null)
                return;

            String df = dateRangeRegistry.dateFromStr;


            SettingsRepository settingsRep = new SettingsRepository();
            datagridRegister.SaveUserSettings(settingsRep, (UserSettings)65536);

            String df2 = dateRangeRegistry.dateFromStr;
            String dt2 = dateRangeRegistry.dateToStr;

            // The selected combo item is cast straight to string, so the combo is expected to hold
            // account names as plain strings; with nothing selected, null is passed on.
            string account = (string)comboBoxAccount.SelectedItem;

            DataGridCollectionViewSource dss = new DataGridCollectionViewSource();
            dss.AutoFilterMode = AutoFilterMode.And;
            dss.DistinctValuesConstraint = DistinctValuesConstraint.All;
            dss.AutoCreateItemProperties = true;

            // Unlike the other loaders, registerRecords is replaced by the loaded list rather than
            // cleared and refilled, and the view is built after the load.
            registerRecords = DbAccess.LoadRegister(df2, dt2, account);

            dss.Source = registerRecords;

            datagridRegister.ItemsSource = dss.View;

            datagridRegister.LoadUserSettings(settingsRep, (UserSettings)65536);


        }


        /// <summary>
        /// Refills the pay-cycle grid for the selected date range, returning at once when there is
        /// no open connection or the date range control doesn't exist yet.
        /// </summary>
        private void loadPayCycles()
        {
            if (globalvars.connection == null)
                return;


            if(dateRangePayCycles == null)
                return;

            String df = dateRangePayCycles.dateFromStr;
            String dt = dateRangePayCycles.dateToStr;



            List<PayCycle> list = DbAccess.LoadPayCycles(df, dt);


            ((ItemsControl)datagridPaycycles).Items.Clear();
            foreach (PayCycle row in list)
            {
                ((ItemsControl)datagridPaycycles).Items.Add(row);
            }

        }

        /// <summary>
        /// Refills the payslip grid for one pay cycle and returns how many payslips were loaded; -1
        /// means there was no open connection, so the caller can tell that apart from a cycle with
        /// no payslips (0).
        /// </summary>
        private int loadPaySlips(PayCycle cyc)
        {
            if (globalvars.connection == null)
                return -1;


            ((ItemsControl)dataGridPayslips).Items.Clear();

            List<PaySlip> list = DbAccess.LoadPaySlips(cyc);

            foreach (PaySlip row in list)
            {
                ((ItemsControl)dataGridPayslips).Items.Add(row);
            }
            return list.Count;

        }

        /// <summary>
        /// Toggles the pay-cycle popup open or shut.
        /// </summary>
        private void btnPopup_Click(object sender, RoutedEventArgs e)
        {
            PopupCycle.IsOpen = !PopupCycle.IsOpen;
        }

        /// <summary>
        /// Loads general ledger rows for the selected date range, passing ledgerGridActive through
        /// to the query. It does nothing while either date is still blank.
        /// </summary>
        public void loadGeneralLedger()
        {

            if (dateRangeLedger.dateFromStr == "" || dateRangeLedger.dateToStr == "")
                return;

            string dateFrom = dateRangeLedger.dateFromStr;
            string dateTo = dateRangeLedger.dateToStr;

             try
            {

                DataGridCollectionViewSource dss = new DataGridCollectionViewSource();
                dss.AutoFilterMode = AutoFilterMode.And;
                dss.DistinctValuesConstraint = DistinctValuesConstraint.All;
                dss.AutoCreateItemProperties = true;

                dss.Source = ledgerRecords;

                datagridLedger.ItemsSource = dss.View;
                ledgerRecords.Clear();

                List<GLrecord> list = DbAccess.LoadGeneralLedger(dateFrom, dateTo, ledgerGridActive);
                foreach (GLrecord row in list)
                {
                    ledgerRecords.Add(row);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while loading general ledger\n", ex.Message);
            }

        }


        /// <summary>
        /// Reloads leave types into the app-wide list bound to the leave-type grid. Only Firebird
        /// errors are caught and shown; anything else goes up to the caller.
        /// </summary>
        private void loadLeaveTypes()
        {
            try
            {
                DataGridCollectionView dss = new DataGridCollectionView(((App)Application.Current).LeaveTypesList);
                datagridLeaveType.ItemsSource = dss;
                ((App)Application.Current).LeaveTypesList.Clear();

                List<LeaveType> list = DbAccess.LoadLeaveTypes();
                foreach (LeaveType row in list)
                {
                    ((App)Application.Current).LeaveTypesList.Add(row);
                }

            }
            catch (FbException ex)
            {
                Message.Show("Error while loading leave types\n", ex.Message);
            }
        }

        private void loadLeaveRecords()
        {
            try
            {
                // The cards map is refreshed first, so leave records that refer to employees by
                // card can be resolved against current data.
                globalvars.loadCardsMap();
                DataGridCollectionView dss = new DataGridCollectionView(((App)Application.Current).LeaveRecordList);
                datagridLeaveRecord.ItemsSource = dss;
                ((App)Application.Current).LeaveRecordList.Clear();

                List<LeaveRecord> list = DbAccess.LoadLeaveRecords();
                foreach (LeaveRecord row in list)
                {
                    ((App)Application.Current).LeaveRecordList.Add(row);
                }

            }
            catch (FbException ex)
            {
                // Failures here show the same message as the leave-type loader.
                Message.Show("Error while loading leave types\n", ex.Message);
            }
        }

        /// <summary>
        /// Reloads tax codes into the app-wide list and then binds the grid; here the list is
        /// filled before the view is created, the reverse of the leave loaders.
        /// </summary>
        private void loadTaxCodes()
        {
            try
            {
                ((App)Application.Current).TaxCodesList.Clear();

                List<TaxCode> list = DbAccess.LoadTaxCodes();
                foreach (TaxCode row in list)
                {
                    ((App)Application.Current).TaxCodesList.Add(row);
                }

                DataGridCollectionView dss = new DataGridCollectionView(((App)Application.Current).TaxCodesList);
                datagridTaxCodes.ItemsSource = dss;

            }
            catch (FbException ex)
            {
                Message.Show("Error while loading tax codes\n", ex.Message);
            }
        }




        /// <summary>
        /// Reloads cards of the given type into the app-wide card list, then attaches each card's
        /// locations. Cards are loaded in one query, and locations take one more query per card, so
        /// 200 cards means 201 database calls.
        /// </summary>
        public void loadCards(CardType type = CardType.All)
        {
            try
            {
                BindingList<Cards> list = DbAccess.LoadAllCards(type);
                ((App)Application.Current).cardListObserv.Clear();

                foreach(Cards row in list)
                {
                    ((App)Application.Current).cardListObserv.Add(row);
                }



                for (int i = 0; i < ((App)Application.Current).cardListObserv.Count; i++)
                    {
                        // ElementAt is used on the shared list; each card's id picks its own
                        // location list.
                        int id = ((App)Application.Current).cardListObserv.ElementAt(i).id;
                        ((App)Application.Current).cardListObserv.ElementAt(i).locations = DbAccess.LoadLocationByCard(id);
                        
                    }

            }
            catch (FbException ex)
            {
                Message.Show("Error while loading cards\n", ex.Message);

            }

        }

        /// <summary>
        /// Reloads payment terms into the app-wide list bound to the terms grid. Unlike the loaders
        /// above, it catches any exception, not only Firebird errors.
        /// </summary>
        private void loadTerms()
        {
            DataGridCollectionView dss = new DataGridCollectionView(((App)Application.Current).termlistObserv);
            datagridTerms.ItemsSource = dss;

            try
            {
                ((App)Application.Current).termlistObserv.Clear();

                List<Term> list = DbAccess.LoadTerms();
                foreach (Term row in list)
                {
                    ((App)Application.Current).termlistObserv.Add(row);
                }

            }
            catch (Exception ex)
            {
                Message.Show("Error while loading terms\n", ex.Message);
            }

        }

        /// <summary>
        /// Logs the click, sets up the time billing window and shows it modally.
        /// </summary>
        private void btnTimeBillingClick(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Billing", "clicked", "", "clicked time billing button");
            try
            {
                WinTimeBilling wnd = new WinTimeBilling();
                // InitWin is called before ShowDialog, since ShowDialog blocks until the window is
                // closed.
                wnd.InitWin();
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error in time billing", ex.Message);
            }
        }

        private void btnTimesheetClick(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Billing", "clicked", "", "clicked timesheet button");
            try
            {
                WinTimesheet wnd = new WinTimesheet();
                wnd.InitWin();
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while showing time sheet", ex.Message);
            }
        }


        /// <summary>
        /// Preferences open modeless and get this window, so the main window stays usable while
        /// they are open.
        /// </summary>
        private void ToolsPreferences_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked preferences button");
            try
            {
                WinPreferences window = new WinPreferences(this);
                window.Show();
            }
            catch (Exception ex)
            {
                Message.Show("Error while in preferences section", ex.Message);
            }
        }

        /// <summary>
        /// The one import window serves several formats; fileType chooses the format, QuickBooks
        /// here.
        /// </summary>
        private void ToolsImportItems_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import items button");

            try
            {
                WinImportItems wnd = new AccountingProject.WinImportItems();
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wnd.fileType = "QuickBooks";
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);

            }


        }

        /// <summary>
        /// Same item import window as above, set to the CFM format and opened with its default
        /// start position.
        /// </summary>
        private void ToolsImportCFMItems_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import CFM items button");
            try
            {
                WinImportItems wnd = new AccountingProject.WinImportItems();
                wnd.fileType = "CFM";
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);
            }
        }

        /// <summary>
        /// Same item import window, set to the Nominal format.
        /// </summary>
        private void ToolsImportNominalItems_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import Nominal items button");
            try
            {
                WinImportItems wnd = new AccountingProject.WinImportItems();
                wnd.fileType = "Nominal";
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);
            }

        }

        /// <summary>
        /// Logs the click and opens the MYOB card import as a modal dialog.
        /// </summary>
        private void ToolsImportMYOBCards_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import MYOB cards button");
            try
            {
                AccountingProject.WinImportMyobCards wnd = new WinImportMyobCards();
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);

            }
        }

        /// <summary>
        /// Opens the MYOB account import centred on its owner.
        /// </summary>
        private void ToolsImportMYOBAccounts_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import MYOB accounts button");
            try
            {
                AccountingProject.WinImportMyobAccounts wnd = new AccountingProject.WinImportMyobAccounts();
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);

            }
        }

        /// <summary>
        /// Opens the MYOB item import centred on its owner.
        /// </summary>
        private void ToolsImportMYOBItems_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import MYOB items button");
            try
            {
                WinImportMyobItems wnd = new AccountingProject.WinImportMyobItems();
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);

            }
        }

        /// <summary>
        /// The card import window is given the CFM import type before it is shown.
        /// </summary>
        private void ToolsImportCFM_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import CFM button");
            try
            {
                WinImportCards wnd = new WinImportCards();
                wnd.importType = "CFM";
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);
            }
        }
        /// <summary>
        /// Opens the card import with importType left unset, centred on its owner.
        /// </summary>
        private void ToolsImport_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import cards button");
            try
            {
                WinImportCards wnd = new WinImportCards();
                wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wnd.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error while trying to import data", ex.Message);
            }

        }




    }
}
