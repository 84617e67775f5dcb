namespace AccountingProject {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    public sealed class Main : global::System.Configuration.ApplicationSettingsBase {
        
        private static Main defaultInstance = ((Main)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Main())));
        
        public Main() {
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        public static Main Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("empty")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LastOpenedFile {
            get {
                return ((string)(this["LastOpenedFile"]));
            }
            set {
                this["LastOpenedFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("empty")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DataGridTheme {
            get {
                return ((string)(this["DataGridTheme"]));
            }
            set {
                this["DataGridTheme"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Cheque Account")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DefaultCheque {
            get {
                return ((string)(this["DefaultCheque"]));
            }
            set {
                this["DefaultCheque"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EFTPOS")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DefaultPayMethod {
            get {
                return ((string)(this["DefaultPayMethod"]));
            }
            set {
                this["DefaultPayMethod"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Superannuation")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbSuperFund {
            get {
                return ((string)(this["cbSuperFund"]));
            }
            set {
                this["cbSuperFund"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wages")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbSalary {
            get {
                return ((string)(this["cbSalary"]));
            }
            set {
                this["cbSalary"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Accounts Receivable")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbReceivable {
            get {
                return ((string)(this["cbReceivable"]));
            }
            set {
                this["cbReceivable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Accounts Payable")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPayable {
            get {
                return ((string)(this["cbPayable"]));
            }
            set {
                this["cbPayable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PAYG Payable")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPAYGPayable {
            get {
                return ((string)(this["cbPAYGPayable"]));
            }
            set {
                this["cbPAYGPayable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Super Payable")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbSuperPayable {
            get {
                return ((string)(this["cbSuperPayable"]));
            }
            set {
                this["cbSuperPayable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GSTPaid")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbGSTPaid {
            get {
                return ((string)(this["cbGSTPaid"]));
            }
            set {
                this["cbGSTPaid"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GSTCollected")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbGSTCollected {
            get {
                return ((string)(this["cbGSTCollected"]));
            }
            set {
                this["cbGSTCollected"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("smtp.host.com.au")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SMTPhost {
            get {
                return ((string)(this["SMTPhost"]));
            }
            set {
                this["SMTPhost"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("email@domainname.com.au")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SMTPusername {
            get {
                return ((string)(this["SMTPusername"]));
            }
            set {
                this["SMTPusername"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("password")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SMTPpassword {
            get {
                return ((string)(this["SMTPpassword"]));
            }
            set {
                this["SMTPpassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SMTPport {
            get {
                return ((string)(this["SMTPport"]));
            }
            set {
                this["SMTPport"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ETF Batch Account")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbEFTBatch {
            get {
                return ((string)(this["cbEFTBatch"]));
            }
            set {
                this["cbEFTBatch"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ETFBank {
            get {
                return ((string)(this["ETFBank"]));
            }
            set {
                this["ETFBank"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ETFBSB {
            get {
                return ((string)(this["ETFBSB"]));
            }
            set {
                this["ETFBSB"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ETFAccount {
            get {
                return ((string)(this["ETFAccount"]));
            }
            set {
                this["ETFAccount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ETFAPCA {
            get {
                return ((string)(this["ETFAPCA"]));
            }
            set {
                this["ETFAPCA"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MS")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DocumentEmail {
            get {
                return ((string)(this["DocumentEmail"]));
            }
            set {
                this["DocumentEmail"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool MsgHideDupAccount {
            get {
                return ((bool)(this["MsgHideDupAccount"]));
            }
            set {
                this["MsgHideDupAccount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipInvoice {
            get {
                return ((bool)(this["screentipInvoice"]));
            }
            set {
                this["screentipInvoice"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipPayment {
            get {
                return ((bool)(this["screentipPayment"]));
            }
            set {
                this["screentipPayment"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipExpense {
            get {
                return ((bool)(this["screentipExpense"]));
            }
            set {
                this["screentipExpense"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipReceipt {
            get {
                return ((bool)(this["screentipReceipt"]));
            }
            set {
                this["screentipReceipt"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipPurchase {
            get {
                return ((bool)(this["screentipPurchase"]));
            }
            set {
                this["screentipPurchase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipPaySupplier {
            get {
                return ((bool)(this["screentipPaySupplier"]));
            }
            set {
                this["screentipPaySupplier"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipQuote {
            get {
                return ((bool)(this["screentipQuote"]));
            }
            set {
                this["screentipQuote"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipStatement {
            get {
                return ((bool)(this["screentipStatement"]));
            }
            set {
                this["screentipStatement"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipETF {
            get {
                return ((bool)(this["screentipETF"]));
            }
            set {
                this["screentipETF"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipQIF {
            get {
                return ((bool)(this["screentipQIF"]));
            }
            set {
                this["screentipQIF"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipLedger {
            get {
                return ((bool)(this["screentipLedger"]));
            }
            set {
                this["screentipLedger"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipTimesheet {
            get {
                return ((bool)(this["screentipTimesheet"]));
            }
            set {
                this["screentipTimesheet"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipTimeBilling {
            get {
                return ((bool)(this["screentipTimeBilling"]));
            }
            set {
                this["screentipTimeBilling"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipTransfer {
            get {
                return ((bool)(this["screentipTransfer"]));
            }
            set {
                this["screentipTransfer"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipAccounts {
            get {
                return ((bool)(this["screentipAccounts"]));
            }
            set {
                this["screentipAccounts"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipItems {
            get {
                return ((bool)(this["screentipItems"]));
            }
            set {
                this["screentipItems"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipPayroll {
            get {
                return ((bool)(this["screentipPayroll"]));
            }
            set {
                this["screentipPayroll"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool gridfontOverride {
            get {
                return ((bool)(this["gridfontOverride"]));
            }
            set {
                this["gridfontOverride"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string gridfontFamily {
            get {
                return ((string)(this["gridfontFamily"]));
            }
            set {
                this["gridfontFamily"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double gridfontSize {
            get {
                return ((double)(this["gridfontSize"]));
            }
            set {
                this["gridfontSize"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool gridfontBold {
            get {
                return ((bool)(this["gridfontBold"]));
            }
            set {
                this["gridfontBold"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipPayPalReg {
            get {
                return ((bool)(this["screentipPayPalReg"]));
            }
            set {
                this["screentipPayPalReg"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string paypalUsername {
            get {
                return ((string)(this["paypalUsername"]));
            }
            set {
                this["paypalUsername"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string paypalPassword {
            get {
                return ((string)(this["paypalPassword"]));
            }
            set {
                this["paypalPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string paypalSignature {
            get {
                return ((string)(this["paypalSignature"]));
            }
            set {
                this["paypalSignature"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("empty")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TemplatesFolder {
            get {
                return ((string)(this["TemplatesFolder"]));
            }
            set {
                this["TemplatesFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Pay-Slip-template.docx")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PaySlipTemlate {
            get {
                return ((string)(this["PaySlipTemlate"]));
            }
            set {
                this["PaySlipTemlate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Statement-template.docx")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StatementTemplate {
            get {
                return ((string)(this["StatementTemplate"]));
            }
            set {
                this["StatementTemplate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CostOfSales")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbCostOfSales {
            get {
                return ((string)(this["cbCostOfSales"]));
            }
            set {
                this["cbCostOfSales"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sales")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPsales {
            get {
                return ((string)(this["cbPPsales"]));
            }
            set {
                this["cbPPsales"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Supplies")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPpurchase {
            get {
                return ((string)(this["cbPPpurchase"]));
            }
            set {
                this["cbPPpurchase"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fees")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPfees {
            get {
                return ((string)(this["cbPPfees"]));
            }
            set {
                this["cbPPfees"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PayPal")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPaccount {
            get {
                return ((string)(this["cbPPaccount"]));
            }
            set {
                this["cbPPaccount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PayPal")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPpaymethod {
            get {
                return ((string)(this["cbPPpaymethod"]));
            }
            set {
                this["cbPPpaymethod"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GST")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPGST {
            get {
                return ((string)(this["cbPPGST"]));
            }
            set {
                this["cbPPGST"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("INP")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPNonGST {
            get {
                return ((string)(this["cbPPNonGST"]));
            }
            set {
                this["cbPPNonGST"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbPPSupplier {
            get {
                return ((string)(this["cbPPSupplier"]));
            }
            set {
                this["cbPPSupplier"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool UpdateRequired {
            get {
                return ((bool)(this["UpdateRequired"]));
            }
            set {
                this["UpdateRequired"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LastQIFFolder {
            get {
                return ((string)(this["LastQIFFolder"]));
            }
            set {
                this["LastQIFFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.DateTime LastQIFTime {
            get {
                return ((global::System.DateTime)(this["LastQIFTime"]));
            }
            set {
                this["LastQIFTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string dradatixLastFile {
            get {
                return ((string)(this["dradatixLastFile"]));
            }
            set {
                this["dradatixLastFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string dradatixLastABN {
            get {
                return ((string)(this["dradatixLastABN"]));
            }
            set {
                this["dradatixLastABN"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string dradatixLastPassword {
            get {
                return ((string)(this["dradatixLastPassword"]));
            }
            set {
                this["dradatixLastPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("37.5")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public decimal HoursInWeek {
            get {
                return ((decimal)(this["HoursInWeek"]));
            }
            set {
                this["HoursInWeek"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Retained Earnings")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbRetainedEarnings {
            get {
                return ((string)(this["cbRetainedEarnings"]));
            }
            set {
                this["cbRetainedEarnings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Retained Earnings B/F")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string cbRetainedEarningsBF {
            get {
                return ((string)(this["cbRetainedEarningsBF"]));
            }
            set {
                this["cbRetainedEarningsBF"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("7 days")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DefaultTerms {
            get {
                return ((string)(this["DefaultTerms"]));
            }
            set {
                this["DefaultTerms"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("This form was generated by Nominal Accounting Software http://www.ledger-software.example")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DefaultMailMessage {
            get {
                return ((string)(this["DefaultMailMessage"]));
            }
            set {
                this["DefaultMailMessage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SMTPSSL {
            get {
                return ((bool)(this["SMTPSSL"]));
            }
            set {
                this["SMTPSSL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool screentipApplyCredit {
            get {
                return ((bool)(this["screentipApplyCredit"]));
            }
            set {
                this["screentipApplyCredit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList {
            get {
                return ((bool)(this["showTaskList"]));
            }
            set {
                this["showTaskList"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList1 {
            get {
                return ((bool)(this["showTaskList1"]));
            }
            set {
                this["showTaskList1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList2 {
            get {
                return ((bool)(this["showTaskList2"]));
            }
            set {
                this["showTaskList2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList3 {
            get {
                return ((bool)(this["showTaskList3"]));
            }
            set {
                this["showTaskList3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList4 {
            get {
                return ((bool)(this["showTaskList4"]));
            }
            set {
                this["showTaskList4"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList5 {
            get {
                return ((bool)(this["showTaskList5"]));
            }
            set {
                this["showTaskList5"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList6 {
            get {
                return ((bool)(this["showTaskList6"]));
            }
            set {
                this["showTaskList6"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList7 {
            get {
                return ((bool)(this["showTaskList7"]));
            }
            set {
                this["showTaskList7"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool showTaskList8 {
            get {
                return ((bool)(this["showTaskList8"]));
            }
            set {
                this["showTaskList8"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GoogleUsername {
            get {
                return ((string)(this["GoogleUsername"]));
            }
            set {
                this["GoogleUsername"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string GooglePassword {
            get {
                return ((string)(this["GooglePassword"]));
            }
            set {
                this["GooglePassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("GST")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DefaultTaxCode {
            get {
                return ((string)(this["DefaultTaxCode"]));
            }
            set {
                this["DefaultTaxCode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabSal {
            get {
                return ((bool)(this["tabSal"]));
            }
            set {
                this["tabSal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabPur {
            get {
                return ((bool)(this["tabPur"]));
            }
            set {
                this["tabPur"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabTim {
            get {
                return ((bool)(this["tabTim"]));
            }
            set {
                this["tabTim"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabWeb {
            get {
                return ((bool)(this["tabWeb"]));
            }
            set {
                this["tabWeb"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabDradatix {
            get {
                return ((bool)(this["tabDradatix"]));
            }
            set {
                this["tabDradatix"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabPay {
            get {
                return ((bool)(this["tabPay"]));
            }
            set {
                this["tabPay"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabImp {
            get {
                return ((bool)(this["tabImp"]));
            }
            set {
                this["tabImp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool tabDas {
            get {
                return ((bool)(this["tabDas"]));
            }
            set {
                this["tabDas"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool nominalFirstUse {
            get {
                return ((bool)(this["nominalFirstUse"]));
            }
            set {
                this["nominalFirstUse"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool DocumentUseSMTP {
            get {
                return ((bool)(this["DocumentUseSMTP"]));
            }
            set {
                this["DocumentUseSMTP"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string onlineUsername {
            get {
                return ((string)(this["onlineUsername"]));
            }
            set {
                this["onlineUsername"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string onlinePassword {
            get {
                return ((string)(this["onlinePassword"]));
            }
            set {
                this["onlinePassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInvoiceAsToolTip {
            get {
                return ((bool)(this["ShowInvoiceAsToolTip"]));
            }
            set {
                this["ShowInvoiceAsToolTip"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.usage-reports.example/Support/AnonymousUsage")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UsageReportUrl {
            get {
                return ((string)(this["UsageReportUrl"]));
            }
            set {
                this["UsageReportUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://downloads.example/jdownloads/")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DownloadsUrl {
            get {
                return ((string)(this["DownloadsUrl"]));
            }
            set {
                this["DownloadsUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.registration.example/store/registerTrial.php")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TrialRegistrationUrl {
            get {
                return ((string)(this["TrialRegistrationUrl"]));
            }
            set {
                this["TrialRegistrationUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.vendor-store.example/store/validatePayment.php")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string LicencePaymentUrl {
            get {
                return ((string)(this["LicencePaymentUrl"]));
            }
            set {
                this["LicencePaymentUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://online.accounting-software.example/api/")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string OnlineApiUrl {
            get {
                return ((string)(this["OnlineApiUrl"]));
            }
            set {
                this["OnlineApiUrl"] = value;
            }
        }
    }
}
