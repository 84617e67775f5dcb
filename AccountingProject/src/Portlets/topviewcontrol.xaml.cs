/*
 * Builds a company overview tree and shows it in the hyperbolic tree control htree. ReloadTopView
 * first creates the fixed group nodes under a root labelled with the company name. It then fills
 * each group with leaf nodes taken from global card and cheque lists, the application's item and
 * service lists, settings values, and database loads of sales and purchases. Finally it wraps the
 * root in a TreeModel, attaches it to htree and sets it as the grid's DataContext. The node fields
 * are shared state that SetUpStaticNodes must assign before any other SetUp method runs, and
 * sizing to the window is handled separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using AccountingProject.Hyperbolic.Model;

namespace AccountingProject.Portlets
{
    /// <summary>
    /// Interaction logic for topviewcontrol.xaml
    /// </summary>
    public partial class topviewControl : UserControl
    {
        /// <summary>
        /// Set once a Loaded event has sized the tree while the top-view tab was selected, so later
        /// Loaded events skip the sizing.
        /// </summary>
        public bool hasLoaded;

        /// <summary>
        /// Group nodes of the tree; they are null until SetUpStaticNodes assigns them, so the other
        /// SetUp methods throw a NullReferenceException if called before it.
        /// </summary>
        BaseNode ndRoot, ndCards, ndSuppliers, ndEmployees, ndPersonal, ndCustomes, ndBank, ndAccounts,
            ndProducts, ndItems, ndServices, ndSales, ndPurchases;

        public topviewControl()
        {
            InitializeComponent();
        }

        private void SetUpAccountNodes()
        {
            // Clearing first means the group holds only the ten account nodes built here, added in
            // the order below, which is their display order.
            ndAccounts.Children.Clear();
            // Each label is the value stored under the settings key, not the key itself, so the
            // tree shows the account names chosen in settings.
            BaseNode ndSuper = new BaseNode(Util.setting["cbSuperPayable"], NodeType.Account);
            BaseNode ndWages = new BaseNode(Util.setting["cbSuperFund"], NodeType.Account);
            BaseNode ndPayroll = new BaseNode(Util.setting["cbSalary"], NodeType.Account);
            BaseNode ndReceivable = new BaseNode(Util.setting["cbReceivable"], NodeType.Account);
            BaseNode ndPayable = new BaseNode(Util.setting["cbPayable"], NodeType.Account);
            BaseNode ndTaxPaid = new BaseNode(Util.setting["cbGSTPaid"], NodeType.Account);
            BaseNode ndTaxGranted = new BaseNode(Util.setting["cbGSTCollected"], NodeType.Account);
            BaseNode ndWagesCod = new BaseNode(Util.setting["DefaultCheque"], NodeType.Account);
            BaseNode ndTaxWH = new BaseNode(Util.setting["cbPAYGPayable"], NodeType.Account);
            BaseNode ndCost = new BaseNode(Util.setting["cbCostOfSales"], NodeType.Account);
            ndAccounts.Add(ndSuper);
            ndAccounts.Add(ndWages);
            ndAccounts.Add(ndPayroll);
            ndAccounts.Add(ndReceivable);
            ndAccounts.Add(ndPayable);
            ndAccounts.Add(ndTaxPaid);
            ndAccounts.Add(ndTaxGranted);
            ndAccounts.Add(ndWagesCod);
            ndAccounts.Add(ndTaxWH);
            ndAccounts.Add(ndCost);
        }

        private void SetupInvoicesPurchases()
        {
            List<BaseNode> list = new List<BaseNode>();
            // The minimum and maximum DateTime, formatted as "01.01.0001" and "31.12.9999", make
            // the range span every date.
            List<SaleRecord> srs = DbAccess.LoadInvoicesByType(DateTime.MinValue.ToString("dd.MM.yyyy"), 
                DateTime.MaxValue.ToString("dd.MM.yyyy"));
            ndSales.Children.Clear();
            foreach (SaleRecord record in srs)
            {
                // Only quotes are skipped, and only records with an outstanding balance are shown;
                // e.g. due 100 and paid 100 is left out, while due 100 and paid 60 is shown. Each
                // node carries the record itself, labelled by its invoice id.
                if (record.type != "QUOTE" && record.totalDue > record.totalPaid)
                {
                    list.Add(new BaseNode(record.invoiceid.ToString(), NodeType.Invoices, record));
                    ndSales.Add(list.Last());
                }
            }
            List<SaleRecord> srsPurchases = DbAccess.LoadPurchases(DateTime.MinValue.ToString("dd.MM.yyyy"),
                DateTime.MaxValue.ToString("dd.MM.yyyy"));
            ndPurchases.Children.Clear();
            foreach (SaleRecord record in srsPurchases)
            {
                // Purchases get the same outstanding-balance test but no quote filter.
                if (record.totalDue > record.totalPaid)
                {
                    list.Add(new BaseNode(record.invoiceid.ToString(), NodeType.Purchases, record));
                    ndPurchases.Add(list.Last());
                }
            }
        }

        private void SetUpBankNodes()
        {
            List<BaseNode> list = new List<BaseNode>();
            ndBank.Children.Clear();
            // One ChequeAccount node is added per cheque account name.
            foreach (String s in globalvars.getAccountCheque())
            {
                list.Add(new BaseNode(s, NodeType.ChequeAccount));
                ndBank.Add(list.Last());
            }
        }

        private void SetUpItemNodes()
        {
            List<BaseNode> list = new List<BaseNode>();
            ndItems.Children.Clear();
            ndServices.Children.Clear();
            // Both sale and purchase item lists feed Items, and nothing removes duplicates, so a
            // name in both lists appears twice; every leaf here is typed Product and labelled by
            // str1.
            foreach (StrTuple tuple in ((App)App.Current).ItemList)
            {
                list.Add(new BaseNode(tuple.str1, NodeType.Product));
                ndItems.Add(list.Last());
            }
            foreach (StrTuple tuple in ((App)App.Current).ItemListPurchase)
            {
                list.Add(new BaseNode(tuple.str1, NodeType.Product));
                ndItems.Add(list.Last());
            }

            // Service lists feed Services the same way, again without removing duplicates.
            foreach (StrTuple tuple in ((App)App.Current).ServiceList)
            {
                list.Add(new BaseNode(tuple.str1, NodeType.Product));
                ndServices.Add(list.Last());
            }
            foreach (StrTuple tuple in ((App)App.Current).ServiceListPurchase)
            {
                list.Add(new BaseNode(tuple.str1, NodeType.Product));
                ndServices.Add(list.Last());
            }
        }

        private void SetUpCardNodes()
        {
            // Each card group is cleared and refilled from its own global list, with a node type
            // that matches its group.
            List<String> customers = globalvars.getCustomers();
            List<BaseNode> list = new List<BaseNode>();
            ndCustomes.Children.Clear();
            foreach (String s in customers)
            {
                list.Add(new BaseNode(s, NodeType.Customer));
                ndCustomes.Add(list.Last());
            }
            List<String> suppliers = globalvars.getSupplier();
            ndSuppliers.Children.Clear();
            foreach (String s in suppliers)
            {
                list.Add(new BaseNode(s, NodeType.Supplier));
                ndSuppliers.Add(list.Last());
            }
            List<String> employees = globalvars.getEmployees();
            ndEmployees.Children.Clear();
            foreach (String s in employees)
            {
                list.Add(new BaseNode(s, NodeType.Employee));
                ndEmployees.Add(list.Last());
            }
            List<String> personal = globalvars.getPersonal();
            ndPersonal.Children.Clear();
            foreach (String s in personal)
            {
                list.Add(new BaseNode(s, NodeType.Personal));
                ndPersonal.Add(list.Last());
            }
        }

        /// <summary>
        /// Builds fresh nodes on every call, replacing the previous tree: root → Cards (Customers,
        /// Suppliers, Personal, Employees), Bank, Accounts, Products (Items, Services), Sales,
        /// Purchases, with children kept in the order they are added.
        /// </summary>
        private void SetUpStaticNodes(String companyName)
        {
            ndRoot = new BaseNode(companyName, NodeType.Group);
            ndCards = new BaseNode("Cards", NodeType.Group);
            ndRoot.Add(ndCards);
            ndCustomes = new BaseNode("Customers", NodeType.Group);
            ndSuppliers = new BaseNode("Suppliers", NodeType.Group);
            ndPersonal = new BaseNode("Personal", NodeType.Group);
            ndEmployees = new BaseNode("Employees", NodeType.Group);
            ndCards.Add(ndCustomes);
            ndCards.Add(ndSuppliers);
            ndCards.Add(ndPersonal);
            ndCards.Add(ndEmployees);
            ndBank = new BaseNode("Bank", NodeType.Group);
            ndAccounts = new BaseNode("Accounts", NodeType.Group);
            ndProducts = new BaseNode("Products", NodeType.Group);
            ndItems = new BaseNode("Items", NodeType.Group);
            ndServices = new BaseNode("Services", NodeType.Group);
            ndSales = new BaseNode("Sales", NodeType.Group);
            ndPurchases = new BaseNode("Purchases", NodeType.Group);
            ndRoot.Add(ndBank);
            ndRoot.Add(ndAccounts);
            ndRoot.Add(ndProducts);
            ndProducts.Add(ndItems);
            ndProducts.Add(ndServices);
            ndRoot.Add(ndSales);
            ndRoot.Add(ndPurchases);
        }

        public void ReloadTopView(string companyName)
        {
            // The static skeleton must come first because each later step adds leaves to the group
            // fields it assigns.
            SetUpStaticNodes(companyName);
            SetUpCardNodes();
            SetUpItemNodes();
            SetUpAccountNodes();
            SetUpBankNodes();
            SetupInvoicesPurchases();
            
            // The model both drives htree and serves as the grid's DataContext for bindings in the
            // XAML.
            TreeModel model = new TreeModel(ndRoot);
            htree.Attach(model);
            mainGrid.DataContext = model;
        }

        private void Window1_Loaded(object sender, RoutedEventArgs e)
        {
            // Returns early if sizing has already happened or the main window's top-view tab isn't
            // selected; hasLoaded then stays false, so a later Loaded event can still size the
            // tree. The cast throws if the main window isn't a MainWindow.
            if (hasLoaded || !((MainWindow)(App.Current.MainWindow)).tabTopView.IsSelected)
                return;
            
            SetSizeToWindow();
            hasLoaded = true;
        }

        /// <summary>
        /// Gives the tree the size of the main window's client area, less the ribbon, so the disc
        /// fills the page.
        /// </summary>
        public void SetSizeToWindow()
        {
            // Returns without sizing when there is no main window yet.
            Window win = Application.Current.MainWindow;
            if (win == null) return;
            FrameworkElement content = win.Content as FrameworkElement;
            // Uses the content's laid-out size when there is one. It falls back to the whole
            // window's size when the content isn't a FrameworkElement or hasn't been laid out yet
            // (ActualWidth 0).
            double width = content != null && content.ActualWidth > 0 ? content.ActualWidth : win.ActualWidth;
            double height = content != null && content.ActualHeight > 0 ? content.ActualHeight : win.ActualHeight;
            // Subtracts 40 from the width and 200 from the height, with a floor of 100. For
            // example, content of 1000×700 gives 960×500, while a height of 250 gives 100 rather
            // than 50.
            htree.Width = System.Math.Max(width - 40, 100);
            htree.Height = System.Math.Max(height - 200, 100);
            // Redraws the tree so it takes on the new size.
            htree.Draw();
        }
    }
}
