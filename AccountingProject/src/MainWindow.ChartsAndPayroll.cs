/*
 * Handles the main window's events for payment terms, pay methods, the accounts tree and grid,
 * charts, date-range reloads and payroll. Grid edits are written to the database through DbAccess,
 * and the matching entry in the App's shared observable lists is replaced so other views see the
 * change. Payroll handlers work on the selected PayCycle and the PaySlip rows in dataGridPayslips,
 * with payDate.Ticks of zero meaning a cycle is not yet paid. Paying a cycle builds balanced
 * ledger lines in a WinLedger dialog and, once accepted, stores the pay date and adds one register
 * withdrawal per slip. Every handler catches all exceptions and shows them with Message.Show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.IO;
using Xceed.Wpf.DataGrid;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics.Contracts;
using System.Windows.Input;
using System.Windows.Controls.Ribbon;

namespace AccountingProject
{
    public partial class MainWindow : RibbonWindow
    {
        /// <summary>
        /// Saves the selected Term when a cell edit ends and then swaps it into the App's
        /// termlistObserv by id. Only the first entry with that id is replaced, because the loop
        /// breaks on the first match.
        /// </summary>
        void datagridTerms_EditEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridTerms.SelectedItem == null) return;
                // A cell still holding a validation error is not written to the database. If
                // OriginalSource is not a Cell, the cast throws and the catch below reports it.
                if (((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).HasValidationError) return;
                Term cr = (Term)datagridTerms.SelectedItem;
                DbAccess.UpdateTerm ( cr );
                // The loop replaces the list entry rather than leaving it alone, so bindings on
                // termlistObserv are told the item changed.
                for (int i = 0; i < ((App)System.Windows.Application.Current).termlistObserv.Count; i++)
                    if (((App)System.Windows.Application.Current).termlistObserv.ElementAt(i).id == cr.id)
                    {
                        ((App)System.Windows.Application.Current).termlistObserv[i] = cr;
                        break;
                    }
            }
            catch (Exception es) { Message.Show("Error while editing term in grid completed", es.Message); }

        }

        /// <summary>
        /// Saves the selected PayMethod after an edit and replaces the first entry with the same id
        /// in paymethodslistObserv. Unlike the terms handler, it does not check for a validation
        /// error on the cell.
        /// </summary>
        void datagridPayMethod_EditEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridPayMethod.SelectedItem == null) return;
                PayMethod p = (PayMethod)datagridPayMethod.SelectedItem;
                DbAccess.UpdatePayMethod(p);
                for (int i = 0; i < ((App)System.Windows.Application.Current).paymethodslistObserv.Count; i++)
                    if (((App)System.Windows.Application.Current).paymethodslistObserv.ElementAt(i).id == p.id)
                    {
                        ((App)System.Windows.Application.Current).paymethodslistObserv[i] = p;
                        break;
                    }
            }
            catch (Exception es) { Message.Show("Error while editing pay method in grid completed", es.Message); }

        }

        /// <summary>
        /// Creates a pay method with the next id from globalvars and a default description of "Pay"
        /// plus that id. For example, id 7 gives "Pay7".
        /// </summary>
        private void buttonPayMethod_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Pay Methods", "new", "", "create a new pay method");
            try
            {
                PayMethod p = new PayMethod();
                p.id = globalvars.getNewPayMethod();
                p.desc = "Pay" + p.id;
                // Everything shared with other callers happens in createnewPayMethodItem: the
                // database insert, the shared list and the globalvars lookup.
                createnewPayMethodItem(p);
            }
            catch (Exception es) { Message.Show("Error while creating new pay method", es.Message); }

        }

        //create new pay method and put into pay methods collection
        public void createnewPayMethodItem(PayMethod crd)
        {
            // insert in database
            DbAccess.CreatePayMethod(crd);
            ((App)System.Windows.Application.Current).paymethodslistObserv.Add(crd);
            // The description-to-id map is only filled when the description is new. A duplicate
            // description keeps the id it already maps to, stored as a string.
            if (!globalvars.paymethods.ContainsKey(crd.desc))
                globalvars.paymethods[crd.desc] = crd.id.ToString();
        }

        /// <summary>
        /// Deletes the selected pay method after three guards: id 0 is refused, a method still in
        /// use is refused, and the user must answer Yes.
        /// </summary>
        private void buttonDelPayMethod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridPayMethod.SelectedItem == null)
                    return;

                PayMethod f = (PayMethod)datagridPayMethod.SelectedItem;
                // The action is recorded before the guards run, so refused or cancelled deletes
                // are logged too.
                CommonFunctions.recordUserAction("Pay Method", "delete", "", "delete record: " + f.desc);
                if (f.id == 0)
                {
                    Message.ShowInfo("Cannot delete a pay method with id 0");
                    return;
                }
                // The in-use check is made before the confirmation dialog, so the user is never
                // asked about a delete that cannot proceed.
                if (globalvars.isPayMethodInUse(f.id))
                {
                    Message.ShowInfo("Pay Method is in use and can't be deleted"); ;
                    return;
                }

                String message = "Delete Pay Method " + f.desc + "?", caption = "Delete";
                if (Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                // The database row is deleted first and the selected pay method is then removed
                // from the shared list.
                DbAccess.DeletePayMethod(f);
                ((App)System.Windows.Application.Current).paymethodslistObserv.Remove(f);
            }
            catch (Exception es) { Message.Show("Error while deleting pay method", es.Message); }
        }


        /// <summary>
        /// Shapes the accounts tree's context menu for the selected account before a right-click
        /// opens it. Items 0–3 are addressed by position, so their order in the menu definition
        /// must stay as this code expects.
        /// </summary>
        void accountsTree_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (accountsTree.SelectedItem == null)
                    return;
                // Only tree items whose Tag is exactly an Account are handled; other nodes leave
                // the menu as it was.
                if (((TreeViewItem)accountsTree.SelectedItem).Tag.GetType() != typeof(Account))
                    return;
                Account ac = (Account)((TreeViewItem)accountsTree.SelectedItem).Tag;
                // An account with parent -1 gets no context menu at all.
                if (ac.parent == -1)
                {
                    accountsTree.ContextMenu.Visibility = Visibility.Hidden;
                    return;
                }
                accountsTree.ContextMenu.Visibility = Visibility.Visible;
                // Accounts with parent 0 have menu items 0 and 1 collapsed; any other parent shows
                // them.
                if (ac.parent == 0)
                {
                    ((MenuItem)accountsTree.ContextMenu.Items[0]).Visibility = Visibility.Collapsed;
                    ((MenuItem)accountsTree.ContextMenu.Items[1]).Visibility = Visibility.Collapsed;
                }
                else
                {
                    ((MenuItem)accountsTree.ContextMenu.Items[0]).Visibility = Visibility.Visible;
                    ((MenuItem)accountsTree.ContextMenu.Items[1]).Visibility = Visibility.Visible;
                }
                // Menu items 2 and 3 are shown only for accounts whose type is exactly
                // "Container", a case-sensitive match.
                if (ac.type != "Container")
                {
                    ((MenuItem)accountsTree.ContextMenu.Items[2]).Visibility = Visibility.Collapsed;
                    ((MenuItem)accountsTree.ContextMenu.Items[3]).Visibility = Visibility.Collapsed;
                }
                else
                {
                    ((MenuItem)accountsTree.ContextMenu.Items[2]).Visibility = Visibility.Visible;
                    ((MenuItem)accountsTree.ContextMenu.Items[3]).Visibility = Visibility.Visible;
                }
            }
            catch (Exception es) { Message.Show("Error creating tree menu", es.Message); }
        }

        #region charts
        /// <summary>
        /// Each handler in this region forwards its sender and event args unchanged to the method
        /// of the same name on Charts, where the chart is built.
        /// </summary>
        private void buttonChart_Click(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_Click(sender, e);
        }

        private void buttonChart_ExpByAcc(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_ExpByAcc(sender, e);
        }

        private void buttonChart_WithdrawByPayer(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_WithdrawByPayer(sender, e);
        }

        private void buttonChart_LiabilityAccounts(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_LiabilityAccounts(sender, e);
        }

        private void buttonChart_saleCustomer(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_saleCustomer(sender, e);
        }

        private void buttonChart_orgChart(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_orgChart(sender, e);
        }

        private void buttonChart_purchaseSupplier(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_purchaseSupplier(sender, e);
        }

        private void buttonChart_AssetsAccounts(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_AssetsAccounts(sender, e);
        }

        private void buttonChart_IncByAcc(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_IncByAcc(sender, e);
        }

        private void buttonChart_ExpTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_ExpTrend(sender, e);
        }

        private void buttonChart_Account(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_Account(sender, e);
        }

        private void buttonChart_IncTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_IncTrend(sender, e);
        }
        private void buttonChart_IncExpTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_IncExpTrend(sender, e);
        }        
        private void buttonChart_CashFlowTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_CashFlowTrend(sender, e);
        }

        private void buttonChart_AssetTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_AssetTrend(sender, e);
        }

        private void buttonChart_LiabilityTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_LiabilityTrend(sender, e);
        }

        private void buttonChart_BankAccountTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_BankAccountTrend(sender, e);
        }
        
        private void buttonChart_AssetLiabilityTrend(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_AssetLiabilityTrend(sender, e);
        }

        private void buttonChart_saleTypes(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_saleTypes(sender, e);
        }

        private void buttonChart_itemSales(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_itemSales(sender, e);
        }

        private void buttonChart_itemPurchases(object sender, RoutedEventArgs e)
        {
            Charts.buttonChart_itemPurchases(sender, e);
        }
        #endregion 



        //to date change - use it to load data in tabs
        private void dateRangeRegTo_SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null connection means no database is open, so there is nothing to reload.
                if (globalvars.connection == null)
                    return;
                // The register is reloaded only while its date range control is visible, which
                // avoids queries for a tab that is not showing.
                if(dateRangeRegistry.IsVisible)
                    loadRegister();
            }
            catch (Exception es) { Message.Show("Error while date selection changed", es.Message); }
        }

        /// <summary>
        /// Reloads pay cycles for the new date range, empties the payslip grid, then steps the
        /// selection through the cycles.
        /// </summary>
        private void dateRangePaycycle_SelectedChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (globalvars.connection == null)
                    return;
                if (dateRangePayCycles.IsVisible)
                {
                    loadPayCycles();
                    // The slips are cleared so that rows from a cycle outside the new range do not
                    // stay on screen.
                    dataGridPayslips.Items.Clear();
                    // Setting SelectedIndex to each row in turn leaves the last cycle selected.
                    // Each change of selection can run datagridPaycycles_SelectionChanged, which
                    // loads that cycle's slips and totals. With no cycles, the loop does nothing.
                    for (int i = 0; i < datagridPaycycles.Items.Count; i++)
                        datagridPaycycles.SelectedIndex = i;
                }
            }
            catch (Exception es) { Message.Show("Error while date selection changed", es.Message); }
        }

        private void dateRangeLedger_DateRangeChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (globalvars.connection == null)
                    return;
                // The ledger is reloaded only when a database is open and the ledger date control
                // is visible.
                if(dateRangeLedger.IsVisible)
                   loadGeneralLedger();
            }
            catch (Exception es) { Message.Show("Error while ledger date selection changed", es.Message); }
        }

        private void buttonStatement_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "clicked", "", "clicked sales statement");
            try
            {
                // Opens the statement window modelessly, so the main window stays usable.
                WinStatement wst = new WinStatement();
                wst.Show();
            }
            catch (Exception es)
            {
                Message.Show("Error in statement", es.Message);
            }

        }

        private void buttonAnalyzeRecv_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "clicked", "", "Analysie receivables");
            try
            {
                // Passes 1 to WinAnalyzePay here, while the payables handler below passes 2.
                WinAnalyzePay wst = new WinAnalyzePay(1);
                wst.Show();
            }
            catch (Exception es)
            {
                Message.Show("Error in receive analysis", es.Message);
            }

        }

        private void buttonAnalyzePayable_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "clicked", "", "Analysie payables");
            try
            {
                WinAnalyzePay wst = new WinAnalyzePay(2);
                wst.Show();
            }
            catch (Exception es)
            {
                Message.Show("Error in pay analysis", es.Message);
            }
        }
        private void buttonEditPurchase_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reuses the grid's double-click handler, passing null event args, so the button
                // and a double-click open the same purchase editor.
                dataGridPurchases_MouseDoubleClick(sender, null);
            }
            catch (Exception es)
            {
                Message.Show("Error while showing editing purchase", es.Message);
            }

        }
        /// <summary>
        /// Writes every row of datagridAccounts to "StaticAccounts2.dat" in the current working
        /// directory as one BinaryFormatter-serialized List of Account. FileMode.Create overwrites
        /// any earlier file.
        /// </summary>
        private void buttonSaveStaticAccounts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Stream stream = new FileStream("StaticAccounts2.dat", FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                List<Account> stat = new List<Account>();
                for (int i = 0; i < datagridAccounts.Items.Count; i++)
                {
                    // Each row is cast to Account, so a row of any other type throws and ends up
                    // in the catch.
                    Account acc = (Account)datagridAccounts.Items[i];
                    stat.Add(acc);
                }
                bf.Serialize(stream, stat);
                stream.Close();
            }
            catch (Exception es)
            {
                Message.Show("Error while saving temp accounts", es.Message);
            }

        }
        #region payroll
        /// <summary>
        /// When a pay cycle is selected, loads its slips and then refreshes the cycle totals, in
        /// that order. Selections that are null or not exactly a PayCycle are ignored.
        /// </summary>
        private void datagridPaycycles_SelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            try
            {
                if (datagridPaycycles.SelectedItem == null || datagridPaycycles.SelectedItem.GetType() != typeof(PayCycle))
                    return;
                PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;
                loadPaySlips(pc);
                Payroll.updatePayCycleTotals();
            }
            catch (Exception es)
            {
                Message.Show("Error while selecting pay cycle", es.Message);
            }
        }

        /// <summary>
        /// Adds a pay cycle from the popup's cycle type and start date. The popup is closed first,
        /// even when no date was picked.
        /// </summary>
        private void buttonAddCycle_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "create", "", "create a new pay cycle");
            try
            {
                PopupCycle.IsOpen = false;
                // The combo's SelectedIndex is cast straight to CycleType, so the combo's item
                // order must match the enum's value order.
                CycleType dc = (CycleType)cbCycleType.SelectedIndex;
                if (!dateStartCycle.SelectedDate.HasValue) return;
                DateTime sd = dateStartCycle.SelectedDate.Value;
                Payroll.AddPayCycle(dc, sd);
            }
            catch (Exception es)
            {
                Message.Show("Error while addingpay cycle", es.Message);
            }
        }

        /// <summary>
        /// On a double-click in the payslip grid, opens either the employee card or the slip
        /// editor, depending on the current column.
        /// </summary>
        private void datagridSlips_DoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Null args are accepted, for a call from code. A real mouse double-click only
                // counts when it lands on a TextBlock, meaning cell text, so clicks on headers or
                // empty space do nothing.
                if (e != null && e.OriginalSource.GetType() != typeof(TextBlock))
                    return;
                if (sender.GetType() != typeof(DataGridControl))
                    return;
                PaySlip p = (PaySlip)((DataGridControl)sender).SelectedItem;
                if (p == null)
                    return;

                // The dialog edits a clone, so cancelling leaves the grid's PaySlip untouched.
                // Only an accepted dialog writes winCard.slipDetails back.
                PaySlip orig = (PaySlip)p.Clone();

                String fld = ((DataGridControl)sender).CurrentColumn.FieldName;

                // The card id and card name columns open the employee window instead of the slip
                // editor.
                if (fld == "cardId" || fld == "cardName")
                {
                    //popup card editing window
                    WinEmployee winCard = new WinEmployee();
                    winCard.LoadEmployee(p.cardId);
                    winCard.ShowDialog();
                }
                else
                {
                    PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;
                    // A payDate with nonzero Ticks marks a paid cycle. An unset DateTime has Ticks
                    // 0, so the slips of an unpaid cycle stay editable.
                    if (pc.payDate.Ticks != 0)
                    {
                        Message.ShowInfo("Current pay cycle was already paid, can't update pay slips", "Read only payslip");
                        return;
                    }

                    WinSlip winCard = new WinSlip();
                    Employee em = globalvars.getEmployeebyId(p.cardId);
                    // The employee's super rate, tax scale, pay frequency and the isHELP and
                    // isSFSS flags are passed to the slip editor. cbTaxScale and cbPayFrequency
                    // are cast to enums, and the two flags go through Convert.ToBoolean.
                    winCard.LoadSlip(orig, em.textSuperRate, (ScaleType)em.cbTaxScale, (CycleType)em.cbPayFrequency, Convert.ToBoolean(em.isHELP), Convert.ToBoolean(em.isSFSS));
                    bool? bq = winCard.ShowDialog();
                    if (bq == true && bq != null)
                    {
                        // The grid row is replaced before the database update, and the totals are
                        // recomputed last so they include the edited slip.
                        dataGridPayslips.Items[dataGridPayslips.SelectedIndex] = winCard.slipDetails;
                        DbAccess.UpdatePaySlip(winCard.slipDetails);
                        Payroll.updatePayCycleTotals();
                    }
                }
            }
            catch (Exception es) { Message.Show("Error in opening pay slip record", es.Message); }
        }

        /// <summary>
        /// Deletes the selected pay cycle only when it has no slips, is unpaid, and the user
        /// confirms. The row is taken off the grid before the database delete.
        /// </summary>
        private void buttonDeleteCycle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridPaycycles.SelectedItem == null) return;
                PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;
                CommonFunctions.recordUserAction("Payroll", "delete", "", "delete a pay cycle:" + pc.cycleId);
                // loadPaySlips is called here for the count it returns. Any slip at all blocks the
                // delete.
                if (loadPaySlips(pc) > 0)
                {
                    Message.ShowInfo("Can't delete pay cycle for:" + pc.fromDate.ToShortDateString() + ", as it contains employee records");
                    return;
                }
                // This check is reached only for a cycle with no slips, and still refuses a cycle
                // that has a pay date.
                if (pc.payDate.Ticks != 0)
                {
                    Message.ShowInfo("Can't delete pay cycle which was already marked as paid\n");
                    return;
                }
                String message = "Delete pay cycle from:" + pc.fromDate.ToShortDateString() + " to:" + pc.toDate.ToShortDateString() + " ?", caption = "Delete Pay Cycle";
                if (Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                    return;
                datagridPaycycles.Items.Remove(pc);
                DbAccess.DeletePayCycle(pc.cycleId);
            }
            catch (Exception es) { Message.Show("Error while deleting paycycle", es.Message); }
        }

        /// <summary>
        /// Deletes the selected payslip, but only while the selected cycle is unpaid and after a
        /// Yes answer. The slip is removed by its cycleId and cardId.
        /// </summary>
        private void buttonDelPayslip_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dataGridPayslips.SelectedItem == null) return;
                PaySlip ps = (PaySlip)dataGridPayslips.SelectedItem;
                CommonFunctions.recordUserAction("Payroll", "delete", "", "delete a pay slip:" + ps.cardName);
                // The delete is recorded before this check, so an attempt with no cycle selected
                // is still logged.
                if (datagridPaycycles.SelectedItem == null) return;
                PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;

                if (pc.payDate.Ticks == 0)
                {
                    String message = "Delete pay slip for: " + ps.cardName + " ?", caption = "Delete Pay Slip";
                    if (Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                        return;
                    dataGridPayslips.Items.Remove(ps);
                    DbAccess.DeletePaySlip(ps.cycleId, ps.cardId);
                }
                else
                {
                    Message.ShowInfo("Employee: " + ps.cardName + " was already paid, can't delete record\n");
                    return;
                }
            }
            catch (Exception es) { Message.Show("Error while deleting payslip", es.Message); }
        }

        /// <summary>
        /// On first load of the payroll tab, loads the cycles and steps the selection to the last
        /// one, like the date-range handler, but without clearing the payslip grid first.
        /// </summary>
        private void tabPayroll_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dateRangePayCycles.IsVisible)
                {

                    loadPayCycles();
                    for (int i = 0; i < datagridPaycycles.Items.Count; i++)
                        datagridPaycycles.SelectedIndex = i;
                }
            }
            catch (Exception es) { Message.Show("Error while payroll tab loaded", es.Message); }
        }

        /// <summary>
        /// Posts a pay cycle to the ledger. It refuses cycles already paid or with a zero
        /// totalPaid, fills a WinLedger with journal lines, and on acceptance records the pay date
        /// and one bank withdrawal per slip.
        /// </summary>
        private void buttonPay_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (datagridPaycycles.SelectedItem == null) return;
                PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;
                CommonFunctions.recordUserAction("Payroll", "pay", "", "make payment for pay cycle:" + pc.cycleId);
                if (pc.payDate.Ticks > 0) { Message.ShowInfo("Paycycle was already paid"); return; }
                if (pc.totalPaid == 0) { Message.ShowInfo("Paycycle total paid cannot be empty"); return; }
                WinLedger winLedger = new WinLedger();
                winLedger.InitWin();
                winLedger.records.Clear();
                winLedger.textMemo.Text = "Payroll payment for period ending: " + pc.toDate.ToShortDateString();
                // The reference is "PR:" and the cycle id zero-padded to five digits. For example,
                // cycle 42 gives "PR:00042". The same reference is used for the register records
                // below.
                winLedger.textRef.Text = "PR:" + pc.cycleId.ToString().PadLeft(5, '0');

                // The core lines balance. Suppose totalSuper is 95, totalPaid is 1000 and
                // totalPayg is 200. The debits are super fund 95 and wage expense 1000 + 200 =
                // 1200, for 1295. The credits are super payable 95, cheque 1000 and PAYG 200, also
                // 1295.
                GLrecord g1 = new GLrecord();
                g1.account = globalvars.accountSuperPayable();
                g1.credit = pc.totalSuper;
                g1.details = "Super Payable";
                g1.source = "PR";
                winLedger.addRecord(g1);
                GLrecord g2 = new GLrecord();
                g2.account = globalvars.accountSuperFund();
                g2.debit = pc.totalSuper;
                g2.details = "Super Fund";
                g2.source = "PR";
                winLedger.addRecord(g2);

                GLrecord g3 = new GLrecord();
                g3.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                g3.debit = pc.totalPaid + pc.totalPayg;
                g3.details = "Wages Expense";
                g3.source = "PR";
                winLedger.addRecord(g3);

                GLrecord g4 = new GLrecord();
                g4.account = globalvars.accountChequeAccount();
                g4.credit = pc.totalPaid;
                g4.details = "Net Paid";
                g4.source = "PR";
                winLedger.addRecord(g4);
                GLrecord g5 = new GLrecord();
                g5.account = globalvars.accountPAYGPayable();
                g5.credit = pc.totalPayg;
                g5.details = "PAYG Payable";
                g5.source = "PR";
                winLedger.addRecord(g5);
                // Each optional block adds a debit and a credit of the same amount to the salary
                // expense account, so it nets to zero and only shows the component in the journal.
                // A block is added only when its total is above zero.
                if (pc.totalPreAddition > 0)
                {
                    GLrecord g6 = new GLrecord();
                    g6.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g6.credit = pc.totalPreAddition;
                    g6.details = "Pre tax Addition";
                    g6.source = "PR";
                    winLedger.addRecord(g6);
                    GLrecord g7 = new GLrecord();
                    g7.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g7.debit = pc.totalPreAddition;
                    g7.details = "Pre tax Addition";
                    g7.source = "PR";
                    winLedger.addRecord(g7);
                }
                if (pc.totalPreDeduction > 0)
                {
                    GLrecord g8 = new GLrecord();
                    g8.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g8.debit = pc.totalPreDeduction;
                    g8.details = "Pre tax Addition";
                    g8.source = "PR";
                    winLedger.addRecord(g8);
                    GLrecord g9 = new GLrecord();
                    g9.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g9.credit = pc.totalPreDeduction;
                    g9.details = "Pre tax Addition";
                    g9.source = "PR";
                    winLedger.addRecord(g9);
                }
                if (pc.totalPostAddition > 0)
                {
                    GLrecord g6 = new GLrecord();
                    g6.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g6.credit = pc.totalPostAddition;
                    g6.details = "Post tax Addition";
                    g6.source = "PR";
                    winLedger.addRecord(g6);
                    GLrecord g7 = new GLrecord();
                    g7.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g7.debit = pc.totalPostAddition;
                    g7.details = "Post tax Addition";
                    g7.source = "PR";
                    winLedger.addRecord(g7);
                }
                if (pc.totalPostDeduction > 0)
                {
                    GLrecord g8 = new GLrecord();
                    g8.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g8.debit = pc.totalPostDeduction;
                    g8.details = "Post tax Addition";
                    g8.source = "PR";
                    winLedger.addRecord(g8);
                    GLrecord g9 = new GLrecord();
                    g9.account = globalvars.accountSalaryExpense(); // "Wage Expenses";
                    g9.credit = pc.totalPostDeduction;
                    g9.details = "Post tax Addition";
                    g9.source = "PR";
                    winLedger.addRecord(g9);
                }

                // Nothing is saved unless the ledger dialog returns true.
                bool? b = winLedger.ShowDialog();
                if (b != null && b == true)
                {
                    // The pay date comes from the ledger's date picker. It is stored and written
                    // to the database before the bank account is looked for, so the cycle counts
                    // as paid even if the next check fails.
                    pc.payDate = (DateTime)winLedger.datePicker1.SelectedDate;
                    // Reassigning the selected row to itself makes the grid show the new pay date.
                    datagridPaycycles.Items[datagridPaycycles.SelectedIndex] = pc;
                    DbAccess.UpdatePayCyclePayDate(pc);
                    String acc = string.Empty;
                    // Finds the first ledger line, as edited in the dialog, whose account is one
                    // of the cheque accounts from globalvars. That account funds the per-employee
                    // withdrawals.
                    for (int i = 0; i < winLedger.datagridRecords.Items.Count; i++)
                    {
                        GLrecord gl = (GLrecord)winLedger.datagridRecords.Items[i];
                        if (globalvars.getAccountCheque().Contains(gl.account))
                        {
                            acc = gl.account;
                            break;
                        }
                    }
                    if (acc == string.Empty)
                    {
                        Message.ShowInfo("Payroll record does not contain a bank account from which to pay employees, please consider unpaying and paying again");
                        return;
                    }
                    // Adds one register record per payslip, for the negative of its NetPay,
                    // against the chosen bank account. Each carries the employee name, the cycle's
                    // date range, the salary expense account, the pay date, the "SALARY" type and
                    // the "PR:" reference.
                    for (int i = 0; i < dataGridPayslips.Items.Count; i++)
                    {
                        PaySlip b1 = (PaySlip)dataGridPayslips.Items[i];
                        Register.addRegisterRecord(acc, "Payroll payment for: " + b1.cardName + " " + pc.fromDate.ToShortDateString() + " - " + pc.toDate.ToShortDateString(), -b1.NetPay, b1.cardName, globalvars.accountSalaryExpense(), pc.payDate, "SALARY", "PR:" + pc.cycleId.ToString().PadLeft(5, '0'));
                    }
                }
            }
            catch (Exception es) { Message.Show("Error in pay slip pay action", es.Message); }

        }

        /// <summary>
        /// Prints one payslip per row through the payslip template. The template gets the
        /// year-to-date slip, the slip, the cycle, the employee and the company, in that order.
        /// </summary>
        private void buttonPrint_Click_1(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "print", "", "print pay cycle");
            try
            {
                if (datagridPaycycles.SelectedItem == null) return;
                PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;
                // An empty payslip grid shows a popup by the button instead of printing nothing.
                if (dataGridPayslips.Items.Count == 0)
                {
                    Message.Popup("No payslips for selected pay cycle", buttonPrint);
                    return;
                }

                for (int i = 0; i < dataGridPayslips.Items.Count; i++)
                {
                    PaySlip ps = (PaySlip)dataGridPayslips.Items[i];
                    Employee em = globalvars.getEmployeebyId(ps.cardId);
                    YTDPaySlip ytd = globalvars.getYTDPaySlipForEmployee(ps.cardId);
                    UseTemplates.printToTemplate(new List<object> { ytd, ps, pc, em, globalvars.mycompany }, Main.Default.PaySlipTemlate, ViewingType.print,"","","");
                }
            }
            catch (Exception es) { Message.Show("Error while printing payslip", es.Message); }
        }

        /// <summary>
        /// Emails each payslip through the same template, addressed to the email on the employee's
        /// card. The subject names the employee and period, and the body is the default mail
        /// message from settings.
        /// </summary>
        private void buttonEmail_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "email", "", "email pay cycle");
            try
            {
                if (datagridPaycycles.SelectedItem == null) return;
                PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;
                if (dataGridPayslips.Items.Count == 0)
                {
                    Message.Popup("No payslips for selected pay cycle", buttonEmail);
                    return;
                }

                for (int i = 0; i < dataGridPayslips.Items.Count; i++)
                {
                    PaySlip ps = (PaySlip)dataGridPayslips.Items[i];
                    Employee em = globalvars.getEmployeebyId(ps.cardId);
                    YTDPaySlip ytd = globalvars.getYTDPaySlipForEmployee(ps.cardId);
                    // The object list is built in the same order as in the print and edit
                    // handlers.
                    List<object> lt = new List<object>(); lt.Add(ytd); lt.Add(ps); lt.Add(pc); lt.Add(em); lt.Add(globalvars.mycompany);
                    String emailadd = globalvars.loadCardById(ps.cardId).email;
                    String subj = "Payslip for: " + ps.cardName + " period: " + pc.fromDate.ToShortDateString() + " to: " + pc.toDate.ToShortDateString();
                    String body = Main.Default.DefaultMailMessage;
                    UseTemplates.printToTemplate(lt, Main.Default.PaySlipTemlate, ViewingType.email,emailadd,subj,body);
                }
            }
            catch (Exception es) { Message.Show("Error while emailing pay slip", es.Message); }
        }

        /// <summary>
        /// Opens each payslip of the selected cycle in the template's edit view, using the same
        /// object list as printing.
        /// </summary>
        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "print", "", "print pay slips for selected pay cycle");
            try
            {
                if (datagridPaycycles.SelectedItem == null) return;
                PayCycle pc = (PayCycle)datagridPaycycles.SelectedItem;
                if (dataGridPayslips.Items.Count == 0)
                {
                    Message.Popup("No payslips for selected pay cycle", buttonEdit);
                    return;
                }

                for (int i = 0; i < dataGridPayslips.Items.Count; i++)
                {
                    PaySlip ps = (PaySlip)dataGridPayslips.Items[i];
                    Employee em = globalvars.getEmployeebyId(ps.cardId);
                    YTDPaySlip ytd = globalvars.getYTDPaySlipForEmployee(ps.cardId);
                    UseTemplates.printToTemplate(new List<object> { ytd, ps, pc, em, globalvars.mycompany }, Main.Default.PaySlipTemlate, ViewingType.edit,"","","");
                }
            }
            catch (Exception es) { Message.Show("Error while editing paycycle", es.Message); }
        }

        #endregion

        /// <summary>
        /// Mirrors a selection in the accounts grid into the accounts tree, starting the search at
        /// the tree's first root item.
        /// </summary>
        private void datagridAccounts_SelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            try
            {
                // Nothing happens while treeSelectionChanging is set, so a selection that comes
                // from the tree is not echoed back.
                if (treeSelectionChanging)
                    return;
                // gridAccountsChanging is set while searchTreeForAccount moves the tree selection,
                // so code that checks it can tell the change started in the grid.
                gridAccountsChanging = true;
                if (datagridAccounts.SelectedItem == null)
                    return;

                Account acc = (Account)datagridAccounts.SelectedItem;
                searchTreeForAccount((TreeViewItem)accountsTree.Items[0], acc.id);
                gridAccountsChanging = false;
            }
            catch (Exception es) { Message.Show("Error while account selection changed", es.Message); }
        }

        private void buttonRefreshLedger_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                loadGeneralLedger();
            }
            catch (Exception es) { Message.Show("Error while showing ledger", es.Message); }
        }

        private void buttonRefreshRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                loadRegister();
            }
            catch (Exception es) { Message.Show("Error while showing register", es.Message); }
        }

        private void buttonRefreshInvoices_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reloads invoices for whichever grid invoiceGridActive currently names.
                loadInvoice(invoiceGridActive);
            }
            catch (Exception es) { Message.Show("Error while showing invoices", es.Message); }
        }

        private void buttonRefreshPO_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reloads purchases for whichever grid purchaseGridActive currently names.
                loadPurchases(purchaseGridActive);
            }
            catch (Exception es) { Message.Show("Error while showing purchases", es.Message); }
        }

        private void buttonTest_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This button runs the register's QIF export.
                Register.exportQIF();
            }
            catch (Exception es) { Message.Show("Error Test", es.Message); }
        }

    }
}
