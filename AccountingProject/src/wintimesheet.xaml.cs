/*
 * Weekly timesheet window: it shows one employee's task rows for a Monday-to-Sunday week,
 * recomputes day and row totals on every list change, and writes the week back to the as_timesheet
 * table. The records list backs the grid, and the isUpdated flag marks unsaved edits so week
 * changes, employee changes and copies ask before dropping them. Saving and deleting both remove
 * every row for the employee and start date inside one transaction; saving then inserts the
 * current rows. The invoice button saves first, turns open rows into sale lines for a single
 * customer, and marks them closed once the invoice dialog succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using FirebirdSql.Data.FirebirdClient;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for wintimesheet.xaml
    /// </summary>
    public partial class WinTimesheet : Window
    {
        /// <summary>
        /// Backing list for the grid; every add, remove or clear raises ListChanged, which
        /// recomputes the totals.
        /// </summary>
        BindingList<WeeklyTask> records = new BindingList<WeeklyTask>();
        /// <summary>
        /// Set when a cell edit ends or a previous week is copied in; cleared after a load, a
        /// successful save or a delete, and read by checkReload.
        /// </summary>
        bool isUpdated;
        /// <summary>
        /// Turned off only while the employee selection is being put back programmatically, so that
        /// one re-entry of the handler skips the reload.
        /// </summary>
        bool handleSelection = true;

        public WinTimesheet()
        {
            InitializeComponent();

            DayOfWeek day = DateTime.Now.DayOfWeek;
            // Days back to Monday: Monday gives 0, Wednesday (3) gives 2, Sunday is counted as 7
            // and gives 6, so the week always begins on the Monday at or before today.
            int diff = (day == DayOfWeek.Sunday ? 7 : (int)day) - 1;

            // Keeps the current time of day; database queries strip it with .Date.
            DateTime start = DateTime.Now.AddDays(-diff);

            dateTimeStart.Value = start;
            dateTimeEnd.Value = start.AddDays(6);

            updateDayinHeaders();

            records.ListChanged += records_ListChanged;
            globalvars.setTheme(Main.Default.DataGridTheme, datagridRecordsTS);

            globalvars.panelAnimation(this,
                "Timesheet",
                "Record hours worked by an employee on each day of the week",
                "This form is used in two scenarios:\n"+
                    "1. When you have employees that are paid by the hour you record their working hours here\n"+
                    "2. When you want to bill a customer for hours worked on his tasks",
                "There is no direct account impact for recording timesheets",
                "If you don't want to bill for time the customer/task/account columns are not required (1st scenario)\n"+
                "The account selected will be used to populate the invoice in the 2nd scenario\n"+
                "The rate charged to a customer per hour is defined in the item sell price (manage->items)\n"+
                "The rate paid to an employee is defined in the item paying price (manage->items)",
                false);
        }

        /// <summary>
        /// Totals follow every list change, including the adds made while loading or copying a
        /// week.
        /// </summary>
        void records_ListChanged(object sender, ListChangedEventArgs e)
        {
            updateTotals();
        }

        /// <summary>
        /// Loads the account, card and item maps that validation, save and invoicing look up by
        /// name, then binds the grid and selects the first employee.
        /// </summary>
        private void prepareWin()
        {

            // prepare controls
            globalvars.loadAccountsMap();
            ((MainWindow)Application.Current.MainWindow).loadCards(CardType.All);
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();

            // The grid reads records through this view, so changes to records appear in the grid.
            Xceed.Wpf.DataGrid.DataGridCollectionView records_dgcv = new Xceed.Wpf.DataGrid.DataGridCollectionView(records);
            datagridRecordsTS.ItemsSource = records_dgcv;

            comboBoxEmployee.ItemsSource = globalvars.getEmployees();
            // With no employees the method stops before selecting one, so SelectedItem stays null
            // and loadWeeklyTasks leaves the grid empty.
            if (comboBoxEmployee.Items.Count == 0)
            {
                Message.Popup("Your Employee list is empty you'll need to have at least one employee to enter Time sheet", comboBoxEmployee);
                return;
            }

            comboBoxEmployee.SelectedIndex = 0;
        }

        private void loadWeeklyTasks()
        {
            try
            {
                // Cleared before the null check so that switching to no employee still empties the
                // grid.
                records.Clear();
                if (comboBoxEmployee.SelectedItem == null) return;
                string employee = (string)comboBoxEmployee.SelectedItem;
                List<WeeklyTask> weekRecords = globalvars.loadWeeklyTasks(employee, (DateTime)dateTimeStart.Value);

                for (int i = 0; i < weekRecords.Count; i++)
                    records.Add(weekRecords[i]);

                // if records are empty provide some initialized ones
                if (records.Count == 0)
                    for (int i = 0; i < 5; i++) records.Add(new WeeklyTask());

                updateTotals();
                // The rows just read from the database count as saved, even though the adds above
                // raised list changes.
                isUpdated = false;
            }
            catch (FbException err) { Message.Show("Error while loading time sheets\n", err.Message); }
        }

        public void InitWin() { prepareWin(); }


        /// <summary>
        /// Requires the employee text to be a key in the cards map and at least one grid row with a
        /// non-empty item; it does not check accounts, customers or hours.
        /// </summary>
        bool validateTimeSheet()
        {
            if (!globalvars.cards.ContainsKey(comboBoxEmployee.Text))
            {
                Message.Popup("Employee name does not appear in list, please select valid employee", comboBoxEmployee);
                return false;
            }

            // check if there is at least one item not empty
            int count = 0;
            for (int i = 0; i < datagridRecordsTS.Items.Count; i++)
            {
                WeeklyTask w = (WeeklyTask)datagridRecordsTS.Items[i];
                if (w.item != null && w.item.Length != 0) count++;
            }

            if (count == 0)
            {
                Message.Popup("At least one task should be entered", datagridRecordsTS);
                return false;
            }


            return true;
        }

        /// <summary>
        /// Commits any pending cell edit, refuses to save while cells have validation errors, then
        /// replaces the week's rows in one transaction.
        /// </summary>
        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception from ending the edit is ignored; the validation-error check below
                // decides whether to continue.
                datagridRecordsTS.EndEdit();
            }
            catch (Exception) { };
            if (CommonFunctions.HasValidationErrors(datagridRecordsTS))
            {
                Message.Popup("Cannot save timesheet while table contains validation errors", datagridRecordsTS);
                return;
            }
            if (!validateTimeSheet()) return;

            FbTransaction dbTransaction = DbAccess.BeginTransaction();
            try
            {
                // Get customer number as in database
                int employeeId = Convert.ToInt32(globalvars.cards[comboBoxEmployee.Text]);

                // Clear old timesheet record from tables
                FbCommand fbCommand = new FbCommand("", globalvars.connection);
                fbCommand.Transaction = dbTransaction;

                // remove timesheet
                string queryString = "delete from as_timesheet where TS_STARTDATE=@startDate and TS_EMPLOYEEID=@employeeId";
                fbCommand.CommandText = queryString;
                // Date only, because the start value can carry the time of day from DateTime.Now.
                fbCommand.Parameters.AddWithValue("@startDate", ((DateTime)dateTimeStart.Value).Date);
                fbCommand.Parameters.AddWithValue("@employeeId", employeeId);
                fbCommand.ExecuteNonQuery();

                // enter new tasks
                for (int i = 0; i < datagridRecordsTS.Items.Count; i++)
                {
                    WeeklyTask t = (WeeklyTask)datagridRecordsTS.Items[i];
                    // Rows without an account are not stored, so blank rows are dropped on save.
                    if (t.account != null && t.account.str1 != null)
                    {
                        // Get customer number as in database
                        int accountId = globalvars.convertAccountToId(t.account.str1);
                        // An unknown account rolls the transaction back before returning.
                        if (accountId == -1) { DbAccess.RollbackTransaction(); return; }
                        // These indexer lookups throw KeyNotFoundException if item or customer is
                        // not in the maps, which rolls the transaction back below.
                        int itemId = globalvars.items[t.item].id;
                        int customerId = Convert.ToInt32(globalvars.cards[t.customer]);

                        // Also changes the in-memory row, so after a save new tasks are Open and
                        // can be invoiced.
                        if (t.status == TaskState.NONE) t.status = TaskState.Open;

                        // Values are given by position with no column list, so their order has to
                        // match the table's column order.
                        queryString = "insert into as_timesheet values(@startDate,@employeeId,@customerId,@accountId,@tags,@itemId,"
                            + "@hoursMon,@hoursTue,@hoursWed,@hoursThu,@hoursFri,@hoursSat,@hoursSun,@hoursTotal,@status)";

                        fbCommand.CommandText = queryString;
                        // The same command ran the delete and earlier inserts; clearing avoids
                        // keeping their parameters alongside the new ones.
                        fbCommand.Parameters.Clear();
                        fbCommand.Parameters.AddWithValue("@startDate", ((DateTime)dateTimeStart.Value).Date);
                        fbCommand.Parameters.AddWithValue("@employeeId", employeeId);
                        fbCommand.Parameters.AddWithValue("@customerId", customerId);
                        fbCommand.Parameters.AddWithValue("@accountId", accountId);
                        fbCommand.Parameters.AddWithValue("@tags", t.tags ?? "");
                        fbCommand.Parameters.AddWithValue("@itemId", itemId);
                        fbCommand.Parameters.AddWithValue("@hoursMon", t.hoursMon);
                        fbCommand.Parameters.AddWithValue("@hoursTue", t.hoursTue);
                        fbCommand.Parameters.AddWithValue("@hoursWed", t.hoursWed);
                        fbCommand.Parameters.AddWithValue("@hoursThu", t.hoursThu);
                        fbCommand.Parameters.AddWithValue("@hoursFri", t.hoursFri);
                        fbCommand.Parameters.AddWithValue("@hoursSat", t.hoursSat);
                        fbCommand.Parameters.AddWithValue("@hoursSun", t.hoursSun);
                        fbCommand.Parameters.AddWithValue("@hoursTotal", t.hoursTotal);
                        fbCommand.Parameters.AddWithValue("@status", (int)t.status);
                        fbCommand.ExecuteNonQuery();
                    }
                }

                // Commits delete and inserts together; only then is the sheet marked as saved.
                DbAccess.EndTransaction();
                isUpdated = false;
            }

            catch (Exception err) when (err is FbException || err is KeyNotFoundException)
            {
                Message.Show("Error while saving time sheet\n", err.Message);
                DbAccess.RollbackTransaction();
            }
        }

        /// <summary>
        /// Computes each row's hoursTotal and the seven day totals plus the grand total shown in
        /// the statistics row.
        /// </summary>
        private void updateTotals()
        {
            // Returns until the grid has created its statistics row, which statRow_Initialized
            // stores.
            if (statRow == null) return;
            decimal totalMon = new decimal(0);
            decimal totalTue = new decimal(0);
            decimal totalWed = new decimal(0);
            decimal totalThu = new decimal(0);
            decimal totalFri = new decimal(0);
            decimal totalSat = new decimal(0);
            decimal totalSun = new decimal(0);

            for (int j = 0; j < records.Count; j++)
            {
                WeeklyTask w = records.ElementAt(j);
                // lines without an account are not counted in the totals
                if (w.account != null && w.account.str1 != null && w.account.str1 != "")
                {
                    decimal total = new decimal(0);
                    total += w.hoursFri;
                    total += w.hoursMon;
                    total += w.hoursSat;
                    total += w.hoursSun;
                    total += w.hoursThu;
                    total += w.hoursTue;
                    total += w.hoursWed;

                    records.ElementAt(j).hoursTotal = total;
                    totalMon += w.hoursMon;
                    totalSat += w.hoursSat;
                    totalSun += w.hoursSun;
                    totalThu += w.hoursThu;
                    totalTue += w.hoursTue;
                    totalWed += w.hoursWed;
                    totalFri += w.hoursFri;
                }
            }

            ((ContentControl)statRow.Cells["hoursMon"]).Content = totalMon;
            ((ContentControl)statRow.Cells["hoursTue"]).Content = totalTue;
            ((ContentControl)statRow.Cells["hoursWed"]).Content = totalWed;
            ((ContentControl)statRow.Cells["hoursThu"]).Content = totalThu;
            ((ContentControl)statRow.Cells["hoursFri"]).Content = totalFri;
            ((ContentControl)statRow.Cells["hoursSat"]).Content = totalSat;
            ((ContentControl)statRow.Cells["hoursSun"]).Content = totalSun;
            ((ContentControl)statRow.Cells["hoursTotal"]).Content = totalMon+totalTue+totalWed+totalThu+totalFri+totalSat+totalSun;
        }

        /// <summary>
        /// Reloads the week for the newly selected employee, or puts the old selection back if the
        /// user declines to lose unsaved edits.
        /// </summary>
        private void comboBoxCustomer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // make sure something is selected
                if (comboBoxEmployee.SelectedItem.GetType() != typeof(string)) return;
                if (comboBoxEmployee.SelectedItem.GetType() != typeof(string)) return;

                if (handleSelection)
                {
                    if (!checkReload())
                    {
                        handleSelection = false;
                        ComboBox cb = (ComboBox)sender;
                        // Setting SelectedItem fires this handler again; with handleSelection
                        // false it skips the reload, and the line below turns it back on.
                        cb.SelectedItem = e.RemovedItems[0];
                        return;
                    }

                    loadWeeklyTasks();
                }
                handleSelection = true;
            }
            catch (Exception err)
            {
                // Any exception in the handler ends up in this message rather than propagating.
                Message.Show("Error in combo box change, please consider contacting Nominal support at support@helpdesk.example", err.Message);
            }
        }


        /// <summary>
        /// True when there are no unsaved edits or the user answers Yes to discarding them.
        /// </summary>
        bool checkReload()
        {
            if (isUpdated)
            {
                // ask if to drop records
                if (Message.ShowInfo("This will reload the time sheet and any unsaved information will be lost, continue?", "Load time sheet", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return false;
            }
            return true;
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Moves the shown week back seven days after confirmation, then retitles the day columns
        /// and loads that week.
        /// </summary>
        private void buttonDown_Click(object sender, RoutedEventArgs e)
        {
            // ask if to drop records
            if (!checkReload()) return;

            DateTime start = (DateTime)dateTimeStart.Value;
            start = start.AddDays(-7);

            dateTimeStart.Value = start;
            dateTimeEnd.Value = start.AddDays(6);

            updateDayinHeaders();
            loadWeeklyTasks();
        }

        /// <summary>
        /// Titles each day column with its day of month; AddDays crosses month ends, so a Monday on
        /// the 30th of a 30-day month gives "Tue 1".
        /// </summary>
        private void updateDayinHeaders()
        {
            datagridRecordsTS.Columns["hoursMon"].Title="Mon "+((DateTime)dateTimeStart.Value).Day;
            datagridRecordsTS.Columns["hoursTue"].Title="Tue "+((DateTime)dateTimeStart.Value).AddDays(1).Day;
            datagridRecordsTS.Columns["hoursWed"].Title="Wed "+((DateTime)dateTimeStart.Value).AddDays(2).Day;
            datagridRecordsTS.Columns["hoursThu"].Title="Thu "+((DateTime)dateTimeStart.Value).AddDays(3).Day;
            datagridRecordsTS.Columns["hoursFri"].Title="Fri "+((DateTime)dateTimeStart.Value).AddDays(4).Day;
            datagridRecordsTS.Columns["hoursSat"].Title="Sat "+((DateTime)dateTimeStart.Value).AddDays(5).Day;
            datagridRecordsTS.Columns["hoursSun"].Title="Sun "+((DateTime)dateTimeStart.Value).AddDays(6).Day;
        }

        /// <summary>
        /// Moves the shown week forward seven days, in the same way as buttonDown_Click.
        /// </summary>
        private void buttonUp_Click(object sender, RoutedEventArgs e)
        {
            // ask if to drop records
            if (!checkReload()) return;

            DateTime start = (DateTime)dateTimeStart.Value;
            start = start.AddDays(7);

            dateTimeStart.Value = start;
            dateTimeEnd.Value = start.AddDays(6);

            updateDayinHeaders();
            loadWeeklyTasks();
        }

        /// <summary>
        /// Replaces the grid with the previous week's rows for the selected employee, reopened and
        /// dated to the current week, without saving them.
        /// </summary>
        private void buttonCopy_Click(object sender, RoutedEventArgs e)
        {
            DateTime start = (DateTime)dateTimeStart.Value;

            DateTime prevWeek = start.AddDays(-7);
            // The previous week is read before the confirmation, so a database error can occur
            // even if the user then cancels.
            List<WeeklyTask> oldWeek = globalvars.loadWeeklyTasks((string)comboBoxEmployee.SelectedItem, prevWeek);

            // ask if to drop records
            if (!checkReload()) return;

            records.Clear();
            for (int i = 0; i < oldWeek.Count; i++)
            {
                // Copied rows are reset to Open, so tasks already invoiced last week can be billed
                // again for this week.
                oldWeek[i].status = TaskState.Open;
                oldWeek[i].dateStart = start;
                records.Add(oldWeek[i]);
            }

            // if records are empty provide some initialized ones
            if (records.Count == 0)
                for (int i = 0; i < 5; i++) records.Add(new WeeklyTask());

            updateTotals();
            // Marks the copy as unsaved, so leaving the week asks first and Save is needed to
            // store it.
            isUpdated = true;
        }

        /// <summary>
        /// After confirmation, deletes the stored week for the employee and start date and empties
        /// the grid.
        /// </summary>
        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (comboBoxEmployee.Items.Count == 0)
            {
                Message.Popup("No employee selected to show time sheet", comboBoxEmployee);
                return;
            }

            // check if any record is closed
            bool closed = false;
            for (int i = 0; i < records.Count; i++)
                if (records[i].status == TaskState.Closed)
                {
                    closed = true;
                    break;
                }

            // The prompt names closed tasks when any row is Closed; either answer other than Yes
            // cancels.
            if (closed)
            {
                if (Message.ShowInfo("Closed tasks exist in list, delete current time sheet?", "Delete", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
            }
            else
            {
                if (Message.ShowInfo("Delete current time sheet?", "Delete", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
            }

            FbTransaction dbTransaction = DbAccess.BeginTransaction();
            try
            {
                // Get customer number as in database
                int employeeId = Convert.ToInt32(globalvars.cards[comboBoxEmployee.Text]);

                // Clear old timesheet record from tables
                FbCommand fbCommand = new FbCommand("", globalvars.connection);
                fbCommand.Transaction = dbTransaction;

                // remove timesheet
                string queryString = "delete from as_timesheet where TS_STARTDATE=@startDate and TS_EMPLOYEEID=@employeeId";
                fbCommand.CommandText = queryString;
                fbCommand.Parameters.AddWithValue("@startDate", ((DateTime)dateTimeStart.Value).Date);
                fbCommand.Parameters.AddWithValue("@employeeId", employeeId);
                fbCommand.ExecuteNonQuery();

                // clear screen
                records.Clear();

                DbAccess.EndTransaction();
                isUpdated = false;
            }

            catch (FbException err)
            {
                Message.Show("Error while deleting time sheet\n", err.Message);
                DbAccess.RollbackTransaction();
            }
        }

        /// <summary>
        /// Builds a quick invoice from the open rows, which must all share one customer.
        /// </summary>
        private void buttonInvoice_Click(object sender, RoutedEventArgs e)
        {
            // make sure all customers are the same and then start the invoice

            // check if there is another customer in tasks
            string customer = "";
            for (int i = 0; i < records.Count; i++)
            {
                // Rows with no customer are ignored; the first customer found becomes the one to
                // compare against.
                if (records[i].customer != null)
                {
                    if (i > 0 && records[i].customer != customer)
                    {
                        Message.ShowInfo("Timesheet includes more than one customer\nCan't use quick Invoice, use Time Billing to invoice per customer");
                        return;
                    }
                    customer = records[i].customer;
                }
            }

            // save time sheet before starting the invoice
            buttonSave_Click(sender, e);
            // Continues only when isUpdated is false, which a successful save sets.
            if (isUpdated) return;

            // load invoice data from time sheets
            List<SaleItem> invoiceItems = new List<SaleItem>();
            string tags = "";

            foreach (WeeklyTask w in records)
            {
                if (w.status == TaskState.Open)
                {
                    w.dateStart = (DateTime)dateTimeStart.Value;
                    SaleItem si = new SaleItem();
                    ItemClass item = globalvars.items[w.item];
                    si.account = w.account;
                    // Example: a sell price of 50 and a row total of 12 hours gives a line amount
                    // of 600.
                    si.amount = item.sellprice * w.hoursTotal;
                    si.code = item.code;
                    // Keeps the text before the first space of the short date string.
                    si.desc = "Task: " + w.tags + " date: " + w.dateStart.ToShortDateString().Split(' ')[0];
                    si.item = w.item;
                    si.price = item.sellprice;
                    si.quantity = w.hoursTotal;
                    si.taxCode = item.taxcode;
                    si.type = "Service";
                    invoiceItems.Add(si);
                    // Every open row's tags are joined with ';' into the invoice tags.
                    tags += w.tags + ";";
                }
            }

            // Stops when no row is Open, for example when all were invoiced before.
            if (invoiceItems.Count == 0)
            {
                Message.Popup("No tasks to invoice or all tasks closed", buttonInvoice);
                return;
            }

            // the rest of the invoice data is pre set according to the customer selected profile

            WinInvoice winInvoice = new WinInvoice("INVOICE");
            winInvoice.InvoiceRecord.card = customer;
            winInvoice.InvoiceRecord.records.Clear();
            for (int i = 0; i < invoiceItems.Count; i++) winInvoice.InvoiceRecord.records.Add(invoiceItems[i]);
            winInvoice.InvoiceRecord.tags = tags;
            winInvoice.InvoiceRecord.glmemo = "Time billing: " + customer;

            winInvoice.InvoiceRecord.updateTotals();

            // Rows are closed only when the dialog returns true.
            bool? result = winInvoice.ShowDialog();

            // set all the open tasks to closed
            if (result != null && result == true)
            {
                for (int i = 0; i < records.Count; i++)
                {
                    WeeklyTask w = records[i];
                    // only update open tasks
                    if (w.status == TaskState.Open)
                    {
                        w.dateStart = (DateTime)dateTimeStart.Value;
                        w.employee = comboBoxEmployee.Text;
                        w.status = TaskState.Closed;
                        // Each closed row is written back through WinTimeBilling with this week's
                        // date and the current employee.
                        WinTimeBilling.updateTaskStatus(w);
                    }
                }
            }
        }

        /// <summary>
        /// A cell whose edit ends with a validation error has the edit cancelled, so it goes back
        /// to its previous value.
        /// </summary>
        private void datagridRecords_EditEnding(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
        {
            if ((e.OriginalSource as Xceed.Wpf.DataGrid.DataCell).HasValidationError)
                (e.OriginalSource as Xceed.Wpf.DataGrid.DataCell).CancelEdit();
            return;
        }

        /// <summary>
        /// The grid's statistics row, where updateTotals writes the day and grand totals; it stays
        /// null until initialized.
        /// </summary>
        Xceed.Wpf.DataGrid.DataRow statRow = null;
        private void statRow_Initialized(object sender, EventArgs e)
        {
            if (sender != null)
                statRow = (Xceed.Wpf.DataGrid.DataRow)sender;
        }
        /// <summary>
        /// Any finished cell edit marks the sheet as unsaved.
        /// </summary>
        private void datagridRecordsTS_EditEnded(object sender, RoutedEventArgs e)
        {
            isUpdated = true;
        }
    }
}
