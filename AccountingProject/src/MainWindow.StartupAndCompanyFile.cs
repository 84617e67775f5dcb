/*
 * Startup and company-file handling for the main ribbon window. The constructor reads the command
 * line and takes one of three paths: run a scheduled report and exit, open the named company file,
 * or fall back to the start wizard. After that it binds keyboard shortcuts, column-visibility
 * handlers and ribbon-tab handlers. The license checks read serials from the current user's
 * registry and set the isDemo and expiredDemo flags, and the full-license path shows or hides
 * ribbon tabs from the serial's feature list; the tab click handler later reads expiredDemo.
 * Creating, copying and loading company files all go through the shared filename field and
 * globalvars.connection, and every load step runs against whichever database is currently open.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls.Ribbon;
using Microsoft.Win32;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using Xceed.Wpf.DataGrid.Settings;
using Xceed.Wpf.DataGrid.Print;
using System.Windows.Threading;
using Microsoft.Win32.TaskScheduler;
using System.Collections.Specialized;
using System.Web;
using QifApi;
using QifApi.Transactions;
using SeriousBit.Licensing;
using System.ServiceModel;
using System.Windows.Markup;

namespace AccountingProject
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : RibbonWindow
	{
		/// <summary>
		/// Filters for the invoice, purchase and card grids; each starts at All, so every record
		/// type is shown until a filter is chosen.
		/// </summary>
		private InvoiceType invoiceGridActive = InvoiceType.All;
		private PurchaseType purchaseGridActive = PurchaseType.All;
		private CardType cardGridActive = CardType.All;
		/// <summary>
		/// Row collections for the sales, purchase, register and ledger grids. BindingList raises
		/// change events, so grids bound to these lists redraw when records are added or removed.
		/// </summary>
		private BindingList<SaleRecord> invoiceRecords = new BindingList<SaleRecord>();
		private BindingList<SaleRecord> purchaseRecords = new BindingList<SaleRecord>();
		private BindingList<RegisterTx> registerRecords = new BindingList<RegisterTx>();
		private BindingList<GLrecord> ledgerRecords = new BindingList<GLrecord>();
        /// <summary>
        /// Path of the company file most recently created by FileNew_Click; it stays empty until a
        /// creation succeeds.
        /// </summary>
        String tmpFileName = "";
		BackgroundWorker bg = new BackgroundWorker();

		public MainWindow()
		{
			// Starts the usage tracker before any window work, passing the executing assembly's
			// version string so usage events are tagged with the running build.
			Trackerbird.Tracker.TBConfig config = new Trackerbird.Tracker.TBConfig("YOUR_TRACKERBIRD_URL", "YOUR_PRODUCT_ID", this.GetType().Assembly.GetName().Version.ToString(),"0", false);
			Trackerbird.Tracker.App.Start(config);

            // The splash window is created before InitializeComponent because FileNew_Click hides
            // it when the user cancels, and that can happen during startup.
            splashScreen = new WinSplashScreen();
            InitializeComponent();

			//this is for a bug where last visited windows is reset after upgrade
			if (Main.Default.UpdateRequired)
			{
				// Upgrade pulls user settings forward from the previously installed version.
				// Clearing UpdateRequired and saving straight away makes this run once per new
				// version, so later starts keep the user's settings.
				Main.Default.Upgrade();
				Main.Default.UpdateRequired = false;
				Main.Default.Save();
			}
	
			CommonFunctions.SetRibbonTabsVisibility();
			// Element 0 is the program path. One extra argument is a file to open, three extras
			// request a scheduled report, and any other count ends the process.
			String[] xargs = Environment.GetCommandLineArgs();
			// Element 0 is the program path, so a file opened from Explorer gives exactly two
			// arguments, and a report booked by WinRepSettings gives four (report key, e-mail
			// address, company file). Any other count shows usage and shuts down.
			if (xargs.Count() > 1) //this is a relay from Explorer with parameter as filename
			{
				if (xargs.Count() == 4)
				{
					// A scheduled run opens its own database, e-mails the report and closes the
					// database. The window is never used interactively, so the application shuts
					// down right after.
					runScheduledReport(xargs[1], xargs[2], xargs[3]);
#pragma warning disable 612, 618
					Application.Current.Shutdown();
#pragma warning restore 612, 618
					return;
				}
				
				if (xargs.Count() != 2)
				{
					Message.Show("", "");
					Message.Show("Use Nominal command line parameters to Open existing file:\n" +
						"Open file requires: <file name>\n", "");
#pragma warning disable 612, 618
					Application.Current.Shutdown();
#pragma warning restore 612, 618
					return;
				}
				// openLast is raised only while the relayed open runs, and it is lowered after a
				// successful open. LastOpenedFile is overwritten first so the open step picks up
				// the path from the command line.
				openLast = true;
				Main.Default.LastOpenedFile = xargs[1];  //second parameter is passed as filename
				FileOpen_ClickRelay(null, null);
				// fileOpenResult is set by FileOpen_ClickRelay. If the file could not be opened
				// there is nothing to show, so the application exits instead of showing an empty
				// window.
				if (!fileOpenResult)
				{
#pragma warning disable 612, 618
                    Application.Current.Shutdown();
#pragma warning restore 612, 618
                    return;
				}
				openLast = false;
			}
			else
			{
				// With no arguments the wizard page decides whether to create, open or pick a
				// company file.
				runWizardPage();
			}
			// Each gesture is added to a routed command, so Ctrl plus the letter runs the same
			// handler as the ribbon button. Note that Ctrl+O starts a new order and Ctrl+S a new
			// spend, not open or save.
			NewInvoice.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Control));
			NewOrder.InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control));
			NewSpend.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));
			NewReceive.InputGestures.Add(new KeyGesture(Key.R, ModifierKeys.Control));
			NewPayment.InputGestures.Add(new KeyGesture(Key.P, ModifierKeys.Control));
			NewPaySupplier.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Control));
			NewGeneralLedger.InputGestures.Add(new KeyGesture(Key.G, ModifierKeys.Control));
			NewApplyCredit.InputGestures.Add(new KeyGesture(Key.T, ModifierKeys.Control));
			NewBasWizard.InputGestures.Add(new KeyGesture(Key.W, ModifierKeys.Control));

            // All fifteen grids share one handler, which stops a grid from being left with every
            // column hidden.
            datagridInvoices.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            dataGridPurchases.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridLedger.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridRegister.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridAccounts.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridTerms.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridTaxCodes.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            dataGridPayslips.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridPayMethod.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridPaycycles.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridLeaveType.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridLeaveRecord.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridJobs.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridItems.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;
            datagridCards.VisibleColumns.CollectionChanged += MainWindow_CollectionChanged;

            // These tabs are gated by the expired-demo check in RibbonHeader_PreviewMouseDown. The
            // preview event runs before the tab is selected, so marking it handled stops the
            // switch.
            ribbonPayroll.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
            ribbonDashboard.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
            ribbonSales.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
            ribbonPurchase.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
            ribbonBilling.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
            ribbonDRADATIX.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
            ribbonWeb.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
            ribbonImport.PreviewMouseDown += RibbonHeader_PreviewMouseDown;
        }

        /// <summary>
        /// Handles the gated tabs. When the demo has expired it cancels the click and offers to
        /// open the pricing page; otherwise the click passes through untouched.
        /// </summary>
        private void RibbonHeader_PreviewMouseDown(object sender, MouseEventArgs args)
        {
            // The check compares the exact type, so the handler acts only when the sender itself
            // is a RibbonTab and not a subclass or a child element.
            if (sender.GetType() != typeof(RibbonTab))
            {
                return;
            }
            if (expiredDemo)
            {
                args.Handled = true;
                MessageBoxResult result = System.Windows.MessageBox.Show("You can continue to use the basic features of Nominal Accounting" +
                    "\nDo you want to visit our site to enable additional modules?", "Nominal Accounting", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    string url = "http://www.accounting-vendor.example/pricing";
                    // UseShellExecute set to true lets the shell open the URL in the default
                    // browser; without it, Process.Start would try to run the URL as an
                    // executable.
                    Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
                }
            }
        }

        /// <summary>
        /// Acts only on Reset notifications. The else-if chain means each event restores columns in
        /// just the first grid, in listed order, that has no visible columns; a second empty grid
        /// waits for a later event.
        /// </summary>
        private void MainWindow_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (datagridInvoices.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridInvoices);
                }
                else if (dataGridPurchases.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(dataGridPurchases);
                }
                else if (datagridLedger.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridLedger);
                }
                else if (datagridRegister.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridRegister);
                }
                else if (datagridAccounts.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridAccounts);
                }
                else if (datagridTaxCodes.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridTaxCodes);
                }
                else if (dataGridPayslips.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(dataGridPayslips);
                }
                else if (datagridPayMethod.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridPayMethod);
                }
                else if (datagridPaycycles.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridPaycycles);
                }
                else if (datagridLeaveType.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridLeaveType);
                }
                else if (datagridLeaveRecord.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridLeaveRecord);
                }
                else if (datagridJobs.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridJobs);
                }
                else if (datagridItems.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridItems);
                }
                else if (datagridCards.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridCards);
                }
                else if (datagridTerms.VisibleColumns.Count == 0)
                {
                    CommonFunctions.UnhideFirstColumnIfAllHidden(datagridTerms);
                }
            }
        }

        /// <summary>
        /// Stores the layout of twelve grids, each under a key equal to its field name.
        /// loadGridsSetting reads the same twelve keys, so any grid added here must be added there
        /// with the identical key.
        /// </summary>
        private void saveGridsSetting()
        {
            globalvars.SaveSettings(datagridLedger, "datagridLedger");
            globalvars.SaveSettings(datagridInvoices, "datagridInvoices");
            globalvars.SaveSettings(dataGridPurchases, "dataGridPurchases");
            globalvars.SaveSettings(datagridPaycycles, "datagridPaycycles");
            globalvars.SaveSettings(dataGridPayslips, "dataGridPayslips");
            globalvars.SaveSettings(datagridRegister, "datagridRegister");
            globalvars.SaveSettings(datagridAccounts, "datagridAccounts");
            globalvars.SaveSettings(datagridCards, "datagridCards");
            globalvars.SaveSettings(datagridTaxCodes, "datagridTaxCodes");
            globalvars.SaveSettings(datagridItems, "datagridItems");
            globalvars.SaveSettings(datagridTerms, "datagridTerms");
            globalvars.SaveSettings(datagridPayMethod, "datagridPayMethod");
        }
        /// <summary>
        /// Restores the layouts saved by saveGridsSetting. It assumes the grids already exist, so
        /// it has to run after InitializeComponent.
        /// </summary>
        private void loadGridsSetting()
        {
            globalvars.loadSettings(datagridLedger, "datagridLedger");
            globalvars.loadSettings(datagridInvoices, "datagridInvoices");
            globalvars.loadSettings(dataGridPurchases, "dataGridPurchases");
            globalvars.loadSettings(datagridPaycycles, "datagridPaycycles");
            globalvars.loadSettings(dataGridPayslips, "dataGridPayslips");
            globalvars.loadSettings(datagridRegister, "datagridRegister");
            globalvars.loadSettings(datagridAccounts, "datagridAccounts");
            globalvars.loadSettings(datagridCards, "datagridCards");
            globalvars.loadSettings(datagridTaxCodes, "datagridTaxCodes");
            globalvars.loadSettings(datagridItems, "datagridItems");
            globalvars.loadSettings(datagridTerms, "datagridTerms");
            globalvars.loadSettings(datagridPayMethod, "datagridPayMethod");
        }


        /// <summary>
        /// The three wizard handlers below log the click, then open their wizard without blocking
        /// (Show, not ShowDialog), so the main window stays usable. A failure while building the
        /// wizard is shown to the user instead of ending the application.
        /// </summary>
        private void buttonTFNWiz_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("DRADATIX", "clicked", "", "clicked TFN wizard button");
            try
            {
                var mywin = new WinTFNDWizard();
                mywin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                mywin.Show();
            }
            catch (Exception ex)
            {
                Message.Show("Error in BAS submission wizard\n", ex.Message);
            }
        }
        private void buttonPAYG_Click(object sender, RoutedEventArgs e)
        {
			CommonFunctions.recordUserAction("DRADATIX", "clicked", "", "clicked PAYG wizard button");
			try
			{
				var mywin = new WinPAYGWizard();
				mywin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				mywin.Show();
			}
			catch (Exception ex)
			{
				Message.Show("Error in BAS submission wizard\n", ex.Message);
			}
		}
		private void buttonBAS_Click(object sender, RoutedEventArgs e)
		{
            CommonFunctions.recordUserAction("DRADATIX", "clicked", "", "clicked BAS wizard button");

			try
            {
                var mywin = new WinBASWizard();
                mywin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                mywin.Show();
            }
            catch (Exception ex)
            {
                Message.Show("Error in BAS submission wizard\n", ex.Message);
            }
        }

        /// <summary>
        /// Checks the upgrade serial stored under UPGRADE-KEY. It returns true only if the serial
        /// has an expiry date and that date has not passed, and the message always carries the
        /// remaining days.
        /// </summary>
        public Tuple<bool, string> ValidateUpgradeLicense()
        {
            SerialsManager manager = new SerialsManager(globalvars.developerName, globalvars.developerKey);
            manager.PublicKey = globalvars.publicKey;
            String licenseinfo = "";
            try
            {
                // The key is opened for writing even though it is only read here. A missing key
                // returns null, which is handled before any value is read.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\welreVia Consulting Pty Ltd\Nominal Accounting", true);
                if (key == null)
                {
                   return new Tuple<bool, string>(false, "License not correctly installed please contact vendor to obtain a license");
                }
                // If the value is absent, GetValue returns null and ToString throws. The catch
                // below then shows the error and returns false with the exception text.
                licenseinfo = key.GetValue("UPGRADE-KEY").ToString();
                if (manager.HasExpirationDate(licenseinfo))
                {
                    DateTime expirydate = manager.GetExpirationDate(licenseinfo);
                    // Days is a whole-day difference from today. For example, an expiry ten days
                    // ahead gives 10, and an expiry three days ago gives -3, so the text can show
                    // a negative count.
                    TimeSpan remainingdays = expirydate - DateTime.Today;
                    String licenseInfo="Days remaining until upgrade license expires: " + remainingdays.Days;
                    if (manager.IsSerialExpired(licenseinfo))
                    {
                        return new Tuple<bool, string>(false, licenseInfo);                                                
                    }
                    else
                    {
                        return new Tuple<bool, string>(true, licenseInfo);                        
                    }
                }
                else
                {
                    // An upgrade serial without an expiry date is treated as invalid, even if it
                    // would otherwise validate.
                    return new Tuple<bool, string>(false, "Upgrade license doesn't contain expire date.");                    
                }
            }
            catch (Exception e)
            {
                Message.Show("Failed validating upgrade license\n", e.Message);
                return new Tuple<bool, string>(false, e.Message);
            }
        }

        /// <summary>
        /// Validates the main serial under LICENSE-KEY. Time-limited serials are treated as trials
        /// and can set isDemo and expiredDemo; serials without an expiry go through IsValid and,
        /// when valid, decide which ribbon tabs are shown.
        /// </summary>
        public Tuple<bool, String> ValidateLicense2()
        {
            SerialsManager manager = new SerialsManager(globalvars.developerName, globalvars.developerKey);
            manager.PublicKey = globalvars.publicKey;
            String licenseinfo = "";
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\welreVia Consulting Pty Ltd\Nominal Accounting", true);
                if (key == null)
                {
                    return new Tuple<bool, string>(false, "License not correctly installed please contact vendor to obtain a license");
                }
                licenseinfo = key.GetValue("LICENSE-KEY").ToString();
                // The serial's info string is read before the expiry branch because both branches
                // use it: it marks a demo in the first branch and is the feature list in the
                // second.
                String info = manager.GetInfo(licenseinfo);
                if (manager.HasExpirationDate(licenseinfo))
                {
                    // isDemo is set only for time-limited serials whose info is exactly "demo". A
                    // demo serial that never expires does not reach this line.
                    if (info == "demo")
                    {
                        isDemo = true;
                    }
                    DateTime expirydate = manager.GetExpirationDate(licenseinfo);
                    TimeSpan remainingdays = expirydate - DateTime.Today;
                    String licenseInfo = "Licensed by: Nominal Accounting\r\n";
                    licenseInfo += "Days remaining until license expires: " + remainingdays.Days;
                    // An expired trial reports its status to the tracker and sets expiredDemo,
                    // which RibbonHeader_PreviewMouseDown then uses to block the gated tabs.
                    if (manager.IsSerialExpired(licenseinfo))
                    {
                        licenseInfo += "\r\nPlease visit http://www.accounting-vendor.example to purchase the full version.";
                        Trackerbird.Tracker.App.KeyStatusChange(Trackerbird.Tracker.KeyType.Freeware, false, true, false, false);
                        expiredDemo = true;
                        return new Tuple<bool, string>(false, licenseInfo);
                    }
                    else
                    {
                        return new Tuple<bool, string>(true, licenseInfo);
                    }
                }
                else
                {
                    if (manager.IsValid(licenseinfo))
                    {
                        // Tab limits apply only to permanent valid serials. Time-limited serials
                        // leave the tabs as CommonFunctions.SetRibbonTabsVisibility set them.
                        applyLicenseLimit(info);
                        String licenseInfo = "Nominal Accounting is licensed.\n";
                        licenseInfo += "Licensed components: " + info;
                        return new Tuple<bool, string>(true, licenseInfo);
                    }
                    else
                    {
                        Trackerbird.Tracker.App.KeyStatusChange(Trackerbird.Tracker.KeyType.Freeware, false, true, false, false);
                        return new Tuple<bool, string>(false, "License validation failed, please contact vendor to obtain a license.");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a missing LICENSE-KEY value, ends at the final return
                // with false and an empty message, after the error has been shown.
                Message.Show("Failed validating license\n", e.Message);
            }
            return new Tuple<bool, string>(false, "");
        }
        /// <summary>
        /// Hides and disables six tabs, then turns back on those whose flag equals "1". For
        /// example, "sal:1;pur:0;web:1" shows Sales and Web and keeps Purchase hidden. A null or
        /// empty string leaves all six hidden, and the Dashboard and Import tabs are never touched.
        /// </summary>
        private void applyLicenseLimit(string info)
        {
            if (info == null)
            {
                info = "";
            }
            String [] flags = info.Split(';');
            ribbonWeb.Visibility = Visibility.Collapsed;
            ribbonWeb.IsEnabled = false;
            ribbonDRADATIX.Visibility = Visibility.Collapsed;
            ribbonDRADATIX.IsEnabled = false;
            ribbonSales.Visibility = Visibility.Collapsed;
            ribbonSales.IsEnabled = false;
            ribbonPurchase.Visibility = Visibility.Collapsed;
            ribbonPurchase.IsEnabled = false;
            ribbonPayroll.Visibility = Visibility.Collapsed;
            ribbonPayroll.IsEnabled = false;
            ribbonBilling.Visibility = Visibility.Collapsed;
            ribbonBilling.IsEnabled = false;
            foreach (String flag in flags)
            {
            
                // Entries without a colon are skipped. Only the text before the first colon and
                // the text between the first and second colon are used, so "pay:1:x" still enables
                // Payroll.
                if (flag.Contains(":"))
                {
                    String name = flag.Split(':')[0];
                    String value = flag.Split(':')[1];
                    // The value must be exactly "1"; "true" or " 1" leaves the tab hidden. Unknown
                    // names fall through the switch and change nothing.
                    if (value == "1")
                    {
                        switch (name)
                        {
                            case "web":
                                ribbonWeb.Visibility = Visibility.Visible;
                                ribbonWeb.IsEnabled = true;
                                break;
                            case "dradatix":
                                ribbonDRADATIX.Visibility = Visibility.Visible;
                                ribbonDRADATIX.IsEnabled = true;
                                break;
                            case "sal":
                                ribbonSales.Visibility = Visibility.Visible;
                                ribbonSales.IsEnabled = true;
                                break;
                            case "pur":
                                ribbonPurchase.Visibility = Visibility.Visible;
                                ribbonPurchase.IsEnabled = true;
                                break;
                            case "pay":
                                ribbonPayroll.Visibility = Visibility.Visible;
                                ribbonPayroll.IsEnabled = true;
                                break;
                            case "tim":
                                ribbonBilling.Visibility = Visibility.Visible;
                                ribbonBilling.IsEnabled = true;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the company details in the ObjectDataProvider resource "companyInfoKey", so XAML
        /// bindings to that resource see a new instance when it is set. If the resource is missing,
        /// FindResource throws; if it is not an ObjectDataProvider, the cast yields null and the
        /// access throws.
        /// </summary>
        public CompanyInfo companyInfo
        {
            get { return (this.FindResource("companyInfoKey") as ObjectDataProvider).ObjectInstance as CompanyInfo; }
            set { (this.FindResource("companyInfoKey") as ObjectDataProvider).ObjectInstance = value; }
        }

		private void btnETF_Click(object sender, RoutedEventArgs e)
		{
            CommonFunctions.recordUserAction("Bank", "clicked", "", "clicked ETF button");
            try
            {
                // InitWin must run before Show so the batch window has its data in place when it
                // first appears. The QIF import handler below uses the same order.
                WinETFBatch mywin = new WinETFBatch();
                mywin.InitWin();
                mywin.Show();
            }
            catch (Exception ex)
            {
                Message.Show("Error in ETF", ex.Message);
            }
        }

        public void importQIF_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Bank", "clicked", "", "clicked reconcile/import QIF button");
            try
            {
                WinImportQIF mywin = new WinImportQIF();
                mywin.InitWin();
                mywin.Show();
            }
            catch (Exception ex)
            {
                Message.Show("Error in Bank QIF Import", ex.Message);
            }
        }
        private void import_PayPalReg(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked import PayPal records button");
            // The PayPal sync window is modal, so the main grids stay locked until the import
            // finishes.
            var synccard = new WinPayPalSync();
            try
            {                
                synccard.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error in PayPal import", ex.Message);
            }
        }
        private void buttonSupplier_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Manage", "view", "", "View details of supplier");
            try {
                // Does nothing unless the current row is exactly a Cards object. The card's id is
                // passed to LoadSupplier before the modal dialog opens; the employee handler below
                // follows the same pattern.
                if ((datagridCards.CurrentItem == null) || (datagridCards.CurrentItem.GetType() != typeof(Cards))) return;
                WinSupplier mywin = new WinSupplier();
                mywin.LoadSupplier(((Cards)datagridCards.CurrentItem).id);
				mywin.ShowDialog();
            } catch (Exception ex) {
                Message.Show("Error in Supplier details", ex.Message);
            }
        }
        private void buttonEmployee_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Manage", "view", "", "View list of employees");
            try
            {
                if ((datagridCards.CurrentItem == null) || (datagridCards.CurrentItem.GetType() != typeof(Cards))) return;
                WinEmployee mywin = new WinEmployee();
                mywin.LoadEmployee(((Cards)datagridCards.CurrentItem).id);
                mywin.ShowDialog();
            }
            catch (Exception ex)
            {
                Message.Show("Error in Employee Details", ex.Message);
            }
        }
		private void FileExit_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("File", "exit", "", "Exit application");
            try
            {
                string message = "Exit the application?";
                string caption = "Exit";
                // The connection is closed only after the user confirms. Choosing No leaves both
                // the database and the window open.
                var result = Message.ShowInfo(message, caption, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    globalvars.connection.Close();
                    Close();
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while exiting file", ex.Message);
            }
        }
		/// <summary>
		/// Copies the open company file to a new path instead of switching to it, so the
		/// application keeps working on the original file.
		/// </summary>
		public void FileSaveAs_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog mysave = new SaveFileDialog();
                mysave.FileName = "CompanyFile"; // Default file name
                mysave.DefaultExt = ".cdf"; // Default file extension
                mysave.Filter = "Company Data File (.cdf)|*.cdf"; // Filter files by extension
                bool? result = mysave.ShowDialog();
                if (result == true)
                {
                    // Save document
                    if (filename == mysave.FileName)
                    {
                        Message.Show("Source and destination files are the same, can't copy file onto itself", "");
                        return;
                    }
                    // The existing target is deleted first because File.Copy without the overwrite
                    // flag throws when the destination exists.
                    if (File.Exists(mysave.FileName))
                    {
                        File.Delete(mysave.FileName);
                    }
                    File.Copy(filename, mysave.FileName);
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving file (as)", ex.Message);
            }

        }
        /// <summary>
        /// Creates the database file, builds its tables and seed data, then writes default
        /// settings, in that order. If the file cannot be created it returns early, and any
        /// exception is shown here rather than passed to the caller.
        /// </summary>
        private void createCompanyFile()
        {
            try
            {
                if (!DbAccess.CreateDabasefile(filename))
                {
                    return;
                }
                DbAccess.CreateTablesAndData();
                
                CommonFunctions.SetDefaultValues();
            }
            catch (Exception ex)
            {
                Message.Show("Error while creating company file", ex.Message);
            }          
        }
		/// <summary>
		/// Returns true when a new company file has been created and loaded, and false on cancel,
		/// on a non-local path or on a database error. The constructor's wizard path and other
		/// callers rely on this result.
		/// </summary>
		public bool FileNew_Click(object sender, RoutedEventArgs e)
		{
            try {
				SaveFileDialog mynew = new SaveFileDialog();
				mynew.FileName = "CompanyFile"; // Default file name
				mynew.DefaultExt = ".cdf"; // Default file extension
				mynew.Filter = "Company Data File (.cdf)|*.cdf"; // Filter files by extension
				// Process save file dialog box results
				bool? result = mynew.ShowDialog();
				if (result == true)
				{
					// Save document
					filename = mynew.FileName;
					// set to use the new file, i.e. the file just entered
					Main.Default.showTaskList1 = false;
					Main.Default.LastOpenedFile = mynew.FileName;
					Main.Default.Save();
                    // The current database is closed before the old file is deleted and recreated,
                    // so the file is not held open during deletion.
                    if (globalvars.connection != null)
                    {
                        globalvars.connection.Close();
                    }
					// Non-local drives are rejected here. The chosen path has already been saved
					// as the last opened file at this point.
					if (!CommonFunctions.testLocalDrive(mynew.FileName))
					{
						return false;
					}
					// An existing file at the chosen path is removed so creation starts from an
					// empty database.
					if (File.Exists(filename))
					{
						File.Delete(filename);
					}

						// create the company data file
						try
						{
							createCompanyFile();
							globalvars.updateTemplateFolder();
							loadCompanyFile();
							// tmpFileName is set only after creation and loading both finish
							// without throwing.
							tmpFileName = mynew.FileName;
							return true;
						}
						catch (FirebirdSql.Data.FirebirdClient.FbException errorex)
						{
							Message.Show("Error while creating tables\n", errorex.Message);
							// Clearing the connection keeps later code from using a half-built
							// database after a Firebird error.
							globalvars.connection = null;
							return false;
						}
				}
				else
				{
					// dialog has resulted into failure to open/create company data file
					splashScreen.Hide();
					return false;
				}
            }
            catch(Exception ex)
            {
                Message.Show("Error while creating company file", ex.Message);
                splashScreen.Hide();
                return false;
            }
        }
		/// <summary>
		/// Fills every tab from the open database: accounts, then the shared card list, lookup
		/// tables, the top view, and then the ledger, register, invoice, purchase and pay-cycle
		/// grids through their refresh handlers. It needs an open connection and
		/// globalvars.mycompany set beforehand.
		/// </summary>
		private void loadCompanyFile()
		{
			try
			{
				loadAccountTab();
				((App)Application.Current).cardListObserv.Clear();
				// The card list is shared through App and cleared first, so cards from a
				// previously opened file do not remain. The collection view is rebuilt on each
				// load.
				dataGridCollectionViewCR = new DataGridCollectionView(((App)Application.Current).cardListObserv);
                // With And mode, a row must match the auto-filters of all columns.
                // DistinctValuesConstraint.All builds each filter's value list from every item,
                // not only from the rows currently shown.
                dataGridCollectionViewCR.AutoFilterMode = AutoFilterMode.And;
                dataGridCollectionViewCR.DistinctValuesConstraint = DistinctValuesConstraint.All;
                datagridCards.ItemsSource = dataGridCollectionViewCR;
				loadItems();
				loadTerms();
				loadPayMethods();
				globalvars.loadTags();
				loadTaxCodes();
				loadLeaveTypes();
				loadLeaveRecords();
				topViewControl.ReloadTopView(globalvars.mycompany.companyName);
				topViewControl.SetSizeToWindow();
				buttonRefreshLedger_Click(null, null);
                buttonRefreshRegister_Click(null, null);
                buttonRefreshInvoices_Click(null, null);
                buttonRefreshPO_Click(null, null);

                buttonRefreshPayCycles_Click(null, null);
				// Only the file name goes into the title; for example, a file at C:\Data\Acme.cdf
				// appears as "Acme.cdf".
				this.Title = "Nominal Accounting - " + Path.GetFileName(filename);
			}
			catch (Exception ex)
			{
				Message.Show("Error while loading company file", ex.Message);
			}
		}

        /// <summary>
        /// Fills App.PublicHolidaysList from the database once, skipping duplicates. If the list is
        /// still empty, or its last entry is before today, it fetches new holiday data, saves it
        /// through SavePublicHolidays, then clears the list and reloads it. The date check relies
        /// on LoadPublicHolidays returning holidays in date order, so that Last() is the latest
        /// one.
        /// </summary>
        private void loadPublicHolidays()
        {
            if (((App)Application.Current).PublicHolidaysList.Count == 0)
            {
                var publicholidays = DbAccess.LoadPublicHolidays();
                foreach (var holiday in publicholidays)
                {
                    if (!((App)Application.Current).PublicHolidaysList.Contains(holiday))
                    {
                        ((App)Application.Current).PublicHolidaysList.Add(holiday);
                    }
                }
            }
            if (((App)Application.Current).PublicHolidaysList.Count == 0 ||
                ((App)Application.Current).PublicHolidaysList.Last().day < DateTime.Today)
            {
                Message.ShowInfo("Loading Australian public holiday information from Google calender");
                CommonFunctions.SavePublicHolidays();
                ((App)Application.Current).PublicHolidaysList.Clear();
                var publicholidays = DbAccess.LoadPublicHolidays();
                foreach (var holiday in publicholidays)
                {
                    if (!((App)Application.Current).PublicHolidaysList.Contains(holiday))
                    {
                        ((App)Application.Current).PublicHolidaysList.Add(holiday);
                    }
                }
            }

        }

        /// <summary>
        /// Runs a report booked by WinRepSettings: the report, run in its scheduled mode, exports
        /// itself to %APPDATA%\Nominal\(report key).xps, which is then e-mailed to the address.
        /// </summary>
        private void runScheduledReport(string repKey, string email, string database)
        {
            try
            {
                // If the database cannot be opened, the method returns quietly and the caller
                // still shuts the application down.
                if (!DbAccess.OpenDatabase(database)) return;
                filename = database;
                // Company info and the account and card maps are loaded before the report runs,
                // because report code reads them through globalvars.
                loadComapnyInfo(database);
                globalvars.loadAccountsMap();
                globalvars.loadCardsMap();
                // GetMethod finds only public methods by this exact name. An unknown key gives
                // null, and overloaded names throw AmbiguousMatchException; both are caught below
                // and shown.
                System.Reflection.MethodInfo report = typeof(ReportsClass).GetMethod(repKey);
                // Invoke with a null target requires a static method. The first argument is always
                // true, and the others take their declared defaults; for example, Run(bool a,
                // string b = "x") is called as Run(true, "x"). Parameters without a default
                // receive DBNull.Value.
                report.Invoke(null, report.GetParameters().Select(p => p.Position == 0 ? true : p.DefaultValue).ToArray());
                // This path has to match the location the report writes its export to in scheduled
                // mode.
                string file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Nominal\\" + repKey + ".xps";
                string subject = "Nominal report " + repKey + ": " + globalvars.mycompany.companyName;
                if (Main.Default.DocumentUseSMTP)
                    UseTemplates.emailAttachmentSMTP(email, subject, subject, file);
                else
                    UseTemplates.emailAttachmentOutlook(email, subject, subject, file);
                // The connection is closed and cleared after mailing, because the process shuts
                // down right after this method returns.
                DbAccess.CloseDatabase();
                globalvars.connection = null;
            }
            catch (Exception ex)
            {
                Message.Show("Error while running scheduled report " + repKey, ex.Message);
            }
        }

        /// <summary>
        /// Wraps FileOpen_Click so it can be used as an event handler that returns nothing. The
        /// result is stored in fileOpenResult for the constructor; if FileOpen_Click throws, the
        /// error is shown and fileOpenResult keeps its previous value.
        /// </summary>
        private void FileOpen_ClickRelay(object sender, RoutedEventArgs e)
		{
            try {
				fileOpenResult = FileOpen_Click(sender, e);
			} catch (Exception ex) {
				Message.Show("Error in trying to open file", ex.Message);
			}
		}
    }
}
