/*
 * Code-behind for the main window's navigation, company settings, startup and bank/sales/purchase
 * commands. Ribbon handlers log the action through CommonFunctions.recordUserAction, call
 * hideGrids, then show and select one tab and reload its data. Company details go to the key/value
 * store in saveComapnyInfo and come back in loadComapnyInfo. Both methods set globalvars.mycompany
 * and the companyInfo field, so the rest of the program reads the same object. runWizardPage loops
 * the startup wizard until a file is created or opened, and Window_Loaded fills the global lookup
 * maps before it starts the background worker. Copy and paste handlers keep a copied record in a
 * field until a paste opens an edit window on a clone of it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Controls.Ribbon;
using Xceed.Wpf.DataGrid.Print;
using Panel = System.Windows.Controls.Panel;
using Xceed.Wpf.DataGrid;
using System.ComponentModel;
using AccountingProject.Helpers;


namespace AccountingProject
{
    public partial class MainWindow
    {
        private void manageLedger_Click(object sender, RoutedEventArgs e)
        {
            // The action is logged before the try block, so it is recorded even when showing the
            // ledger fails; an exception from the logging call itself is not caught here.
            CommonFunctions.recordUserAction("General Ledger", "view", "", "view journal records");
            try
            {
                string clickItem = "";
                // With a null sender, as in a programmatic call, clickItem stays empty and the
                // switch falls to the default case, LedgerType.All.
                if (sender != null) clickItem = ((RibbonButton)sender).Name;

                this.hideGrids();
                // Both buttons are turned off first so each case only has to switch on what it
                // allows. Edit ends up enabled for IV, GL, CR, PO, RM, SM and TR, delete only for
                // GL; RT, CN, PM, PR and All leave both off.
                buttonEditGL.IsEnabled = false;
                buttonDelGL.IsEnabled = false;

                switch (clickItem)
                {
                    case "btnViewLedgerRT":
                        ledgerGridActive = LedgerType.RT;
                        break;
                    case "btnViewLedgerIV":
                        buttonEditGL.IsEnabled = true;
                        ledgerGridActive = LedgerType.IV;
                        break;
                    case "btnViewLedgerCN":
                        ledgerGridActive = LedgerType.CN;
                        break;
                    case "btnViewLedgerGL":
                        buttonEditGL.IsEnabled = true;
                        buttonDelGL.IsEnabled = true;
                        ledgerGridActive = LedgerType.GL;
                        break;
                    case "btnViewLedgerCR":
                        buttonEditGL.IsEnabled = true;
                       ledgerGridActive = LedgerType.CR;
                        break;
                    case "btnViewLedgerPM":
                        ledgerGridActive = LedgerType.PM;
                        break;
                    case "btnViewLedgerPO":
                        buttonEditGL.IsEnabled = true;
                        ledgerGridActive = LedgerType.PO;
                        break;
                    case "btnViewLedgerRM":
                        buttonEditGL.IsEnabled = true;
                        ledgerGridActive = LedgerType.RM;
                        break;
                    case "btnViewLedgerSM":
                        buttonEditGL.IsEnabled = true;
                        ledgerGridActive = LedgerType.SM;
                        break;
                    case "btnViewLedgerPR":
                        ledgerGridActive = LedgerType.PR;
                        break;
                    case "btnViewLedgerTR":
                        buttonEditGL.IsEnabled = true;
                        ledgerGridActive = LedgerType.TR;
                        break;
                    default:
                        ledgerGridActive = LedgerType.All;
                        break;
                }
                tabLedger.Visibility = Visibility.Visible; tabLedger.IsSelected = true;
                // ledgerGridActive is set before loadGeneralLedger runs, so the load sees the
                // ledger type chosen above.
                loadGeneralLedger();
            }
            catch (Exception ae)
            {
                Message.Show("Error while showing general ledger", ae.Message);
            }            
        }

        private void manageRegister_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Bank", "view", "", "view bank records");
            try
            {
                this.hideGrids();
                // The register is reloaded every time the tab is shown. transferMoney_Click calls
                // this handler with null arguments to redraw after a transfer.
                tabRegister.Visibility = Visibility.Visible; tabRegister.IsSelected = true;
                loadRegister();
            }
            catch (Exception ae)
            {
                Message.Show("Error while showing register", ae.Message);
            }            
        }

        private void Payrun_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "view", "", "view payroll records");
            try
            {
                this.hideGrids();
                tabPayroll.Visibility = Visibility.Visible; tabPayroll.IsSelected = true;
                // Pay cycles are generated before the totals are updated, so the totals step runs
                // after any new cycle has been created. Public holidays are loaded last.
                Payroll.autogeneratePaycycle();
                Payroll.updatePayCycleTotals();
                loadPublicHolidays();

                // Animation
                globalvars.panelAnimation(tabPayroll, "Payroll Managment", "Manage payruns and payslips for the company",
                    "To create, print and email payslips for employees\n" +
                    "To record payments made to and on behalf of employees", 
                    "Clicking Pay will open a screen to record debit and credits to PAYG, Superannuation, Bank and wages accounts.",
                    "Paycycles are created each week, fortnight or month depending on the pay cycle defined for each of your employees.\n" +
                    "A Pay-cycle includes payslips, listed on the bottom table, for each of the employees in this specific pay cycle. Click cycle to view payslips.\n" +
                    "Gross salary for employee in payslip is calculated based on the employee normal salary\n" +
                    "or based on the hours and rates recorded in timesheets. Payslips amounts can be manually updated to include additions or reductions \n" +
                    "You can manage payroll details in your employee cards - double click the name on the list.", 
                    false); 
            }
            catch (Exception ae)
            {
                Message.Show("Error while showing payrun", ae.Message);
            }            
        }

        private void ManageCompany_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Manage", "company", "", "view or edit company records");
            try
            {
                // Only switches tabs; no data is reloaded here, so the company tab shows whatever
                // companyInfo already holds.
                hideGrids();
                tabCompany.Visibility = Visibility.Visible;
                tabCompany.IsSelected = true;
            }
            catch (Exception ae)
            {
                Message.Show("Error while showing company setting", ae.Message);
            }            
        }

        private void manageTerms_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Manage", "view", "", "view terms records");
            try
            {
                this.hideGrids();
                tabTerms.Visibility = Visibility.Visible; tabTerms.IsSelected = true; 
            }
            catch (Exception ae)
            {
                Message.Show("Error while showing terms", ae.Message);
            }
        }

        private void manageAccounts_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Accounts", "view", "", "view account records");
            try
            {
                this.hideGrids();
                tabAccounts.Visibility = Visibility.Visible; tabAccounts.IsSelected = true;
                // The last argument is false, as in the other panelAnimation calls in this file;
                // the strings are the heading, subtitle and help texts shown for the tab.
                globalvars.panelAnimation(tabAccounts, "Accounts", "Manage Chart of Accounts",
                "Use this to manage your company accounts\nYou can add, edit or delete accounts\nAccount balance can be set for each account ",
                "Accounts can be deleted or their balance updated",
                "Use the left tree account to see accounts organised in a tree structure\nUse the right hand table to view the accounts in a list",
                false);
            }
            catch (Exception ae)
            {
                Message.Show("Error while showing accounts", ae.Message);
            }            
        }

        private void manageItems_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Items", "view", "", "view item records");
            try
            {
                this.hideGrids();
                tabItems.Visibility = Visibility.Visible; tabItems.IsSelected = true;
                globalvars.panelAnimation(tabItems, "Items/Services", 
                "Manage list of items or services used by the company",
                    "To define items or services the company is selling or billing for\nTo define items or services the company is purchasing or billed for", 
                    "No direct impact to accounts, items/services prices are used in invoices, purchases, time billing and payslips", 
                    "When the selling checkbox is checked the item can be used in invoices, when the buying is checked it can be used in purchases\nA service billing price is used to in time billing, where you can create an invoice to bill customers for your time\nA service paying price is used to calculate the payslips for the timesheet employee\n(When employee is not on normal salary)",
                    false);
            }
            catch (Exception ae)
            {
                Message.Show("Error while showing items", ae.Message);
            }            
        }

   

        private void applycompany_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Company details", "save", "", "Saving changes to company details");

            try
            {
                int val = 0;
                // The parse only checks that the postcode box holds an integer; val is not used
                // afterwards. What gets saved is the companyInfo object, not the text read here.
                if (!Int32.TryParse(textBox7.Text, out val))
                {
                    Message.Popup("Please enter a valid postcode",textBox7);
                    return;
                }
                // Only reached when the postcode parses. For example "2000" passes, while "20A0"
                // shows the popup anchored on textBox7 and returns without saving.
                saveComapnyInfo(companyInfo);
            }
            catch (Exception ae)
            {
                Message.Show("Error while saving company information", ae.Message);    
            }
        }
      
        /// <summary>
        /// Writes 13 keys: twelve come from info and FileVersion comes from the running assembly.
        /// Any FileVersion already held in info is therefore ignored, and a save stamps the store
        /// with the current program's version. The postcode is stored as text, for example 3000
        /// becomes "3000".
        /// </summary>
        public void saveComapnyInfo(CompanyInfo info)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary["companyName"] = info.companyName;
            dictionary["companyABN"] = info.companyABN;
            dictionary["companyAddress1"] = info.companyAddress1;
            dictionary["companyAddress2"] = info.companyAddress2;
            dictionary["companyCity"] = info.companyCity;
            dictionary["companyState"] = info.companyState;
            dictionary["companyPostCode"] = info.companyPostCode.ToString();
            dictionary["companyCountry"] = info.companyCountry;
            dictionary["phoneNumber"] = info.phoneNumber;
            dictionary["faxNumber"] = info.faxNumber;
            dictionary["emailAddress"] = info.emailAddress;
            dictionary["webSite"] = info.webSite;
            dictionary["FileVersion"] = this.GetType().Assembly.GetName().Version.ToString();

            // The pairs are processed one at a time, each with DeleteKey and then InsertKeyValue.
            // No transaction is shown, so an exception partway leaves the earlier keys written and
            // the later ones untouched.
            foreach (KeyValuePair<string,string> pair in dictionary)
            {
                DbAccess.DeleteKey(pair.Key);
                DbAccess.InsertKeyValue(pair.Key, pair.Value);
            }

            // The globals are updated only after every key has been written. If a write throws,
            // the in-memory company info stays as it was before the save.
            globalvars.mycompany = info; 
            companyInfo = info;
        }
        
        /// <summary>
        /// Reverses saveComapnyInfo. The postcode text is converted back with Convert.ToInt32, and
        /// filename is stored on the object rather than read from the store. Any failure in the
        /// outer block, such as a bad postcode value, is reported, and the globals keep their
        /// previous values.
        /// </summary>
        public void loadComapnyInfo(string filename)
        {
            try
            {
                var dictionary = DbAccess.LoadKeysValues();
                CompanyInfo info = new CompanyInfo();
                info.companyName = dictionary["companyName"];
                info.companyABN = dictionary["companyABN"];
                info.companyAddress1 = dictionary["companyAddress1"];
                info.companyAddress2 = dictionary["companyAddress2"];
                info.companyCity = dictionary["companyCity"];
                info.companyState = dictionary["companyState"];
                info.companyPostCode = Convert.ToInt32(dictionary["companyPostCode"]);
                info.companyCountry = dictionary["companyCountry"];
                info.phoneNumber = dictionary["phoneNumber"];
                info.faxNumber = dictionary["faxNumber"];
                info.emailAddress = dictionary["emailAddress"];
                info.webSite = dictionary["webSite"];
                info.FileName = filename;
                // Only the FileVersion read has its own try, so a store without that key still
                // loads and falls back to the fixed version string below.
                try
                {
                    info.FileVersion = (string)dictionary["FileVersion"];
                }
                catch (Exception)
                {
                    info.FileVersion = "2.1.4.0";
                }

                globalvars.mycompany = info;
                companyInfo = info;
                // Locked periods are reloaded only after a successful load, so they follow the
                // company file that was just opened.
                globalvars.LockedPeriods = CommonFunctions.loadLockedPeriod();
            }
            catch (Exception ae)
            {
                Message.Show("Error while loading configuration info\n",ae.Message);
            }
        }

        /// <summary>
        /// Shows a new wizard page each pass and keeps looping until the chosen action returns
        /// true. Result 3 shuts the application down and returns. Any other unlisted result, or a
        /// failed open or create, shows the wizard again.
        /// </summary>
        private void runWizardPage()
        {
            try
            {
                bool result = false;
                while (result == false)
                {
                    WizPage1 wiz = new WizPage1();
                    wiz.ShowDialog();
                    if (wiz.result == 1)
                    {
                        // The wizard's company info is placed in the global before FileNew_Click
                        // runs, so file creation can already see it.
                        globalvars.mycompany = wiz.info;
                        splashScreen.Show();

                        result = FileNew_Click(new object(), new RoutedEventArgs());
                        if (result)
                        {
                            // The new file's name is taken from tmpFileName after FileNew_Click
                            // succeeds, and the company details are then written to the new store.
                            wiz.info.FileName = tmpFileName;
                            this.saveComapnyInfo(wiz.info);
                        }
                    }
                    else if (wiz.result == 2)
                    {
                        // openLast is false here, while results 4 and 5 set it to true around
                        // their FileOpen_Click call. Those two branches are identical, and both
                        // reset the flag afterwards so later opens are not affected.
                        openLast = false;
                        splashScreen.Show();
                        result = FileOpen_Click(new object(), new RoutedEventArgs());
                    }
                    else if (wiz.result == 3)
                    {
                        App.Current.Shutdown();
                        return;
                    }
                    else if (wiz.result == 4)
                    {
                        splashScreen.Show();
                        openLast = true;
                        result = FileOpen_Click(new object(), new RoutedEventArgs());
                        openLast = false;
                    }
                    else if (wiz.result == 5)
                    {
                        splashScreen.Show();
                        openLast = true;
                        result = FileOpen_Click(new object(), new RoutedEventArgs());
                        openLast = false;
                    }
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in startup wizard", ae.Message);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                WinPreferences winPrefences = new WinPreferences(this);
                // Themes are applied first, before the grids and maps are loaded below.
                winPrefences.ApplyThemes();

                // The resource is keyed by a type rather than a string, so WPF uses it implicitly
                // for every Xceed DataRow inside tabCards, which gives card rows their custom
                // look.
                tabCards.Resources.Add(typeof(DataRow), this.FindResource("customCardViewDataRow"));

                // Default accounts are set up before the lookup maps are loaded, and all of this
                // happens before the background worker starts, so the worker runs after the maps
                // have been filled.
                globalvars.initDefaultAccounts();

                loadGridsSetting();

                globalvars.loadAccountsMap();
                globalvars.loadCardsMap();
                globalvars.loadItemsMap();
                globalvars.loadPayMethodMap();
                globalvars.loadTermsMap();
                globalvars.loadtaxCodesMap();
                // Enabling cancellation lets CancelAsync be used on bg. DoWork runs on a
                // thread-pool thread, so MainTaskWorker runs off the UI thread.
                bg.WorkerSupportsCancellation = true;
                bg.DoWork += new DoWorkEventHandler(delegate(object bgsender, DoWorkEventArgs bge)
                {
                    BackgroundTasks.MainTaskWorker(bgsender, bge);
                });
                bg.RunWorkerAsync();
            }
            catch (Exception ae)
            {
                Message.Show("Error while loading main application", ae.Message);
            }
        }

        /// <summary>
        /// Back from another window the account tree shows the balances that window may have
        /// changed.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            // Skipped when no company file is connected or the tree is empty. Otherwise the
            // recalculation starts from the first root node only.
            if (globalvars.connection == null || accountsTree.Items.Count == 0) return;
            globalvars.calcBalancesInTree((TreeViewItem)accountsTree.Items[0]);
        }

        //--- CACHE -------------------
        private void loadRegistryItems()
        {
            // Reloads the global register cache. Records whose note already appeared are dropped,
            // keeping the first in the order returned; for example notes "Rent", "Fuel", "Rent"
            // leave two entries.
            List<RegisterItem> salesItem = DbAccess.LoadCachedRegisterItems();            
            ((App)System.Windows.Application.Current).cacheRegisterItems.Clear();
            List<string> tmp = new List<string>();
            //remove duplicate
                foreach (RegisterItem item in salesItem)
                {
                    if (!tmp.Contains(item.note))
                    {
                        tmp.Add(item.note);
                        ((App)System.Windows.Application.Current).cacheRegisterItems.Add(item);
                    }

                }
        }

        private void loadPurchaseItemsCache()
        {
            // Unlike loadRegistryItems, the two item caches also reset CommonFunctions.cacheUsed
            // to empty before they reload.
            CommonFunctions.cacheUsed = "";
            List<SaleItem> salesItem = DbAccess.LoadCachedPurchaseItems();
            ((App)System.Windows.Application.Current).cachePurchaseItems.Clear();
            List<string> tmp = new List<string>();
            //remove duplicate
            foreach (SaleItem item in salesItem)
            {
                // Duplicates are matched on desc with an exact string comparison, so "Paper" and
                // "paper" both stay in the cache.
                if (!tmp.Contains(item.desc))
                {
                    tmp.Add(item.desc);
                    ((App)System.Windows.Application.Current).cachePurchaseItems.Add(item);
                }

            }
        }

        private void loadSaleItemsCache()
        {
            CommonFunctions.cacheUsed = "";
            List<SaleItem> salesItem = DbAccess.LoadCachedSaleItems();
            ((App)System.Windows.Application.Current).cacheSaleItems.Clear();
            List<string> tmp = new List<string>();
            //remove duplicate
            foreach (SaleItem item in salesItem)
            {
                if (!tmp.Contains(item.desc))
                {
                    tmp.Add(item.desc);
                    ((App)System.Windows.Application.Current).cacheSaleItems.Add(item);
                }
                
            }
        }

        //printing
        private void button_PrintGrid(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Print", "print", "", "Print selected table");
            try
            {
                // WPF uses 96 units per inch, so 8.5 × 96 = 816 and 11 × 96 = 1056. The 480×640
                // size passed below is the preview window's size, not the page size.
                Size pageSize = new Size(816, 1056);//Letter 8.5x11
                // Each button is checked on its own with Equals against sender, and at most one
                // matches. An unlisted sender does nothing.
                if (sender.Equals(buttonPrintAccounts))
                    datagridAccounts.ShowPrintPreviewWindow("Accounts Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintInvoices))
                    datagridInvoices.ShowPrintPreviewWindow("Invoices Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintItems))
                    datagridItems.ShowPrintPreviewWindow("Items Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintLedger))
                    datagridLedger.ShowPrintPreviewWindow("General Ledger Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintPayMethods))
                    datagridPayMethod.ShowPrintPreviewWindow("Pay Methods Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintRegister))
                    datagridRegister.ShowPrintPreviewWindow("Register Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintTaxCodes))
                    datagridTaxCodes.ShowPrintPreviewWindow("Tax Code Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintLeaveTypes))
                    datagridLeaveType.ShowPrintPreviewWindow("Leave Types Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintTerms))
                    datagridTerms.ShowPrintPreviewWindow("Terms Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);


                if (sender.Equals(buttonPrintPurchases))
                    dataGridPurchases.ShowPrintPreviewWindow("Purchases Printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);

                if (sender.Equals(buttonPrintLeaveRecord))
                    datagridLeaveRecord.ShowPrintPreviewWindow("Leave record printing",
                                                            true,
                                                            ProgressionCallBack,
                                                            true,
                                                            new Size(480, 640),
                                                            pageSize);
            }
            catch (Exception ae)
            {
                Message.Show("Error while printing grid", ae.Message);    
            }
        }

        private void ProgressionCallBack(object sender, ProgressEventArgs e)
        {
            // Called during print preparation with progress details; a message is shown for each
            // page number reported.
            Message.ShowInfo("\nPreparing page " + e.ProgressInfo.CurrentPageNumber.ToString());
        }

        private void applyCredit_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "apply", "", "apply credit to selected invoice");
            try
            {
                // Only works while the invoice grid shows credits and a row is selected; otherwise
                // the handler returns without opening the window.
                if (invoiceGridActive != InvoiceType.Credit) return;
                if (datagridInvoices.SelectedItem == null) return;

                SaleRecord selectedSalerecord = ((SaleRecord)datagridInvoices.SelectedItem);
                WinApplyCredit wiz = new WinApplyCredit();
                // The credit window gets the record's card, invoice id, total paid and total due,
                // and then loads that customer's open invoices before it is shown.
                wiz.InitWin(selectedSalerecord.card,selectedSalerecord.invoiceid, selectedSalerecord.totalPaid,selectedSalerecord.totalDue);
                wiz.loadCustomerOpenInvoices();
                if (wiz.ShowDialog()==true)
                {
                    // A confirmed dialog reloads the invoice view through the closed-invoices
                    // handler, called with null arguments.
                    manageInvoicesClosed_Click(null, null);
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in apply credit form", ae.Message);
            }
        }

        private void receivePayment_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "receive", "", "receive payment for invoice");
            try
            {
                // A selection is optional. With no row selected, null goes to InitWin and the
                // payment window opens without a preselected invoice.
                SaleRecord selectedSalerecord = null;                
                if (datagridInvoices.SelectedItem != null)
                {
                    selectedSalerecord = ((SaleRecord)datagridInvoices.SelectedItem);                  
                }

                WinPayment wiz = new WinPayment(PayType.Payment);
                wiz.InitWin(SaleRecordType.Invoice,selectedSalerecord);
                if (wiz.ShowDialog()==true)
                {
                    manageInvoicesClosed_Click(null, null);
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in receive payment form", ae.Message);
            }
        }

        private void spendMoney_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Bank", "clicked", "", "Clicked the spend money button");
            try
            {
                WinSpend wiz = new WinSpend(RegisterType.Spend);

                //preload items cache for the combo and autocomplete
                loadRegistryItems();

                if (wiz.ShowDialog()==true)
                {
                    // Only the record from a confirmed dialog is appended to the in-memory list;
                    // the register is not reloaded from the database here.
                    registerRecords.Add(wiz.RegisterRecord);
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in spend money form", ae.Message);
            }
        }

        private void transferMoney_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Bank", "clicked", "", "Clicked the transfer money button");
            try
            {
                WinTransfer wiz = new WinTransfer();
                wiz.InitWin();
                if (wiz.ShowDialog()==true)
                {
                    // A transfer is not added to registerRecords like spend and receive records;
                    // the whole register view is redrawn through manageRegister_Click instead.
                    this.manageRegister_Click(null,null); //redraw
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in transfer money form", ae.Message);
            }
        }

        private void receiveMoney_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Bank", "clicked", "", "Clicked the receive money button");
            try
            {
                WinSpend wiz = new WinSpend(RegisterType.Receive);

                //preload items cache for the combo and autocomplete
                this.loadRegistryItems();

                if (wiz.ShowDialog()==true)
                {
                    registerRecords.Add(wiz.RegisterRecord);
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in receive money form", ae.Message);
            }
        }

        private void tabRegister_Loaded(object sender, RoutedEventArgs e)
        {
            // Does nothing before a company file is connected.
            if (globalvars.connection == null) return;

            // The typed or selected text is saved before ItemsSource is replaced, because
            // replacing the items can clear the selection.
            string tmpstr=comboBoxAccount.Text;
            List<string> data = new List<string>();
            data.Add("All Bank Accounts");
            data.AddRange(globalvars.getAccountCheque());
            comboBoxAccount.ItemsSource = data;

            // Keeps the user's earlier account when there was one. Otherwise the saved
            // DefaultCheque setting is used. If that account is not in the list, IndexOf returns
            // -1 and the selection ends up empty.
            if (tmpstr!="")
            {
                comboBoxAccount.Text = tmpstr;
            }
            else if (Util.setting["DefaultCheque"] != "")
            {
                comboBoxAccount.SelectedIndex = comboBoxAccount.Items.IndexOf(Util.setting["DefaultCheque"]);
            }
        }

        private void comboBoxAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Any change of account, including one caused by tabRegister_Loaded setting the
                // selection, reloads the register.
                this.loadRegister();
            }
            catch (Exception ae)
            {
                Message.Show("Error while selecting another account", ae.Message);
            }
        }

        /// <summary>
        /// e defaults to null so the method can be called from code. A mouse double-click only goes
        /// on when it lands on a TextBlock, so clicks on blank parts of the grid are ignored.
        /// </summary>
        private void dataGridRegister_MouseDoubleClick(object sender,MouseButtonEventArgs e=null)
        {
            try
            {
                if (e!=null)
                    if (e.OriginalSource.GetType() != typeof (TextBlock)) return;

                if ((datagridRegister.SelectedIndex == -1) || (datagridRegister.SelectedItem == null)) return;

                // A clone is opened rather than the grid's row, and it is put back into
                // registerRecords only after the dialog is confirmed.
                RegisterTx clickedItem = (RegisterTx)((RegisterTx)datagridRegister.SelectedItem).Clone();

                // Transfers are recognised by the PAYMENT tag together with a "TR:" reference. The
                // text after the three-character prefix is the ledger transaction id, for example
                // "TR:57" gives 57, and a non-numeric id throws into the catch below.
                if ((clickedItem.tags == "PAYMENT") && clickedItem.reference.StartsWith("TR:"))
                {
                    int txid = Convert.ToInt32(clickedItem.reference.Substring(3));
                    List<GLrecord> records = GLedger.loadLedgerById(txid);
                    WinTransfer wiz = new WinTransfer();
                    wiz.UpdateWin(records);
                    if (wiz.ShowDialog() == true)
                    {
                        this.loadRegister();
                    }
                    return;
                }

                bool readOnly = false;
                // Records with these four tags still open, but with the save button disabled and
                // the warning label shown.
                if (clickedItem.tags == "PAYMENT" || clickedItem.tags == "PAID TODAY" || clickedItem.tags == "SALARY" || clickedItem.tags == "ETFPAYMENT")
                {
                    readOnly = true;
                }


                // Deposit is checked first, so a record with both amounts non-zero opens through
                // the deposit branch. Both branches open the same WinSpend setup.
                if (clickedItem.deposit != 0)
                {
                    WinSpend wiz = new WinSpend(clickedItem);
                    wiz.RegisterRecord.UpdateWin(false);
                    if (readOnly)
                    {
                        wiz.button1.IsEnabled = false;
                        wiz.labelWarning.Visibility = Visibility.Visible;
                    }
                    if (wiz.ShowDialog() == true)
                    {
                        //replace the record
                        for (int t = 0; t < registerRecords.Count; ++t)
                        {
                            if (registerRecords[t].id == clickedItem.id)
                            {
                                registerRecords[t] = clickedItem;
                            }
                        }                       
                    }
                }
                else if (clickedItem.withdrawal != 0)
                {
                    WinSpend wiz = new WinSpend(clickedItem);
                    wiz.RegisterRecord.UpdateWin(false);
                    if (readOnly)
                    {
                        wiz.button1.IsEnabled = false;
                        wiz.labelWarning.Visibility = Visibility.Visible;
                    }
                    if (wiz.ShowDialog() == true)
                    {
                        //replace the record
                        for (int t = 0; t < registerRecords.Count; ++t)
                        {
                            if (registerRecords[t].id == clickedItem.id)
                            {
                                registerRecords[t] = clickedItem;
                            }
                        }                        
                    }
                }
                else
                {
                    // Reached only when deposit and withdrawal are both zero.
                    Message.ShowInfo("Error: registry record has both withdrawl and deposit set to 0");
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in opening a registry record", ae.Message);
            }
        }

        private void dateRangeInvTo_SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            if (globalvars.connection == null) return;
            // Reloads only while the date range control is visible, so date changes made while the
            // invoice tab is hidden do not trigger a load.
            if (dateRangeInvoice.IsVisible)
            {
                loadInvoice(invoiceGridActive);
            }
        }

        private void dateRangePurchase_SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            if (globalvars.connection == null) return;
            if (dateRangePurchase.IsVisible)
            {
                loadPurchases(purchaseGridActive);
            }
        }

        private void enterQuote2Sale_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "convert", "", "convert quote to an invoice");
            try
            {
                if ((datagridInvoices.SelectedIndex == -1) || (datagridInvoices.SelectedItem == null)) return;
                // Only quotes can be converted; other record types return silently.
                if (((SaleRecord)datagridInvoices.SelectedItem).type != "QUOTE") return;

                if (Message.ShowInfo("Convert Quote:" + ((SaleRecord)datagridInvoices.SelectedItem).invoiceid + " to Sale?", "Confirm",
                                   MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    //update the self - assume uses cache
                    ((SaleRecord)datagridInvoices.SelectedItem).type = "INVOICE";

                    //update db
                    DbAccess.UpdateInvoiceToQuote(((SaleRecord)datagridInvoices.SelectedItem).invoiceid);

                    //show the win
                    WinInvoice wiz = new WinInvoice("INVOICE");
                    wiz.InvoiceRecord = ((SaleRecord)datagridInvoices.SelectedItem);
                    wiz.InvoiceRecord.UpdateWin(false);
                    // The sale item cache is loaded before ShowDialog, for the item combo and
                    // autocompletion in the invoice window.
                    loadSaleItemsCache();//global cache for the item and autocompletion
                    if (wiz.ShowDialog() == true)
                    {
                        //replace the updated record
                        invoiceRecords.Insert(datagridInvoices.SelectedIndex, wiz.InvoiceRecord);
                        invoiceRecords.Remove(((SaleRecord)datagridInvoices.SelectedItem));
                    }
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in quote to sale form", ae.Message);    
            }
        }

        private void dataGridInvoices_Copy(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "copy", "", "copy an invoice record");
            try
            {
                if ((datagridInvoices.SelectedIndex == -1) || (datagridInvoices.SelectedItem == null)) return;
                // Stores a reference, not a copy. Paste clones it, so pasting never edits the
                // copied record itself.
                copyInvoice = (SaleRecord)datagridInvoices.SelectedItem;
                // Only one paste target is active at a time: copying an invoice enables invoice
                // paste and turns off the register and purchase paste and the duplicate buttons.
                buttonPasteInv.IsEnabled = true;
                buttonPasteReg.IsEnabled = false;
                buttonDuplReg.IsEnabled = false;
                buttonPastePur.IsEnabled = false;
            }
            catch (Exception ae)
            {
                Message.Show("Error while copying invoice", ae.Message);
            }
        }

        private void dataGridInvoices_Paste(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "paste", "", "paste an invoice record");
            try
            {
                if (copyInvoice == null) return;
                this.loadSaleItemsCache();
                // Only INVOICE and QUOTE records open a window; a copied record of any other type
                // makes paste do nothing.
                if (copyInvoice.type == "INVOICE")
                {
                    WinInvoice wiz = new WinInvoice("INVOICE");
                    // Each paste clones the copied record again, so the same copy can be pasted
                    // several times, each producing a separate record once confirmed.
                    wiz.InvoiceRecord = (SaleRecord)copyInvoice.Clone();
                    wiz.InvoiceRecord.UpdateWin(true);
                    if (wiz.ShowDialog()==true)
                    {
                        invoiceRecords.Add(wiz.InvoiceRecord);
                    }
                }
                else if (copyInvoice.type == "QUOTE")
                {
                    WinInvoice wiz = new WinInvoice("QUOTE");
                    wiz.InvoiceRecord = (SaleRecord)copyInvoice.Clone();
                    wiz.InvoiceRecord.UpdateWin(true);
                    if (wiz.ShowDialog()==true)
                    {
                        invoiceRecords.Add(wiz.InvoiceRecord);
                    }
                }
            }
            catch (Exception ae)
            {
                Message.Show("Error in pasting an invoice", ae.Message);
            }
        }            

        private void dataGridPurchase_Copy(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "copy", "", "copy a purchase record");
            try
            {
                if ((dataGridPurchases.SelectedIndex == -1) || (dataGridPurchases.SelectedItem == null)) return;
                // Works like the invoice copy, but stores the record in copyPurchase and enables
                // only purchase paste.
                copyPurchase = (SaleRecord)dataGridPurchases.SelectedItem;
                buttonPastePur.IsEnabled = true;
                buttonPasteInv.IsEnabled = false;
                buttonPasteReg.IsEnabled = false;
                buttonDuplReg.IsEnabled = false;

            }
            catch (Exception ae)
            {
                Message.Show("Error while copying purchase", ae.Message);
            }
        }
        
        private void dataGridPurchase_Paste(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "paste", "", "paste a purchase record");
            try
            {
                if (copyPurchase == null) return;
                this.loadPurchaseItemsCache();
                
                    // Unlike invoice paste, the type is not checked; a copied purchase always
                    // opens a PURCHASE window.
                    WinInvoice wiz = new WinInvoice("PURCHASE");
                    wiz.InvoiceRecord = (SaleRecord)copyPurchase.Clone();
                    wiz.InvoiceRecord.UpdateWin(true);
                    if (wiz.ShowDialog()==true)
                    {
                        purchaseRecords.Add(wiz.InvoiceRecord);
                    }
                
            }
            catch (Exception ae)
            {
                Message.Show("Error in purchase paste", ae.Message);
            }
        }

        private void dataGridRegister_Copy(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Bank", "copy", "", "copy a bank record");
            try
            {
                if ((datagridRegister.SelectedIndex == -1) || (datagridRegister.SelectedItem == null)) return;
                // A register copy is the only copy that enables both the paste and the duplicate
                // buttons.
                copyRegister = (RegisterTx)datagridRegister.SelectedItem;
                buttonPasteInv.IsEnabled = false;
                buttonPastePur.IsEnabled = false;
                buttonPasteReg.IsEnabled = true;
                buttonDuplReg.IsEnabled = true;
            }

            catch (Exception ae)
            {
                Message.Show("Error while copying register", ae.Message);
            }
        }


    }
}
