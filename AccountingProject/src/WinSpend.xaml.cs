/*
 * Dialog for entering a spend or receive money register transaction with a bank account, payee or
 * card, tags, memo and a grid of line items. Both constructors put a RegisterTx into the
 * "RegisterKey" data provider resource, so the XAML bindings work on the same object that
 * RegisterRecord returns. prepareWin must run after InitializeComponent so the combo boxes exist.
 * Saving ends any pending grid edit, runs the grid and field validation, then calls the save
 * method that matches the record type. Grid cell changes trigger note-based autocomplete from the
 * application's item cache and recompute the record totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using Xceed.Wpf.DataGrid;
using System.Windows.Threading;

namespace AccountingProject
{
    public partial class WinSpend : Window  
    {
        /// <summary>
        /// Static routed commands so the window's XAML can bind them; CanExecuteCmd enables both at
        /// all times.
        /// </summary>
        public static RoutedCommand SaveRegisterCmd = new RoutedCommand();
        public static RoutedCommand CloseCmd = new RoutedCommand();

        /// <summary>
        /// Note text last used for autocomplete; a note equal to it is skipped, even on a different
        /// row, until another note is loaded.
        /// </summary>
        string cacheUsed = "";

        /// <summary>
        /// Starts a new, empty record of the given type and titles the window from that type, for
        /// example "Spend Money".
        /// </summary>
        public WinSpend(RegisterType type)
        {
            InitializeComponent();

            RegisterRecord = new RegisterTx();
            RegisterRecord.type = type;
            Title = type.ToString() + " Money";
            prepareWin();

            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecords);

            globalvars.panelAnimation(this, "Spend Money", "Spend Money from a bank account",
                "Record spending funds from a bank account towards an expense account\n",
                "Tax amounts are recorded against GST Paid\nAmount in each line is attributed to the selected account\nThe total amount is reduced from the selected bank account",
                "You can either select an existing supplier or enter text for payee", false);
        }

        /// <summary>
        /// Edits an existing record; the record object itself becomes the binding source, so grid
        /// and field edits change it directly.
        /// </summary>
        public WinSpend(RegisterTx record)
        {
            InitializeComponent();

            RegisterRecord = record;
            Title = record.type.ToString() + " Money";            
            prepareWin();

            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecords);
            
            globalvars.panelAnimation(this, "Spend Money", "Spend Money from a bank account",
                "Record spending funds from a bank account towards an expense account\n", 
                "Tax amounts are recorded against GST Paid\nAmount in each line is attributed to the selected account\nThe total amount is reduced from the selected bank account",
                "You can either select an existing supplier or enter text for payee", false);
        }

        /// <summary>
        /// Reads and writes the ObjectInstance of the "RegisterKey" provider, so assigning a new
        /// record rebinds every control that uses that resource.
        /// </summary>
        public RegisterTx RegisterRecord
        {
            get
            {
                return (FindResource("RegisterKey") as ObjectDataProvider).ObjectInstance as RegisterTx;

            }
            set
            {
                (FindResource("RegisterKey") as ObjectDataProvider).ObjectInstance = value;
            }
        }

        //--------------------------COMMANDS-------------------------------

        private void CanExecuteCmd(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            //commands always on
            e.CanExecute = true;
        }

        //---------------------COMMON-FUNCTIONS----------------------------
        private void prepareWin()
        {
            //load combo datasource
            globalvars.loadAccountsMap();
            // Each map is reloaded here, so quick-added cards, items or accounts from other
            // windows show up when this window opens.
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();
            globalvars.loadPayMethodMap();
            globalvars.loadTermsMap();
            globalvars.loadtaxCodesMap();
            globalvars.loadTags();

            //add quick add buttons
            List<string> cards = globalvars.getCards();
            // The empty first entry lets the user choose no card and type a free-text payee
            // instead.
            cards.Insert(0, "");
            globalvars.loadComboWithButton(cards, globalvars.quickAddCard, comboBoxCard);
            comboBoxCard.SelectedItem = "";
            comboBoxAccount.ItemsSource = globalvars.getAccountCheque();
            // If the default cheque account is not in the list, IndexOf gives -1 and the combo is
            // left with no selection.
            comboBoxAccount.SelectedIndex = comboBoxAccount.Items.IndexOf(Util.setting["DefaultCheque"]);
        }

        /// <summary>
        /// Each check passes a message and the control to flag; the checks run in order and stop at
        /// the first failure, so only one control is flagged per save attempt.
        /// </summary>
        private bool validateSpendRecord()
        {
            // The date picker is checked before the record's own "dt" rule, so a missing date is
            // reported from the control itself.
            if (!CommonFunctions.validateControl(dateRegister.SelectedDate == null ? "Please select valid date" : "", dateRegister)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["dt"], dateRegister)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["id"], textRegisterId)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["account"], comboBoxAccount)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["card"], comboBoxCard)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["payeeor"], textBoxPayeeor)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["tags"], textBoxTags)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["details"], textMemo)) return false;
            if (!CommonFunctions.validateControl(RegisterRecord["records"], datagridRecords)) return false;

            return true;
        }

        //---------------------EVENTS-----------------------------
        private void ExecuteCloseCmd(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The order matters: commit the grid, check grid errors, check fields, then save; the
        /// window closes only when the save method returns true.
        /// </summary>
        private void ExecuteSaveRegisterCmd(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // A pending cell edit is committed first so its value reaches the record before
                // validation; if committing throws, the save quietly stops and the cell stays in
                // edit.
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
                    Message.Popup("Cannot save spend record while there are validation errors", datagridRecords);
                    return;
                }

                if (!validateSpendRecord())
                    return;

                bool result;
                // Spend records use the spend save path and every other type uses the receive
                // path.
                if (RegisterRecord.type == RegisterType.Spend)
                    result = RegisterRecord.SaveSpendMoneyRecord();
                else
                    result = RegisterRecord.SaveReceiveMoneyRecord();

                if (result)
                {
                    // The date text is kept in globalvars so later entries can reuse it.
                    globalvars.lastDate = dateRegister.Text;
                    // Setting DialogResult tells the window that opened this one through
                    // ShowDialog that the save succeeded.
                    DialogResult = true;
                    Close();
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while saving registry record", ex.Message);
                // A failed save rolls back the open database transaction so no partial record is
                // kept.
                DbAccess.RollbackTransaction();
            }
        }

        private void comboBoxCustomer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Non-string items, such as the quick add button entry, are ignored.
                if (comboBoxCard.SelectedItem == null || comboBoxCard.SelectedItem.GetType() != typeof(string)) return;
                if ((string)comboBoxCard.SelectedItem == "System.Windows.Controls.Button: Quick Add")
                    return; //its 'add' from list

                // The empty "no card" entry leaves the typed payee unchanged; any other card name
                // overwrites it.
                if (((string)comboBoxCard.SelectedItem).Length > 0)
                    textBoxPayeeor.Text = (string)comboBoxCard.SelectedItem;
            }
            catch (Exception ex)
            {
                Message.Show("Error in selection, please consider contacting Ledgerline support at support@ledgerline.example", ex.Message);
            }
        }

        private void checkBoxTax_Checked(object sender, RoutedEventArgs e)
        {
            // Toggling tax changes the line amounts, so the totals are recomputed.
            RegisterRecord.updateTotals();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonAttach_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An existing "image:" tag opens the viewer on the file name between "image:" and
                // the next ";", for example "image:r1.png;x" gives "r1.png"; with no ";" the match
                // fails and the name is empty.
                if (textBoxTags.Text.Contains("image:"))
                {
                    WinAttach win = new WinAttach(true);
                    Match match = Regex.Match(textBoxTags.Text, @"image:(.*?);");
                    win.filename = match.Groups[1].Value;
                    win.ShowDialog();
                }
                else
                {
                    // New attachments are named from the date as day.month.year, then ".expense."
                    // and the register id, for example id 42 gives "<date>.expense.42".
                    WinAttach win = new WinAttach(false);
                    // A missing date is set to today, which also changes the date on the form.
                    if (dateRegister.SelectedDate == null)
                        dateRegister.SelectedDate = DateTime.Today;
                    win.filename = dateRegister.SelectedDate.Value.ToString("dd.MM.yyyy") + ".expense." + textRegisterId.Text;
                    win.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while attaching file", ex.Message);
            }
        }

        private void changeTags_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WinTags win = new WinTags(textBoxTags.Text);
                bool? result = win.ShowDialog();
                // The tag text changes only when the tags dialog returns true; cancelling keeps
                // the old tags.
                if (result == true)
                    textBoxTags.Text = win.selectedTags;
            }
            catch (Exception ex)
            {
                Message.Show("Error while changing tags", ex.Message);
            }
        }

        private void datagridRecords_CurrentChanged(object sender, DataGridCurrentChangedEventArgs e)
        {
            RegisterRecord.updateTotals();
        }

        private void dataRecords_Autocomplete(object sender, System.Windows.RoutedEventArgs e)
        {
            // OriginalSource is the grid cell that raised the event; only its field name decides
            // what is filled.
            string field = ((Cell)e.OriginalSource).FieldName;

            DataRow row = (DataRow)datagridRecords.GetContainerFromItem(datagridRecords.CurrentItem);
            // No row container means the current item has no visible row, so there is nothing to
            // fill.
            if (row == null) return;

            switch (field)
            {
                case "note":
                    // An empty note cell has nothing to look up.
                    if (((ContentControl)e.OriginalSource).Content == null) return;
                    if (((ContentControl)e.OriginalSource).Content.GetType() == typeof(SaleItem))
                    {
                        Message.Popup("Cache note type equels SaleItem", datagridRecords);
                        return;
                    }

                    string itemName = (string)((ContentControl)e.OriginalSource).Content;

                    if (itemName == cacheUsed) return;              //prevent double load
                    cacheUsed = itemName;                           //cache for duplicates
                    
                    // The item cache is kept on the App object, keyed by note text; an unknown
                    // note leaves the row unchanged.
                    RegisterItem item = (Application.Current as App).getCachedRegisterItem(itemName);
                    if (item != null)
                    {
                        ((ContentControl)row.Cells["account"]).Content = item.account;                        
                        ((ContentControl)row.Cells["amount"]).Content = item.amount;
                        ((ContentControl)row.Cells["taxCode"]).Content = item.taxCode;

                        // Beginning the edits is queued on the dispatcher so it runs after this
                        // cell-change handling has finished, once the grid has applied the new
                        // cell contents.
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Send,
                                            new DispatcherOperationCallback(doBeginEditAll), "empty");
                    }
                    break;
            }
        }

        /// <summary>
        /// Puts the account, amount and taxCode cells of the current row into edit mode so the
        /// filled values are treated as user edits; the argument is returned unchanged as the
        /// callback requires.
        /// </summary>
        private object doBeginEditAll(object arg)
        {
            DataRow row = (DataRow)datagridRecords.GetContainerFromItem(datagridRecords.CurrentItem);
            if (row == null) return arg;
            
            // A row without an amount cell is left alone.
            if (row.Cells["amount"] != null)
            {
                row.Cells["account"].BeginEdit();
                row.Cells["amount"].BeginEdit();
                row.Cells["taxCode"].BeginEdit();
            }
            return arg;
        }

        private void dataRecords_CurrentCellChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Autocomplete runs before the totals so the totals include any amounts it filled
                // in.
                dataRecords_Autocomplete(sender, e);
                RegisterRecord.updateTotals();
            }
            catch (Exception ex)
            {
                Message.Show("Error in data grid, please consider contacting Ledgerline support at support@ledgerline.example", ex.Message);
            }
        }

        private void datagridRecords_EditEnding(object sender, CancelRoutedEventArgs e)
        {
            // A cell that fails validation cancels its edit, so the cell goes back to its previous
            // value instead of keeping the invalid one.
            if (((DataCell)e.OriginalSource).HasValidationError)
            {
                (((DataCell)e.OriginalSource)).CancelEdit();
            }
        }
    }
}
