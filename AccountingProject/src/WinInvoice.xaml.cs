/*
 * Drives one WPF window that creates a sale invoice, a purchase or a quote, chosen by the type
 * string passed to the constructor. The constructor builds a SaleRecord of the matching kind, puts
 * it into the "InvoiceKey" ObjectDataProvider resource, then calls prepareWin to fill the lookup
 * combos and choose a print template. Most event handlers pass their work on to that SaleRecord,
 * which the InvoiceRecord property reads back from the resource on every access. Saving runs in a
 * fixed order: commit the grid edit, check the grid's validation errors, run
 * validateInvoiceRecord, then store the record through the purchase or invoice path.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.ServiceModel;
using Xceed.Wpf.DataGrid;
using System.Data;
using System.Reflection;
    



namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinInvoice.xaml
    /// </summary>
    public partial class WinInvoice : Window
    {
        

        /// <summary>
        /// Static routed commands shared by every WinInvoice instance; the work for them is done in
        /// ExecuteSaveInvoiceCmd and ExecuteCloseCmd.
        /// </summary>
        public static RoutedCommand SaveInvoiceCmd = new RoutedCommand();
        public static RoutedCommand CloseCmd = new RoutedCommand();

        /// <summary>
        /// The record is stored as the ObjectInstance of the "InvoiceKey" resource instead of a
        /// field, so setting it also changes what anything bound to that provider sees. The getter
        /// returns null if the instance is not a SaleRecord.
        /// </summary>
        public SaleRecord InvoiceRecord
        {
            get 
            {
                return (FindResource("InvoiceKey") as ObjectDataProvider).ObjectInstance as SaleRecord;
            }
            set
            {
                (FindResource("InvoiceKey") as ObjectDataProvider).ObjectInstance = value;
            }
        }

        public WinInvoice(string type)
        {
            InitializeComponent();

            // Maps the three known type strings to a SaleRecordType. The same raw string is then
            // also stored on the record and used as the window title, and the rest of the class
            // branches on it by comparing strings.
            switch (type)
            {
                case "INVOICE":
                    InvoiceRecord = new SaleRecord(SaleRecordType.Invoice);
                    break;
                case "PURCHASE":
                    InvoiceRecord = new SaleRecord(SaleRecordType.Purchase);
                    break;
                case "QUOTE":
                    InvoiceRecord = new SaleRecord(SaleRecordType.Quote);
                    break;
                default:
                    break;
            }

            InvoiceRecord.type = type;
            this.Title = type;

            prepareWin();
            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecords);
            
            // Each type shows its own help panel text. Only one of these three checks can match a
            // given type string.
            if (type == "INVOICE")
            {
                globalvars.panelAnimation(this,"Enter Sale","Create a customer invoice",
                    "Charge a customer for an item or service supplied\nEmail or print an invoice for a customer\n",
                    "Tax Amounts are recorded on GST Received account\nEach line amount is attributed to the selected account\nTotal Amount is attributed to Accounts Receivable account",
                    "Don't forget to define a customer and an item or service for sale (tick selling under manage->items) first\nBefore printing or emailing make sure you select an appropriate template from the list\n", false);
            }
            if (type == "PURCHASE")
            {
                globalvars.panelAnimation(this, "Enter Purchase", "Record a supplier invoice", 
                   "Pay a supplier for an item or service received\nEmail or print the purchase\n",
                   "Tax Amounts are recorded on GST Paid account\nEach line amount is attributed to the selected account\nTotal Amount is attributed to Accounts Payable account",
                   "Don't forget to define a supplier and an item or service for purchase (tick buying under manage->items) first\nBefore printing or emailing make sure you select an appropriate template from the list\n", false);
            }
            if (type == "QUOTE")
            {
                globalvars.panelAnimation(this, "Create Quote", "Create a customer Quote",
                   "Supply a customer with product or service details\nEmail or print a quote for a customer\n",
                   "Quote does not have an impact to any of your accounts",
                   "Before printing or emailing make sure you select an appropriate template from the list\nThe quote screen is almost identical to the invoice screen", false);
            }
        }

        private void prepareWin()
        {
            
            // The globalvars maps are loaded first, before any combo is filled from them.
            globalvars.loadAccountsMap();
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();
            globalvars.loadPayMethodMap();
            globalvars.loadTermsMap();
            globalvars.loadtaxCodesMap();
            globalvars.loadTags();

            // Invoices and quotes both list customers; only purchases list suppliers. Both lists
            // go into the same comboBoxCustomer.
            if (InvoiceRecord.type != "PURCHASE")
            {
                globalvars.loadComboWithButton(globalvars.getCustomers(), new RoutedEventHandler(globalvars.quickAddCard), comboBoxCustomer);

                // The code treats a single entry as an empty list, so the one item present is
                // taken to be the quick-add entry and not a real customer.
                if (comboBoxCustomer.Items.Count == 1)
                {
                    Message.Popup(
                      "Your customer list is empty you'll need to have at least one customer to create invoice"
                      , comboBoxCustomer);
                }
            }
            else
            {
                globalvars.loadComboWithButton(globalvars.getSupplier(), new RoutedEventHandler(globalvars.quickAddCard), comboBoxCustomer);

                if (comboBoxCustomer.Items.Count == 1)
                {
                    Message.Popup(
                      "Your supplier list is empty you'll need to have at least one supplier to create purchase"
                      , comboBoxCustomer);
                }
            }

            globalvars.loadComboWithButton(globalvars.getTerms(), new RoutedEventHandler(globalvars.quickAddTerm), comboBoxTerm);
            globalvars.loadComboWithButton(globalvars.getPayMethods(), new RoutedEventHandler(globalvars.quickAddPay), comboBoxPayMethod);
            
            globalvars.loadTemplateFiles();
            comboBoxTemplate.ItemsSource = globalvars.templates;

            // Picks the first template whose name contains the type string, ignoring case. For
            // example, type "QUOTE" matches a template named "MyQuote". The loop stops at the
            // first match.
            for (int i = 0; i < globalvars.templates.Count; i++)
            {
                if (globalvars.templates[i].ToLower().Contains(InvoiceRecord.type.ToLower()) )
                {
                    comboBoxTemplate.SelectedIndex = i;
                    break;
                }
            }
            // If no template matched, the index stays at -1 and the tooltip tells the user why
            // printing and emailing will not work.
            if (comboBoxTemplate.SelectedIndex == -1)
            {
                comboBoxTemplate.ToolTip = "Printing and Emailing is not possible, " +
                    "as no appropriate templates are available in the templates folder";
            }
        }

        /// <summary>
        /// Returns false at the first failing check, so the user sees one problem at a time. Each
        /// header field is checked through the record's indexer for that field name before the grid
        /// rows are checked.
        /// </summary>
        private bool validateInvoiceRecord()
        {
            if (!CommonFunctions.validateControl(InvoiceRecord["invoiceDate"], dateInvoice)) return false;
            // The indexer check alone is not enough for dates, so each date picker must also hold
            // a value.
            if (!dateInvoice.SelectedDate.HasValue)
            {
                CommonFunctions.validateControl("Please select invoice date", dateInvoice);
                return false;
            }
            if (!CommonFunctions.validateControl(InvoiceRecord["dueDate"], datePickerDue)) return false;
            if (!datePickerDue.SelectedDate.HasValue)
            {
                CommonFunctions.validateControl("Please select due date", datePickerDue);
                return false;
            }
            if (!CommonFunctions.validateControl(InvoiceRecord["shipDate"], datePickerShip)) return false;

            if (!datePickerShip.SelectedDate.HasValue)
            {
                CommonFunctions.validateControl("Please select shipping date", datePickerShip);
                return false;
            }
            if (!CommonFunctions.validateControl(InvoiceRecord["invoiceid"], textInvoiceId)) return false;

            if (!CommonFunctions.validateControl(InvoiceRecord["card"], comboBoxCustomer)) return false;
            if (!CommonFunctions.validateControl(InvoiceRecord["terms"], comboBoxTerm)) return false;
            if (!CommonFunctions.validateControl(InvoiceRecord["paymethod"], comboBoxPayMethod)) return false;
            if (!CommonFunctions.validateControl(InvoiceRecord["totalPaid"], textBoxPaid)) return false; 
            if (!CommonFunctions.validateControl(InvoiceRecord["comment"], textBoxComment)) return false;
            if (!CommonFunctions.validateControl(InvoiceRecord["customerPO"], textBoxPORef)) return false;
            if (!CommonFunctions.validateControl(InvoiceRecord["tags"], textBoxTags)) return false;
            if (!CommonFunctions.validateControl(InvoiceRecord["glmemo"], textMemo)) return false;
            

            // Counts the rows that hold real data, so blank rows in the grid are skipped and do
            // not fail validation.
            int filled = 0;
            for (int i = 0; i < InvoiceRecord.records.Count; i++)
            {
                
                SaleItem item = InvoiceRecord.records[i];
                // A row counts as filled if any one of these is set: the account, a description,
                // an amount, a quantity or a tax code.
                if ((item.account != null && item.account.str1 != null) ||
                    (item.desc != null && item.desc != "") ||
                    item.amount != 0 || item.quantity != 0 ||
                    (item.taxCode !=null && item.taxCode != ""))
                {
                    // Only purchases run the asset check, and only invoices run the stock check,
                    // and only on rows whose type is "Item". Quotes skip both.
                    if (InvoiceRecord.type == "PURCHASE" && !InvoiceRecord.validateItemAsset(item))
                    {
                        return false;
                    }
                    if (InvoiceRecord.type == "INVOICE" && item.type == "Item" && !InvoiceRecord.validateStockPerItem(item))
                    {
                        Message.Popup("Stock level is lower than quantity requested for a stocked item: " + item.item, datagridRecords);
                        return false;
                    }
                    
                    
                    filled++;
                }
            }
            
            // The record must have at least one filled row; a grid made only of blank rows is
            // refused.
            if (InvoiceRecord.records.Count == 0 || filled == 0)
            {
                Message.Popup("At least one sale item should be entered",datagridRecords);
                return false;
            }
            return true;
        }
        

        private void CanExecuteCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always allows the command, so saving and closing are never greyed out and all checks
            // happen inside the save handler.
            e.CanExecute = true;
        }

        private void ExecuteSaveInvoiceCmd(object sender, ExecutedRoutedEventArgs e)
        {
            // Commits any cell still being edited so its value reaches the record before
            // validation. If EndEdit throws, the save is dropped without a message and the edit
            // stays open.
            if (datagridRecords.CurrentItem != null)
            {
                try
                {
                    datagridRecords.EndEdit();
                }
                catch (Exception) { return; }
            }

            if (CommonFunctions.HasValidationErrors(datagridRecords))
            {
                Message.Popup("Cannot save invoice while there are validation errors", datagridRecords);
                return;
            }
            else if (!validateInvoiceRecord()) 
                return;

            bool result = false;
            // Quotes have no save path of their own and are saved through SaveInvoiceRecord just
            // like invoices.
            if (InvoiceRecord.type == "PURCHASE")
            {
                result = InvoiceRecord.SavePurchaseRecord();
            }
            else
            {
                result = InvoiceRecord.SaveInvoiceRecord();
            }
            if (result)
            {
                // Only after a good save: the invoice date text is remembered in
                // globalvars.lastDate, and the shipping text is stored under the name of the
                // selected customer or supplier.
                globalvars.lastDate = dateInvoice.Text;
                CommonFunctions.saveUpdatedShippingAddress(textShipping.Text, comboBoxCustomer.Text);
                // Reads WPF's private _showingAsDialog field by reflection, because setting
                // DialogResult on a window opened with Show instead of ShowDialog throws.
                bool showingAsDialog = (bool)typeof(Window).GetField("_showingAsDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue((object)this);
                if (showingAsDialog)
                { 
                    this.DialogResult = true;
                }
                this.Close();
            }
        }

        private void ExecuteCloseCmd(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // When an existing record is being edited, the grid rows are refreshed once the window
            // has loaded.
            if (InvoiceRecord.isUpdate)
            {
                CommonFunctions.datagrid_UpdateRecords(datagridRecords);
            }
        }

        private void comboBoxCustomer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxCustomer.SelectedItem == null) return;

            // A combo entry that is not a string, such as the quick-add Button itself, is ignored.
            if (comboBoxCustomer.SelectedItem.GetType() != typeof(string)) 
                return; 
            // Compares against Button.ToString(), which is the type name followed by the content,
            // so selecting the quick-add entry as text does not update the record.
            if ((string)comboBoxCustomer.SelectedItem == "System.Windows.Controls.Button: Quick Add") return;

            InvoiceRecord.CustomerUpdated();
        }

        private void comboBoxTerm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxTerm.SelectedItem == null) return;

            if (comboBoxTerm.SelectedItem.GetType() != typeof(string)) 
                return;
            if ((string)comboBoxTerm.SelectedItem == "System.Windows.Controls.Button: Quick Add") return;

            InvoiceRecord.TermUpdated();
        }

        private void textBoxPaid_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            // Only an empty box or the exact text "0" hides the payment method grid; "0.00" still
            // shows it. Totals are worked out again in either case.
            if (textBoxPaid.Text.Length == 0 || textBoxPaid.Text == "0")
            {
                payMethodGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                payMethodGrid.Visibility = Visibility.Visible;
            }
            InvoiceRecord.updateTotals();
        }
      
        
        private void buttonAttach_Click(object sender, RoutedEventArgs e)
        {
            WinAttach win = new WinAttach(false);
            // With no invoice date set, the picker is set to today. That also fires
            // dateInvoice_SelectedDateChanged and so TermUpdated.
            if (dateInvoice.SelectedDate == null)
                dateInvoice.SelectedDate = DateTime.Today;
            // The attachment name is the invoice date as dd.MM.yyyy, then ".invoice.", then the
            // invoice id text.
            win.filename = ((DateTime)dateInvoice.SelectedDate).ToString("dd.MM.yyyy") + ".invoice." + textInvoiceId.Text;
            win.ShowDialog();
        }

        private void changeTags_Click(object sender, RoutedEventArgs e)
        {
            WinTags win = new WinTags(textBoxTags.Text);
            bool? res = win.ShowDialog();

            // The tags are replaced only when the dialog returns true; cancelling keeps the old
            // text.
            if (res != null && (bool)res)
                textBoxTags.Text = win.selectedTags;
        }

        private void buttonPayDetails_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag holds the payment details string. It is passed into the dialog and
            // replaced only when the dialog returns true.
            WinCreditDialog win = new WinCreditDialog((string)buttonPayDetails.Tag);
            bool? result = win.ShowDialog();

            if (result != null && (bool)result)
            {
                buttonPayDetails.Tag = win.ResponseText;
            }
        }

        private void dataRecords_CurrentCellChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // The last argument is true when isInvoice is set or isNotQuote is false. Totals
                // are worked out again after every cell change, and any error is shown in a
                // message box instead of being thrown on.
                CommonFunctions.datagrid_Autocomplete(sender, e, datagridRecords, this.Dispatcher, (InvoiceRecord.isInvoice || !InvoiceRecord.isNotQuote));
                InvoiceRecord.updateTotals();
                
            }
            catch (Exception ex)
            {
                Message.Show("Error in data grid, please consider contacting Ledgerly support at support@ledgerly.example", ex.Message);
            }
        }

        private void datagridRecords_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                CommonFunctions.datagridRecord_previewkeyUp(sender, e, this.Dispatcher);
            }
            catch (Exception ex)
            {
                Message.Show("Error in data grid, please consider contacting Ledgerly support at support@ledgerly.example", ex.Message);
            }
        }

        private void datagridRecords_EditEnding(object sender, CancelRoutedEventArgs e)
        {
            // Cancels the edit of a cell that has a validation error, so its last valid value
            // comes back.
            if (((DataCell)e.OriginalSource).HasValidationError)
            {
                ((DataCell)e.OriginalSource).CancelEdit();
            }
        }

        /// <summary>
        /// Checking and unchecking both call InvoiceTaxCheck, so the record reads the tax state
        /// itself after either change.
        /// </summary>
        private void checkBoxTax_Checked(object sender, RoutedEventArgs e)
        {
            InvoiceRecord.InvoiceTaxCheck();
        }

        private void checkBoxTax_Unchecked(object sender, RoutedEventArgs e)
        {
            InvoiceRecord.InvoiceTaxCheck();
        }

        private void buttonGoogle_Click(object sender, RoutedEventArgs e)
        {
            // The document buttons below all pass straight to the SaleRecord, which works from its
            // own fields.
            InvoiceRecord.InvoiceGDocs();
        }

        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            InvoiceRecord.InvoicePrint();
        }

        private void buttonEmail_Click(object sender, RoutedEventArgs e)
        {
            InvoiceRecord.InvoiceEmail();
        }

        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            InvoiceRecord.InvoiceEdit();
        }

        private void buttonPreview_Click(object sender, RoutedEventArgs e)
        {
            InvoiceRecord.InvoicePreview();
        }

        private void dateInvoice_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the invoice date runs the record's term handling again, as a term change
            // does.
            InvoiceRecord.TermUpdated();
        }

      
    }
}
