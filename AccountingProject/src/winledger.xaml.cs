/*
 * Provides a WPF window for entering a new general ledger transaction or editing an existing one,
 * with the lines shown in a data grid. Call InitWin or UpdateWin before showing the window: each
 * runs prepareWin, which creates the records list that backs the grid. The date, memo, reference,
 * tags and id are held once in header controls and shared by every line. Saving commits the grid
 * edit, validates, drops blank lines, checks the lines with GLedger and inserts them; when
 * editing, the old entry is deleted first. Totals are recalculated as the current grid cell
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinLedger.xaml
    /// </summary>
    public partial class WinLedger : Window
    {
        /// <summary>
        /// Set only by UpdateWin; it makes the save delete the entry under txid before inserting.
        /// </summary>
        private bool isUpdate = false;
        /// <summary>
        /// Transaction id: a fresh one from GLedger.getTransactionId in InitWin, or the id passed
        /// to UpdateWin; saving inserts under it, and edits delete under it.
        /// </summary>
        private int txid;
        /// <summary>
        /// Source stored with the lines: "GL" for a new entry, the first loaded record's source on
        /// update, or the source of the most recent addRecord call.
        /// </summary>
        private string recordSource = "";

        /// <summary>
        /// Null until prepareWin runs, so getGLrecords or addRecord called before InitWin or
        /// UpdateWin throws.
        /// </summary>
        public System.ComponentModel.BindingList<GLrecord> records;

        public WinLedger()
        {
            InitializeComponent();

            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecords);
            globalvars.panelAnimation(this, "General Ledger", 
                "Entering a general ledger transaction",
                "Add transactions straight into the general ledger\n",
                "Each line will either credit OR debit the selected account",
                "A Minimum of two line items are required for a general ledger transaction\nThe total credit and total debit must balance out\nYou shouldn't usually have to add transactions to the general ledger",
                false);
        }

        /// <summary>
        /// Copies the header fields into every line, replacing each line's own details with the
        /// memo. Needs a selected date (otherwise .Value throws) and an integer textID; "00042"
        /// becomes 42.
        /// </summary>
        public System.ComponentModel.BindingList<GLrecord> getGLrecords()
        {
            foreach (GLrecord rec in records)
            {
                rec.date = datePicker1.SelectedDate.Value;
                rec.details = textMemo.Text;
                rec.reference = textRef.Text;
                rec.source = recordSource;
                rec.tags = textBoxTags.Text;
                rec.id = Convert.ToInt32(textID.Text);
            }
            return records;
        }
        public void UpdateWin(List<GLrecord> recs, int id)
        {
            prepareWin();
            if (recs.Count == 0)
            {
                throw new Exception("UpdateWin called with emptyrecord list, cant load Ledger window");
            }
            txid = id;
            // Only recs[0] supplies the header fields. Padding gives 42 → "00042"; ids longer than
            // five digits are kept whole.
            textID.Text = recs[0].id.ToString().PadLeft(5, '0');
            textRef.Text = recs[0].reference;
            datePicker1.SelectedDate = recs[0].date;
            textMemo.Text = recs[0].details;
            textBoxTags.Text = recs[0].tags;

            for (int i = 0; i < recs.Count; i++)
            {
                records.Add(recs[i]);
            }
            // Totals are computed once here; after that only cell changes refresh them.
            updateTotals();
            isUpdate = true;
            // records is freshly created, so records[0] is recs[0].
            recordSource = records[0].source;
        }
        /// <summary>
        /// Replaces records with a new empty list, so calling it discards any lines already loaded.
        /// The id and reference are locked against editing.
        /// </summary>
        private void prepareWin()
        {
            textID.IsEnabled = false;
            textRef.IsEnabled = false;

            globalvars.loadAccountsMap();
            globalvars.loadTags();

            records = new System.ComponentModel.BindingList<GLrecord>();
            datagridRecords.AutoCreateColumns = false;
            datagridRecords.ItemsSource = records;
        }
        public void addRecord(GLrecord rec)
        {
            records.Add(rec);
            // Each call overwrites recordSource, and a call made after InitWin overrides its "GL".
            recordSource = rec.source;
        }
        public void InitWin()
        {
            txid = GLedger.getTransactionId();
            textID.Text = txid.ToString().PadLeft(5, '0');
            // Reference is "GL" plus the padded id, e.g. txid 7 → "GL00007".
            textRef.Text = "GL" + txid.ToString().PadLeft(5, '0');
            datePicker1.Text = globalvars.lastDate;

            //create two new default records so the user can enter them in general ledger view
            prepareWin();
            records.Add(new GLrecord());
            records.Add(new GLrecord());
            recordSource = "GL";
        }


        /// <summary>
        /// A line is blank when account and details are empty and both amounts are zero. Blank
        /// lines are skipped and not counted. Any other line with both amounts zero is rejected. At
        /// least two non-blank lines are required. E.g. (account A, debit 10), blank, (account B,
        /// credit 10) counts 2 and passes.
        /// </summary>
        private bool validateRecord()
        {
            int lineItemCount = 0;
            if (datePicker1.SelectedDate == null)
            {
                Message.Popup("Please select a valid date", datePicker1); ;
                return false;
            }
            // Tags and memo are each capped at 500 characters.
            if (textBoxTags.Text.Length > 500)
            {
                Message.Popup("Tags is too long", textBoxTags);
                return false;
            }
            if (textMemo.Text.Length > 500)
            {
                Message.Popup("Memo is too long", textMemo);
                return false;
            }
            foreach (GLrecord rec in records)
            {
                if(rec.account == null || rec.account == "")
                {
                    if(rec.details == null || rec.details == "")
                    {
                        if (rec.credit == 0 && rec.debit == 0)
                        {
                            continue;
                        }
                    }
                }
                if (rec.debit == 0 && rec.credit == 0)
                {
                    Message.Popup("Debit and credit cannot both be 0", datagridRecords);
                    return false;
                }
                lineItemCount++;
            }
            if(lineItemCount < 2)
            {
                Message.Popup("Ledger record must include at least two records", datagridRecords);
                return false;
            }
            return true;
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Commits a pending cell edit so the typed value reaches records before
                // validation; any exception from it is discarded.
                datagridRecords.EndEdit();
            }
            catch (Exception)
            {
                //ignored for current functionality needs
            }
            if (CommonFunctions.HasValidationErrors(datagridRecords))
            {
                Message.Popup("Cannot save record while there are validation errors", datagridRecords);
                return;
            }
            if (!validateRecord())
            {
                return;
            }
            // Runs backwards so a removal doesn't shift the lines not yet visited. It uses the
            // same blank-line rule as validateRecord.
            for (int i = records.Count -1; i >=0; i--)
            {
                if(records[i].account == null || records[i].account == "")
                {
                    if(records[i].details == null || records[i].details == "")
                    {
                        if(records[i].credit == 0 && records[i].debit == 0)
                        {
                            records.Remove(records[i]);
                        }
                    }
                }
            }
            // Only the non-blank lines reach this check; a false result leaves the window open.
            if (!GLedger.validateLedgerRecord(records.ToList<GLrecord>(), datePicker1.SelectedDate.Value))
            {
                return;
            }
            if (isUpdate)
            {
                // On update the earlier entry under txid is deleted before the insert, in one
                // transaction. If insertLedgerRecord then returns false, the delete is rolled back
                // and the window stays open.
                DbAccess.BeginTransaction();
                GLedger.deleteGLedgerById(txid);
            }
            if (GLedger.insertLedgerRecord(textBoxTags.Text, records.ToList<GLrecord>(), datePicker1.SelectedDate.Value, txid.ToString(),
                    textMemo.Text, textRef.Text, recordSource))
            {
                if (isUpdate) DbAccess.EndTransaction();
                // Remembered so the next InitWin pre-fills the date picker with it.
                globalvars.lastDate = datePicker1.Text;
                DialogResult = true;
                Close();
            }
            else if (isUpdate) DbAccess.RollbackTransaction();
        }

        private void updateTotals()
        {
            // Balance is credit minus debit, e.g. debit 100.50 and credit 100 shows "-0.50"; all
            // three fields show two decimals.
            decimal Credit = 0, Debit = 0;
            for (int i = 0; i < records.Count; i++)
            {
                Debit += records.ElementAt<GLrecord>(i).debit;
                Credit += records.ElementAt<GLrecord>(i).credit;
            }
            textTotalDebit.Text = string.Format("{0:0.00}", Debit);
            textTotalCredit.Text = string.Format("{0:0.00}", Credit);
            textBalance.Text = string.Format("{0:0.00}", Credit - Debit);
        }

        private void dataRecords_CurrentCellChanged(object sender, RoutedEventArgs e)
        {
            // Errors while totalling are shown in a message rather than thrown from the grid
            // event.
            try
            {
                updateTotals();
            }
            catch (Exception ex)
            {
                Message.Show("Error in data grid, please consider contacting Nominal support at support@helpdesk-mail.example", ex.Message);
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void changeTags_Click(object sender, RoutedEventArgs e)
        {
            // The tags are replaced only when the tags dialog returns true.
            WinTags tagsEdit = new WinTags(textBoxTags.Text);
            if (tagsEdit.ShowDialog() == true)
            {
                textBoxTags.Text = tagsEdit.selectedTags;
            }
        }
    }
}
