/*
 * Handles the main ribbon window's remaining commands and the drag-and-drop reparenting of
 * accounts in the account tree. Ribbon and button handlers mostly log the action, then open a
 * modal dialog, showing any exception in a message box. Switching a ribbon tab selects the
 * matching content tab and loads its grid if empty. Switching content tabs hands one shared date
 * range from tab to tab. Dragging an account records a start point on left-button down, starts a
 * drag once the mouse moves far enough, and the drop handler validates the move, saves the new
 * parent, patches the app's account list and rebuilds the tree.
 */
using System;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Data;
using Xceed.Wpf.DataGrid;
using Xceed.Wpf.DataGrid.Views;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls.Ribbon;
using System.Threading;
using System.Windows.Interop;



namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : System.Windows.Controls.Ribbon.RibbonWindow
    {
        /// <summary>
        /// Logs the click first, so the action is recorded even if the banking dialog later fails.
        /// The dialog runs modally, so this handler returns only after it closes.
        /// </summary>
        private void btnWBC_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Synchronise", "clicked", "", "clicked Westpac online banking synchronise");
            try
            {
                WinIBanking winWBC = new AccountingProject.WinIBanking(BankName.Westpac);
                winWBC.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while synchronising with Westpac online banking", ex.Message); }
        }

        /// <summary>
        /// Keeps the content tabs in step with the ribbon. Each ribbon tab selects its own content
        /// tab. Data-backed tabs also load their grid the first time they are shown.
        /// </summary>
        private void mainRibbon_SelectedTabChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ribbonBank.IsSelected)
            {
                tabRegister.IsSelected = true;
                // The load runs only while the grid has no rows, so returning to the tab keeps
                // what is already loaded. The handler is called directly with null sender and
                // args, so it must not rely on them.
                if (datagridRegister.Items.Count == 0) manageRegister_Click(null, null);
            }
            else if (ribbonBooks.IsSelected)
            {
                tabLedger.IsSelected = true;
                if (datagridLedger.Items.Count == 0) manageLedger_Click(null, null);
            }
            else if (ribbonDashboard.IsSelected)
            {
                tabTopView.IsSelected = true;
            }
            else if (ribbonManage.IsSelected)
            {
                tabItems.IsSelected = true;
            }
            else if (ribbonPayroll.IsSelected)
            {
                tabPayroll.IsSelected = true;
                // Payroll reuses its Loaded handler as the loader rather than a button handler.
                if (datagridPaycycles.Items.Count == 0) tabPayroll_Loaded(null, null);
            }
            else if (ribbonPurchase.IsSelected)
            {
                tabPurchases.IsSelected = true;
                if (dataGridPurchases.Items.Count == 0) managePurchasesOpen_Click(null, null);
            }
            else if (ribbonSales.IsSelected)
            {
                tabInvoices.IsSelected = true;
                if (datagridInvoices.Items.Count == 0) manageInvoicesOpen_Click(null, null);
            }
        }

        /// <summary>
        /// Does nothing when the task list is switched off in settings. The window is shown
        /// modelessly at the top-left corner.
        /// </summary>
        private void btnTaskList_Click(object sender, RoutedEventArgs e)
        {
            if (Main.Default.showTaskList==false) return;
            AccountingProject.Windows.TaskList tasklist = new AccountingProject.Windows.TaskList();
            tasklist.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            tasklist.Top = 0;
            tasklist.Left = 0;
            tasklist.Show();
            // The short pause blocks the UI thread for 100 ms before the task list is forced to
            // the front, so it ends up above the main window.
            Thread.Sleep(100);
            CommonFunctions.BringToFront(tasklist);
        }

        /// <summary>
        /// Keeps one date range shared across the date-filtered tabs. Leaving a tab stores its
        /// range in globalvars.commonDateRange, and entering a tab copies that range in. For
        /// example, setting a range on the ledger and then opening invoices shows invoices for the
        /// same range. Tabs not listed neither store nor load, so the range passes unchanged
        /// through them.
        /// </summary>
        private void mainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from selectors inside the tabs, such as grids and
            // combo boxes. Only a one-for-one swap is handled, and only when both items are
            // exactly TabItem, so those events are filtered out.
            if (e.AddedItems.Count != 1 || e.RemovedItems.Count != 1) return;
            if (e.AddedItems[0].GetType() != typeof(TabItem) || e.RemovedItems[0].GetType() != typeof(TabItem)) return;
            switch (((TabItem)e.RemovedItems[0]).Name)
            {
                case "tabInvoices":
                    globalvars.commonDateRange = dateRangeInvoice.dateRange;
                    break;
                case "tabLedger":
                    globalvars.commonDateRange = dateRangeLedger.dateRange;
                    break;
                case "tabPurchases":
                    globalvars.commonDateRange = dateRangePurchase.dateRange;
                    break;
                case "tabPayroll":
                    globalvars.commonDateRange = dateRangePayCycles.dateRange;
                    break;
                case "tabRegister":
                    globalvars.commonDateRange = dateRangeRegistry.dateRange;
                    break;
            }
            // The save of the old tab runs before the load of the new one, so the range just left
            // is the one carried forward.
            switch (((TabItem)e.AddedItems[0]).Name)
            {
                case "tabInvoices":
                    dateRangeInvoice.dateRange = globalvars.commonDateRange;
                    break;
                case "tabLedger":
                    dateRangeLedger.dateRange = globalvars.commonDateRange;
                    break;
                case "tabPurchases":
                    dateRangePurchase.dateRange = globalvars.commonDateRange;
                    break;
                case "tabPayroll":
                    dateRangePayCycles.dateRange = globalvars.commonDateRange;
                    break;
                case "tabRegister":
                    dateRangeRegistry.dateRange = globalvars.commonDateRange;
                    break;
            }
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            PopupCycle.IsOpen = false;
        }

        /// <summary>
        /// Groups decimal values into three bands for the grid's distinct-value list, for filtering
        /// and grouping. Non-decimal values keep their default distinct value.
        /// </summary>
        private void DataGridItemProperty_QueryDistinctValue(object sender, QueryDistinctValueEventArgs e)
        {
            if (e.DataSourceValue is decimal)
            {
                decimal val = (decimal)e.DataSourceValue;
                // For example, 80 and any negative amount fall in "0 - 100", 100.5 falls in "101 -
                // 500" because the test is simply above 100, and 750 falls in "500+".
                if (val <= 100m) e.DistinctValue = "0 - 100";
                else if (val > 100m && val <= 500m) e.DistinctValue = "101 - 500";
                else e.DistinctValue = "500+";
            }
        }

        private void btnSynchronise_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Windows.WinLoginRegisterWeb winLoginWeb = new AccountingProject.Windows.WinLoginRegisterWeb();
                winLoginWeb.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while synchronising with Nominal online company file", ex.Message); }
        }

        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Upload and download share one login dialog, and the operation passed to its
                // constructor selects which one it performs.
                Windows.WinLoginRegister winLogin = new AccountingProject.Windows.WinLoginRegister(Windows.OnlineOperation.Upload);

                winLogin.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while uploading to Nominal online services", ex.Message); }
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Windows.WinLoginRegister winLogin = new AccountingProject.Windows.WinLoginRegister(Windows.OnlineOperation.Download);
                winLogin.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while downloading from Nominal online services", ex.Message); }
        }
		
		        /// <summary>
		        /// Runs after a cell edit in the items grid. It enables or disables dependent cells
		        /// on the same row, then saves the item. Flags reach it as bool cell content and
		        /// the type as string content.
		        /// </summary>
		        private void datagridItemsEditEnded(object sender, RoutedEventArgs e)
        {
            string propertyName = ((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).FieldName;

            // With no current item, an unrealised row or empty cell content, the handler returns
            // before saving, so that edit is not written here.
            if (((DataGridControl)sender).CurrentItem == null) return;
            ItemClass itemClass = (ItemClass)((DataGridControl)sender).CurrentItem;
            try
            {
                // The row container is looked up for the grid's current item, so cell enabling
                // applies to the row being edited.
                Xceed.Wpf.DataGrid.DataRow row = (Xceed.Wpf.DataGrid.DataRow)datagridItems.GetContainerFromItem(datagridItems.CurrentItem);
                if (row == null) return;
                if (((ContentControl)e.OriginalSource).Content == null) return;
                switch (propertyName)
                {
                    // An unticked flag disables its price or stock cell, and a ticked one enables
                    // it again.
                    case "selling":
                        bool sta = (bool)((ContentControl)e.OriginalSource).Content;
                        if (sta == false) row.Cells["sellprice"].IsEnabled = false;
                        else row.Cells["sellprice"].IsEnabled = true;
                        break;
                    case "buying":
                        bool stb = (bool)((ContentControl)e.OriginalSource).Content;
                        if (stb == false) row.Cells["buyprice"].IsEnabled = false;
                        else row.Cells["buyprice"].IsEnabled = true;
                        break;
                    case "tracking":
                        bool stt = (bool)((ContentControl)e.OriginalSource).Content;
                        if (stt == false) row.Cells["stock"].IsEnabled = false;
                        else row.Cells["stock"].IsEnabled = true;
                        break;
                    // Only "Item" and "Service" change anything. Services cannot track stock, so
                    // both tracking and stock cells are disabled for them. Any other type leaves
                    // the cells as they are.
                    case "type":
                        string type = (string)((ContentControl)e.OriginalSource).Content;
                        if (type == "Item")
                        {
                            row.Cells["tracking"].IsEnabled = true;
                            row.Cells["stock"].IsEnabled = true;
                        }
                        else if (type == "Service")
                        {
                            row.Cells["tracking"].IsEnabled = false;
                            row.Cells["stock"].IsEnabled = false;
                        }
                        break;
                }

                // Every edited field is saved, including fields with no case above.
                DbAccess.UpdateItem(itemClass, null);
            }
            catch (Exception ex) { Message.Show("error in item\n", ex.Message); }
        }


        /// <summary>
        /// Cancelling the edit of a cell that fails validation reverts it to its previous value
        /// instead of keeping invalid input.
        /// </summary>
        private void datagridsMain_EditEnding(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
        {
            if (((DataCell)e.OriginalSource).HasValidationError)
                ((DataCell)e.OriginalSource).CancelEdit();
        }

        /// <summary>
        /// hideGrids runs first, then only the dashboard tab is made visible and selected.
        /// </summary>
        private void btnViewTopView_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Dashboard", "view", "", "view top view");
            try
            {
                hideGrids();
                tabTopView.Visibility = Visibility.Visible;
                tabTopView.IsSelected = true;
            }
            catch (Exception ex) { Message.Show("Error while showing top view", ex.Message); }
        }

        private void btnImportEBay_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked import EBay orders button");
            WinEBaySync winEBaySync = new WinEBaySync();
            try
            {
                winEBaySync.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error in EBay import", ex.Message); }
        }

        private void buttonSupport_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Contact", "clicked", "", "Clicked contact Nominal support button");
            WinSupport winSupport = new WinSupport();
            try
            {

                winSupport.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error in contact support", ex.Message); }
        }
        private void datagridTaxCodes_EditEnding(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
        {
            if (((DataCell)e.OriginalSource).HasValidationError)
                ((DataCell)e.OriginalSource).CancelEdit();
        }

        private void btnImportShoeboxed_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Shoeboxed", "clicked", "", "Clicked shoeboxed integration button");
            WinImportShoeboxed shoeboxedWin = new WinImportShoeboxed();
            try
            {
                shoeboxedWin.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error in shoeboxed form", ex.Message); }
        }

        
        private void buttonPayrollReport(object sender, RoutedEventArgs e)
        {
            ReportsClass.repPayrollReport(false);

        }

        /// <summary>
        /// Shows the background jobs tab and fills its grid fresh from the database each time.
        /// </summary>
        private void btnManageJobs_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Manage jobs", "view", "", "view background jobs");
            try
            {
                hideGrids();
                tabManageJobs.Visibility = Visibility.Visible;
                tabManageJobs.IsSelected = true;
                datagridJobs.ItemsSource = DbAccess.loadTasks();
            }
            catch (Exception ex) { Message.Show("Error while showing leave records", ex.Message); }
        }

        /// <summary>
        /// Deletes the selected job after a Yes/No confirmation. Any answer but Yes leaves it in
        /// place. The grid is then reloaded so it matches the database.
        /// </summary>
        private void buttonDeleteJob_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridJobs.SelectedItem == null) return;
                Task job = (Task)datagridJobs.SelectedItem;
                CommonFunctions.recordUserAction("Background job", "delete", "", "delete job: " + job.Name);
                string msg = "Delete job " + job.Name + " ?";
                if (Message.ShowInfo(msg, "Delete", MessageBoxButton.YesNo) != MessageBoxResult.Yes) return;
                DbAccess.DeleteTask(job);
                datagridJobs.ItemsSource = DbAccess.loadTasks();
            }
            catch (Exception ex) { Message.Show("Error while trying to delete job", ex.Message); }
        }

        /// <summary>
        /// The window is moved by dragging with the left button anywhere that passes the mouse-down
        /// to it.
        /// </summary>
        private void RibbonWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Toggles between maximized and normal, so a minimized window also becomes maximized.
        /// </summary>
        private void MaximizeButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.WindowState != WindowState.Maximized)
            {
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.WindowState = WindowState.Normal;
            }
        }

        private void btnImportAccountsQB_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonFunctions.recordUserAction("Import", "import", "", "import QB iif file");
                WinImportCards winAccounts = new AccountingProject.WinImportCards();
                // The import dialog reads this string to choose its import format.
                winAccounts.importType = "QuickBooksIIF";
                winAccounts.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while trying to import QB", ex.Message); }
        }
        private void btnExportToMYE_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonFunctions.recordUserAction("Export", "export", "", "export accountant data file");
                Integrations.WinExport winExport = new AccountingProject.Integrations.WinExport();
                winExport.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while trying to export to accountant", ex.Message); }
        }

        /// <summary>
        /// Starts an account drag once the pointer has moved past the system minimum drag distance
        /// from the point stored on left-button down. Any exception here is swallowed, so a failed
        /// drag leaves the tree unchanged.
        /// </summary>
        private void AccountsTree_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.LeftButton == MouseButtonState.Pressed ||
                    e.RightButton == MouseButtonState.Pressed && !_IsDragging)
                {
                    Point position = e.GetPosition(null);

                    if (Math.Abs(position.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                        Math.Abs(position.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                    {
                        StartDrag(e);
                    }
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Records where a possible drag begins, in window coordinates, matching the
        /// GetPosition(null) used when the mouse moves.
        /// </summary>
        private void AccountsTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Drags the tree's selected account, not necessarily the item under the cursor. The data
        /// is keyed by the Account type, which is how the drop handler reads it back.
        /// </summary>
        private void StartDrag(MouseEventArgs e)
        {
            _IsDragging = true;

            TreeViewItem treeViewItem = (TreeViewItem)accountsTree.SelectedItem;
            Account acc = (Account)treeViewItem.Tag;

            DataObject data = new DataObject(typeof(Account), acc);

            if (data != null)
            {
                DragDropEffects de = DragDropEffects.Move;

                // DoDragDrop blocks until the drop completes or is cancelled, so the flag stays
                // set for the whole drag.
                DragDrop.DoDragDrop(accountsTree, data, de);
            }
            _IsDragging = false;
        }

        /// <summary>
        /// Returns true when droppedAccount is the destination or one of its ancestors. The walk
        /// climbs TreeViewItem parents and stops after the first account whose parent is 0. For
        /// example, if account 5 has child 9, dropping 5 onto 9 checks 9, then 5, and returns true,
        /// which blocks making an account its own descendant.
        /// </summary>
        private bool IsAccountOnTreePath(TreeViewItem dest,int droppedAccount)
        {
            Account acc;
            do
            {
                acc = (Account)dest.Tag;
                if (acc.id == droppedAccount) return true;
                dest = (TreeViewItem)dest.Parent;
            } while (acc.parent != 0);
            return false;
        }
       
        /// <summary>
        /// Moves the dragged account under the account it was dropped on. The drop is ignored for
        /// id 0 on either side, for a top-level source, for a drop onto itself or its current
        /// parent, and for a drop onto its own subtree. Accounts may move only within one group.
        /// </summary>
        public void AccountDroppedHere(object sender, DragEventArgs e)
        {
            try
            {
                e.Handled = true;
                TreeViewItem destination = (TreeViewItem)sender;
                Account destinationAccount = (Account)destination.Tag;
                DataObject obj = e.Data as DataObject;
                Account sourceAccount = (Account)obj.GetData(typeof(Account));

                // Top-level accounts, those with parent 0, cannot be moved.
                if (destinationAccount.id == 0 || sourceAccount.id == 0) return;
                if (sourceAccount.parent == 0) return;
                if (sourceAccount.id == destinationAccount.id || sourceAccount.parent == destinationAccount.id) return;

                // Stops cycles, which would otherwise detach a branch from the root.
                if (IsAccountOnTreePath(destination, sourceAccount.id)) return;

                if (destinationAccount.group != sourceAccount.group)
                {
                    Message.Show("Move Account", "Cannot move accounts between top groups");
                    return;
                }

                // The old parent is kept so the in-memory account can be restored if the database
                // update throws.
                int previousParent = sourceAccount.parent;
                sourceAccount.parent = destinationAccount.id;
                try
                {
                    DbAccess.UpdateAccount(sourceAccount);
                }
                catch (Exception saveEx)
                {
                    sourceAccount.parent = previousParent;
                    Message.Show("Error while moving account", saveEx.Message);
                    return;
                }
                // Replaces the matching entry in the app-wide observable account list, so other
                // views see the new parent. The loop stops at the first id match.
                for (int i = 0; i < ((App)App.Current).accountListObserv.Count; i++)
                {
                    if (((App)App.Current).accountListObserv[i].id == sourceAccount.id)
                    {
                        ((App)App.Current).accountListObserv[i] = sourceAccount; break;
                    }
                }
                // The flag stays set while the tree is rebuilt from scratch and the moved account
                // is searched for from the first root item and reselected. It is cleared
                // afterwards.
                treeSelectionChanging = true;
                loadAccountTree();
                searchTreeForAccount((TreeViewItem)accountsTree.Items[0], sourceAccount.id);
                treeSelectionChanging = false;
            }
            catch (Exception ex) { }
        }


    }
}
