/*
 * Builds a tree of accounting nodes whose leaves carry key performance indicators, and rolls the
 * indicators' statuses up the tree. A node's type decides in its constructor which BaseKPI objects
 * it gets. Each BaseKPI reads the ledger, the database or global lookups through its owning node's
 * name or stored record, and fixes its value, tooltip and status at once. StatusValue takes the
 * highest status among a leaf's KPIs or, recursively, among a group's children, and Description
 * turns that into tooltip text. ContextMenu builds a right-click menu for the node's type, and one
 * shared click handler opens the report, invoice window or customer statement named by the clicked
 * item's header.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AccountingProject.Hyperbolic.Model;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>
    /// A tree node that is either a group holding child nodes or a leaf holding KPIs. Its status
    /// and description are computed on every read, never cached.
    /// </summary>
    public class BaseNode : IBindingNode
    {
        private NodeType _nodeType;
        private int _level;
        /// <summary>
        /// Child nodes, exposed through Children. IsLeaf is true only while this collection is
        /// empty.
        /// </summary>
        private ObservableCollection<IBindingNode> _children = new ObservableCollection<IBindingNode>();
        private string _nodeName = string.Empty;
        private string _description = string.Empty;

        /// <summary>
        /// Backing list for KPIs. The KPIs setter can swap it out without AddKPI's leaf check.
        /// </summary>
        public List<BaseKPI> _kpis = new List<BaseKPI>();

        /// <summary>
        /// The name must be assigned before generateKPIs runs, because each BaseKPI computes its
        /// status in its own constructor from the node's Name.
        /// </summary>
        public BaseNode(string nodeName, NodeType ndType = NodeType.Group)
        {
            _nodeName = nodeName;
            _nodeType = ndType;
            this.generateKPIs();
        }
        /// <summary>
        /// Optional record behind the node. The due-date KPIs and the invoice and purchase menu
        /// actions expect it to be a SaleRecord.
        /// </summary>
        public object storedObject { get; set; }

        public BaseNode(string nodeName, NodeType ndType, object obj)
        {
            _nodeType = ndType;
            _nodeName = nodeName;

            // storedObject is set before generateKPIs so that the due-date KPIs, which read it
            // while being built, can see the record.
            this.storedObject = obj;
            this.generateKPIs();
        }

        /// <summary>
        /// Adds the KPIs for this node type. It runs from the constructors while the node has no
        /// children, so AddKPI's leaf check passes. Group nodes and unlisted types get no KPIs, and
        /// their status comes from their children.
        /// </summary>
        private void generateKPIs()
        {
            switch (_nodeType)
            {
                case NodeType.Account:
                    this.AddKPI(new BaseKPI("Current balance", KpiType.AccountBalance, this));
                    break;
                case NodeType.ChequeAccount:
                    this.AddKPI(new BaseKPI("Bank balance", KpiType.AccountBalance, this));
                    break;
                case NodeType.Customer:
                    this.AddKPI(new BaseKPI("Open invoices", KpiType.CustomerOutstanding, this));
                    this.AddKPI(new BaseKPI("Deposits YTD", KpiType.CardDeposits, this));
                    break;
                case NodeType.Employee:
                    this.AddKPI(new BaseKPI("Wages YTD", KpiType.YTDSalary, this));
                    break;
                case NodeType.Personal:
                    this.AddKPI(new BaseKPI("Card expenses YTD", KpiType.CardExpenses, this));
                    this.AddKPI(new BaseKPI("Card deposits YTD", KpiType.CardDeposits, this));
                    break;
                case NodeType.Product:
                    this.AddKPI(new BaseKPI("Sales YTD", KpiType.YTDItemSales, this));
                    break;
                case NodeType.Supplier:
                    this.AddKPI(new BaseKPI("Open purchases", KpiType.SupplierOutstanding, this));
                    this.AddKPI(new BaseKPI("Expenses YTD", KpiType.CardExpenses, this));
                    break;
                case NodeType.Invoices:
                    this.AddKPI(new BaseKPI("Invoices due date", KpiType.InvoiceDueDate, this));
                    break;
                case NodeType.Purchases:
                    this.AddKPI(new BaseKPI("Purchases due date", KpiType.PurchaseDueDate, this));
                    break;
                case NodeType.Group:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Builds a context menu for this node type, attaches it to fe and opens it at once. The
        /// type-specific extra items are added to cm before the main item, so they appear above it.
        /// </summary>
        public void ContextMenu(FrameworkElement fe)
        {
            ContextMenu cm = new ContextMenu();
            MenuItem mi = new MenuItem();

            switch (this._nodeType)
            {
                case NodeType.Account:
                    mi.Header = "Account transactions";
                    break;
                case NodeType.ChequeAccount:
                    mi.Header = "Account transactions";

                    MenuItem mi2 = new MenuItem();
                    mi2.Header = "Bank balance";
                    mi2.Icon = new Image() { Source = new BitmapImage(new Uri(@"pack://application:,,,/images/ribbon16/invioces.png", UriKind.RelativeOrAbsolute)) };
                    mi2.Click += new RoutedEventHandler(menuItemGeneric_Click);
                    cm.Items.Add(mi2);
                    break;
                case NodeType.Customer:
                    mi.Header = "Card transactions";
                    MenuItem mi3 = new MenuItem();
                    mi3.Header = "Customer summary";
                    mi3.Click += new RoutedEventHandler(menuItemGeneric_Click);
                    mi3.Icon = new Image() { Source = new BitmapImage(new Uri(@"pack://application:,,,/images/ribbon16/invioces.png", UriKind.RelativeOrAbsolute)) };
                    cm.Items.Add(mi3);
                    break;
                case NodeType.Employee:
                    mi.Header = "Card transactions";
                    break;
                case NodeType.Invoices:
                    mi.Header = "Open invoice";

                    MenuItem mi4 = new MenuItem();
                    mi4.Icon = new Image() { Source = new BitmapImage(new Uri(@"pack://application:,,,/images/ribbon16/invioces.png", UriKind.RelativeOrAbsolute)) };
                    mi4.Header = "Customer summary";
                    mi4.Click += new RoutedEventHandler(menuItemGeneric_Click);
                    cm.Items.Add(mi4);
                    break;
                case NodeType.Personal:
                    mi.Header = "Card transactions";
                    break;
                case NodeType.Product:
                    mi.Header = "Product sales";
                    break;
                case NodeType.Purchases:
                    mi.Header = "Open purchase";
                    break;
                case NodeType.Supplier:
                    mi.Header = "Card transactions";
                    break;
                default:
                    break;
            }
            // Only types that set a header get a menu. For Group and unlisted types nothing is
            // attached to fe and no menu opens.
            if (mi.Header != null)
            {
                mi.Icon = new Image() { Source = new BitmapImage(new Uri(@"pack://application:,,,/images/ribbon16/entersale.png", UriKind.RelativeOrAbsolute)) };
                cm.Items.Add(mi);
                mi.Click += new RoutedEventHandler(menuItemGeneric_Click);
                fe.ContextMenu = cm;
                fe.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Shared handler for every item in the menu. It picks the action by the item's header
        /// text, so each case label must match a header set in ContextMenu exactly.
        /// </summary>
        void menuItemGeneric_Click(object sender, RoutedEventArgs e)
        {
            if (sender.GetType() != typeof(MenuItem))
                return;

            string miHeader = ((MenuItem)sender).Header.ToString();

            switch (miHeader)
            {
                case "Account transactions":
                    // The node name is taken as an account name and turned into the id that the
                    // transactions report uses.
                    int accId = globalvars.convertAccountToId(this._nodeName);
                    ReportsClass.repAccountTrnasactions(false, accId);
                    break;
                case "Bank balance":
                    ReportsClass.repBankBalance(false);
                    break;
                case "Card transactions":
                    ReportsClass.repCardTransactions(false);
                    break;
                case "Open invoice":

                    WinInvoice winsales = new WinInvoice("INVOICE");
                    // A direct cast, so this menu item expects storedObject to hold a SaleRecord.
                    winsales.InvoiceRecord = (SaleRecord)this.storedObject;
                    winsales.InvoiceRecord.UpdateWin(false);
                    winsales.ShowDialog();
                    break;
                case "Customer summary":
                    {
                        // An invoice node names its customer through the stored record's card
                        // field. A customer node is looked up by its own name.
                        string customerName = "";
                        SaleRecord sr;
                        if ((sr = this.storedObject as SaleRecord) != null)
                            customerName = sr.card;
                        else
                            customerName = this._nodeName;

                        // The card record supplies the id for the four aging queries below.
                        Cards c = globalvars.getCardbyName(customerName);

                        Statements stmnt = new Statements();
                        stmnt.customer = customerName;
                        List<object> myRecords = new List<object>();

                        // Buckets 1 to 4 of GetCustomerSummary fill the 30, 60, 90 and over-90 day
                        // fields of the statement.
                        stmnt.to30 = DbAccess.GetCustomerSummary(c.id.ToString(), 1);
                        stmnt.to60 = DbAccess.GetCustomerSummary(c.id.ToString(), 2);
                        stmnt.to90 = DbAccess.GetCustomerSummary(c.id.ToString(), 3);
                        stmnt.more90 = DbAccess.GetCustomerSummary(c.id.ToString(), 4);

                        // The template receives, in this order, the statement totals, the customer
                        // card, that customer's invoices and the company record.
                        myRecords.Add(stmnt);
                        myRecords.Add(c);
                        myRecords.AddRange(DbAccess.LoadInvoicesForCustomer(stmnt.customer));
                        myRecords.Add(globalvars.mycompany);

                        UseTemplates.printToTemplate(myRecords, Main.Default.StatementTemplate, ViewingType.preview, "", "", "");
                    }
                    break;
                case "Product sales":
                    ReportsClass.repItemSales(false);
                    break;
                case "Open purchase":
                    // Unlike the invoice branch, this uses `as`, so pr becomes null if
                    // storedObject is not a SaleRecord.
                    SaleRecord pr = this.storedObject as SaleRecord;
                    WinInvoice win = new WinInvoice("PURCHASE");
                    win.InvoiceRecord = pr;
                    win.InvoiceRecord.UpdateWin(false);
                    win.ShowDialog();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// KPIs may only be attached to a node that has no children. Adding one to a group throws.
        /// </summary>
        public void AddKPI(BaseKPI kpi)
        {
            if (!this.IsLeaf)
                throw new System.ComponentModel.InvalidEnumArgumentException("KPIs can only be added to leaf nodes");

            _kpis.Add(kpi);
        }

        public List<BaseKPI> KPIs
        {
            get
            {
                return _kpis;
            }
            set
            {
                _kpis = value;
            }
        }
        public string MyName
        {
            get
            {
                // Wraps the name in square brackets, for example "Sales" becomes "[Sales]".
                return "[" + _nodeName + "]";
            }
        }

        public int Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }
        public ObservableCollection<IBindingNode> Children
        {
            get
            {
                return _children;
            }
        }

        /// <summary>
        /// Only the direct child's Level is set here. A subtree therefore gets consistent levels
        /// when it is attached to its parent before its own children are added.
        /// </summary>
        public void Add(BaseNode child)
        {
            child.Level = _level + 1;
            _children.Add(child);
        }

        public bool IsLeaf
        {
            get
            {
                return (_children.Count == 0);
            }
        }

        public string Name
        {
            get
            {
                return _nodeName;
            }
        }

        /// <summary>
        /// The setter stores _description, but the getter never reads it and always builds the text
        /// afresh.
        /// </summary>
        public string Description
        {
            set { _description = value; }
            get
            {
                // With no KPIs, as on any group node, the text comes from the rolled-up status. A
                // status outside the four listed cases falls through and yields an empty string.
                if (KPIs.Count == 0)
                {
                    switch (this.StatusValue)
                    {
                        case KpiStatus.Ok:
                            return "No worries";
                        case KpiStatus.Warning:
                            return "There might be something wrong" + '\n' + "Click me";
                        case KpiStatus.Error:
                            return "Something is wrong" + '\n' + "Click me";
                        case KpiStatus.Undefined:
                            return "No data";
                        default:
                            break;
                    }
                }

                // Each KPI tooltip goes on its own line, and the text ends with a newline.
                string tt = string.Empty;
                foreach (BaseKPI kpi in this.KPIs)
                {
                    tt = tt + kpi.ToolTip + '\n';
                }
                return tt;
            }

        }

        /// <summary>
        /// Starts from Undefined and keeps any status that compares greater, so the result rests on
        /// the order of the KpiStatus values. A group recurses into its children, and a leaf scans
        /// its KPIs.
        /// </summary>
        public KpiStatus StatusValue
        {
            get
            {
                KpiStatus hiValue = KpiStatus.Undefined;

                if (this.Children.Count > 0)
                {
                    // Each child is cast to BaseNode, since Add only inserts BaseNode objects.
                    // StatusValue is read twice per child, so a deep tree recomputes subtrees
                    // repeatedly.
                    foreach (BaseNode value in this.Children)
                    {
                        if (value.StatusValue > hiValue)
                            hiValue = value.StatusValue;
                    }
                }
                else
                {
                    foreach (BaseKPI value in this.KPIs)
                    {
                        if (value.Status > hiValue)
                            hiValue = value.Status;
                    }
                }


                return hiValue;
            }
        }

        /// <summary>
        /// The rolled-up status as its enum name, for binding to text.
        /// </summary>
        public string Status
        {
            get
            {
                return this.StatusValue.ToString();
            }
        }


    }
    /// <summary>
    /// One indicator for a node. Its value, tooltip and status are computed once in the constructor
    /// and not refreshed afterwards.
    /// </summary>
    public class BaseKPI
    {
        private BaseNode _node;
        private KpiStatus _status;
        private string _name;


        public BaseKPI(string name, KpiType type, BaseNode node)
        {
            this.Name = name;
            this.Type = type;
            _node = node;
            // Name, Type and _node are assigned first because CalculateStatus reads Type and the
            // node's Name and storedObject.
            this.CalculateStatus();
        }

        public KpiStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public KpiType Type { get; set; }
        public string ToolTip { get; set; }
        /// <summary>
        /// The figure behind the tooltip. It is 0 until CalculateStatus sets it, and for due dates
        /// it holds a count of days.
        /// </summary>
        private decimal Value { get; set; }

        /// <summary>
        /// Sets Value, ToolTip and Status for the KPI type. Only AccountBalance and the two
        /// due-date types set Status. The other types leave it at its default value, and a due-date
        /// KPI without a SaleRecord leaves all three unset.
        /// </summary>
        private void CalculateStatus()
        {
            switch (this.Type)
            {
                case KpiType.AccountBalance:
                    // If the node name is not a known account, Value stays 0, so the tooltip shows
                    // $0 and the status is Warning.
                    if (globalvars.accounts.ContainsKey(_node.Name))
                        this.Value = GLedger.getAccountBalanceById(globalvars.convertAccountToId(_node.Name));
                    // Math.Round to 2 places, for example 150.456 is shown as "Current balance:
                    // $150.46". A balance above 0 gives Ok, below 0 gives Error and exactly 0
                    // gives Warning.
                    this.ToolTip = "Current balance: $" + Math.Round(this.Value, 2);
                    if (Value > 0)
                        this.Status = KpiStatus.Ok;
                    else if (Value < 0)
                        this.Status = KpiStatus.Error;
                    else
                        this.Status = KpiStatus.Warning;
                    break;
                // Outstanding, sales, expense and deposit figures are looked up by the node's name
                // and shown rounded to 2 decimal places.
                case KpiType.CustomerOutstanding:
                    this.Value = DbAccess.GetTotalOutstandinByCustomer(_node.Name);
                    this.ToolTip = _node.Name + " outstanding balance: $" + Math.Round(this.Value, 2);
                    break;
                case KpiType.SupplierOutstanding:
                    this.Value = DbAccess.GetTotalOutstandinBySupplier(_node.Name);
                    this.ToolTip = _node.Name + " outstanding balance: $" + Math.Round(this.Value, 2);
                    break;
                case KpiType.YTDItemSales:
                    this.Value = DbAccess.GetTotalProductSalesYTD(_node.Name);
                    this.ToolTip = _node.Name + " YTD product sales: $" + Math.Round(this.Value, 2);
                    break;
                case KpiType.CardExpenses:
                    this.Value = DbAccess.GetTotalYTDExpensesByCard(_node.Name);
                    this.ToolTip = _node.Name + " YTD expenses: $" + Math.Round(this.Value, 2);
                    break;
                case KpiType.CardDeposits:
                    this.Value = DbAccess.GetTotalYTDDepositByCard(_node.Name);
                    this.ToolTip = _node.Name + " YTD deposits: $" + Math.Round(this.Value, 2);
                    break;
                case KpiType.YTDSalary:
                    // The employee card id is looked up by name, and the gross pay of its
                    // year-to-date payslip becomes the value.
                    int cardId = globalvars.convertCardToId(_node.Name);
                    YTDPaySlip ytdSlip = globalvars.getYTDPaySlipForEmployee(cardId);
                    this.Value = ytdSlip.YTDGross;
                    this.ToolTip = _node.Name + " YTD Gross salary: $" + Math.Round(this.Value, 2);
                    break;
                case KpiType.InvoiceDueDate:
                    {
                        // Skips the KPI unless the node holds exactly a SaleRecord. An instance of
                        // a subclass would not match this type comparison.
                        if (_node.storedObject == null || _node.storedObject.GetType() != typeof(SaleRecord))
                            break;
                        SaleRecord sale = _node.storedObject as SaleRecord;

                        // totalDays is the payment term and passedDays counts the days from today
                        // to the due date, which is negative once the due date is past.
                        TimeSpan totalDays = sale.dueDate - sale.invoiceDate;
                        TimeSpan passedDays = sale.dueDate - DateTime.Today;

                        // The midpoint uses whole days halved with integer division. For example,
                        // a 31-day term has its midpoint 15 days after the invoice date. Value
                        // stores passedDays in every branch that matches.
                        if (sale.invoiceDate.AddDays(totalDays.Days / 2) < DateTime.Today)
                        {
                            this.Value = passedDays.Days;
                            this.ToolTip = "Invoice:" + sale.invoiceid + " customer:" + sale.card + " has " + passedDays.Days + " days for payment";
                            this.Status = KpiStatus.Ok;
                        }
                        else if (sale.dueDate >= DateTime.Today)
                        {
                            this.Value = passedDays.Days;
                            this.ToolTip = "Invoice:" + sale.invoiceid + " customer:" + sale.card + " is " + passedDays.Days + " days overdue";
                            this.Status = KpiStatus.Error;
                        }
                        else if (sale.invoiceDate.AddDays(totalDays.Days / 2) >= DateTime.Today)
                        {
                            this.Value = passedDays.Days;
                            this.ToolTip = "Invoice:" + sale.invoiceid + " customer:" + sale.card + " has " + passedDays.Days + " days for payment";
                            this.Status = KpiStatus.Warning;
                        }
                        break;
                    }
                case KpiType.PurchaseDueDate:
                    {
                        // Same date arithmetic and branch order as the invoice case, applied to a
                        // purchase record.
                        if (_node.storedObject == null || _node.storedObject.GetType() != typeof(SaleRecord))
                            break;
                        SaleRecord sale = _node.storedObject as SaleRecord;

                        TimeSpan totalDays = sale.dueDate - sale.invoiceDate;
                        TimeSpan passedDays = sale.dueDate - DateTime.Today;

                        if (sale.invoiceDate.AddDays(totalDays.Days / 2) < DateTime.Today)
                        {
                            this.Value = passedDays.Days;
                            this.ToolTip = "Purchase:" + sale.invoiceid + " supplier:" + sale.card + " has " + passedDays.Days + " for payment";
                            this.Status = KpiStatus.Ok;
                        }
                        else if (sale.dueDate >= DateTime.Today)
                        {
                            this.Value = passedDays.Days;
                            this.ToolTip = "Purchase:" + sale.invoiceid + " supplier:" + sale.card + " is " + passedDays.Days + " days overdue";
                            this.Status = KpiStatus.Error;
                        }
                        else if (sale.invoiceDate.AddDays(totalDays.Days / 2) >= DateTime.Today)
                        {
                            this.Value = passedDays.Days;
                            this.ToolTip = "Purchase:" + sale.invoiceid + " supplier:" + sale.card + " has " + passedDays.Days + " days for payment";
                            this.Status = KpiStatus.Warning;
                        }
                        break;

                    }

                default:
                    break;
            }
        }
    }

}
