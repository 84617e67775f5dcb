/*
 * Builds the whole main window in code: a two-row grid with a ribbon on top and a tab control
 * filling the rest. InitializeComponent wires the window events and command bindings, then fills
 * the ribbon tab by tab and the tab control page by page, using small factory helpers that create
 * a control, attach its handler, add it to a parent and return it. The returned controls are kept
 * in the fields so that handlers elsewhere in the partial class can reach them. AddRibbonTab and
 * AddContentTab add to mainRibbon and mainTabControl, so those two must be created before either
 * helper is called. Company fields are bound to an application resource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Controls.Ribbon;

namespace AccountingProject
{

    public partial class MainWindow : System.Windows.Controls.Ribbon.RibbonWindow
    {
        // Commands bound to the window
        public static readonly RoutedCommand EnterSaleCommand = new RoutedCommand("EnterSale", typeof(MainWindow));
        public static readonly RoutedCommand ApplyCreditCommand = new RoutedCommand("ApplyCredit", typeof(MainWindow));
        public static readonly RoutedCommand SpendMoneyCommand = new RoutedCommand("SpendMoney", typeof(MainWindow));
        public static readonly RoutedCommand ReceiveMoneyCommand = new RoutedCommand("ReceiveMoney", typeof(MainWindow));
        public static readonly RoutedCommand EnterPurchaseCommand = new RoutedCommand("EnterPurchase", typeof(MainWindow));
        public static readonly RoutedCommand ReceivePaymentCommand = new RoutedCommand("ReceivePayment", typeof(MainWindow));
        public static readonly RoutedCommand PayPurchaseCommand = new RoutedCommand("PayPurchase", typeof(MainWindow));
        public static readonly RoutedCommand GeneralLedgerCommand = new RoutedCommand("GeneralLedger", typeof(MainWindow));
        public static readonly RoutedCommand BasWizardCommand = new RoutedCommand("BasWizard", typeof(MainWindow));

        /// <summary>
        /// Row 0 is sized to the ribbon and row 1 takes all remaining height for GridForTabControl.
        /// </summary>
        internal Grid MainGrid;
        internal Ribbon mainRibbon;

        // Dashboard
        internal RibbonTab ribbonDashboard;
        internal RibbonButton btnViewTopView;
        internal RibbonButton btnTaskList;

        // Sales
        internal RibbonTab ribbonSales;
        internal RibbonButton btnEnterSale;
        internal RibbonButton btnRecvPayment;
        internal RibbonButton btnApplyCredit;
        internal RibbonButton btnEnterQuote;
        internal RibbonButton btnEnterQuote2Sale;
        internal RibbonButton buttonInvoicesOpen;
        internal RibbonButton buttonInvoicesClosed;
        internal RibbonButton buttonInvoicesCredits;
        internal RibbonButton buttonInvoicesAll;
        internal RibbonButton buttonInvoicesQuotes;
        internal RibbonButton buttonAnalyzeRecv;
        internal RibbonButton buttonStatement;
        /// <summary>
        /// Only the Sales tab's search box and Advanced button are kept in fields. The copies that
        /// AddSearchGroup builds for other tabs are not stored, but they raise the same two
        /// handlers.
        /// </summary>
        internal UIControls.SearchTextBox searchButton;
        internal Button AdvsearchButton;
        internal RibbonButton buttonSupport;

        // Bank
        internal RibbonTab ribbonBank;
        internal RibbonButton btnSpend;
        internal RibbonButton btnReceive;
        internal RibbonButton btnTransfer;
        internal RibbonButton btnRegister;
        internal RibbonButton btnImport;
        internal RibbonButton btnANZ;
        internal RibbonButton btnBankwest;
        internal RibbonButton btnNAB;
        internal RibbonButton btnCBA;
        internal RibbonButton btnSTG;
        internal RibbonButton btnWBC;
        internal RibbonButton btnETF;

        // Books
        internal RibbonTab ribbonBooks;
        internal RibbonButton btnLedger;
        /// <summary>
        /// The View Ledger buttons all share manageLedger_Click. Each one gets its own field name
        /// as Name, which is the only property that tells them apart. btnViewLedgerALL is created
        /// without a name, so its Name is empty.
        /// </summary>
        internal RibbonButton btnViewLedgerRT;
        internal RibbonButton btnViewLedgerIV;
        internal RibbonButton btnViewLedgerCN;
        internal RibbonButton btnViewLedgerGL;
        internal RibbonButton btnViewLedgerCR;
        internal RibbonButton btnViewLedgerPM;
        internal RibbonButton btnViewLedgerPO;
        internal RibbonButton btnViewLedgerRM;
        internal RibbonButton btnViewLedgerSM;
        internal RibbonButton btnViewLedgerTR;
        internal RibbonButton btnViewLedgerPR;
        internal RibbonButton btnViewLedgerALL;

        // Purchase
        internal RibbonTab ribbonPurchase;
        internal RibbonButton btnEnterPurchase;
        internal RibbonButton btnPayPurchase;
        internal RibbonButton buttonPurchasesOpen;
        internal RibbonButton buttonPurchasesClosed;
        internal RibbonButton buttonPurchasesAll;
        internal RibbonButton buttonAnalyzePayble;

        // Manage
        internal RibbonTab ribbonManage;
        internal RibbonButton btnAccounts;
        internal RibbonButton btnItems;
        internal RibbonButton btnTax;
        internal RibbonButton btnTerms;
        internal RibbonButton btnPayMethod;
        internal RibbonButton btnLeaveTypes;
        /// <summary>
        /// The five card-list buttons share manageCards_Click and none is given a Name, unlike the
        /// ledger view buttons. Their labels are the only property that differs.
        /// </summary>
        internal RibbonButton btnViewCards;
        internal RibbonButton btnViewCustomers;
        internal RibbonButton btnViewEmployees;
        internal RibbonButton btnViewSuppliers;
        internal RibbonButton btnViewPersonals;
        internal RibbonButton btnViewCompany;

        // Payroll
        internal RibbonTab ribbonPayroll;
        internal RibbonButton btnShowPayrun;
        internal RibbonButton btnTaxCalc;
        internal RibbonButton btnLeaveRecord;

        // Billing
        internal RibbonTab ribbonBilling;
        internal RibbonButton btnTimesheet;
        internal RibbonButton btnTimeBilling;

        // Reports
        internal RibbonTab ribbonReport;
        internal RibbonButton btnAccountsList;
        internal RibbonButton btnAccountTrnasactions;
        internal RibbonButton btnGLsummary;
        internal RibbonButton btnGLdetail;
        internal RibbonButton btnTransactionJournal;
        internal RibbonButton btnJournalDisbursment;
        internal RibbonButton btnJournalReceipt;
        internal RibbonButton btnBankRegister;
        internal RibbonButton btnCashflow;
        internal RibbonButton btnBankDeposit;
        internal RibbonButton btnBankWithdrawal;
        internal RibbonButton btnBankBalance;
        internal RibbonButton btnItemSales;
        internal RibbonButton btnInvoicesAll;
        internal RibbonButton btnInvoicesClosed;
        internal RibbonButton btnInvoicesOpen;
        internal RibbonButton btnInvoicesQuote;
        internal RibbonButton btnInvoicesCredit;
        internal RibbonButton btnReconcileReceivables;
        internal RibbonButton btnReconcilePaybles;
        internal RibbonButton btnCardList;
        internal RibbonButton btnCardLocation;
        internal RibbonButton btnCardTransaction;
        internal RibbonButton btnPriceList;
        internal RibbonButton btnTagTransactions;
        internal RibbonButton btnTagRegisterIn;
        internal RibbonButton btnTagRegisterOut;
        internal RibbonButton btnGSTDetailCash;
        internal RibbonButton btnGSTDetailAccrual;
        internal RibbonButton btnBalanceSheet;
        internal RibbonButton btnProfitLoss;
        internal RibbonButton btnTrialBalance;
        internal RibbonButton btnCashFlowTrend;

        // DRADATIX
        internal RibbonTab ribbonDRADATIX;
        internal RibbonButton btnBASWizard;
        internal RibbonButton btnTFNDWizard;
        internal RibbonButton btnPAYGWizard;

        // Tools
        internal RibbonTab ribbonTools;
        internal RibbonButton btnChangeTheme;
        internal RibbonButton btnValidateLic;
        internal RibbonButton btnBuyLicense;
        internal RibbonButton btnUpdate;
        internal RibbonButton btnManageJobs;

        // Web
        internal RibbonTab ribbonWeb;
        internal RibbonButton btnImportPayPal;
        internal RibbonButton btnImportShoeboxed;
        internal RibbonButton btnImportEBay;
        internal RibbonButton btnImportFreshbook;
        internal RibbonButton btnImportHarvest;
        internal RibbonButton btnImportSalesForce;
        internal RibbonButton btnImportSugarcrm;
        internal RibbonButton btnImportHighrise;
        internal RibbonButton btnImportGoogle;

        // Import
        internal RibbonTab ribbonImport;
        internal RibbonButton btnImportContacts;
        internal RibbonButton btnImportQB;
        internal RibbonButton btnImportCFM;
        internal RibbonButton btnImportMYOBCards;
        internal RibbonButton btnImportItemsQB;
        internal RibbonButton btnImportItemsNM;
        internal RibbonButton btnImportItemsCFM;
        internal RibbonButton btnImportItemsMYOB;
        internal RibbonButton btnImportAccountsMYOB;
        internal RibbonButton btnImportAccountsQB;
        internal RibbonButton btnImportNominalRecords;
        internal RibbonButton btnExportToAccountant;

        // Tabs
        internal Grid GridForTabControl;
        internal TabControl mainTabControl;

        /// <summary>
        /// Built directly rather than through AddContentTab, so this tab has no toolbar row and no
        /// Name, and its content is the portlet control itself.
        /// </summary>
        internal TabItem tabTopView;
        internal AccountingProject.Portlets.topviewControl topViewControl;

        internal TabItem tabLedger;
        internal Button buttonExportLedger;
        internal Button buttonPrintLedger;
        /// <summary>
        /// The date range controls report changes through DateRangeChanged. Each tab's control has
        /// its own handler.
        /// </summary>
        internal UserControl1 dateRangeLedger;
        internal Button buttonRefresh;
        internal Button buttonDelGL;
        internal Button buttonEditGL;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridLedger;

        internal TabItem tabRegister;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridRegister;
        internal Button buttonExportRegister;
        internal Button buttonPrintRegister;
        internal Label label19;
        internal ComboBox comboBoxAccount;
        internal UserControl1 dateRangeRegistry;
        internal Button buttonRefreshRegister;
        internal Button buttonRegDel;
        internal Button buttonRegEdit;
        internal Button buttonCopyReg;
        internal Button buttonPasteReg;
        internal Button buttonDuplReg;

        internal TabItem tabInvoices;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridInvoices;
        internal Button buttonExportInvoices;
        internal Button buttonPrintInvoices;
        internal Label label1;
        internal UserControl1 dateRangeInvoice;
        internal Button buttonRefreshInvoices;
        internal Button buttonDelInv;
        internal Button buttonEditInv;
        internal Button buttonCopyInv;
        internal Button buttonPasteInv;
        internal Button buttonEmailInv;

        internal TabItem tabAccounts;
        internal Button buttonPrintAccounts;
        internal Button buttonRefreshAccountTree;
        /// <summary>
        /// Sits in the left column of a 1:2 star split, so it takes one third of the width and
        /// datagridAccounts takes the other two thirds. Its context menu holds the add, edit,
        /// delete and folder actions.
        /// </summary>
        internal TreeView accountsTree;
        /// <summary>
        /// Created directly instead of through AddDataGrid because it goes into column 1 of the
        /// inner accounts grid, not row 1 of the tab body.
        /// </summary>
        internal Xceed.Wpf.DataGrid.DataGridControl datagridAccounts;

        internal TabItem tabCards;
        internal Label label15;
        internal Button buttonAddCard;
        internal Button buttonDelCard;
        internal ComboBox comboboxCardView;
        /// <summary>
        /// Starts with empty text.
        /// </summary>
        internal Label lblCardType;
        /// <summary>
        /// Cell edit events from the Xceed grid are hooked with AddHandler so they are caught as
        /// they route up from the cells. Cards and Tax Codes have their own EditEnding handlers,
        /// while Leave Types, Leave Records, Items, Terms and Payment Methods share
        /// datagridsMain_EditEnding and differ only in their EditEnded handler.
        /// </summary>
        internal Xceed.Wpf.DataGrid.DataGridControl datagridCards;

        internal TabItem tabCodes;
        internal Button buttonExportTaxCodes;
        internal Button buttonPrintTaxCodes;
        internal Label label116;
        internal Button buttonAddTaxCode;
        internal Button buttonDeleteTaxCode;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridTaxCodes;

        internal TabItem tabLeaveType;
        internal Button buttonExportLeaveTypes;
        internal Button buttonPrintLeaveTypes;
        internal Button buttonAddLeaveType;
        internal Button buttonDelLeaveType;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridLeaveType;

        internal TabItem tabLeaveRecord;
        internal Button buttonExportLeaveRecord;
        internal Button buttonPrintLeaveRecord;
        internal Button buttonAddLeaveRecord;
        internal Button buttonDelLeaveRecord;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridLeaveRecord;

        internal TabItem tabManageJobs;
        internal Button buttonDeleteJob;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridJobs;

        internal TabItem tabItems;
        internal Button btnexportItems;
        internal Button buttonPrintItems;
        internal Label label117;
        internal Button buttonAddItem;
        internal Button buttonDelItem;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridItems;

        internal TabItem tabTerms;
        internal Button btnexportTerms;
        internal Button buttonPrintTerms;
        internal Label label22;
        internal Button buttonAddTerm;
        internal Button buttonDelTerms;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridTerms;

        internal TabItem tabPayMethods;
        internal Button btnexportPayMethods;
        internal Button buttonPrintPayMethods;
        internal Label label23;
        internal Button buttonAddPayMethod;
        internal Button buttonDelPayMethod;
        internal Xceed.Wpf.DataGrid.DataGridControl datagridPayMethod;

        internal TabItem tabPurchases;
        internal Xceed.Wpf.DataGrid.DataGridControl dataGridPurchases;
        internal Button buttonExportPO;
        internal Button buttonPrintPurchases;
        internal Label label2;
        internal UserControl1 dateRangePurchase;
        internal Button buttonRefreshPO;
        internal Button buttonDelPurchase;
        internal Button buttonEditPurchase;
        internal Button buttonCopyPur;
        internal Button buttonPastePur;

        internal TabItem tabPayroll;
        /// <summary>
        /// Pay cycles take the left third of the payroll tab and dataGridPayslips the right two
        /// thirds.
        /// </summary>
        internal Xceed.Wpf.DataGrid.DataGridControl datagridPaycycles;
        internal Xceed.Wpf.DataGrid.DataGridControl dataGridPayslips;
        /// <summary>
        /// StaysOpen is false, so a click outside the popup closes it. It opens below
        /// btnCyclePopup, which is assigned as PlacementTarget only after that button has been
        /// created.
        /// </summary>
        internal Popup PopupCycle;
        internal DatePicker dateStartCycle;
        /// <summary>
        /// Holds three entries in this order: Weekly, Fortnightly and Monthly, at indexes 0, 1 and
        /// 2.
        /// </summary>
        internal ComboBox cbCycleType;
        internal Button buttonAddCycle;
        internal Button buttonCancelCycle;
        internal Button btnCyclePopup;
        internal Button buttonDeleteCycle;
        internal Button buttonPay;
        internal Button buttonUnPay;
        internal Button buttonPrint;
        internal Button buttonEmail;
        internal Button buttonPreview;
        internal Button buttonEdit;
        internal UserControl1 dateRangePayCycles;
        internal Button buttonRefreshPayCycles;
        internal Label label16;
        internal Button buttonDelPayslip;

        /// <summary>
        /// Added last, so it is the final page of mainTabControl. It is built without
        /// AddContentTab, so it has no toolbar, and its grid is wrapped in a ScrollViewer.
        /// </summary>
        internal TabItem tabCompany;
        internal Label label3;
        internal TextBox textBox1;
        internal Label label4;
        internal TextBox textBox2;
        internal Label label5;
        internal TextBox textBox3;
        internal Label label25;
        internal TextBox textBox4;
        internal Label label6;
        internal TextBox textBox5;
        internal Label label7;
        internal TextBox textBox6;
        internal Label label8;
        /// <summary>
        /// The numbering does not match the visual order. As in the start-up wizard, textBox8 is
        /// Country and textBox7 is Post Code, because rows follow the AddCompanyField call order.
        /// </summary>
        internal TextBox textBox8;
        internal Label label9;
        internal TextBox textBox7;
        internal Label label10;
        internal TextBox textBox9;
        internal Label label11;
        internal TextBox textBox10;
        internal Label label12;
        internal TextBox textBox11;
        internal Label label13;
        internal TextBox textBox12;
        internal Label label24;
        /// <summary>
        /// Read-only, showing the FileName path of the open company.
        /// </summary>
        internal TextBox textBox13;
        /// <summary>
        /// Placed in a row appended after all the field rows. With thirteen AddCompanyField calls
        /// filling rows 0 to 12, Apply lands in row 13, in the text box column and aligned right.
        /// </summary>
        internal Button applyButton;

        /// <summary>
        /// Must run before any field is used. mainRibbon and mainTabControl are created before the
        /// first AddRibbonTab and AddContentTab calls because those helpers add to them. The nine
        /// command bindings route to the same handlers as the matching ribbon buttons, so Enter
        /// Sale invoked as a command or clicked both run enterSale_Click. Ribbon tabs and content
        /// tabs appear in creation order: thirteen ribbon tabs from Dashboard to Import, and
        /// sixteen pages from Top View to Company. Most chart and staff report buttons are added
        /// without keeping a field.
        /// </summary>
        void InitializeComponent()
        {
            Activated += Window_Activated;
            Loaded += Window_Loaded;
            Closed += RibbonWindow_Closed;

            CommandBindings.Add(new CommandBinding(NewInvoice, enterSale_Click));
            CommandBindings.Add(new CommandBinding(NewApplyCredit, applyCredit_Click));
            CommandBindings.Add(new CommandBinding(NewSpend, spendMoney_Click));
            CommandBindings.Add(new CommandBinding(NewReceive, receiveMoney_Click));
            CommandBindings.Add(new CommandBinding(NewOrder, enterPurchase_Click));
            CommandBindings.Add(new CommandBinding(NewPayment, receivePayment_Click));
            CommandBindings.Add(new CommandBinding(NewPaySupplier, payPurchase_Click));
            CommandBindings.Add(new CommandBinding(NewGeneralLedger, generalLedger_Click));
            CommandBindings.Add(new CommandBinding(NewBasWizard, buttonBAS_Click));

            MainGrid = new Grid();
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            Content = MainGrid;

            mainRibbon = new Ribbon();
            mainRibbon.PreviewMouseWheel += mainRibbon_PreviewMouseWheel;
            mainRibbon.MouseDown += RibbonWindow_MouseDown;
            mainRibbon.SelectionChanged += mainRibbon_SelectedTabChanged;
            MainGrid.Children.Add(mainRibbon);

            // Application menu
            RibbonApplicationMenu applicationMenu = new RibbonApplicationMenu();
            AddMenuItem(applicationMenu, "New", FileNew_ClickRelay);
            AddMenuItem(applicationMenu, "Open", FileOpen_ClickRelay);
            AddMenuItem(applicationMenu, "Save As", FileSaveAs_Click);
            AddMenuItem(applicationMenu, "Upload", btnUpload_Click);
            AddMenuItem(applicationMenu, "Download", btnDownload_Click);
            AddMenuItem(applicationMenu, "Synchronise", btnSynchronise_Click);
            AddMenuItem(applicationMenu, "About", HelpAbout_Click);
            AddMenuItem(applicationMenu, "New Financial Year", ButtonNewFinancialYear_Click);
            AddMenuItem(applicationMenu, "Exit", FileExit_Click);
            mainRibbon.ApplicationMenu = applicationMenu;

            RibbonGroup group;

            // Dashboard
            ribbonDashboard = AddRibbonTab("Dashboard");
            group = AddRibbonGroup(ribbonDashboard, "View");
            btnViewTopView = AddRibbonButton(group, "Top View", btnViewTopView_Click);
            btnTaskList = AddRibbonButton(group, "Task List", btnTaskList_Click);

            // Sales
            ribbonSales = AddRibbonTab("Sales");
            group = AddRibbonGroup(ribbonSales, "Sales");
            btnEnterSale = AddRibbonButton(group, "Enter Sale", enterSale_Click);
            btnRecvPayment = AddRibbonButton(group, "Receive Payment", receivePayment_Click);
            btnApplyCredit = AddRibbonButton(group, "Apply Credit", applyCredit_Click);
            btnEnterQuote = AddRibbonButton(group, "Enter Quote", enterQuote_Click);
            btnEnterQuote2Sale = AddRibbonButton(group, "Quote to Sale", enterQuote2Sale_Click);
            group = AddRibbonGroup(ribbonSales, "Invoices");
            buttonInvoicesOpen = AddRibbonButton(group, "Open", manageInvoicesOpen_Click);
            buttonInvoicesClosed = AddRibbonButton(group, "Closed", manageInvoicesClosed_Click);
            buttonInvoicesCredits = AddRibbonButton(group, "Credits", manageInvoicesCredits_Click);
            buttonInvoicesAll = AddRibbonButton(group, "All", manageInvoicesAll_Click);
            buttonInvoicesQuotes = AddRibbonButton(group, "Quotes", manageInvoicesQuotes_Click);
            group = AddRibbonGroup(ribbonSales, "Analysis");
            buttonAnalyzeRecv = AddRibbonButton(group, "Analyse Receivables", buttonAnalyzeRecv_Click);
            buttonStatement = AddRibbonButton(group, "Statement", buttonStatement_Click);
            group = AddRibbonGroup(ribbonSales, "Search");
            searchButton = new UIControls.SearchTextBox();
            searchButton.Search += searchButton_Click;
            group.Items.Add(searchButton);
            AdvsearchButton = new Button { Content = "Advanced" };
            AdvsearchButton.Click += AdvsearchButton_Click;
            group.Items.Add(AdvsearchButton);
            buttonSupport = AddRibbonButton(group, "Support", buttonSupport_Click);

            // Bank
            ribbonBank = AddRibbonTab("Bank");
            group = AddRibbonGroup(ribbonBank, "Banking");
            btnSpend = AddRibbonButton(group, "Spend Money", spendMoney_Click);
            btnReceive = AddRibbonButton(group, "Receive Money", receiveMoney_Click);
            btnTransfer = AddRibbonButton(group, "Transfer Money", transferMoney_Click);
            btnRegister = AddRibbonButton(group, "Register", manageRegister_Click);
            btnImport = AddRibbonButton(group, "Import QIF", importQIF_Click);
            group = AddRibbonGroup(ribbonBank, "Bank Statements");
            btnANZ = AddRibbonButton(group, "ANZ", btnANZ_Click);
            btnBankwest = AddRibbonButton(group, "Bankwest", btnBankwest_Click);
            btnNAB = AddRibbonButton(group, "NAB", btnNAB_Click);
            btnCBA = AddRibbonButton(group, "CBA", btnCBA_Click);
            btnSTG = AddRibbonButton(group, "St.George", btnSTG_Click);
            btnWBC = AddRibbonButton(group, "Westpac", btnWBC_Click);
            btnETF = AddRibbonButton(group, "EFT", btnETF_Click);
            AddSearchGroup(ribbonBank, true);

            // Books
            ribbonBooks = AddRibbonTab("Books");
            group = AddRibbonGroup(ribbonBooks, "General Ledger");
            btnLedger = AddRibbonButton(group, "General Journal", generalLedger_Click);
            group = AddRibbonGroup(ribbonBooks, "View Ledger");
            btnViewLedgerRT = AddRibbonButton(group, "Receipts", manageLedger_Click, nameof(btnViewLedgerRT));
            btnViewLedgerIV = AddRibbonButton(group, "Invoices", manageLedger_Click, nameof(btnViewLedgerIV));
            btnViewLedgerCN = AddRibbonButton(group, "Credit Notes", manageLedger_Click, nameof(btnViewLedgerCN));
            btnViewLedgerGL = AddRibbonButton(group, "General Journal", manageLedger_Click, nameof(btnViewLedgerGL));
            btnViewLedgerCR = AddRibbonButton(group, "Credits", manageLedger_Click, nameof(btnViewLedgerCR));
            btnViewLedgerPM = AddRibbonButton(group, "Payments", manageLedger_Click, nameof(btnViewLedgerPM));
            btnViewLedgerPO = AddRibbonButton(group, "Purchases", manageLedger_Click, nameof(btnViewLedgerPO));
            btnViewLedgerRM = AddRibbonButton(group, "Received Money", manageLedger_Click, nameof(btnViewLedgerRM));
            btnViewLedgerSM = AddRibbonButton(group, "Spent Money", manageLedger_Click, nameof(btnViewLedgerSM));
            btnViewLedgerTR = AddRibbonButton(group, "Transfers", manageLedger_Click, nameof(btnViewLedgerTR));
            btnViewLedgerPR = AddRibbonButton(group, "Payroll", manageLedger_Click, nameof(btnViewLedgerPR));
            btnViewLedgerALL = AddRibbonButton(group, "All", manageLedger_Click);
            AddSearchGroup(ribbonBooks, true);

            // Purchase
            ribbonPurchase = AddRibbonTab("Purchase");
            group = AddRibbonGroup(ribbonPurchase, "Purchases");
            btnEnterPurchase = AddRibbonButton(group, "Enter Purchase", enterPurchase_Click);
            btnPayPurchase = AddRibbonButton(group, "Pay Purchase", payPurchase_Click);
            group = AddRibbonGroup(ribbonPurchase, "Manage");
            buttonPurchasesOpen = AddRibbonButton(group, "Open", managePurchasesOpen_Click);
            buttonPurchasesClosed = AddRibbonButton(group, "Closed", managePurchasesClosed_Click);
            buttonPurchasesAll = AddRibbonButton(group, "All", managePurchasesAll_Click);
            group = AddRibbonGroup(ribbonPurchase, "Analysis");
            buttonAnalyzePayble = AddRibbonButton(group, "Analyse Payables", buttonAnalyzePayable_Click);
            AddSearchGroup(ribbonPurchase, true);

            // Manage
            ribbonManage = AddRibbonTab("Manage");
            group = AddRibbonGroup(ribbonManage, "Lists");
            btnAccounts = AddRibbonButton(group, "Accounts", manageAccounts_Click);
            btnItems = AddRibbonButton(group, "Items", manageItems_Click);
            btnTax = AddRibbonButton(group, "Tax Codes", manageTax_Click);
            btnTerms = AddRibbonButton(group, "Terms", manageTerms_Click);
            btnPayMethod = AddRibbonButton(group, "Payment Methods", managePayMethod_Click);
            btnLeaveTypes = AddRibbonButton(group, "Leave Types", btnLeaveTypes_Click);
            group = AddRibbonGroup(ribbonManage, "Cards");
            btnViewCards = AddRibbonButton(group, "All Cards", manageCards_Click);
            btnViewCustomers = AddRibbonButton(group, "Customers", manageCards_Click);
            btnViewEmployees = AddRibbonButton(group, "Employees", manageCards_Click);
            btnViewSuppliers = AddRibbonButton(group, "Suppliers", manageCards_Click);
            btnViewPersonals = AddRibbonButton(group, "Personal", manageCards_Click);
            btnViewCompany = AddRibbonButton(group, "Company", ManageCompany_Click);

            // Payroll
            ribbonPayroll = AddRibbonTab("Payroll");
            group = AddRibbonGroup(ribbonPayroll, "Payroll");
            btnShowPayrun = AddRibbonButton(group, "Pay Run", Payrun_Click);
            btnTaxCalc = AddRibbonButton(group, "Tax Calculator", taxCalc_Click);
            btnLeaveRecord = AddRibbonButton(group, "Leave Records", btnLeaveRecord_Click);
            AddSearchGroup(ribbonPayroll, false);

            // Billing
            ribbonBilling = AddRibbonTab("Billing");
            group = AddRibbonGroup(ribbonBilling, "Time Billing");
            btnTimesheet = AddRibbonButton(group, "Timesheet", btnTimesheetClick);
            btnTimeBilling = AddRibbonButton(group, "Time Billing", btnTimeBillingClick);
            AddSearchGroup(ribbonBilling, false);

            // Reports
            ribbonReport = AddRibbonTab("Reports");
            group = AddRibbonGroup(ribbonReport, "Accounts");
            btnAccountsList = AddRibbonButton(group, "Accounts List", repAccountsList);
            btnAccountTrnasactions = AddRibbonButton(group, "Account Transactions", repAccountTrnasactions);
            btnGLsummary = AddRibbonButton(group, "GL Summary", repGLsummary);
            btnGLdetail = AddRibbonButton(group, "GL Detail", repGLdetail);
            btnTransactionJournal = AddRibbonButton(group, "Transaction Journal", repTransactionJournal);
            btnJournalDisbursment = AddRibbonButton(group, "Disbursement Journal", repJournalDisbursment);
            btnJournalReceipt = AddRibbonButton(group, "Receipt Journal", repJournalReceipt);
            group = AddRibbonGroup(ribbonReport, "Banking");
            btnBankRegister = AddRibbonButton(group, "Bank Register", repBankRegister);
            btnCashflow = AddRibbonButton(group, "Cash Flow", repCashflow);
            btnBankDeposit = AddRibbonButton(group, "Deposits", repBankDeposit);
            btnBankWithdrawal = AddRibbonButton(group, "Withdrawals", repBankWithdrawal);
            btnBankBalance = AddRibbonButton(group, "Balances", repBankBalance);
            group = AddRibbonGroup(ribbonReport, "Sales");
            btnItemSales = AddRibbonButton(group, "Item Sales", repItemSales);
            btnInvoicesAll = AddRibbonButton(group, "All Invoices", repInvoicesAll);
            btnInvoicesClosed = AddRibbonButton(group, "Closed Invoices", repInvoicesClosed);
            btnInvoicesOpen = AddRibbonButton(group, "Open Invoices", repInvoicesOpen);
            btnInvoicesQuote = AddRibbonButton(group, "Quotes", repInvoicesQuote);
            btnInvoicesCredit = AddRibbonButton(group, "Credits", repInvoicesCredit);
            btnReconcileReceivables = AddRibbonButton(group, "Reconcile Receivables", repReconcileReceivables);
            btnReconcilePaybles = AddRibbonButton(group, "Reconcile Payables", repReconcilePayables);
            group = AddRibbonGroup(ribbonReport, "Cards");
            btnCardList = AddRibbonButton(group, "Card List", repCardList);
            btnCardLocation = AddRibbonButton(group, "Card Locations", repCardLocations);
            btnCardTransaction = AddRibbonButton(group, "Card Transactions", repCardTransactions);
            btnPriceList = AddRibbonButton(group, "Price List", repPriceList);
            group = AddRibbonGroup(ribbonReport, "Tags");
            btnTagTransactions = AddRibbonButton(group, "Tag Transactions", repTagTransactions);
            btnTagRegisterIn = AddRibbonButton(group, "Tag Register In", repTagRegisterIn);
            btnTagRegisterOut = AddRibbonButton(group, "Tag Register Out", repTagRegisterOut);
            group = AddRibbonGroup(ribbonReport, "GST");
            btnGSTDetailCash = AddRibbonButton(group, "GST Detail (Cash)", repGSTDetailCash);
            btnGSTDetailAccrual = AddRibbonButton(group, "GST Detail (Accrual)", repGSTDetailAccrual);
            group = AddRibbonGroup(ribbonReport, "Financial");
            btnBalanceSheet = AddRibbonButton(group, "Balance Sheet", repBalanceSheet);
            btnProfitLoss = AddRibbonButton(group, "Profit & Loss", repProfitLoss);
            btnTrialBalance = AddRibbonButton(group, "Trial Balance", repTrialBalance);
            group = AddRibbonGroup(ribbonReport, "Charts");
            btnCashFlowTrend = AddRibbonButton(group, "Cash Flow Trend", buttonChart_CashFlowTrend);
            AddRibbonButton(group, "Income & Expenses", buttonChart_Click);
            AddRibbonButton(group, "Income by Account", buttonChart_IncByAcc);
            AddRibbonButton(group, "Expenses by Account", buttonChart_ExpByAcc);
            AddRibbonButton(group, "Withdrawals by Payee", buttonChart_WithdrawByPayer);
            AddRibbonButton(group, "Income Trend", buttonChart_IncTrend);
            AddRibbonButton(group, "Expense Trend", buttonChart_ExpTrend);
            AddRibbonButton(group, "Income/Expense Trend", buttonChart_IncExpTrend);
            AddRibbonButton(group, "Account", buttonChart_Account);
            AddRibbonButton(group, "Asset Accounts", buttonChart_AssetsAccounts);
            AddRibbonButton(group, "Liability Accounts", buttonChart_LiabilityAccounts);
            AddRibbonButton(group, "Asset Trend", buttonChart_AssetTrend);
            AddRibbonButton(group, "Liability Trend", buttonChart_LiabilityTrend);
            AddRibbonButton(group, "Asset/Liability Trend", buttonChart_AssetLiabilityTrend);
            AddRibbonButton(group, "Bank Account Trend", buttonChart_BankAccountTrend);
            AddRibbonButton(group, "Sale Types", buttonChart_saleTypes);
            AddRibbonButton(group, "Item Sales", buttonChart_itemSales);
            AddRibbonButton(group, "Item Purchases", buttonChart_itemPurchases);
            AddRibbonButton(group, "Sales by Customer", buttonChart_saleCustomer);
            AddRibbonButton(group, "Purchases by Supplier", buttonChart_purchaseSupplier);
            AddRibbonButton(group, "Organisation Chart", buttonChart_orgChart);
            group = AddRibbonGroup(ribbonReport, "Staff");
            AddRibbonButton(group, "Staff Report", buttonStaffReport);
            AddRibbonButton(group, "Payroll Report", buttonPayrollReport);

            // DRADATIX
            ribbonDRADATIX = AddRibbonTab("DRADATIX");
            group = AddRibbonGroup(ribbonDRADATIX, "Lodgement");
            btnBASWizard = AddRibbonButton(group, "BAS Wizard", buttonBAS_Click);
            btnTFNDWizard = AddRibbonButton(group, "TFND Wizard", buttonTFNWiz_Click);
            btnPAYGWizard = AddRibbonButton(group, "PAYG Wizard", buttonPAYG_Click);

            // Tools
            ribbonTools = AddRibbonTab("Tools");
            group = AddRibbonGroup(ribbonTools, "Tools");
            btnChangeTheme = AddRibbonButton(group, "Preferences", ToolsPreferences_Click);
            btnValidateLic = AddRibbonButton(group, "Validate Licence", buttotestCgi_Click);
            btnBuyLicense = AddRibbonButton(group, "Buy Licence", btnBuyLicense_Click);
            btnUpdate = AddRibbonButton(group, "Check for Updates", buttonCheckUpdateClick);
            btnManageJobs = AddRibbonButton(group, "Manage Jobs", btnManageJobs_Click);

            // Web
            ribbonWeb = AddRibbonTab("Web");
            group = AddRibbonGroup(ribbonWeb, "Web Services");
            btnImportPayPal = AddRibbonButton(group, "PayPal", import_PayPalReg);
            btnImportShoeboxed = AddRibbonButton(group, "Shoeboxed", btnImportShoeboxed_Click);
            btnImportEBay = AddRibbonButton(group, "eBay", btnImportEBay_Click);
            btnImportFreshbook = AddRibbonButton(group, "FreshBooks", btnImportFreshbook_Click);
            btnImportHarvest = AddRibbonButton(group, "Harvest", btnImportHarvest_Click);
            btnImportSalesForce = AddRibbonButton(group, "Salesforce", btnImportSalesForce_Click);
            btnImportSugarcrm = AddRibbonButton(group, "SugarCRM", btnImportSugarcrm_Click);
            btnImportHighrise = AddRibbonButton(group, "Highrise", btnImportHighrise_Click);
            btnImportGoogle = AddRibbonButton(group, "Google", btnImportGoogle_Click);

            // Import
            ribbonImport = AddRibbonTab("Import");
            group = AddRibbonGroup(ribbonImport, "Cards");
            btnImportContacts = AddRibbonButton(group, "Outlook Contacts", ToolsOutlook_Click);
            btnImportQB = AddRibbonButton(group, "QuickBooks Cards", ToolsImport_Click);
            btnImportCFM = AddRibbonButton(group, "CFM Cards", ToolsImportCFM_Click);
            btnImportMYOBCards = AddRibbonButton(group, "MYOB Cards", ToolsImportMYOBCards_Click);
            group = AddRibbonGroup(ribbonImport, "Items");
            btnImportItemsQB = AddRibbonButton(group, "QuickBooks Items", ToolsImportItems_Click);
            btnImportItemsNM = AddRibbonButton(group, "Nominal Items", ToolsImportNominalItems_Click);
            btnImportItemsCFM = AddRibbonButton(group, "CFM Items", ToolsImportCFMItems_Click);
            btnImportItemsMYOB = AddRibbonButton(group, "MYOB Items", ToolsImportMYOBItems_Click);
            group = AddRibbonGroup(ribbonImport, "Accounts");
            btnImportAccountsMYOB = AddRibbonButton(group, "MYOB Accounts", ToolsImportMYOBAccounts_Click);
            btnImportAccountsQB = AddRibbonButton(group, "QuickBooks Accounts", btnImportAccountsQB_Click);
            btnImportNominalRecords = AddRibbonButton(group, "Nominal Records", btnImportNominalRecords_Click);
            btnExportToAccountant = AddRibbonButton(group, "Export to Accountant", btnExportToMYE_Click);

            // Tab area
            GridForTabControl = new Grid();
            Grid.SetRow(GridForTabControl, 1);
            MainGrid.Children.Add(GridForTabControl);

            mainTabControl = new TabControl();
            mainTabControl.SelectionChanged += mainTabControl_SelectionChanged;
            GridForTabControl.Children.Add(mainTabControl);

            Grid body;
            StackPanel toolBar;

            // Top view
            topViewControl = new AccountingProject.Portlets.topviewControl();
            tabTopView = new TabItem { Header = "Top View", Content = topViewControl };
            mainTabControl.Items.Add(tabTopView);

            // Ledger
            tabLedger = AddContentTab("Ledger", out body, out toolBar, nameof(tabLedger));
            buttonExportLedger = AddToolButton(toolBar, "Export", buttonExportLedger_Click);
            buttonPrintLedger = AddToolButton(toolBar, "Print", button_PrintGrid);
            dateRangeLedger = new UserControl1();
            dateRangeLedger.DateRangeChanged += dateRangeLedger_DateRangeChanged;
            toolBar.Children.Add(dateRangeLedger);
            buttonRefresh = AddToolButton(toolBar, "Refresh", buttonRefreshLedger_Click);
            buttonDelGL = AddToolButton(toolBar, "Delete", buttonDelGL_Click);
            buttonEditGL = AddToolButton(toolBar, "Edit", buttonEditGL_Click);
            datagridLedger = AddDataGrid(body);
            datagridLedger.MouseDoubleClick += dataGridLedger_MouseDoubleClick;

            // Register
            tabRegister = AddContentTab("Register", out body, out toolBar, nameof(tabRegister));
            tabRegister.Loaded += tabRegister_Loaded;
            datagridRegister = AddDataGrid(body);
            datagridRegister.MouseDoubleClick += dataGridRegister_MouseDoubleClick;
            buttonExportRegister = AddToolButton(toolBar, "Export", buttonExportRegister_Click);
            buttonPrintRegister = AddToolButton(toolBar, "Print", button_PrintGrid);
            label19 = AddToolLabel(toolBar, "Account:");
            comboBoxAccount = new ComboBox { MinWidth = 150 };
            comboBoxAccount.SelectionChanged += comboBoxAccount_SelectionChanged;
            toolBar.Children.Add(comboBoxAccount);
            dateRangeRegistry = new UserControl1();
            dateRangeRegistry.DateRangeChanged += dateRangeRegTo_SelectedDateChanged;
            toolBar.Children.Add(dateRangeRegistry);
            buttonRefreshRegister = AddToolButton(toolBar, "Refresh", buttonRefreshRegister_Click);
            buttonRegDel = AddToolButton(toolBar, "Delete", buttonRegDel_Click);
            buttonRegEdit = AddToolButton(toolBar, "Edit", buttonRegEdit_Click);
            buttonCopyReg = AddToolButton(toolBar, "Copy", dataGridRegister_Copy);
            buttonPasteReg = AddToolButton(toolBar, "Paste", dataGridRegister_Paste);
            buttonDuplReg = AddToolButton(toolBar, "Duplicate", dataGridRegister_Duplicate);

            // Invoices
            tabInvoices = AddContentTab("Invoices", out body, out toolBar, nameof(tabInvoices));
            datagridInvoices = AddDataGrid(body);
            datagridInvoices.MouseDoubleClick += dataGridInvoices_MouseDoubleClick;
            buttonExportInvoices = AddToolButton(toolBar, "Export", buttonExportInvoices_Click);
            buttonPrintInvoices = AddToolButton(toolBar, "Print", button_PrintGrid);
            label1 = AddToolLabel(toolBar, "Invoices");
            dateRangeInvoice = new UserControl1();
            dateRangeInvoice.DateRangeChanged += dateRangeInvTo_SelectedDateChanged;
            toolBar.Children.Add(dateRangeInvoice);
            buttonRefreshInvoices = AddToolButton(toolBar, "Refresh", buttonRefreshInvoices_Click);
            buttonDelInv = AddToolButton(toolBar, "Delete", buttonDelInv_Click);
            buttonEditInv = AddToolButton(toolBar, "Edit", buttonEditInv_Click);
            buttonCopyInv = AddToolButton(toolBar, "Copy", dataGridInvoices_Copy);
            buttonPasteInv = AddToolButton(toolBar, "Paste", dataGridInvoices_Paste);
            buttonEmailInv = AddToolButton(toolBar, "Email", buttonEmailInv_Click);

            // Accounts
            tabAccounts = AddContentTab("Accounts", out body, out toolBar);
            buttonPrintAccounts = AddToolButton(toolBar, "Print", button_PrintGrid);
            buttonRefreshAccountTree = AddToolButton(toolBar, "Refresh", buttonRefreshAccountTree_Click);
            Grid accountsGrid = new Grid();
            accountsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            accountsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            Grid.SetRow(accountsGrid, 1);
            body.Children.Add(accountsGrid);
            accountsTree = new TreeView();
            accountsTree.SelectedItemChanged += accountsTree_SelectedItemChanged;
            accountsTree.PreviewMouseRightButtonDown += accountsTree_PreviewMouseRightButtonDown;
            accountsTree.PreviewMouseLeftButtonDown += AccountsTree_PreviewMouseLeftButtonDown;
            accountsTree.PreviewMouseMove += AccountsTree_PreviewMouseMove;
            ContextMenu accountsMenu = new ContextMenu();
            AddContextMenuItem(accountsMenu, "Edit Account", buttonEditAccount_Click);
            AddContextMenuItem(accountsMenu, "Delete Account", buttonDelAcc_Click);
            AddContextMenuItem(accountsMenu, "Add Account", buttonAddAcc_Click);
            AddContextMenuItem(accountsMenu, "Add Folder", buttonAddFolderAcc_Click);
            accountsTree.ContextMenu = accountsMenu;
            accountsGrid.Children.Add(accountsTree);
            datagridAccounts = new Xceed.Wpf.DataGrid.DataGridControl();
            datagridAccounts.SelectionChanged += datagridAccounts_SelectionChanged;
            Grid.SetColumn(datagridAccounts, 1);
            accountsGrid.Children.Add(datagridAccounts);

            // Cards
            tabCards = AddContentTab("Cards", out body, out toolBar);
            label15 = AddToolLabel(toolBar, "Cards");
            buttonAddCard = AddToolButton(toolBar, "Add", buttonAddCard_Click);
            buttonDelCard = AddToolButton(toolBar, "Delete", buttonDelCard_Click);
            // The card row buttons that IStyleConnector connects in a compiled XAML: addresses,
            // employee and supplier details of the current card.
            AddToolButton(toolBar, "Addresses", dataGridCards_AddressClick);
            AddToolButton(toolBar, "Employee", buttonEmployee_Click);
            AddToolButton(toolBar, "Supplier", buttonSupplier_Click);
            comboboxCardView = new ComboBox { MinWidth = 120 };
            comboboxCardView.SelectionChanged += comboboxCardView_SelectionChanged;
            toolBar.Children.Add(comboboxCardView);
            lblCardType = AddToolLabel(toolBar, "");
            datagridCards = AddDataGrid(body);
            datagridCards.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, new RoutedEventHandler(datagridCardsEditEnded));
            datagridCards.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, new Xceed.Wpf.DataGrid.CancelRoutedEventHandler(datagridCardsEditEnding));

            // Tax codes
            tabCodes = AddContentTab("Tax Codes", out body, out toolBar);
            buttonExportTaxCodes = AddToolButton(toolBar, "Export", buttonExportTaxCodes_Click);
            buttonPrintTaxCodes = AddToolButton(toolBar, "Print", button_PrintGrid);
            label116 = AddToolLabel(toolBar, "Tax Codes");
            buttonAddTaxCode = AddToolButton(toolBar, "Add", buttonAddTaxCode_Click);
            buttonDeleteTaxCode = AddToolButton(toolBar, "Delete", buttonDeleteTaxCode_Click);
            datagridTaxCodes = AddDataGrid(body);
            datagridTaxCodes.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, new RoutedEventHandler(datagridTaxCodes_EditEnded));
            datagridTaxCodes.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, new Xceed.Wpf.DataGrid.CancelRoutedEventHandler(datagridTaxCodes_EditEnding));

            // Leave types
            tabLeaveType = AddContentTab("Leave Types", out body, out toolBar);
            buttonExportLeaveTypes = AddToolButton(toolBar, "Export", buttonExportLeaveTypes_Click);
            buttonPrintLeaveTypes = AddToolButton(toolBar, "Print", button_PrintGrid);
            buttonAddLeaveType = AddToolButton(toolBar, "Add", buttonAddLeaveType_Click);
            buttonDelLeaveType = AddToolButton(toolBar, "Delete", buttonDelLeaveType_Click);
            datagridLeaveType = AddDataGrid(body);
            datagridLeaveType.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, new Xceed.Wpf.DataGrid.CancelRoutedEventHandler(datagridsMain_EditEnding));
            datagridLeaveType.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, new RoutedEventHandler(datagridLeaveType_EditEnded));

            // Leave records
            tabLeaveRecord = AddContentTab("Leave Records", out body, out toolBar);
            buttonExportLeaveRecord = AddToolButton(toolBar, "Export", buttonExportLeaveRecord_Click);
            buttonPrintLeaveRecord = AddToolButton(toolBar, "Print", button_PrintGrid);
            buttonAddLeaveRecord = AddToolButton(toolBar, "Add", buttonAddLeaveRecord_Click);
            buttonDelLeaveRecord = AddToolButton(toolBar, "Delete", buttonDelLeaveRecord_Click);
            datagridLeaveRecord = AddDataGrid(body);
            datagridLeaveRecord.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, new Xceed.Wpf.DataGrid.CancelRoutedEventHandler(datagridsMain_EditEnding));
            datagridLeaveRecord.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, new RoutedEventHandler(datagridLeaveRecord_EditEnded));

            // Jobs
            tabManageJobs = AddContentTab("Jobs", out body, out toolBar);
            buttonDeleteJob = AddToolButton(toolBar, "Delete", buttonDeleteJob_Click);
            datagridJobs = AddDataGrid(body);

            // Items
            tabItems = AddContentTab("Items", out body, out toolBar);
            btnexportItems = AddToolButton(toolBar, "Export", btnexportItems_Click);
            buttonPrintItems = AddToolButton(toolBar, "Print", button_PrintGrid);
            label117 = AddToolLabel(toolBar, "Items");
            buttonAddItem = AddToolButton(toolBar, "Add", buttonAddItem_Click);
            buttonDelItem = AddToolButton(toolBar, "Delete", buttonDelItem_Click);
            datagridItems = AddDataGrid(body);
            datagridItems.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, new Xceed.Wpf.DataGrid.CancelRoutedEventHandler(datagridsMain_EditEnding));
            datagridItems.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, new RoutedEventHandler(datagridItemsEditEnded));

            // Terms
            tabTerms = AddContentTab("Terms", out body, out toolBar);
            btnexportTerms = AddToolButton(toolBar, "Export", btnexportTerms_Click);
            buttonPrintTerms = AddToolButton(toolBar, "Print", button_PrintGrid);
            label22 = AddToolLabel(toolBar, "Terms");
            buttonAddTerm = AddToolButton(toolBar, "Add", buttonTermItem_Click);
            buttonDelTerms = AddToolButton(toolBar, "Delete", buttonDelTerms_Click);
            datagridTerms = AddDataGrid(body);
            datagridTerms.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, new Xceed.Wpf.DataGrid.CancelRoutedEventHandler(datagridsMain_EditEnding));
            datagridTerms.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, new RoutedEventHandler(datagridTerms_EditEnded));

            // Payment methods
            tabPayMethods = AddContentTab("Payment Methods", out body, out toolBar);
            btnexportPayMethods = AddToolButton(toolBar, "Export", btnexportPayMethods_Click);
            buttonPrintPayMethods = AddToolButton(toolBar, "Print", button_PrintGrid);
            label23 = AddToolLabel(toolBar, "Payment Methods");
            buttonAddPayMethod = AddToolButton(toolBar, "Add", buttonPayMethod_Click);
            buttonDelPayMethod = AddToolButton(toolBar, "Delete", buttonDelPayMethod_Click);
            datagridPayMethod = AddDataGrid(body);
            datagridPayMethod.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndingEvent, new Xceed.Wpf.DataGrid.CancelRoutedEventHandler(datagridsMain_EditEnding));
            datagridPayMethod.AddHandler(Xceed.Wpf.DataGrid.Cell.EditEndedEvent, new RoutedEventHandler(datagridPayMethod_EditEnded));

            // Purchases
            tabPurchases = AddContentTab("Purchases", out body, out toolBar, nameof(tabPurchases));
            dataGridPurchases = AddDataGrid(body);
            dataGridPurchases.MouseDoubleClick += dataGridPurchases_MouseDoubleClick;
            buttonExportPO = AddToolButton(toolBar, "Export", buttonExportPurchase);
            buttonPrintPurchases = AddToolButton(toolBar, "Print", button_PrintGrid);
            label2 = AddToolLabel(toolBar, "Purchases");
            dateRangePurchase = new UserControl1();
            dateRangePurchase.DateRangeChanged += dateRangePurchase_SelectedDateChanged;
            toolBar.Children.Add(dateRangePurchase);
            buttonRefreshPO = AddToolButton(toolBar, "Refresh", buttonRefreshPO_Click);
            buttonDelPurchase = AddToolButton(toolBar, "Delete", buttonDelPurchase_Click);
            buttonEditPurchase = AddToolButton(toolBar, "Edit", buttonEditPurchase_Click);
            buttonCopyPur = AddToolButton(toolBar, "Copy", dataGridPurchase_Copy);
            buttonPastePur = AddToolButton(toolBar, "Paste", dataGridPurchase_Paste);

            // Payroll
            tabPayroll = AddContentTab("Payroll", out body, out toolBar, nameof(tabPayroll));
            Grid payrollGrid = new Grid();
            payrollGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            payrollGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            Grid.SetRow(payrollGrid, 1);
            body.Children.Add(payrollGrid);
            datagridPaycycles = new Xceed.Wpf.DataGrid.DataGridControl();
            datagridPaycycles.SelectionChanged += datagridPaycycles_SelectionChanged;
            payrollGrid.Children.Add(datagridPaycycles);
            dataGridPayslips = new Xceed.Wpf.DataGrid.DataGridControl();
            dataGridPayslips.MouseDoubleClick += datagridSlips_DoubleClick;
            Grid.SetColumn(dataGridPayslips, 1);
            payrollGrid.Children.Add(dataGridPayslips);

            PopupCycle = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };
            StackPanel cyclePanel = new StackPanel { Margin = new Thickness(6) };
            dateStartCycle = new DatePicker();
            cyclePanel.Children.Add(dateStartCycle);
            cbCycleType = new ComboBox();
            cbCycleType.Items.Add(new ComboBoxItem { Content = "Weekly" });
            cbCycleType.Items.Add(new ComboBoxItem { Content = "Fortnightly" });
            cbCycleType.Items.Add(new ComboBoxItem { Content = "Monthly" });
            cyclePanel.Children.Add(cbCycleType);
            StackPanel cycleButtons = new StackPanel { Orientation = Orientation.Horizontal };
            buttonAddCycle = AddToolButton(cycleButtons, "Add", buttonAddCycle_Click);
            buttonCancelCycle = AddToolButton(cycleButtons, "Cancel", buttonCancel_Click);
            cyclePanel.Children.Add(cycleButtons);
            PopupCycle.Child = new Border
            {
                Background = System.Windows.SystemColors.ControlBrush,
                BorderBrush = System.Windows.SystemColors.ActiveBorderBrush,
                BorderThickness = new Thickness(1),
                Child = cyclePanel
            };
            toolBar.Children.Add(PopupCycle);

            btnCyclePopup = AddToolButton(toolBar, "New Cycle", btnPopup_Click);
            PopupCycle.PlacementTarget = btnCyclePopup;
            buttonDeleteCycle = AddToolButton(toolBar, "Delete Cycle", buttonDeleteCycle_Click);
            buttonPay = AddToolButton(toolBar, "Pay", buttonPay_Click);
            buttonUnPay = AddToolButton(toolBar, "Unpay", buttonUnPay_Click);
            buttonPrint = AddToolButton(toolBar, "Print", buttonPrint_Click_1);
            buttonEmail = AddToolButton(toolBar, "Email", buttonEmail_Click);
            buttonPreview = AddToolButton(toolBar, "Preview", buttonPreview_Click);
            buttonEdit = AddToolButton(toolBar, "Edit", buttonEdit_Click);
            dateRangePayCycles = new UserControl1();
            dateRangePayCycles.DateRangeChanged += dateRangePaycycle_SelectedChanged;
            toolBar.Children.Add(dateRangePayCycles);
            buttonRefreshPayCycles = AddToolButton(toolBar, "Refresh", buttonRefreshPayCycles_Click);
            label16 = AddToolLabel(toolBar, "Payslips");
            buttonDelPayslip = AddToolButton(toolBar, "Delete Payslip", buttonDelPayslip_Click);

            // Company
            Grid companyGrid = new Grid { Margin = new Thickness(8) };
            companyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            companyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            label3 = new Label { Content = "Company Name:" };
            textBox1 = new TextBox();
            AddCompanyField(companyGrid, label3, textBox1, "companyName");
            label4 = new Label { Content = "ABN:" };
            textBox2 = new TextBox();
            AddCompanyField(companyGrid, label4, textBox2, "companyABN");
            label5 = new Label { Content = "Address:" };
            textBox3 = new TextBox();
            AddCompanyField(companyGrid, label5, textBox3, "companyAddress1");
            label25 = new Label { Content = "" };
            textBox4 = new TextBox();
            AddCompanyField(companyGrid, label25, textBox4, "companyAddress2");
            label6 = new Label { Content = "City:" };
            textBox5 = new TextBox();
            AddCompanyField(companyGrid, label6, textBox5, "companyCity");
            label7 = new Label { Content = "State:" };
            textBox6 = new TextBox();
            AddCompanyField(companyGrid, label7, textBox6, "companyState");
            label8 = new Label { Content = "Country:" };
            textBox8 = new TextBox();
            AddCompanyField(companyGrid, label8, textBox8, "companyCountry");
            label9 = new Label { Content = "Post Code:" };
            textBox7 = new TextBox();
            AddCompanyField(companyGrid, label9, textBox7, "companyPostCode");
            label10 = new Label { Content = "Phone:" };
            textBox9 = new TextBox();
            AddCompanyField(companyGrid, label10, textBox9, "phoneNumber");
            label11 = new Label { Content = "Fax:" };
            textBox10 = new TextBox();
            AddCompanyField(companyGrid, label11, textBox10, "faxNumber");
            label12 = new Label { Content = "Email:" };
            textBox11 = new TextBox();
            AddCompanyField(companyGrid, label12, textBox11, "emailAddress");
            label13 = new Label { Content = "Web Site:" };
            textBox12 = new TextBox();
            AddCompanyField(companyGrid, label13, textBox12, "webSite");
            label24 = new Label { Content = "Company File:" };
            textBox13 = new TextBox { IsReadOnly = true };
            AddCompanyField(companyGrid, label24, textBox13, "FileName");
            applyButton = new Button { Content = "Apply", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            applyButton.Click += applycompany_Click;
            companyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(applyButton, companyGrid.RowDefinitions.Count - 1);
            Grid.SetColumn(applyButton, 1);
            companyGrid.Children.Add(applyButton);
            tabCompany = new TabItem { Header = "Company", Content = new ScrollViewer { Content = companyGrid } };
            mainTabControl.Items.Add(tabCompany);
        }

        /// <summary>
        /// Appends to the end of mainRibbon, so ribbon order follows the call order. It needs
        /// mainRibbon to be set first.
        /// </summary>
        RibbonTab AddRibbonTab(string header)
        {
            RibbonTab tab = new RibbonTab { Header = header };
            mainRibbon.Items.Add(tab);
            return tab;
        }

        /// <summary>
        /// Appends the group to the tab's items, so groups appear in the order they are added.
        /// </summary>
        static RibbonGroup AddRibbonGroup(RibbonTab tab, string header)
        {
            RibbonGroup group = new RibbonGroup { Header = header };
            tab.Items.Add(group);
            return group;
        }

        /// <summary>
        /// Every button gets exactly one click handler. The name defaults to empty, and only the
        /// View Ledger buttons pass a name.
        /// </summary>
        static RibbonButton AddRibbonButton(RibbonGroup group, string label, RoutedEventHandler click, string name = "")
        {
            RibbonButton button = new RibbonButton { Label = label, Name = name };
            button.Click += click;
            group.Items.Add(button);
            return button;
        }

        /// <summary>
        /// Items appear in the application menu in call order, and each item gets a single click
        /// handler.
        /// </summary>
        static void AddMenuItem(RibbonApplicationMenu menu, string header, RoutedEventHandler click)
        {
            RibbonApplicationMenuItem item = new RibbonApplicationMenuItem { Header = header };
            item.Click += click;
            menu.Items.Add(item);
        }

        /// <summary>
        /// Each call builds a new search box and Advanced button wired to the same handlers as the
        /// Sales tab's copies. Bank, Books and Purchase pass true to add a Support button, while
        /// Payroll and Billing pass false.
        /// </summary>
        void AddSearchGroup(RibbonTab tab, bool withSupport)
        {
            RibbonGroup group = AddRibbonGroup(tab, "Search");
            UIControls.SearchTextBox search = new UIControls.SearchTextBox();
            search.Search += searchButton_Click;
            group.Items.Add(search);
            Button advanced = new Button { Content = "Advanced" };
            advanced.Click += AdvsearchButton_Click;
            group.Items.Add(advanced);
            if (withSupport)
                AddRibbonButton(group, "Support", buttonSupport_Click);
        }

        /// <summary>
        /// Row 0 holds the toolbar at its natural height, and row 1 is left for the main content.
        /// The toolbar stays in row 0 by default, so callers must put their content in row 1, as
        /// AddDataGrid and the accounts and payroll inner grids do. The name defaults to empty, and
        /// only Ledger, Register, Invoices, Purchases and Payroll are given names.
        /// </summary>
        TabItem AddContentTab(string header, out Grid body, out StackPanel toolBar, string name = "")
        {
            body = new Grid();
            body.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            body.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            toolBar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            body.Children.Add(toolBar);
            TabItem tab = new TabItem { Header = header, Content = body, Name = name };
            mainTabControl.Items.Add(tab);
            return tab;
        }

        /// <summary>
        /// Accepts any Panel, so it serves both the tab toolbars and the horizontal button row
        /// inside the pay cycle popup.
        /// </summary>
        static Button AddToolButton(Panel panel, string content, RoutedEventHandler click)
        {
            Button button = new Button { Content = content, Margin = new Thickness(2), Padding = new Thickness(6, 2, 6, 2) };
            button.Click += click;
            panel.Children.Add(button);
            return button;
        }

        /// <summary>
        /// Centred vertically so its text lines up with the toolbar buttons beside it.
        /// </summary>
        static Label AddToolLabel(Panel panel, string content)
        {
            Label label = new Label { Content = content, VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(label);
            return label;
        }

        /// <summary>
        /// Placed in row 1 of the body, under the toolbar that AddContentTab put in row 0.
        /// </summary>
        static Xceed.Wpf.DataGrid.DataGridControl AddDataGrid(Grid body)
        {
            Xceed.Wpf.DataGrid.DataGridControl grid = new Xceed.Wpf.DataGrid.DataGridControl();
            Grid.SetRow(grid, 1);
            body.Children.Add(grid);
            return grid;
        }

        /// <summary>
        /// Items appear in the context menu in call order, and each item gets a single click
        /// handler.
        /// </summary>
        static void AddContextMenuItem(ContextMenu menu, string header, RoutedEventHandler click)
        {
            MenuItem item = new MenuItem { Header = header };
            item.Click += click;
            menu.Items.Add(item);
        }

        /// <summary>
        /// FindResource throws if companyInfoKey is not defined, so the application resources must
        /// hold it before the window is built. The binding has no Mode set, so it uses
        /// TextBox.Text's default two-way binding, which updates the source when the box loses
        /// focus.
        /// </summary>
        static void AddCompanyField(Grid grid, Label label, TextBox textBox, string path)
        {
            // Bound to the open company (the companyInfoKey resource) that Apply saves.
            textBox.SetBinding(TextBox.TextProperty, new System.Windows.Data.Binding(path) { Source = Application.Current.FindResource("companyInfoKey") });
            // The row index is read before the new definition is added, so the first call uses row
            // 0, the second row 1, and so on. The label stays in column 0 by default.
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(label, row);
            Grid.SetRow(textBox, row);
            Grid.SetColumn(textBox, 1);
            textBox.Margin = new Thickness(2);
            grid.Children.Add(label);
            grid.Children.Add(textBox);
        }
    }
}
