/*
 * Edits user preferences. Values are loaded into the controls when the window opens and written
 * back when OK is pressed. Program-wide values come from Main.Default and company values from
 * Util.setting, and some entries are kept in both. The constructor fills the font-size and
 * template lists. Window_Loaded then gives each account, tax-code, pay-method and supplier box its
 * list and selects the stored value in it. OK validates three numeric fields, copies the controls
 * back, saves Main.Default and closes. A few buttons act at once: the grid theme, the screen-tip
 * toggles and the two folder pickers.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinPreferences.xaml
    /// </summary>
    public partial class WinPreferences : Window
    {
        /// <summary>
        /// Main window whose grids get themed. Only the public constructor sets it, so it stays
        /// null if the protected one is used alone, and SetThemeToAllGrids then does nothing.
        /// </summary>
        public MainWindow win;

        /// <summary>
        /// The template list is loaded before both template boxes take it as their source. The
        /// stored names are assigned through Text afterwards so they can match an entry in the
        /// fresh list.
        /// </summary>
        protected WinPreferences()
        {
            InitializeComponent();
            textBoxFontSize.ItemsSource = globalvars.fontSizes;
            globalvars.loadTemplateFiles();
            cbPaySlipTemplate.ItemsSource = globalvars.templates;
            cbPaySlipTemplate.Text = Main.Default.PaySlipTemlate;
            cbStatementTemplate.ItemsSource = globalvars.templates;
            cbStatementTemplate.Text = Main.Default.StatementTemplate;
        }

        /// <summary>
        /// Re-shows the stored grid theme name in the theme box, the same step Window_Loaded starts
        /// with.
        /// </summary>
        public void ApplyThemes()
        {
            comboBoxGridTheme.Text = Main.Default.DataGridTheme;
        }

        /// <summary>
        /// this() runs first so the controls exist before Owner is set. Parent must be a
        /// MainWindow, or the cast throws and the window is never built.
        /// </summary>
        public WinPreferences(Window parent) : this()
        {
            this.Owner = parent;
            win = (MainWindow)parent;
        }

        /// <summary>
        /// Set theme for all grids
        /// </summary>
        /// <param name="theme"></param>
        public void SetThemeToAllGrids(string theme)
        {
            // Without a main window there are no grids to reach. A null theme is still passed on
            // here when datagridFontOverride_Checked calls this.
            if (win == null) return;
            // Every grid listed gets the same theme through globalvars.setTheme. A grid on the
            // main window that is not listed here keeps its old look.
            globalvars.setTheme(theme, win.datagridLedger);
            globalvars.setTheme(theme, win.datagridAccounts);
            globalvars.setTheme(theme, win.datagridCards);
            globalvars.setTheme(theme, win.datagridInvoices);
            globalvars.setTheme(theme, win.datagridItems);
            globalvars.setTheme(theme, win.datagridPayMethod);
            globalvars.setTheme(theme, win.datagridRegister);
            globalvars.setTheme(theme, win.datagridTaxCodes);
            globalvars.setTheme(theme, win.datagridTerms);
            globalvars.setTheme(theme, win.datagridTaxCodes);
            globalvars.setTheme(theme, win.datagridTerms);
            globalvars.setTheme(theme, win.dataGridPurchases);
            globalvars.setTheme(theme, win.dataGridPayslips);
            globalvars.setTheme(theme, win.datagridPaycycles);
            globalvars.setTheme(theme, win.datagridLeaveRecord);
            globalvars.setTheme(theme, win.datagridLeaveType);
        }

        /// <summary>
        /// An empty string returns true because the loop has nothing to reject. Char.IsNumber
        /// accepts any Unicode number, not only 0-9, so a character such as '½' also passes.
        /// </summary>
        private bool AreAllValidNumericChars(String str)
        {
            foreach (Char c in str)
            {
                if (!Char.IsNumber(c)) return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the theme to the grids as soon as it is picked, before OK. Only okButton_Click
        /// stores the choice, so Cancel leaves the stored theme as it was while the grids keep the
        /// new look.
        /// </summary>
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Clearing the selection leaves SelectedItem null, and nothing is applied then.
                if (comboBoxGridTheme.SelectedItem == null) return;
                // The items must be ComboBoxItem elements holding plain text, or a cast throws and
                // the catch below shows its message.
                String theme = (String)((ComboBoxItem)comboBoxGridTheme.SelectedItem).Content;
                SetThemeToAllGrids(theme);
            }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@helpdesk.example", ex.Message);
            }
        }

        /// <summary>
        /// The eight checkbox values must be written before CommonFunctions.SetRibbonTabsVisibility
        /// is called. IsChecked.Value throws if a box is in its null, indeterminate state.
        /// </summary>
        private void SaveTabAndHideShowTabs()
        {
            Main.Default.tabSal = cbSal.IsChecked.Value;
            Main.Default.tabPur = cbPur.IsChecked.Value;
            Main.Default.tabTim = cbTim.IsChecked.Value;
            Main.Default.tabDradatix = cbDradatix.IsChecked.Value;
            Main.Default.tabPay = cbPay.IsChecked.Value;
            Main.Default.tabWeb = cbWeb.IsChecked.Value;
            Main.Default.tabDas = cbDas.IsChecked.Value;
            Main.Default.tabImp = cbImp.IsChecked.Value;
            CommonFunctions.SetRibbonTabsVisibility();
        }

        /// <summary>
        /// Three optional numeric fields are checked, and an empty field is accepted. The first
        /// failure shows a popup beside that field and returns false, so okButton_Click writes
        /// nothing. PopupDismiss first clears any earlier popup.
        /// </summary>
        private Boolean validatePreference()
        {
            Message.PopupDismiss();
            int num; decimal dec;
            // The account number is parsed as decimal, so a long digit string such as 123456789012
            // passes where int would overflow. Input such as '12.5' also passes.
            if (this.textBoxAccNumber.Text.Length > 0 && !decimal.TryParse(this.textBoxAccNumber.Text, out dec))
            {
                Message.Popup("Please enter a valid value for account number, must be numeric", textBoxAccNumber);
                return false;
            }
            // Port and APCA are parsed as int, so values above 2147483647 fail while negative
            // values such as -25 still parse.
            if (this.textBoxPort.Text.Length > 0 && !int.TryParse(this.textBoxPort.Text, out num))
            {
                Message.Popup("Please enter a valid value for port number, must be numeric", textBoxPort);
                return false;
            }
            if (this.textBoxAPCA.Text.Length > 0 && !int.TryParse(this.textBoxAPCA.Text, out num))
            {
                Message.Popup("Please enter a valid value for APCA, must be numeric", textBoxAPCA);
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validation runs before any write, so a bad field leaves every stored setting
                // untouched.
                if (!validatePreference()) return;
                //Display Prefs
                if (comboBoxGridTheme.SelectedItem != null)
                    Main.Default.DataGridTheme = (String)((ComboBoxItem)comboBoxGridTheme.SelectedItem).Content;
                // Only two values are written: 'MS' when radioMS is checked and 'OO' otherwise.
                // Window_Loaded maps anything but 'MS' back to radioOO.
                if (radioMS.IsChecked.Value)
                    Main.Default.DocumentEmail = "MS";
                else
                    Main.Default.DocumentEmail = "OO";
                if (radioSMTP.IsChecked.Value)
                    Main.Default.DocumentUseSMTP = true;
                else
                    Main.Default.DocumentUseSMTP = false;

                // Default account to for new cheque accounts
                Main.Default.DefaultCheque = (String)cbDefaultCheque.SelectedItem;
                // The default cheque account goes to both stores, but Window_Loaded restores it
                // from Main.Default only.
                Util.setting["DefaultCheque"] = (String)cbDefaultCheque.SelectedItem;

                // System account setup
                Util.setting["DefaultTaxCode"] = (String)cbDefaultTaxCode.SelectedItem;
                // SelectedItem is cast to String. A box with no selection stores null, and a
                // non-string item would throw, leaving the window open.
                Util.setting["DefaultPayMethod"] = (String)cbDefaultPay.SelectedItem;
                Util.setting["DefaultTerms"] = (String)cbDefaultTerms.SelectedItem;
                Util.setting["cbGSTCollected"] = (String)cbGSTCollected.SelectedItem;
                Util.setting["cbGSTPaid"] = (String)cbGSTPaid.SelectedItem;
                Util.setting["cbPayable"] = (String)cbPayable.SelectedItem;
                Util.setting["cbPAYGPayable"] = (String)cbPAYGPayable.SelectedItem;
                Util.setting["cbReceivable"] = (String)cbReceivable.SelectedItem;
                Util.setting["cbSalary"] = (String)cbSalary.SelectedItem;
                Util.setting["cbSuperFund"] = (String)cbSuperFund.SelectedItem;
                Util.setting["cbSuperPayable"] = (String)cbSuperPayable.SelectedItem;
                Util.setting["cbEFTBatch"] = (String)cbEFTBatch.SelectedItem;
                Util.setting["cbCostOfSales"] = (String)cbCostOfSales.SelectedItem;
                Util.setting["cbRetainedEarnings"] = (String)cbRetainedEarnings.SelectedItem;
                Util.setting["cbRetainedEarningsBF"] = (String)cbRetainedEarningsBF.SelectedItem;

                //Email and Mailing Prefs
                Main.Default.SMTPhost = this.textBoxSMTP.Text;
                Main.Default.SMTPusername = this.textBoxUsername.Text;
                Main.Default.SMTPpassword = this.textBoxPassword.Password;
                // The port is stored as text. validatePreference has rejected non-integer input,
                // but an empty port is still saved.
                Main.Default.SMTPport = this.textBoxPort.Text;
                Main.Default.SMTPSSL = cbSMTPSSL.IsChecked.Value;
                Main.Default.DefaultMailMessage = this.textBoxDefaultEmail.Text;

                //ETF Prefs
                Main.Default.ETFBank = this.textBoxBank.Text;
                Main.Default.ETFBSB = this.textBoxBSB.Text;
                Main.Default.ETFAccount = this.textBoxAccNumber.Text;
                Main.Default.ETFAPCA = this.textBoxAPCA.Text;

                //Data Grids
                if (!datagridFontOverride.IsChecked.Value && Main.Default.gridfontOverride)
                    Message.Show("Please note Nominal will need to be restarted to revert to the default data grids fonts", "");
                // Called directly with null arguments so the font controls are copied into
                // Main.Default before Save. It re-themes grids only when the override is on, which
                // is why switching it off needs the restart warned of above.
                datagridFontOverride_Checked(null, null);
                Main.Default.ShowInvoiceAsToolTip = ShowInvoiceAsToolTip.IsChecked.Value;

                // Stored as 'True' or 'False' from bool.ToString. Window_Loaded reads it with
                // Convert.ToBoolean, which accepts either.
                Util.setting["AutoOpenOnSave"] = AutoOpenOnSave.IsChecked.Value.ToString();

                //PayPal Preferences
                Main.Default.paypalPassword = textBoxPPpassword.Password;
                // Each PayPal field goes to one store here and to the other in the block below.
                // Window_Loaded reads NonGST, Fees, Sales and PayMethod from Main.Default and the
                // other four from Util.setting, so both writes must stay in step.
                Main.Default.paypalUsername = textBoxPPusername.Text;
                Main.Default.paypalSignature = textBoxPPsignature.Text;
                // The PayPal boxes are read through Text rather than SelectedItem, so whatever
                // text the box shows is saved even when it matches no list entry.
                Main.Default.cbPPsales = cbPPSales.Text;
                Util.setting["cbPPpurchase"] = cbPPPurchase.Text;
                Main.Default.cbPPfees = cbPPFees.Text;
                Util.setting["cbPPaccount"] = cbPPAccount.Text;
                Main.Default.cbPPpaymethod = cbPPPayMethod.Text;
                Util.setting["cbPPGST"] = cbPPGST.Text;
                Main.Default.cbPPNonGST = cbPPNonGST.Text;
                Util.setting["cbPPSupplier"] = cbPPSupplier.Text;
                // The web imports read each of these from the company settings or the program
                // settings, so both hold the same choice.
                Util.setting["cbPPsales"] = cbPPSales.Text;
                Main.Default.cbPPpurchase = cbPPPurchase.Text;
                Util.setting["cbPPfees"] = cbPPFees.Text;
                Main.Default.cbPPaccount = cbPPAccount.Text;
                Util.setting["cbPPpaymethod"] = cbPPPayMethod.Text;
                Main.Default.cbPPGST = cbPPGST.Text;
                Util.setting["cbPPNonGST"] = cbPPNonGST.Text;
                Main.Default.cbPPSupplier = cbPPSupplier.Text;

                // A template box with nothing selected saves null in place of the name the
                // constructor showed.
                Main.Default.PaySlipTemlate = (String)cbPaySlipTemplate.SelectedItem;
                Main.Default.StatementTemplate = (String)cbStatementTemplate.SelectedItem;

                Main.Default.GoogleUsername = txtGoogleUsername.Text;
                Main.Default.GooglePassword = txtGooglePassword.Password;

                // The tab values are written before the Save below, so the ribbon update and the
                // saved values agree.
                SaveTabAndHideShowTabs();

                // Close runs only if Save returns normally. On an exception the window stays open,
                // while the values already copied into Main.Default stay in memory.
                Main.Default.Save();     
                Close();
            }
            catch (Exception ex)
            {
                Message.Show("Error while clicking saving preferences", ex.Message);
            }
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each box gets its list before its stored value is looked up with Items.IndexOf, because
        /// a lookup in an empty list finds nothing. A value that is not in the list gives -1, which
        /// leaves the box with no selection. Any exception jumps to the catch and leaves every
        /// later control unfilled.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The theme is set first, so it still shows if a later step throws.
                comboBoxGridTheme.Text = Main.Default.DataGridTheme;
                // Account options
                cbDefaultCheque.ItemsSource = globalvars.getAccountCheque();
                // System account options
                cbDefaultTaxCode.ItemsSource = globalvars.getTaxCodes();
                cbDefaultPay.ItemsSource = globalvars.getPayMethods();
                cbDefaultTerms.ItemsSource = globalvars.getTerms();
                cbSuperPayable.ItemsSource = globalvars.getAccountDetails();
                cbSuperFund.ItemsSource = globalvars.getAccountDetails();
                cbSalary.ItemsSource = globalvars.getAccountDetails();
                cbReceivable.ItemsSource = globalvars.getAccountDetails();
                cbPayable.ItemsSource = globalvars.getAccountDetails();
                cbGSTPaid.ItemsSource = globalvars.getAccountDetails();
                cbGSTCollected.ItemsSource = globalvars.getAccountDetails();
                cbPAYGPayable.ItemsSource = globalvars.getAccountDetails();
                cbEFTBatch.ItemsSource = globalvars.getAccountCheque();
                cbCostOfSales.ItemsSource = globalvars.getAccountDetails();
                cbRetainedEarnings.ItemsSource = globalvars.getAccountDetails();
                cbRetainedEarningsBF.ItemsSource = globalvars.getAccountDetails();

                // Account Prefs
                cbDefaultCheque.SelectedIndex = cbDefaultCheque.Items.IndexOf(Main.Default.DefaultCheque);
                // System Prefs
                cbDefaultTaxCode.SelectedIndex = cbDefaultTaxCode.Items.IndexOf(Util.setting["DefaultTaxCode"]);
                // IndexOf compares with Equals, so a stored name that differs from the list entry
                // only in letter case is not found and the box starts empty.
                cbDefaultPay.SelectedIndex = cbDefaultPay.Items.IndexOf(Util.setting["DefaultPayMethod"]);
                cbDefaultTerms.SelectedIndex = cbDefaultTerms.Items.IndexOf(Util.setting["DefaultTerms"]);
                cbSuperPayable.SelectedIndex = cbSuperPayable.Items.IndexOf(Util.setting["cbSuperPayable"]);
                cbSuperFund.SelectedIndex = cbSuperFund.Items.IndexOf(Util.setting["cbSuperFund"]);
                cbSalary.SelectedIndex = cbSalary.Items.IndexOf(Util.setting["cbSalary"]);
                cbReceivable.SelectedIndex = cbReceivable.Items.IndexOf(Util.setting["cbReceivable"]);
                cbPayable.SelectedIndex = cbPayable.Items.IndexOf(Util.setting["cbPayable"]);
                cbGSTPaid.SelectedIndex = cbGSTPaid.Items.IndexOf(Util.setting["cbGSTPaid"]);
                cbGSTCollected.SelectedIndex = cbGSTCollected.Items.IndexOf(Util.setting["cbGSTCollected"]);
                cbPAYGPayable.SelectedIndex = cbPAYGPayable.Items.IndexOf(Util.setting["cbPAYGPayable"]);
                cbEFTBatch.SelectedIndex = cbEFTBatch.Items.IndexOf(Util.setting["cbEFTBatch"]);
                cbCostOfSales.SelectedIndex = cbCostOfSales.Items.IndexOf(Util.setting["cbCostOfSales"]);
                cbRetainedEarnings.SelectedIndex = cbRetainedEarnings.Items.IndexOf(Util.setting["cbRetainedEarnings"]);
                cbRetainedEarningsBF.SelectedIndex = cbRetainedEarningsBF.Items.IndexOf(Util.setting["cbRetainedEarningsBF"]);



                //Email and Mailing
                textBoxSMTP.Text = Main.Default.SMTPhost;
                textBoxUsername.Text = Main.Default.SMTPusername;
                textBoxPassword.Password = Main.Default.SMTPpassword;
                textBoxPort.Text = Main.Default.SMTPport;
                cbSMTPSSL.IsChecked = Main.Default.SMTPSSL;
                textBoxDefaultEmail.Text = Main.Default.DefaultMailMessage;

                //ETF
                textBoxBank.Text = Main.Default.ETFBank;
                textBoxBSB.Text = Main.Default.ETFBSB;
                textBoxAccNumber.Text = Main.Default.ETFAccount;
                textBoxAPCA.Text = Main.Default.ETFAPCA;

                // Any other stored value, including null or empty, selects radioOO.
                if (Main.Default.DocumentEmail == "MS")
                    radioMS.IsChecked = true;
                else
                    radioOO.IsChecked = true;

                if (Main.Default.DocumentUseSMTP) radioSMTP.IsChecked = true;
                else radioOutlook.IsChecked = true;

                ShowInvoiceAsToolTip.IsChecked = Main.Default.ShowInvoiceAsToolTip;

                // Nothing stored becomes 'true', so the option starts checked for a company with
                // no saved value.
                if (String.IsNullOrEmpty(Util.setting["AutoOpenOnSave"]))
                    Util.setting["AutoOpenOnSave"] = "true";

                // A value that Convert.ToBoolean cannot parse, such as 'yes', throws a
                // FormatException. The load then stops here, and the grid, PayPal, general and tab
                // controls stay unfilled.
                AutoOpenOnSave.IsChecked = Convert.ToBoolean(Util.setting["AutoOpenOnSave"]);

                // Grids                                                                                                                                                                                
                datagridFontBold.IsChecked = Main.Default.gridfontBold;
                comboBoxFont.Text = Main.Default.gridfontFamily;
                textBoxFontSize.Text = Main.Default.gridfontSize.ToString();
                datagridFontOverride.IsChecked = Main.Default.gridfontOverride;



                //PayPal Preferences
                textBoxPPpassword.Password = Main.Default.paypalPassword;
                textBoxPPusername.Text = Main.Default.paypalUsername;
                textBoxPPsignature.Text = Main.Default.paypalSignature;
                cbPPNonGST.ItemsSource = globalvars.getTaxCodes();
                cbPPGST.ItemsSource = globalvars.getTaxCodes();
                cbPPAccount.ItemsSource = globalvars.getAccountCheque();
                cbPPFees.ItemsSource = globalvars.getAccountDetails();
                cbPPSales.ItemsSource = globalvars.getAccountDetails();
                cbPPPurchase.ItemsSource = globalvars.getAccountDetails();
                cbPPPayMethod.ItemsSource = globalvars.getPayMethods();
                cbPPSupplier.ItemsSource = globalvars.getSupplier();

                // Each selection follows its own list assignment above. The store read for each
                // field matches the first of its two writes in okButton_Click, for example Sales
                // from Main.Default and Purchase from Util.setting.
                cbPPNonGST.SelectedIndex = cbPPNonGST.Items.IndexOf(Main.Default.cbPPNonGST);
                cbPPGST.SelectedIndex = cbPPGST.Items.IndexOf(Util.setting["cbPPGST"]);
                cbPPAccount.SelectedIndex = cbPPAccount.Items.IndexOf(Util.setting["cbPPaccount"]);
                cbPPFees.SelectedIndex = cbPPFees.Items.IndexOf(Main.Default.cbPPfees);
                cbPPSales.SelectedIndex = cbPPSales.Items.IndexOf(Main.Default.cbPPsales);
                cbPPPurchase.SelectedIndex = cbPPPurchase.Items.IndexOf(Util.setting["cbPPpurchase"]);
                cbPPPayMethod.SelectedIndex = cbPPPayMethod.Items.IndexOf(Main.Default.cbPPpaymethod);
                cbPPSupplier.SelectedIndex = cbPPSupplier.Items.IndexOf(Util.setting["cbPPSupplier"]);

                //General
                txtGoogleUsername.Text = Main.Default.GoogleUsername;
                txtGooglePassword.Password = Main.Default.GooglePassword;

                //Tabs
                //Billing    1
                if (!((MainWindow)Application.Current.MainWindow).ribbonSales.IsEnabled)
                    this.cbSal.Visibility = Visibility.Hidden;
                //Expenses  2
                if (!((MainWindow)Application.Current.MainWindow).ribbonPurchase.IsEnabled)
                    this.cbPur.Visibility = Visibility.Hidden;
                //Payroll
                if (!((MainWindow)Application.Current.MainWindow).ribbonPayroll.IsEnabled)
                    this.cbPay.Visibility = Visibility.Hidden;
                //Time Billing    3
                if (!((MainWindow)Application.Current.MainWindow).ribbonBilling.IsEnabled)
                    this.cbTim.Visibility = Visibility.Hidden;
                //Web
                if (!((MainWindow)Application.Current.MainWindow).ribbonWeb.IsEnabled)
                    this.cbWeb.Visibility = Visibility.Hidden;
                //Tax Reporting  5
                if (!((MainWindow)Application.Current.MainWindow).ribbonDRADATIX.IsEnabled)
                    this.cbDradatix.Visibility = Visibility.Hidden;
                // A tab checkbox is hidden when the main window's matching ribbon tab is disabled,
                // yet its stored value is still loaded and OK still saves it. cbDas and cbImp have
                // no such check. The main window here comes from Application.Current.MainWindow,
                // not from win, so it must be a MainWindow or the cast throws.
                cbSal.IsChecked = Main.Default.tabSal;
                cbPur.IsChecked = Main.Default.tabPur;
                cbTim.IsChecked = Main.Default.tabTim;
                cbDradatix.IsChecked = Main.Default.tabDradatix;
                cbPay.IsChecked = Main.Default.tabPay;
                cbWeb.IsChecked = Main.Default.tabWeb;
                cbDas.IsChecked = Main.Default.tabDas;
                cbImp.IsChecked = Main.Default.tabImp;
            }
            catch (Exception ex)
            {
                Message.Show("Error loading preferences", ex.Message);
            }
        }

        /// <summary>
        /// Uses the values currently typed in the form, not the saved ones, so mail settings can be
        /// tried before OK. Cancelling the address dialog sends nothing.
        /// </summary>
        private void testSMTPClick(object sender, RoutedEventArgs e)
        {
            try
            {
                WinTextDialog diag = new WinTextDialog(false);
                diag.AnswerText = "Please enter email address for test:";
                if (diag.ShowDialog() == true)
                {
                    String to = diag.ResponseText;
                    if (!to.Contains(".") || !to.Contains("@"))
                    {
                        Message.ShowInfo("Invalid email address entered");
                        return;
                    }

                    System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage(
        new System.Net.Mail.MailAddress("info@helpdesk.example"),
        new System.Net.Mail.MailAddress(to));
                    msg.Subject = "Test Message";
                    msg.Body = textBoxDefaultEmail.Text;
                    msg.BodyEncoding = System.Text.Encoding.UTF8;
                    msg.SubjectEncoding = System.Text.Encoding.UTF8;

                    // No validation runs first here, unlike on OK. Convert.ToInt32 throws on a
                    // non-numeric or empty port such as '', and the catch reports it.
                    System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(textBoxSMTP.Text, Convert.ToInt32(textBoxPort.Text));
                    client.EnableSsl = cbSMTPSSL.IsChecked.Value;
                    client.Credentials = new System.Net.NetworkCredential(textBoxUsername.Text, textBoxPassword.Password);
                    client.Send(msg);
                    // Send returning without an exception means the server accepted the message,
                    // which is all this popup confirms.
                    Message.Popup("A test email was sent to: " + to, buttonTestSMTP);
                }
            }
            catch (Exception ex)
            {
                String err = "Error while sending email (check internet connection)\n" + ex.Message;
                String errin = "";
                // SmtpClient errors can wrap the underlying cause, so the inner message is shown
                // as the second part when present.
                if (ex.InnerException != null) errin = "\n" + ex.InnerException.Message;
                Message.Show(err, errin);
            }
        }

        private void enableAllClick(object sender, RoutedEventArgs e)
        {
            commonEnableDisable(true);
        }

        private void disableAllClick(object sender, RoutedEventArgs e)
        {
            commonEnableDisable(false);
        }
        /// <summary>
        /// Turns all eighteen screen-tip flags on or off together and saves straight away, whether
        /// or not the window is later closed with OK or Cancel.
        /// </summary>
        private void commonEnableDisable(bool enable)
        {
            Main.Default.screentipAccounts = enable;
            Main.Default.screentipItems = enable;
            Main.Default.screentipTransfer = enable;
            Main.Default.screentipTimesheet = enable;
            Main.Default.screentipTimeBilling = enable;
            Main.Default.screentipLedger = enable;
            Main.Default.screentipETF = enable;
            Main.Default.screentipQIF = enable;
            Main.Default.screentipInvoice = enable;
            Main.Default.screentipQuote = enable;
            Main.Default.screentipStatement = enable;
            Main.Default.screentipPayment = enable;
            Main.Default.screentipApplyCredit = enable;
            Main.Default.screentipExpense = enable;
            Main.Default.screentipReceipt = enable;
            Main.Default.screentipPayroll = enable;
            Main.Default.screentipPurchase = enable;
            Main.Default.screentipPaySupplier = enable;
            Main.Default.Save();
        }

        /// <summary>
        /// Marks the event handled when the typed text contains any non-number character, so that
        /// text never reaches the size box. Pasted text does not pass through PreviewTextInput.
        /// </summary>
        private void textBoxFontSize_PreviewTextInput_1(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        private void btnTemplates_Click(object sender, RoutedEventArgs e)
        {

            try
            {

                // With ShowNewFolderButton off, only existing folders can be chosen. A confirmed
                // folder is saved at once, outside OK.
                System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
                fbd.Description = "Select the directory that you want to use to store templates:";
                fbd.ShowNewFolderButton = false;
                fbd.SelectedPath = Main.Default.TemplatesFolder;
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Main.Default.TemplatesFolder = fbd.SelectedPath;
                    Main.Default.Save();
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving templates", ex.Message);
            }

        }

        /// <summary>
        /// Copies bold, family, override and size into Main.Default without saving, and
        /// okButton_Click saves them afterwards. When the size text does not parse, TryParse sets
        /// size to 0 rather than keeping the 10 above, so an empty box stores 0. With the override
        /// on, grids are re-themed with a null theme.
        /// </summary>
        private void datagridFontOverride_Checked(object sender, RoutedEventArgs e)
        {
            Main.Default.gridfontBold = datagridFontBold.IsChecked.Value;
            Main.Default.gridfontFamily = comboBoxFont.Text;
            Main.Default.gridfontOverride = datagridFontOverride.IsChecked.Value;
            double size = 10;
            Double.TryParse(textBoxFontSize.Text, out size);
            Main.Default.gridfontSize = size;
            if(Main.Default.gridfontOverride)
                SetThemeToAllGrids(null);
        }

        private void btnDefaultSave_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {

                System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
                fbd.Description = "Select the directory that you want to use to save/export files:";
                fbd.ShowNewFolderButton = false;
                // An empty stored folder falls back to the user's documents folder. That fallback
                // is written before the dialog opens, so it stays stored even if the dialog is
                // cancelled.
                if (String.IsNullOrEmpty(Util.setting["DefaultSaveFolder"]))
                    Util.setting["DefaultSaveFolder"] = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                fbd.SelectedPath = Util.setting["DefaultSaveFolder"];
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Util.setting["DefaultSaveFolder"] = fbd.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving default folder", ex.Message);
            }
        }

    }
}
