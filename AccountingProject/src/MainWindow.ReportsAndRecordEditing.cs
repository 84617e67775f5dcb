/*
 * Event handlers on the main ribbon window for editing, pasting, duplicating and deleting bank
 * register, sale, purchase and general ledger records, plus report buttons, search, grid exports,
 * payment terms and tax-code grid edits. Editing takes the selected grid row (or the copied
 * register row), opens the matching modal form, and on OK puts the form's record back into the
 * bound collection (registerRecords, invoiceRecords, purchaseRecords or ledgerRecords). Ledger
 * rows are sent by their two-letter source code either to a form for that kind of record or to the
 * generic ledger window. Deletes remove ledger and register rows by reference strings built from a
 * two-letter prefix and the zero-padded invoice id, then remove the database record and the grid
 * row. Each handler catches its own exceptions and shows them through Message.Show, so a failure
 * ends only that action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using System.Windows.Controls.Ribbon;
using Newtonsoft.Json;
using Xceed.Wpf.DataGrid;
using UIControls;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using Window = System.Windows.Window;
using Visibility = System.Windows.Visibility;

namespace AccountingProject {
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RibbonWindow {
        /// <summary>
        /// Paste opens the copied register row in WinSpend and appends the result to
        /// registerRecords only when the form returns true; when copyRegister is null nothing
        /// happens. The deposit test runs first, so a row with deposit 50 and withdrawal 0 takes
        /// the first branch, deposit 0 and withdrawal 20 takes the second, and a row with neither
        /// above zero (including negative amounts) only shows the error.
        /// </summary>
        private void dataGridRegister_Paste(object sender, RoutedEventArgs e) {
            CommonFunctions.recordUserAction("Bank", "paste", "", "paste a bank record");
            try {
                if (copyRegister == null) return;
                if (copyRegister.deposit > 0) {
                    // The form gets the result of Clone, not copyRegister itself, and
                    // UpdateWin(true) is called on that object before the dialog opens.
                    var win = new WinSpend((RegisterTx) copyRegister.Clone());
                    win.RegisterRecord.UpdateWin(true);
                    if (win.ShowDialog() == true) registerRecords.Add(win.RegisterRecord);
                } else if (copyRegister.withdrawal > 0) {
                    var win = new WinSpend((RegisterTx) copyRegister.Clone());
                    win.RegisterRecord.UpdateWin(true);
                    if (win.ShowDialog() == true) registerRecords.Add(win.RegisterRecord);
                } else {
                    Message.Show("Error:registry record has both withdrawl and deposit set to 0", "");
                    return;
                }
            } catch (Exception ex) {
                Message.Show("Error in register paste", ex.Message);
            }
        }

        /// <summary>
        /// Duplicate asks for one or more dates in WinDuplicate, then opens one WinSpend form per
        /// selected date in turn; cancelling one form skips only that date, and each accepted form
        /// appends its own record to registerRecords.
        /// </summary>
        private void dataGridRegister_Duplicate(object sender, RoutedEventArgs e) {
            CommonFunctions.recordUserAction("Bank", "duplicate", "", "duplicate a bank record");
            try {
                if (copyRegister != null) {
                    var datewin = new WinDuplicate();
                    datewin.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // copyRegister.dt is overwritten for every date before cloning, so each clone
                    // carries its own date and after the loop copyRegister keeps the last selected
                    // date. With three dates picked, three forms open one after another.
                    if (datewin.ShowDialog() == true)
                        for (var i = 0; i < datewin.calendarSelection.SelectedDates.Count; i++) {
                            copyRegister.dt = datewin.calendarSelection.SelectedDates[i];
                            if (copyRegister.deposit > 0) {
                                var win = new WinSpend((RegisterTx) copyRegister.Clone());
                                win.RegisterRecord.UpdateWin(true);
                                if (win.ShowDialog() == true) registerRecords.Add(win.RegisterRecord);
                            } else if (copyRegister.withdrawal > 0) {
                                var win = new WinSpend((RegisterTx) copyRegister.Clone());
                                win.RegisterRecord.UpdateWin(true);
                                if (win.ShowDialog() == true) registerRecords.Add(win.RegisterRecord);
                            } else {
                                Message.Show("Error:registry record has both withdrawl and deposit set to 0",
                                    "");
                            }
                        }
                }
            } catch (Exception ex) {
                Message.Show("Error in register duplicate", ex.Message);
            }
        }

        /// <summary>
        /// e is null when this is called from the edit button, which skips the source check; for a
        /// real double click only clicks whose OriginalSource is exactly a TextBlock go on.
        /// </summary>
        private void dataGridInvoices_MouseDoubleClick(object sender, MouseButtonEventArgs e = null) {
            try {
                if (e != null)
                    if (e.OriginalSource.GetType() != typeof(TextBlock))
                        return;

                if (datagridInvoices.SelectedIndex == -1 || datagridInvoices.SelectedItem == null) return;
                // The form edits a clone of the selected sale, and loadSaleItemsCache runs before
                // either form is built. Only types "INVOICE" and "QUOTE" open a form; any other
                // type does nothing.
                var inv = (SaleRecord) (datagridInvoices.SelectedItem as SaleRecord).Clone();
                loadSaleItemsCache();
                if (inv.type == "INVOICE") {
                    var win = new WinInvoice("INVOICE");
                    win.InvoiceRecord = inv;
                    win.InvoiceRecord.UpdateWin();
                    if (win.ShowDialog() == true) {
                        // The edited record is inserted at the selected index first, which pushes
                        // the original one place down, and then the original is removed by
                        // reference, so the edited row takes the original's place in the list.
                        invoiceRecords.Insert(datagridInvoices.SelectedIndex, win.InvoiceRecord);
                        invoiceRecords.Remove(datagridInvoices.SelectedItem as SaleRecord);
                    }
                } else if (inv.type == "QUOTE") {
                    var win = new WinInvoice("QUOTE");
                    win.InvoiceRecord = inv;
                    win.InvoiceRecord.UpdateWin();
                    if (win.ShowDialog() == true) {
                        invoiceRecords.Insert(datagridInvoices.SelectedIndex, win.InvoiceRecord);
                        invoiceRecords.Remove(datagridInvoices.SelectedItem as SaleRecord);
                    }
                }
            } catch (Exception ex) {
                Message.Show("Error in invoice form", ex.Message);
            }
        }

        /// <summary>
        /// Unlike the invoice handler, the purchase form gets the grid's selected object itself,
        /// not a clone; loadPurchaseItemsCache runs after UpdateWin and before the dialog opens.
        /// </summary>
        private void dataGridPurchases_MouseDoubleClick(object sender, MouseButtonEventArgs e = null) {
            try {
                if (e != null)
                    if (e.OriginalSource.GetType() != typeof(TextBlock))
                        return;

                if (dataGridPurchases.SelectedIndex == -1 || dataGridPurchases.SelectedItem == null) return;
                var win = new WinInvoice("PURCHASE");
                win.InvoiceRecord = dataGridPurchases.SelectedItem as SaleRecord;
                win.InvoiceRecord.UpdateWin();
                loadPurchaseItemsCache();
                if (win.ShowDialog() == true) {
                    // Same insert-then-remove step as for invoices, so the saved purchase keeps
                    // the original's position in purchaseRecords.
                    purchaseRecords.Insert(dataGridPurchases.SelectedIndex, win.InvoiceRecord);
                    purchaseRecords.Remove(dataGridPurchases.SelectedItem as SaleRecord);
                }
            } catch (Exception ex) {
                Message.Show("Error in opening purchase record", ex.Message);
            }
        }


        /// <summary>
        /// Picks an editing form from the source code of the first ledger line and returns true
        /// once that form has been shown, whatever the user chose; it returns false for an empty
        /// list, a source not listed here, or any exception. A true result from the form reloads
        /// the general ledger through loadGeneralLedger.
        /// </summary>
        public bool isOpenedGLWithSpecificForm(List<GLrecord> recs) {
            try {
                if (recs.Count == 0) return false;
                if (recs[0].source == "TR") {
                    WinTransfer win = new WinTransfer();
                    win.UpdateWin(recs);
                    if (win.ShowDialog() == true) loadGeneralLedger();

                    return true;
                } else if (recs[0].source == "CR") {
                    // The payment form reads the account of the second line, so a "CR" entry needs
                    // at least two lines; with only one the index error is caught, a message is
                    // shown and false is returned.
                    var win = new WinPayment(PayType.Payment);
                    win.UpdatePayment(recs[0].id, recs[0].date, recs[0].reference, recs[0].account,
                        recs[1].account,
                        recs[0].debit, recs[0].details);
                    if (win.ShowDialog() == true) loadGeneralLedger();

                    return true;
                } else if (recs[0].source == "IV") {
                    // The reference loses its first two characters before parsing, so "IV00042"
                    // gives invoice id 42; a reference shorter than two characters or with
                    // non-digits after them throws and is caught.
                    int invId = Convert.ToInt32(recs[0].reference.Substring(2));
                    SaleRecord invoice = globalvars.loadInvoiceById(invId);
                    WinInvoice win = new WinInvoice("INVOICE");
                    win.InvoiceRecord = invoice as SaleRecord;
                    win.InvoiceRecord.UpdateWin();
                    if (win.ShowDialog() == true) loadGeneralLedger();

                    return true;
                } else if (recs[0].source == "PO") {
                    WinInvoice win = new WinInvoice("PURCHASE");
                    int invId = Convert.ToInt32(recs[0].reference.Substring(2));
                    win.InvoiceRecord = globalvars.loadPurchaseById(invId);
                    win.InvoiceRecord.UpdateWin();
                    if (win.ShowDialog() == true) loadGeneralLedger();

                    return true;
                } else if (recs[0].source == "RM") {
                    // "RM" and "SM" both load the register row from the number after the
                    // two-character prefix and open it in WinSpend.
                    int regId = Convert.ToInt32(recs[0].reference.Substring(2));
                    var registry = globalvars.loadRegisterById(regId);
                    WinSpend win = new WinSpend(registry);
                    win.RegisterRecord.UpdateWin();
                    if (win.ShowDialog() == true) loadGeneralLedger();

                    return true;
                } else if (recs[0].source == "SM") {
                    int regId = Convert.ToInt32(recs[0].reference.Substring(2));
                    var registry = globalvars.loadRegisterById(regId);
                    WinSpend win = new WinSpend(registry);
                    win.RegisterRecord.UpdateWin();
                    if (win.ShowDialog() == true) loadGeneralLedger();

                    return true;
                }
            } catch (Exception ex) {
                Message.Show("Error in opening GL record with specific form", ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Double-click or edit-button entry for a ledger row; it does nothing while buttonEditGL
        /// is disabled, so double-clicking follows the same enablement as the button.
        /// </summary>
        private void dataGridLedger_MouseDoubleClick(object sender, MouseButtonEventArgs e = null) {
            try {
                if (e != null)
                    if (e.OriginalSource.GetType() != typeof(TextBlock))
                        return;

                if (!buttonEditGL.IsEnabled) return;
                if (datagridLedger.SelectedItem == null) return;
                int glid = (datagridLedger.SelectedItem as GLrecord).id;
                string gldatasource = (datagridLedger.SelectedItem as GLrecord).source;

                // All ledger lines sharing the selected id are loaded and first offered to
                // isOpenedGLWithSpecificForm. If that method fails it shows its error and returns
                // false, and the generic WinLedger window then opens as well.
                var glrecs = GLedger.loadLedgerById(glid);
                if (isOpenedGLWithSpecificForm(glrecs)) return;
                WinLedger win = new WinLedger();
                win.UpdateWin(glrecs, glid);
                // For any source other than "GL" the generic window opens with button1 disabled
                // and its warning label shown.
                if (gldatasource != "GL") {
                    win.button1.IsEnabled = false;
                    win.labelWarning.Visibility = Visibility.Visible;
                }

                if (win.ShowDialog() == true) {
                    // On OK every local row with this id is removed, walking backwards so RemoveAt
                    // does not shift rows still to be checked, and then the lines returned by the
                    // window are appended at the end of ledgerRecords.
                    for (var i = ledgerRecords.Count() - 1; i >= 0; i--)
                        if (ledgerRecords[i].id == glid)
                            ledgerRecords.RemoveAt(i);

                    foreach (var gl in win.getGLrecords()) ledgerRecords.Add(gl);
                }
            } catch (Exception ex) {
                Message.Show("Error in opening a GL record", ex.Message);
            }
        }
        #region reports tab

        /// <summary>
        /// Each report handler in this region forwards straight to the ReportsClass method of the
        /// same name and takes nothing from its sender or event arguments.
        /// </summary>
        private void repAccountsList(object sender, RoutedEventArgs e) {
            ReportsClass.repAccountsList();
        }

        private void repAccountTrnasactions(object sender, RoutedEventArgs e) {
            ReportsClass.repAccountTrnasactions();
        }

        private void repGLsummary(object sender, RoutedEventArgs e) {
            ReportsClass.repGLsummary();
        }

        private void repGLdetail(object sender, RoutedEventArgs e) {
            ReportsClass.repGLdetail();
        }

        private void repTrialBalance(object sender, RoutedEventArgs e) {
            ReportsClass.repTrialBalance();
        }

        private void repBalanceSheet(object sender, RoutedEventArgs e) {
            ReportsClass.repBalanceSheet();
        }

        private void repProfitLoss(object sender, RoutedEventArgs e) {
            ReportsClass.repProfitLoss();
        }

        private void repTransactionJournal(object sender, RoutedEventArgs e) {
            ReportsClass.repTransactionJournal();
        }

        private void repCashflow(object sender, RoutedEventArgs e) {
            ReportsClass.repCashflow();
        }

        private void repBankRegister(object sender, RoutedEventArgs e) {
            ReportsClass.repBankRegister();
        }

        private void repBankBalance(object sender, RoutedEventArgs e) {
            ReportsClass.repBankBalance();
        }

        private void repBankDeposit(object sender, RoutedEventArgs e) {
            ReportsClass.repBankDeposit();
        }

        private void repBankWithdrawal(object sender, RoutedEventArgs e) {
            ReportsClass.repBankWithdrawal();
        }

        private void repJournalDisbursment(object sender, RoutedEventArgs e) {
            ReportsClass.repJournalDisbursment();
        }

        private void repJournalReceipt(object sender, RoutedEventArgs e) {
            ReportsClass.repJournalReceipt();
        }

        private void repItemSales(object sender, RoutedEventArgs e) {
            ReportsClass.repItemSales();
        }

        private void repInvoicesAll(object sender, RoutedEventArgs e) {
            ReportsClass.repInvoicesAll();
        }


        private void repInvoicesClosed(object sender, RoutedEventArgs e) {
            ReportsClass.repInvoicesClosed();
        }

        private void repInvoicesOpen(object sender, RoutedEventArgs e) {
            ReportsClass.repInvoicesOpen();
        }

        private void repReconcileReceivables(object sender, RoutedEventArgs e) {
            ReportsClass.repReconcileReceivables();
        }

        private void repReconcilePayables(object sender, RoutedEventArgs e) {
            ReportsClass.repReconcilePayables();
        }

        private void repInvoicesQuote(object sender, RoutedEventArgs e) {
            ReportsClass.repInvoicesQuote();
        }

        private void repInvoicesCredit(object sender, RoutedEventArgs e) {
            ReportsClass.repInvoicesCredit();
        }

        private void repCardList(object sender, RoutedEventArgs e) {
            ReportsClass.repCardList();
        }

        private void repCardLocations(object sender, RoutedEventArgs e) {
            ReportsClass.repCardLocations();
        }

        private void repCardTransactions(object sender, RoutedEventArgs e) {
            ReportsClass.repCardTransactions();
        }

        private void repPriceList(object sender, RoutedEventArgs e) {
            ReportsClass.repPriceList();
        }

        private void repTagTransactions(object sender, RoutedEventArgs e) {
            ReportsClass.repTagTransactions();
        }

        private void repTagRegisterIn(object sender, RoutedEventArgs e) {
            ReportsClass.repTagRegisterIn();
        }

        private void repTagRegisterOut(object sender, RoutedEventArgs e) {
            ReportsClass.repTagRegisterOut();
        }

        private void repGSTDetailCash(object sender, RoutedEventArgs e) {
            ReportsClass.repGSTDetailCash();
        }

        private void repGSTDetailAccrual(object sender, RoutedEventArgs e) {
            ReportsClass.repGSTDetailAccrual();
        }

        private void buttonStaffReport(object sender, RoutedEventArgs e) {
            ReportsClass.repStaffReport();
        }
        #endregion

        #region searchbox
        /// <summary>
        /// Only a sender whose type is exactly SearchTextBox is handled. Its text goes through
        /// globalvars.quote, and the quoted pattern is both searched and logged.
        /// </summary>
        private void searchButton_Click(object sender, RoutedEventArgs e) {
            try {
                if (sender.GetType() != typeof(SearchTextBox)) return;
                var pat = globalvars.quote(((SearchTextBox) sender).Text);
                var winSearch = new WinSearch(pat);
                CommonFunctions.recordUserAction("Search", "simple", "", "search for: " + pat);
                // The results window is shown modelessly with Show, so the main window stays
                // usable, and the search box is cleared right after it opens.
                winSearch.Show();
                ((SearchTextBox) sender).Text = "";
            } catch (Exception ex) {
                Message.Show("Error in search", ex.Message);
            }
        }

        /// <summary>
        /// The advanced search window is also opened modelessly, and the action is logged before
        /// the try block.
        /// </summary>
        private void AdvsearchButton_Click(object sender, RoutedEventArgs e) {
            CommonFunctions.recordUserAction("Search", "advanced", "", "advanced search");
            try {
                var win = new WinAdvSearch();
                win.Show();
            } catch (Exception ex) {
                Message.Show("Error in advanced search", ex.Message);
            }
        }
        #endregion
        #region delete
        /// <summary>
        /// The edit buttons reuse the double-click handlers with e left as null, which bypasses
        /// their TextBlock source check.
        /// </summary>
        private void buttonEditInv_Click(object sender, RoutedEventArgs e) {
            try {
                dataGridInvoices_MouseDoubleClick(sender);
            } catch (Exception ex) {
                Message.Show("Error while editing invoice", ex.Message);
            }
        }

        private void buttonRegEdit_Click(object sender, RoutedEventArgs e) {
            try {
                dataGridRegister_MouseDoubleClick(sender);
            } catch (Exception ex) {
                Message.Show("Error while editing registry", ex.Message);
            }
        }

        private void buttonEditGL_Click(object sender, RoutedEventArgs e) {
            try {
                dataGridLedger_MouseDoubleClick(sender);
            } catch (Exception ex) {
                Message.Show("Error while editing ledger", ex.Message);
            }
        }

        /// <summary>
        /// Only ledger rows with source "GL" or "TR" may be deleted here; the action is logged
        /// before this check, so refused attempts are logged too.
        /// </summary>
        private void buttonDelGL_Click(object sender, RoutedEventArgs e) {
            try {
                if (datagridLedger.SelectedItem == null) return;
                int glid = (datagridLedger.SelectedItem as GLrecord).id;
                CommonFunctions.recordUserAction("Journal", "delete", "", "delete record:" + glid);
                if ((datagridLedger.SelectedItem as GLrecord).source != "GL" &&
                    (datagridLedger.SelectedItem as GLrecord).source != "TR") {
                    Message.ShowInfo(
                        "Only general ledger records should be deleted from the GL view\nPlease use Sale, Purchases or Register to delete records");
                    return;
                }

                // After a Yes answer the ledger lines are deleted by id; for a "TR" row the
                // register rows with reference "TR:" plus the id are deleted as well, so id 57
                // removes register reference "TR:57".
                var result = Message.ShowInfo("Delete General Ledger record:" +
                    (datagridLedger.SelectedItem as GLrecord).reference + "?",
                    "Delete", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes) return;
                GLedger.deleteGLedgerById(glid);
                if ((datagridLedger.SelectedItem as GLrecord).source == "TR")
                    Register.deleteRegisterbyRef("TR:" + (datagridLedger.SelectedItem as GLrecord).id);
                // The backwards walk removes every local line with the deleted id, since one
                // ledger id covers several lines.
                for (var i = ledgerRecords.Count() - 1; i >= 0; i--)
                    if (ledgerRecords[i].id == glid)
                        ledgerRecords.RemoveAt(i);
            } catch (Exception ex) {
                Message.Show("Error while deleting ledger record", ex.Message);
            }
        }

        private void buttonRegDel_Click(object sender, RoutedEventArgs e) {
            try {
                // When SelectedItems is not null the multi-select path runs; the single
                // SelectedItem path is reached only when SelectedItems is null.
                if (datagridRegister.SelectedItems != null) {
                    // The selection is copied into an ArrayList first, so removing rows from
                    // registerRecords during the loop does not change the collection being walked.
                    var arr = new ArrayList(datagridRegister.SelectedItems);
                    foreach (RegisterTx rec in arr) {
                        CommonFunctions.recordUserAction("Bank", "delete", rec.card,
                            "delete bank record: " + rec.id);
                        // The else belongs to the inner if, so after a successful delete a row
                        // with records and a "TR" reference calls manageRegister_Click(null,
                        // null), and any other row is removed from registerRecords; when
                        // deleteSelectedRegister returns false nothing is removed.
                        if (Register.deleteSelectedRegister(rec))
                            if (rec.records != null && rec.reference != null &&
                                rec.reference.StartsWith("TR"))
                                manageRegister_Click(null, null);
                            else
                                registerRecords.Remove(rec);
                    }
                } else if (datagridRegister.SelectedItem != null) {
                    // The single-row path checks only that the reference starts with "TR" before
                    // calling manageRegister_Click; otherwise the row is removed from
                    // registerRecords.
                    var rec = (RegisterTx) datagridRegister.SelectedItem;
                    if (Register.deleteSelectedRegister(rec))
                        if (rec.reference.StartsWith("TR"))
                            manageRegister_Click(null, null);
                        else
                            registerRecords.Remove(rec);
                } else
                    return;
            } catch (Exception ex) {
                Message.Show("Error while deleting registry record", ex.Message);
            }
        }

        /// <summary>
        /// Deleting an invoice is logged, confirmed, and then removes the related rows in order:
        /// ledger entries, then register rows, then the sale record in the database, and last the
        /// grid row.
        /// </summary>
        private void buttonDelInv_Click(object sender, RoutedEventArgs e) {
            try {
                if (datagridInvoices.SelectedItem == null) return;
                CommonFunctions.recordUserAction("Sales", "delete", (datagridInvoices.SelectedItem as SaleRecord).card,
                    "delete invoice record: " + (datagridInvoices.SelectedItem as SaleRecord).invoiceid);

                var result = Message.ShowInfo("Delete Invoice record:" +
                                              (datagridInvoices.SelectedItem as SaleRecord).invoiceid +
                                              "?\nThis action will cause related ledger/registry records to be deleted (invoice and payments)",
                    "Delete", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes) return;
                // Each reference is a prefix plus the invoice id left-padded with zeros to five
                // digits, so id 42 deletes ledger references "IV00042", "CR00042", "RT00042" and
                // "CN00042" and register reference "IV00042"; an id of 123456 is used unpadded as
                // "IV123456".
                GLedger.deleteGLedgerbyRef("IV" + (datagridInvoices.SelectedItem as SaleRecord).invoiceid
                                                                                              .ToString()
                                                                                              .PadLeft(5, '0'));
                GLedger.deleteGLedgerbyRef("CR" + (datagridInvoices.SelectedItem as SaleRecord).invoiceid
                                                                                              .ToString()
                                                                                              .PadLeft(5, '0'));
                GLedger.deleteGLedgerbyRef("RT" + (datagridInvoices.SelectedItem as SaleRecord).invoiceid
                                                                                              .ToString()
                                                                                              .PadLeft(5, '0'));
                GLedger.deleteGLedgerbyRef("CN" + (datagridInvoices.SelectedItem as SaleRecord).invoiceid
                                                                                              .ToString()
                                                                                              .PadLeft(5, '0'));
                Register.deleteRegisterbyRef("IV" + (datagridInvoices.SelectedItem as SaleRecord).invoiceid
                                                                                                 .ToString()
                                                                                                 .PadLeft(5, '0'));
                DbAccess.DeleteSaleRecord(datagridInvoices.SelectedItem as SaleRecord);
                invoiceRecords.Remove(datagridInvoices.SelectedItem as SaleRecord);
            } catch (Exception ex) {
                Message.Show("Error while deleting invoice record", ex.Message);
            }
        }

        private void buttonDelPurchase_Click(object sender, RoutedEventArgs e) {
            try {
                if (dataGridPurchases.SelectedItem == null) return;
                CommonFunctions.recordUserAction("Purchase", "delete",
                    (dataGridPurchases.SelectedItem as SaleRecord).card,
                    "delete purchase record: " + (dataGridPurchases.SelectedItem as SaleRecord).invoiceid);

                var result = Message.ShowInfo("Delete Purchase :" +
                                              (dataGridPurchases.SelectedItem as SaleRecord).invoiceid +
                                              "?\nThis action will cause related ledger records to be deleted (order and payments)",
                    "Delete", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes) return;
                // Purchases delete ledger references with prefixes "PO", "PM" and "CN", and
                // register rows with prefix "IV", all built from the same five-digit padded id, so
                // id 7 gives "PO00007", "PM00007", "CN00007" and "IV00007".
                GLedger.deleteGLedgerbyRef("PO" + (dataGridPurchases.SelectedItem as SaleRecord).invoiceid.ToString()
                                                                                               .PadLeft(5, '0'));
                GLedger.deleteGLedgerbyRef("PM" + (dataGridPurchases.SelectedItem as SaleRecord).invoiceid.ToString()
                                                                                               .PadLeft(5, '0'));
                GLedger.deleteGLedgerbyRef("CN" + (dataGridPurchases.SelectedItem as SaleRecord).invoiceid.ToString()
                                                                                               .PadLeft(5, '0'));
                Register.deleteRegisterbyRef("IV" + (dataGridPurchases.SelectedItem as SaleRecord).invoiceid.ToString()
                                                                                                  .PadLeft(5, '0'));
                // The purchase is removed from the database before the grid row is dropped from
                // purchaseRecords.
                DbAccess.DeletePurchaseRecord(dataGridPurchases.SelectedItem as SaleRecord);
                purchaseRecords.Remove(dataGridPurchases.SelectedItem as SaleRecord);
            } catch (Exception ex) {
                Message.Show("Error while showing open deleting purchase record", ex.Message);
            }
        }
        #endregion
        #region export xml data


        /// <summary>
        /// The save dialog suggests a name made from a prefix and today's date, such as
        /// "GeneralLedger-2024-03-05.xml", and starts in the DefaultSaveFolder setting; cancelling
        /// writes nothing.
        /// </summary>
        private void buttonExportLedger_Click(object sender, RoutedEventArgs e) {
            // save xml
            CommonFunctions.recordUserAction("Journal", "export", "", "export records to excel");
            try {
                var dialog = new SaveFileDialog();
                dialog.FileName = "GeneralLedger-" + DateTime.Today.ToString("yyyy-MM-dd");
                dialog.DefaultExt = ".xml";
                dialog.Filter = "Excel (.xml)|*.xml";
                dialog.InitialDirectory = Util.setting["DefaultSaveFolder"];
                var result = dialog.ShowDialog();

                if (result == true) {
                    // The grid's current contents are written by ExportToExcel, and when
                    // AutoOpenOnSave (read with "true" as the second argument) converts to true
                    // the file is opened through the shell with its associated program; a value
                    // Convert.ToBoolean cannot parse throws and is caught.
                    datagridLedger.ExportToExcel(dialog.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"]))
                        Process.Start(new ProcessStartInfo(dialog.FileName) { UseShellExecute = true });
                }
            } catch (Exception ex) {
                Message.Show("Error in export GL", ex.Message);
            }
        }

        /// <summary>
        /// Same export steps as the ledger export, applied to the register grid with the
        /// "BankAccount-" file prefix.
        /// </summary>
        private void buttonExportRegister_Click(object sender, RoutedEventArgs e) {
            //save xml
            CommonFunctions.recordUserAction("Bank", "export", "", "exported bank records to excel");
            try {
                var dialog = new SaveFileDialog();
                dialog.FileName = "BankAccount-" + DateTime.Today.ToString("yyyy-MM-dd");
                dialog.DefaultExt = ".xml";
                dialog.Filter = "Excel (.xml)|*.xml";
                dialog.InitialDirectory = Util.setting["DefaultSaveFolder"];
                var result = dialog.ShowDialog();

                if (result == true) {
                    datagridRegister.ExportToExcel(dialog.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"]))
                        Process.Start(new ProcessStartInfo(dialog.FileName) { UseShellExecute = true });
                }
            } catch (Exception ex) {
                Message.Show("Error in export register", ex.Message);
            }
        }

        /// <summary>
        /// The about window takes this window as its argument and opens modally.
        /// </summary>
        private void HelpAbout_Click(object sender, RoutedEventArgs e) {
            CommonFunctions.recordUserAction("Help", "help", "", "clicked the help button");
            try {
                var win = new WinAbout(this);
                win.ShowDialog();
            } catch (Exception ex) {
                Message.Show("Error in about form", ex.Message);
            }
        }

        /// <summary>
        /// Same export steps applied to the purchases grid with the "Purchases-" file prefix.
        /// </summary>
        private void buttonExportPurchase(object sender, RoutedEventArgs e) {
            // save xml
            CommonFunctions.recordUserAction("Purchase", "export", "", "export purchases to excel");
            try {
                var dialog = new SaveFileDialog();
                dialog.FileName = "Purchases-" + DateTime.Today.ToString("yyyy-MM-dd");
                dialog.DefaultExt = ".xml";
                dialog.Filter = "Excel (.xml)|*.xml";
                dialog.InitialDirectory = Util.setting["DefaultSaveFolder"];
                var result = dialog.ShowDialog();

                if (result == true) {
                    dataGridPurchases.ExportToExcel(dialog.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"]))
                        Process.Start(new ProcessStartInfo(dialog.FileName) { UseShellExecute = true });
                }
            } catch (Exception ex) {
                Message.Show("Error in export purchases", ex.Message);
            }
        }

        /// <summary>
        /// Same export steps applied to the invoices grid with the "Invoices-" file prefix.
        /// </summary>
        private void buttonExportInvoices_Click(object sender, RoutedEventArgs e) {
            //save xml
            CommonFunctions.recordUserAction("Sales", "export", "", "export sales to excel");
            try {
                var dialog = new SaveFileDialog();
                dialog.FileName = "Invoices-" + DateTime.Today.ToString("yyyy-MM-dd");
                dialog.DefaultExt = ".xml";
                dialog.Filter = "Excel (.xml)|*.xml";
                dialog.InitialDirectory = Util.setting["DefaultSaveFolder"];
                var result = dialog.ShowDialog();

                if (result == true) {
                    datagridInvoices.ExportToExcel(dialog.FileName);
                    if (Convert.ToBoolean(Util.setting["AutoOpenOnSave", "true"]))
                        Process.Start(new ProcessStartInfo(dialog.FileName) { UseShellExecute = true });
                }
            } catch (Exception ex) {
                Message.Show("Error in export invoices", ex.Message);
            }
        }
        #endregion

        #region Terms
        /// <summary>
        /// A new term takes its id from globalvars.getNewTermId and a description built from it, so
        /// id 7 gives "terms7".
        /// </summary>
        private void buttonTermItem_Click(object sender, RoutedEventArgs e) {
            CommonFunctions.recordUserAction("Terms", "new", "", "create a new term record");
            try {
                var term = new Term();
                term.id = globalvars.getNewTermId();
                term.desc = "terms" + term.id;
                createnewTermItem(term);
            } catch (Exception ex) {
                Message.Show("Error while creating new term", ex.Message);
            }
        }

        /// <summary>
        /// Adds the term to the database, to the application's termlistObserv collection, and to
        /// the globalvars.terms lookup keyed by description.
        /// </summary>
        public void createnewTermItem(Term crd) {
            DbAccess.CreateTerm(crd);
            (Application.Current as App).termlistObserv.Add(crd);
            // The lookup stores the id as a string and is written only when the description is not
            // already a key, so with duplicate descriptions the first id stays.
            if (!globalvars.terms.ContainsKey(crd.desc)) globalvars.terms[crd.desc] = crd.id.ToString();
        }

        private void buttonDelTerms_Click(object sender, RoutedEventArgs e) {
            try {
                if (datagridTerms.SelectedItem == null) return;
                var term = (Term) datagridTerms.SelectedItem;
                CommonFunctions.recordUserAction("Terms", "delete", "", "delete term record: " + term.desc);
                // A term reported in use by globalvars.isTermsInUse is refused before the
                // confirmation is shown.
                if (globalvars.isTermsInUse(term.id)) {
                    Message.ShowInfo("Term is in use and can't be deleted");
                    return;
                }

                var result = Message.ShowInfo("Delete Term " + term.desc + "?", "Delete", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes) return;
                // The row is removed from termlistObserv by the grid's SelectedIndex, so this
                // relies on the grid's order matching that collection's order.
                DbAccess.DeleteTerm(term);
                (Application.Current as App).termlistObserv.RemoveAt(datagridTerms.SelectedIndex);
            } catch (Exception ex) {
                Message.Show("Error while deleting term record", ex.Message);
            }
        }

        #endregion

        #region taxCodes

        /// <summary>
        /// Runs when a tax-code cell edit ends; it does nothing without a selected row or when the
        /// cell has a validation error.
        /// </summary>
        private void datagridTaxCodes_EditEnded(object sender, RoutedEventArgs e) {
            try {
                if (datagridTaxCodes.SelectedItem == null) return;

                // OriginalSource is cast to an Xceed Cell; a source of another type throws, which
                // the catch reports.
                if (((Xceed.Wpf.DataGrid.Cell) e.OriginalSource).HasValidationError) return;
                var gst = (TaxCode) datagridTaxCodes.SelectedItem;
                // An edit to the "code" column is saved with UpdateTaxCodeByOtherFields, and an
                // edit to any other column with UpdateTaxCodeByCode.
                if (((Cell) e.OriginalSource).FieldName == "code")
                    DbAccess.UpdateTaxCodeByOtherFields(gst);
                else
                    DbAccess.UpdateTaxCodeByCode(gst);
            } catch (Exception ex) {
                Message.Show("Error while editing tax code in grid", ex.Message);
            }
        }

        #endregion
       
    }
}
