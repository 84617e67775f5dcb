using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FirebirdSql.Data.FirebirdClient;

namespace AccountingProject
{
    /// <summary>
    /// Bills the open timesheet hours of a customer: the open tasks of all employees for the
    /// customer become the lines of a new invoice, priced at each service's sell price, and are
    /// closed once the invoice is saved.
    /// </summary>
    public class WinTimeBilling : Window
    {
        /// <summary>
        /// The grid is bound to this collection, so clearing and refilling it updates the grid
        /// without rebinding.
        /// </summary>
        readonly ObservableCollection<WeeklyTask> records = new ObservableCollection<WeeklyTask>();
        ComboBox comboBoxCustomer;
        DataGrid grid;

        public WinTimeBilling()
        {
            Title = "Time billing";
            Width = 800;
            Height = 480;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            DockPanel dock = new DockPanel { Margin = new Thickness(8) };
            StackPanel bar = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 0, 0, 6) };
            bar.Children.Add(new Label { Content = "Customer" });
            comboBoxCustomer = new ComboBox { Width = 220 };
            comboBoxCustomer.SelectionChanged += (s, e) => loadTasks();
            bar.Children.Add(comboBoxCustomer);
            Button invoice = new Button { Content = "Create invoice", Margin = new Thickness(8, 0, 0, 0) };
            invoice.Click += buttonInvoice_Click;
            bar.Children.Add(invoice);
            bar.Children.Add(new Button { Content = "Close", IsCancel = true, Width = 70, Margin = new Thickness(4, 0, 0, 0) });
            DockPanel.SetDock(bar, Dock.Top);
            dock.Children.Add(bar);
            grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, IsReadOnly = true, ItemsSource = records };
            // Each string is both the column header and the binding path, so it must match a
            // WeeklyTask member name exactly.
            foreach (string f in new[] { "employee", "dateStart", "item", "tags", "hoursTotal" })
                grid.Columns.Add(new DataGridTextColumn { Header = f, Binding = new System.Windows.Data.Binding(f) });
            dock.Children.Add(grid);
            Content = dock;
            globalvars.panelAnimation(this, "Time Billing", "Invoice the time recorded on timesheets",
                "Open timesheet tasks of a customer are added to an invoice", "The invoice is recorded as a sale", "", false);
        }

        public void InitWin()
        {
            // The lookup maps load before the customer list fills, because selecting a customer
            // loads tasks and building an invoice resolves items through them.
            globalvars.loadAccountsMap();
            globalvars.loadCardsMap();
            globalvars.loadItemsMap();
            globalvars.loadTermsMap();
            globalvars.loadPayMethodMap();
            globalvars.loadtaxCodesMap();
            // Lists only customers with at least one open timesheet row. Distinct is needed
            // because one customer usually has many rows.
            FbCommand cmd = new FbCommand("select distinct ca_name from as_timesheet, as_cards where ca_id=ts_customerid and ts_status=@open order by ca_name", globalvars.connection);
            cmd.Parameters.AddWithValue("@open", (int)TaskState.Open);
            using (FbDataReader r = cmd.ExecuteReader())
                while (r.Read())
                    comboBoxCustomer.Items.Add(r[0].ToString());
            // Setting SelectedIndex raises SelectionChanged, which loads the first customer's
            // tasks into the grid.
            if (comboBoxCustomer.Items.Count > 0) comboBoxCustomer.SelectedIndex = 0;
            else Message.ShowInfo("There are no open timesheet tasks to bill");
        }

        /// <summary>
        /// Tasks are matched by customer name, not id. The 1900 to 2999 range stands for all weeks,
        /// so every employee's whole timesheet history is read on each customer change.
        /// </summary>
        void loadTasks()
        {
            records.Clear();
            string customer = comboBoxCustomer.SelectedItem as string;
            if (customer == null) return;
            foreach (string employee in globalvars.getEmployees())
                foreach (WeeklyTask t in globalvars.loadWeeklyTasksByRange(employee, new DateTime(1900, 1, 1), new DateTime(2999, 12, 31)))
                    if (t.customer == customer && t.status == TaskState.Open)
                        records.Add(t);
        }

        void buttonInvoice_Click(object sender, RoutedEventArgs e)
        {
            string customer = comboBoxCustomer.SelectedItem as string;
            if (customer == null || records.Count == 0)
            {
                Message.Popup("No tasks to invoice", grid);
                return;
            }
            // The invoice is filled before it is shown. Its records are cleared so it holds only
            // the task lines built below.
            WinInvoice winInvoice = new WinInvoice("INVOICE");
            winInvoice.InvoiceRecord.card = customer;
            winInvoice.InvoiceRecord.records.Clear();
            string tags = "";
            foreach (WeeklyTask w in records)
            {
                ItemClass item = globalvars.getItemByName(w.item);
                // A task whose service name resolves to no item adds no invoice line.
                if (item == null) continue;
                SaleItem si = new SaleItem();
                si.account = w.account;
                // For example, a sell price of 120 and 7.5 hours gives an amount of 900.
                si.amount = item.sellprice * w.hoursTotal;
                si.code = item.code;
                si.desc = "Task: " + w.tags + " date: " + w.dateStart.ToShortDateString() + " by: " + w.employee;
                si.item = w.item;
                si.price = item.sellprice;
                si.quantity = w.hoursTotal;
                si.taxCode = item.taxcode;
                si.type = "Service";
                winInvoice.InvoiceRecord.records.Add(si);
                // Non-empty task tags are joined with a trailing ';', e.g. "audit;setup;".
                if (!String.IsNullOrEmpty(w.tags)) tags += w.tags + ";";
            }
            winInvoice.InvoiceRecord.tags = tags;
            winInvoice.InvoiceRecord.glmemo = "Time billing: " + customer;
            winInvoice.InvoiceRecord.CustomerUpdated();
            // Totals are computed after every line is added, so they cover all of them.
            winInvoice.InvoiceRecord.updateTotals();
            // Tasks are closed only when the invoice dialog returns true. A cancelled invoice
            // leaves them open for a later bill.
            if (winInvoice.ShowDialog() != true) return;
            foreach (WeeklyTask w in records.ToList())
            {
                w.status = TaskState.Closed;
                updateTaskStatus(w);
            }
            // Reloading drops the now-closed tasks from the grid.
            loadTasks();
        }

        /// <summary>Stores the status of one timesheet line (employee, week and service).</summary>
        public static void updateTaskStatus(WeeklyTask task)
        {
            // The row key is start date, employee, item and customer, and every row matching it
            // gets the status. When a shared transaction is open, the update joins it.
            FbCommand cmd = new FbCommand("update as_timesheet set ts_status=@status where ts_startdate=@start and ts_employeeid=@emp and ts_itemid=@item and ts_customerid=@customer", globalvars.connection);
            if (DbAccess.transaction != null) cmd.Transaction = DbAccess.transaction;
            cmd.Parameters.AddWithValue("@status", (int)task.status);
            // The time part is dropped so the value compares as a plain date.
            cmd.Parameters.AddWithValue("@start", task.dateStart.Date);
            cmd.Parameters.AddWithValue("@emp", globalvars.convertCardToId(task.employee));
            ItemClass item = globalvars.getItemByName(task.item);
            // -1 is passed when the item name no longer resolves to an item.
            cmd.Parameters.AddWithValue("@item", item == null ? -1 : item.id);
            cmd.Parameters.AddWithValue("@customer", globalvars.convertCardToId(task.customer));
            cmd.ExecuteNonQuery();
        }
    }
}
