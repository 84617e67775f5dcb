/*
 * Event handlers on the main window for payroll previews and un-paying, CSV exports of the
 * reference-data grids, the card view switch, leave type and leave record upkeep, bulk invoice
 * emailing, the import and bank-sync dialogs, and shutdown. Most handlers first log the click
 * through CommonFunctions.recordUserAction, then run inside a try/catch that reports any exception
 * with Message.Show and does nothing else. Leave types and records live in lists on the App
 * object, and the grids edit those lists. Each add, edit or delete writes to the database first
 * and then updates the matching App list, so the database and the grid stay in step. The export
 * handlers share one pattern: a save dialog for a CSV file, a grid export, and an optional open of
 * the saved file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Win32;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
using System.Diagnostics;
using System.Net.Mail;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Xml.Serialization;
using System.Windows.Interop;
using System.Web;
using QifApi;
using QifApi.Transactions;
using AccountingProject.Helpers;
using Microsoft.Win32.TaskScheduler;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Opens a preview of every payslip listed in the payslip grid, using the pay cycle
        /// selected in the pay cycle grid.
        /// </summary>
        void buttonPreview_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "preview", "", "preview payslips for pay cycle");
            try
            {
                // With no pay cycle selected there is nothing to preview, so the method returns
                // without a message.
                if (this.datagridPaycycles.SelectedItem == null) { return; }
                PayCycle pc = (PayCycle)this.datagridPaycycles.SelectedItem;
                // The payslip grid holds the payslips of the selected cycle. An empty grid gets a
                // popup next to the button instead of an empty preview.
                if (this.dataGridPayslips.Items.Count == 0) { Message.Popup("No payslips for selected pay cycle", this.buttonPreview); return; }
                for (int i = 0; i < this.dataGridPayslips.Items.Count; i++)
                {
                    PaySlip ps = (PaySlip)this.dataGridPayslips.Items[i];
                    Employee emp = globalvars.getEmployeebyId(ps.cardId);
                    YTDPaySlip ytd = globalvars.getYTDPaySlipForEmployee(ps.cardId);
                    // The data list goes to the template in this order: year-to-date totals, the
                    // payslip, the pay cycle, the employee and the company. The payslip template
                    // is set in Main.Default, and one preview opens per payslip.
                    UseTemplates.printToTemplate(new List<object> { ytd, ps, pc, emp, globalvars.mycompany }, Main.Default.PaySlipTemlate, ViewingType.preview, "", "", "");
                }
            }
            catch (Exception ex) { Message.Show("Error while showing payslips", ex.Message); }
        }
        /// <summary>
        /// Runs once the main window has closed. It uploads the audit trail, stores grid layouts,
        /// cleans up, and ends the application. These steps share one try block, so an exception in
        /// any step skips every later step, Shutdown included, and shows an error message.
        /// </summary>
        void RibbonWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // Stops usage tracking before anything else runs.
                Trackerbird.Tracker.App.Stop();
                // Loads the current audit trail for this company as text. Nothing is uploaded when
                // it is null or empty.
                string str=DbAccess.LoadCurrentAuditTrail(companyInfo);
                if (!String.IsNullOrEmpty(str))
                {
                    // The text is compressed and posted as binary data to the usage report URL
                    // kept in the Main.Default settings.
                    byte[] postData = AccountingProject.Helpers.Compression.Zip(str);
                    OnlineConnections.PostBinary(Main.Default.UsageReportUrl, postData);
                }

                // Saves the column layout of the grids so it can be restored at the next start.
                saveGridsSetting();
                UseTemplates.DeleteTemporaryFiles();
                BackgroundTasks.RemoveNotification();
                // The background worker is asked to cancel only if it allows cancelling.
                // CancelAsync on a worker that does not would throw InvalidOperationException.
                if (this.bg.WorkerSupportsCancellation) { bg.CancelAsync(); }
                // Clears the first-use flag after the first session and saves the settings, so
                // first-run behaviour happens only once.
                if (Main.Default.nominalFirstUse) { Main.Default.nominalFirstUse = false; Main.Default.Save(); }
                // Shutdown is called directly so the process ends even if other windows are still
                // open.
                App.Current.Shutdown();
            }
            catch (Exception ex) { Message.Show("Error while application is closing", ex.Message); }
        }
        /// <summary>
        /// Exports the tax codes grid to a CSV file the user picks, then opens the file if the
        /// AutoOpenOnSave setting converts to true.
        /// </summary>
        void buttonExportTaxCodes_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tax Codes", "export", "", "export tax codes to excel");
            try
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.FileName = "NominalTaxCodes.csv";
                sfd.DefaultExt = ".csv";
                sfd.Filter = "Comma Seperated Values (.csv)|*.csv";
                sfd.InitialDirectory = Util.setting["DefaultSaveFolder"];
                // ShowDialog returns true only when the user confirms a file name. Cancel gives
                // false, so nothing is written.
                bool? result = sfd.ShowDialog();
                if (result == true && result.HasValue)
                {
                    this.datagridTaxCodes.ExportToCsv(sfd.FileName);
                    // The file opens through the shell, in whichever program is linked to .csv. If
                    // the setting value is not "true" or "false", Convert.ToBoolean throws a
                    // FormatException. The catch below then reports it, but the file is already
                    // saved.
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"])) { Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true }); }
                }
            }
            catch (Exception ex) { Message.Show("Error in export tax codes", ex.Message); }
        }
        /// <summary>
        /// Exports the items grid to a CSV file, following the same dialog, export and optional
        /// open steps as the tax code export.
        /// </summary>
        void btnexportItems_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Items", "export", "", "export items to excel");
            try
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.FileName = "NominalItems.csv";
                sfd.DefaultExt = ".csv";
                sfd.Filter = "Comma Seperated Values (.csv)|*.csv";
                sfd.InitialDirectory = Util.setting["DefaultSaveFolder"];
                bool? result = sfd.ShowDialog();
                if (result == true && result.HasValue)
                {
                    this.datagridItems.ExportToCsv(sfd.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"])) { Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true }); }
                }
            }
            catch (Exception ex) { Message.Show("Error in export items", ex.Message); }
        }
        /// <summary>
        /// Exports the terms grid to a CSV file, following the same dialog, export and optional
        /// open steps as the other exports.
        /// </summary>
        void btnexportTerms_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Terms", "export", "", "export terms to excel");
            try
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.FileName = "NominalTerms.csv";
                sfd.DefaultExt = ".csv";
                sfd.Filter = "Comma Seperated Values (.csv)|*.csv";
                sfd.InitialDirectory = Util.setting["DefaultSaveFolder"];
                bool? result = sfd.ShowDialog();
                if (result == true && result.HasValue)
                {
                    this.datagridTerms.ExportToCsv(sfd.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"])) { Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true }); }
                }
            }
            catch (Exception ex) { Message.Show("Error in export terms", ex.Message); }
        }
        /// <summary>
        /// Exports the pay methods grid to a CSV file. SaveFileDialog here is the Microsoft.Win32
        /// one, brought in by the using directive.
        /// </summary>
        void btnexportPayMethods_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Pay methods", "export", "", "export pay methods to excel");
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.FileName = "NominalPayMethods.csv";
                sfd.DefaultExt = ".csv";
                sfd.Filter = "Comma Seperated Values (.csv)|*.csv";
                sfd.InitialDirectory = Util.setting["DefaultSaveFolder"];
                bool? result = sfd.ShowDialog();
                if (result == true && result.HasValue)
                {
                    this.datagridPayMethod.ExportToCsv(sfd.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"])) { Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true }); }
                }
            }
            catch (Exception ex) { Message.Show("Error in export pay methods", ex.Message); }
        }
        /// <summary>
        /// Switches the cards grid between a table view and a card view, based on the text of the
        /// item chosen in the combo box.
        /// </summary>
        void comboboxCardView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler can run while the window is still loading, before the grid exists, and
            // also when the selection is cleared. Both cases return early.
            if (this.datagridCards == null||this.comboboxCardView.SelectedItem==null) { return; }
            // Any edit in progress is committed before the view object is replaced.
            if (this.datagridCards.IsBeingEdited) { this.datagridCards.EndEdit(); }
            try
            {
                // Only the item whose content is exactly "Table View" selects the table layout.
                // Every other item selects the card layout.
                if ((string)((ComboBoxItem)this.comboboxCardView.SelectedItem).Content == "Table View")
                {
                    var tableview = new Xceed.Wpf.DataGrid.Views.TableView();
                    tableview.ShowRowSelectorPane = false;
                    tableview.ShowFixedColumnSplitter = false;
                    tableview.UseDefaultHeadersFooters = false;
                    tableview.IsAlternatingRowStyleEnabled = true;
                    // The column manager template is added as a fixed header, because the default
                    // headers and footers are turned off.
                    tableview.FixedHeaders.Add((DataTemplate)this.FindResource("gridColumnManager"));

                    this.datagridCards.View = tableview;
                    // Removes the custom row style that the card view registers under the DataRow
                    // type key, so table rows use the grid theme applied next.
                    this.tabCards.Resources.Remove(typeof(Xceed.Wpf.DataGrid.DataRow));
                    globalvars.setTheme(Main.Default.DataGridTheme, this.datagridCards);
                }
                else
                {
                    var cardview = new Xceed.Wpf.DataGrid.Views.CardView();
                    cardview.UseDefaultHeadersFooters = false;
                    cardview.AllowCardResize = true;
                    cardview.HideEmptyCells = false;
                    cardview.ShowScrollTip = true;

                    this.datagridCards.View = cardview;
                    // Adds the custom card row template under the DataRow type key, so rows in the
                    // cards tab show as cards.
                    if (!this.tabCards.Resources.Contains(this.FindResource("customCardViewDataRow"))) { this.tabCards.Resources.Add(typeof(Xceed.Wpf.DataGrid.DataRow), this.FindResource("customCardViewDataRow")); }
                    
                }
            }
            catch (Exception ex) { Message.Show("Errod while trying to switch card views", ex.Message); }
        }
        /// <summary>
        /// Marks every mouse wheel event over the ribbon as handled while it tunnels down, so the
        /// wheel never reaches the ribbon's own controls.
        /// </summary>
        void mainRibbon_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Opens the end-of-year wizard as a modal dialog. All the work of starting a new financial
        /// year happens inside that window.
        /// </summary>
        void ButtonNewFinancialYear_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("End of year", "clicked", "", "clicked end of year process");
            try
            {
                WinEOYWizard wEOYW = new WinEOYWizard();
                wEOYW.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while creating new financial year", ex.Message); }
        }
        /// <summary>
        /// Opens the general ledger import window modally. The import itself is done by that
        /// window.
        /// </summary>
        void btnImportNominalRecords_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "import", "", "import Nominal records");
            try
            {
                WinImportGLNominal wImportNom = new WinImportGLNominal();

                wImportNom.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while importing General ledger transactions", ex.Message); }
        }
        /// <summary>
        /// Opens the licence purchase page in the default web browser through the shell. A failure
        /// to launch is reported as a likely connection problem.
        /// </summary>
        void btnBuyLicense_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked buy license button");
            try
            {
                string invoiceNumber = "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=YOUR_BUTTON_ID&invoice";
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(invoiceNumber) { UseShellExecute = true });
                
            }
            catch (Exception ex) { Message.Show("Error while trying to connect to payment page, check internet connection", ex.Message); }
        }
        /// <summary>
        /// Reloads the pay cycle list by calling the date range handler directly.
        /// </summary>
        void buttonRefreshPayCycles_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Null is passed for both sender and event args, so the date range handler must
                // not read either of them.
                this.dateRangePaycycle_SelectedChanged(null, null);
            }
            catch (Exception ex) { Message.Show("Error in reloading pay cycles", ex.Message); }
        }
        /// <summary>
        /// Reverses the payment of the selected pay cycle after the user confirms. It clears the
        /// stored pay date and deletes the register and ledger entries that the payment created.
        /// </summary>
        void buttonUnPay_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Payroll", "un-pay", "", "unpay selected pay cycle");
            try
            {
                if (this.datagridPaycycles.SelectedItem == null) { return; }
                PayCycle pc = (PayCycle)this.datagridPaycycles.SelectedItem;
                // The confirmation text warns that the linked ledger and register records will be
                // removed. Choosing anything but Yes leaves everything unchanged.
                string message = "Delete payroll cycle: " + pc.cycleId + " payment, note this operation will remove related ledger and registry records.";
                string caption = "Un-Pay?";
                if (Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }
                DbAccess.UpdatePayCyclePayDateNull(pc);
                // Payment records are found by a reference built from the cycle id, padded with
                // zeros to five digits. For example, cycle 42 gives "PR:00042". An id with more
                // than five digits is not cut short: 123456 gives "PR:123456".
                string invoiceRef = "PR:" + pc.cycleId.ToString().PadLeft(5, '0');
                // The register entries and the ledger entries are deleted in two separate calls.
                // If the second call fails, the first deletion has already happened.
                Register.deleteRegisterbyRef(invoiceRef);
                GLedger.deleteGLedgerbyRef(invoiceRef);
                // DateTime.MinValue is used in memory to mean not paid, matching the null pay date
                // just written to the database.
                pc.payDate=DateTime.MinValue;
                // Puts the changed object back at its own index so the grid redraws the row with
                // the cleared pay date.
                this.datagridPaycycles.Items[this.datagridPaycycles.SelectedIndex] = pc;
            }
            catch (Exception ex) { Message.Show("Error in unpaying paycycle", ex.Message); }
        }
        /// <summary>
        /// Opens the invoicing service import window modally. The import runs inside that window.
        /// </summary>
        void btnImportFreshbook_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked the import freshbooks button");
            try
            {
                WinImportFreshbooks WIF = new WinImportFreshbooks();
                WIF.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while importing from Freshbooks", ex.Message); }
        }
        /// <summary>
        /// Reloads the account tree shown in the accounts view.
        /// </summary>
        void buttonRefreshAccountTree_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Accounts", "clicked", "", "clicked the refresh accounts button");
            try
            {
                this.loadAccountTree();
            }
            catch (Exception ex) { Message.Show("Error in refreshing account tree", ex.Message); }
        }
        /// <summary>
        /// Opens the time-tracking import window modally. The import runs inside that window.
        /// </summary>
        void btnImportHarvest_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked the import harvest button");
            try
            {
                WinImportHarvest WIH = new WinImportHarvest();
                WIH.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while importing from Harvest", ex.Message); }
        }
        /// <summary>
        /// Opens the CRM import window for this source modally. The import runs inside that window.
        /// </summary>
        void btnImportSalesForce_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked the import salesforce button");
            try
            {
                WinImportSalesForce WIsf = new WinImportSalesForce();
                WIsf.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while importing from SalesForce", ex.Message); }
        }
        /// <summary>
        /// Opens the contact manager import window modally. The import runs inside that window.
        /// </summary>
        void btnImportHighrise_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked the import highrise button");
            try
            {
                WinImportHighrise Wih = new WinImportHighrise();
                Wih.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while importing from Highrise", ex.Message); }
        }
        /// <summary>
        /// Opens the CRM import window for this source modally. The import runs inside that window.
        /// </summary>
        void btnImportSugarcrm_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked the import sugar CRM button");
            try
            {
                WinImportSugarcrm wis = new WinImportSugarcrm();
                wis.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while importing from SugarCRM", ex.Message); }
        }
        /// <summary>
        /// Exports the leave types grid to a CSV file, following the same dialog, export and
        /// optional open steps as the other exports.
        /// </summary>
        void buttonExportLeaveTypes_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Manage", "export", "", "export leave types to excel");
            try
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.FileName = "NominalLeaveTypes.csv";
                sfd.DefaultExt = ".csv";
                sfd.Filter = "Comma Seperated Values (.csv)|*.csv";
                sfd.InitialDirectory = Util.setting["DefaultSaveFolder"];
                bool? result = sfd.ShowDialog();
                if (result == true && result.HasValue)
                {
                    this.datagridLeaveType.ExportToCsv(sfd.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"])) { Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true }); }
                }
            }
            catch (Exception ex) { Message.Show("Error in export Leave Types", ex.Message); }
        }
        /// <summary>
        /// Creates a leave type with default values, saves it, and appends it to the shared App
        /// list so the leave types grid shows it.
        /// </summary>
        void buttonAddLeaveType_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Leave types", "add", "", "add new leave type");
            try
            {
                LeaveType lvType = new LeaveType();
                // A new type starts with zero entitled hours, is paid, and is hidden on payslips.
                // The user changes these in the grid, and each edit is saved by
                // datagridLeaveType_EditEnded.
                lvType.HoursEntitled = 0;
                lvType.Name = "Leave type";
                lvType.PaidLeave = true;
                lvType.ShowPaySlip = false;
                // The id comes from globalvars before the insert, so the database row and the list
                // item have the same id.
                lvType.Id = globalvars.getNewLeaveTypeId();

                // The row is inserted first. The item is added to the list only if the insert did
                // not throw, so the grid never shows a type that was not saved.
                DbAccess.CreateLeaveType(lvType);

                (((App)(Application.Current)).LeaveTypesList).Add(lvType);
            }
            catch (Exception ex) { Message.Show("Error in adding new leave type", ex.Message); }
        }
        /// <summary>
        /// Deletes the selected leave type after checking it is not in use and after the user
        /// confirms. The database row is removed first, then the list item.
        /// </summary>
        void buttonDelLeaveType_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With nothing selected the method returns at once.
                if (this.datagridLeaveType.SelectedItem == null) { return; }
                ((App)(Application.Current)).Dispatcher.BeginInvoke(new System.Action(this.datagridLeaveType.EndEdit));
                LeaveType lvType = (LeaveType)this.datagridLeaveType.SelectedItem;
                CommonFunctions.recordUserAction("Leave type", "delete", "", "delete leave type: " + lvType.Name);
                // A leave type still used elsewhere is refused with a message, and nothing is
                // deleted.
                if (globalvars.isLeaveTypeInUse(lvType.Id)) { Message.ShowInfo("Leave type is in use and can't be deleted"); return; }
                string deleteMessage = "Delete leave type " + lvType.Name + " (" + lvType.Id + ")?";
                string caption = "Delete";
                if (Message.ShowInfo(deleteMessage, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }
                // The database delete comes before the list removal. If the delete throws, the
                // catch keeps the type in the grid.
                DbAccess.DeleteLeaveType(lvType);
                (((App)(Application.Current)).LeaveTypesList).Remove((LeaveType)this.datagridLeaveType.SelectedItem);
            }
            catch (Exception ex) { Message.Show("Error while trying to delete leave types", ex.Message); }
            
        }
        /// <summary>
        /// Saves a leave type to the database after a cell edit ends, then writes the same object
        /// back into the App list at the grid's selected index.
        /// </summary>
        void datagridLeaveType_EditEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.datagridLeaveType.SelectedItem == null) { return; }
                LeaveType lvType = (LeaveType)this.datagridLeaveType.SelectedItem;
                // The whole object is written, not just the changed field, so any edit to a leave
                // type goes through this one update.
                DbAccess.UpdateLeaveType(lvType);
                ((App)(Application.Current)).LeaveTypesList[this.datagridLeaveType.SelectedIndex] = lvType;
            }
            catch (Exception ex) { Message.Show("Error while editing leave types in grid", ex.Message); }
        }
        /// <summary>
        /// Shows the leave types tab on its own and loads its data.
        /// </summary>
        void btnLeaveTypes_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Leave type", "view", "", "view leave types");
            try
            {
                // All other grid tabs are hidden first, so only the leave types tab is visible
                // when it is selected.
                hideGrids();
                tabLeaveType.Visibility = Visibility.Visible;
                tabLeaveType.IsSelected = true;
                loadLeaveTypes();
            }
            catch (Exception ex) { Message.Show("Error while showing leave types", ex.Message); }
        }
        /// <summary>
        /// Exports the leave records grid to a CSV file, following the same dialog, export and
        /// optional open steps as the other exports.
        /// </summary>
        void buttonExportLeaveRecord_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Leave record", "export", "", "export leave records");
            try
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                sfd.FileName = "NominalLeaveRecords.csv";
                sfd.DefaultExt = ".csv";
                sfd.Filter = "Comma Seperated Values (.csv)|*.csv";
                sfd.InitialDirectory = Util.setting["DefaultSaveFolder"];
                bool? result = sfd.ShowDialog();
                if (result == true && result.HasValue)
                {
                    this.datagridLeaveRecord.ExportToCsv(sfd.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"])) { Process.Start(new ProcessStartInfo(sfd.FileName) { UseShellExecute = true }); }
                }
            }
            catch (Exception ex) { Message.Show("Error in export Leave records", ex.Message); }
        }
        /// <summary>
        /// Creates a one-day leave record for the first employee and the first leave type. It moves
        /// the record forward until it does not overlap other leave, then saves it and adds it to
        /// the App list.
        /// </summary>
        void buttonAddLeaveRecord_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Leave record", "add", "", "add leave record");
            try
            {
                LeaveRecord lvRecord = new LeaveRecord();
                lvRecord.Id = globalvars.getNewLeaveRecordId();
                lvRecord.StartDate = DateTime.Today;
                // The default span runs from today to tomorrow.
                lvRecord.EndDate = lvRecord.StartDate.AddDays(1);
                // Hours are business days in the range times a fifth of the weekly hours. For
                // example, if BusinessDaysInRange returns 2 and HoursInWeek is 40, this gives 2 *
                // 40 / 5 = 16 hours.
                lvRecord.Hours = Payroll.BusinessDaysInRange(lvRecord.StartDate, lvRecord.EndDate) * Main.Default.HoursInWeek / 5;
                int empId = 0;
                // The first employee in the list is the default, and its card is turned into the
                // numeric id the database insert needs. With no employees the method stops with a
                // message.
                if (globalvars.getEmployees().Count > 0) { lvRecord.Employee = globalvars.getEmployees()[0]; empId = globalvars.convertCardToId(lvRecord.Employee); }
                else { Message.ShowInfo("Please add at least one employee before adding leave records"); return; }
                int ltId = 0;
                // The first leave type is the default, and its name and id are both kept: the name
                // for the record, the id for the insert. With no leave types the method stops with
                // a message.
                if (((App)(Application.Current)).LeaveTypesList.Count() > 0) { lvRecord.Leave_Type = ((App)(Application.Current)).LeaveTypesList[0].Name; ltId = ((App)(Application.Current)).LeaveTypesList[0].Id; }
                else { Message.ShowInfo("Please add at least one leave type before adding leave records"); return; }
                
                // While the record overlaps existing leave, both dates move forward one day and
                // the hours are recalculated. A weekend span can therefore end up with fewer hours
                // than a weekday span.
                while (lvRecord.isLeaveOverlapping(lvRecord))
                {
                    lvRecord.StartDate = lvRecord.StartDate.AddDays(1);
                    lvRecord.EndDate = lvRecord.EndDate.AddDays(1);
                    lvRecord.Hours = Payroll.BusinessDaysInRange(lvRecord.StartDate, lvRecord.EndDate) * Main.Default.HoursInWeek / 5;
                }
                // The record is saved with the chosen leave type id and employee id before it goes
                // into the list that the grid shows.
                DbAccess.CreateLeaveRecord(lvRecord, ltId, empId);
                ((App)(Application.Current)).LeaveRecordList.Add(lvRecord);
                
            }
            catch (Exception ex) { Message.Show("Error in adding leave record", ex.Message); }
        }
        /// <summary>
        /// Deletes the selected leave record after confirmation. Any pending edit is dealt with
        /// first, then the database row and the list item are removed.
        /// </summary>
        void buttonDelLeaveRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.datagridLeaveRecord.SelectedItem == null) { return; }
                // Without validation errors, EndEdit is queued on the dispatcher and runs after
                // this handler returns. With errors, the edit is cancelled at once, so bad values
                // are dropped and not saved.
                if (!CommonFunctions.HasValidationErrors(datagridLeaveRecord)) { ((App)(Application.Current)).Dispatcher.BeginInvoke(new System.Action(this.datagridLeaveRecord.EndEdit)); }
                else { this.datagridLeaveRecord.CancelEdit(); }
                LeaveRecord lvRecord = (LeaveRecord)this.datagridLeaveRecord.SelectedItem;
                CommonFunctions.recordUserAction("Leave record", "delete", "", "delete leave record: " + lvRecord.Id);
                string deleteMessage = "Delete leave record " + lvRecord.Id + " from " + lvRecord.StartDate.ToShortDateString() + "?";
                // The confirmation shows the record id and its start date. Choosing anything but
                // Yes keeps the record.
                if (Message.ShowInfo(deleteMessage, "Delete", MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }
                DbAccess.DeleteLeaveRecord(lvRecord);
                ((App)(Application.Current)).LeaveRecordList.Remove(lvRecord);
            }
            catch (Exception ex) { Message.Show("Error while trying to delete leave record", ex.Message); }
        }
        /// <summary>
        /// Saves a single edited cell of a leave record. The column name decides which model field
        /// changes and which SQL update runs.
        /// </summary>
        void datagridLeaveRecord_EditEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.datagridLeaveRecord.SelectedItem == null) { return; }
                // A cell that failed validation is not saved, and its value stays only in the
                // grid.
                if (((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).HasValidationError) { return; }
                string columnName = ((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).FieldName;
                LeaveRecord lvRecord = (LeaveRecord)this.datagridLeaveRecord.SelectedItem;

                // An empty cell is ignored, so clearing a cell never writes null to the database.
                if (((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).Content == null) { return; }

                try
                {
                    string str = "";
                    object newValue = null;
                    bool withHours = false;
                    // Each case updates the in-memory record and sets the new value. Employee and
                    // leave type are given by name, and the SQL looks up the matching id with a
                    // subquery.
                    switch (columnName) 
                    {
                        case "Employee":
                                string newstring = ((string)((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).Content);
                                lvRecord.Employee = newstring;
                                newValue = newstring;
                                str = "update as_leaverecord set em_id=(select ca_id from as_cards where ca_name=@value)  where lr_id=@id";
                                break;
                        case "EndDate":
                                DateTime newEndDate = (DateTime)((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).Content;
                                lvRecord.EndDate = newEndDate;
                                // Changing the end date also recalculates hours from the existing
                                // start date, and both values go into one update.
                                lvRecord.Hours = Payroll.BusinessDaysInRange(lvRecord.StartDate, lvRecord.EndDate) * Main.Default.HoursInWeek / 5;
                                newValue = newEndDate.Date;
                                withHours = true;
                                str = "update as_leaverecord set lr_todate=@value  , lr_hours=@hours where lr_id=@id";
                                break;
                        case "Hours":
                                // An hours edit stores the typed value as it is, without checking
                                // it against the date range. The next date edit will overwrite it.
                                Decimal newhours = (Decimal)((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).Content;
                                lvRecord.Hours = newhours;
                                newValue = newhours;
                                str = "update as_leaverecord set lr_hours=@value where lr_id=@id";
                                break;
                        case "Leave_Type":
                                string newLeaveType = ((string)((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).Content);
                                lvRecord.Leave_Type = newLeaveType;
                                newValue = newLeaveType;
                                str = "update as_leaverecord set lt_id=(select lt_id from as_leavetypes where lt_name=@value) where lr_id=@id";
                                break;
                        case "StartDate":
                                DateTime newStartDate = (DateTime)((Xceed.Wpf.DataGrid.Cell)e.OriginalSource).Content;
                                // Hours are worked out from the new start date and the current end
                                // date, and only then is the start date stored on the record.
                                lvRecord.Hours = Payroll.BusinessDaysInRange(newStartDate, lvRecord.EndDate) * Main.Default.HoursInWeek / 5;
                                lvRecord.StartDate = newStartDate;
                                newValue = newStartDate.Date;
                                withHours = true;
                                str = "update as_leaverecord set lr_fromdate=@value  , lr_hours=@hours where lr_id=@id";
                            break;
                    }
                    // One parameterised command is built from the SQL chosen above, on the shared
                    // connection from globalvars.
                    FbCommand fbcom = new FbCommand(str, globalvars.connection);
                    fbcom.Parameters.AddWithValue("@value", newValue);
                    // The @hours parameter is added only for date edits, because only those
                    // statements contain it.
                    if (withHours) { fbcom.Parameters.AddWithValue("@hours", lvRecord.Hours); }
                    fbcom.Parameters.AddWithValue("@id", lvRecord.Id);
                    // A Firebird error here is caught by the inner handler, which shows it and
                    // returns. The grid keeps the edited value even though the database was not
                    // changed.
                    fbcom.ExecuteNonQuery();
                    //find row change it and replace it
                    if (((App)(Application.Current)).LeaveRecordList.Where(x => x.Id == lvRecord.Id).SingleOrDefault() != null)
                    {
                        ((App)(Application.Current)).LeaveRecordList[this.datagridLeaveRecord.SelectedIndex] = lvRecord;
                    }
                }
                catch (FbException ex) { Message.Show("Error while updating leave record\n", ex.Message); return; }
            }
            catch (Exception ex) { Message.Show("Error while editing leave record in grid", ex.Message); }
        }
        /// <summary>
        /// Shows the leave records tab on its own and loads the records into it.
        /// </summary>
        void btnLeaveRecord_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Leave record", "view", "", "view leave records");
            try
            {
                hideGrids();
                tabLeaveRecord.Visibility = Visibility.Visible;
                tabLeaveRecord.IsSelected = true;
                loadLeaveRecords();
                
            }
            catch (Exception ex) { Message.Show("Error while showing leave records", ex.Message); }
        }
        /// <summary>
        /// Opens the contacts import window modally. The import runs inside that window.
        /// </summary>
        void btnImportGoogle_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Import", "clicked", "", "clicked import Google button");
            try
            {
                WinImportGoogleContacts Wiq = new WinImportGoogleContacts();
                Wiq.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while importing Google contacts", ex.Message); }
        }
        /// <summary>
        /// Emails an invoice to the customer of each selected invoice, after one confirmation, and
        /// records today as the emailed date of each.
        /// </summary>
        void buttonEmailInv_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "email", "", "email multiple invoices");
            try
            {
                // Returns without a prompt when no invoice is selected.
                if (this.datagridInvoices.SelectedIndex == -1 || this.datagridInvoices.SelectedItem == null || this.datagridInvoices.SelectedItems == null) { return; }
                
                string message = "Send email(s) to customers with the selected invoices?";
                string caption = "Confirm";
                if (Message.ShowInfo(message, caption, MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }

                // The loop runs inside one try block. An error on one invoice stops the rest, and
                // invoices already sent keep their new emailed date.
                foreach (SaleRecord sr in this.datagridInvoices.SelectedItems)
                {
                    List<object> list = new List<object>();
                    BindingList<SaleItem> lstSalesItems = new BindingList<SaleItem>();
                    // The invoice's line items are loaded into a new list for each invoice, so
                    // items never carry over from one invoice to the next.
                    DbAccess.loadSaleItems(sr.invoiceid, lstSalesItems);
                    
                    Cards c = globalvars.loadCardById(globalvars.convertCardToId(sr.card));
                    list.Add(sr);
                    // The template gets its data in this order: the sale record, each line item,
                    // the customer card and the company.
                    list.AddRange(lstSalesItems);
                    list.Add(c);
                    list.Add(globalvars.mycompany);
                    string email = c.email;
                    string subject = "Invoice: " + sr.invoiceid + " from:" + globalvars.mycompany.companyName;
                    string message_man = Main.Default.DefaultMailMessage;
                    // The template is picked by the invoice's template index. The recipient is the
                    // customer card's email address, and the message body is the default mail text
                    // from the settings.
                    UseTemplates.printToTemplate(list, globalvars.templates[sr.templateIndex], ViewingType.email, email, subject, message_man);
                    // The emailed date is set and saved only after printToTemplate returns without
                    // throwing.
                    sr.emailedDate = DateTime.Today;
                    DbAccess.UpdateInvoiceEmailed(sr);
                }
                
            }
            catch (Exception ex) { Message.Show("Error while trying to email invoices", ex.Message); }
        }
        /// <summary>
        /// Opens the online banking sync window for the bank given as ANZ. The sync runs inside
        /// that window.
        /// </summary>
        void btnANZ_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Synchronise", "clicked", "", "clicked ANZ online banking synchronise");
            try
            {
                WinIBanking winibank = new WinIBanking(BankName.ANZ);
                winibank.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while synchronising with ANZ online banking", ex.Message); }
        }
        /// <summary>
        /// Opens the online banking sync window for the bank given as Bankwest. The sync runs
        /// inside that window.
        /// </summary>
        void btnBankwest_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Synchronise", "clicked", "", "clicked Bankwest online banking synchronise");
            try
            {
                WinIBanking winibank = new WinIBanking(BankName.Bankwest);
                winibank.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while synchronising with Bankwest online banking", ex.Message); }
        }
        /// <summary>
        /// Opens the online banking sync window for the bank given as NAB. The sync runs inside
        /// that window.
        /// </summary>
        void btnNAB_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Synchronise", "clicked", "", "clicked NAB online banking synchronise");
            try
            {
                WinIBanking winibank = new WinIBanking(BankName.NAB);
                winibank.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while synchronising with NAB online banking", ex.Message); }
        }
        /// <summary>
        /// Opens the online banking sync window for the bank given as CBA. The sync runs inside
        /// that window.
        /// </summary>
        void btnCBA_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Synchronise", "clicked", "", "clicked CBA online banking synchronise");
            try
            {
                WinIBanking winibank = new WinIBanking(BankName.CBA);
                winibank.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while synchronising with CBA online banking", ex.Message); }
        }
        /// <summary>
        /// Opens the online banking sync window for the bank given as StGeorge. The sync runs
        /// inside that window.
        /// </summary>
        void btnSTG_Click(object sender, RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Synchronise", "clicked", "", "clicked St George online banking synchronise");
            try
            {
                WinIBanking winibank = new WinIBanking(BankName.StGeorge);
                winibank.ShowDialog();
            }
            catch (Exception ex) { Message.Show("Error while synchronising with St George online banking", ex.Message); }
        }
    }
}
