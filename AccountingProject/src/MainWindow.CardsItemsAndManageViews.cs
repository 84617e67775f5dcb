/*
 * Ribbon and grid handlers in the main window for cards, items, tax codes, pay methods, accounts,
 * sales, quotes and purchases, plus a few tools dialogs. Most handlers follow one path: record the
 * user action, open a modal window or act on the current grid row, write the change through
 * DbAccess, then mirror it in the App-wide observable collections and the globalvars name-to-id
 * maps. The grids are bound to those shared collections, so in-memory updates come after the
 * database calls and are skipped when a call throws. cardGridActive, invoiceGridActive and
 * purchaseGridActive hold the view the user last chose, and createnewCardItem reads cardGridActive
 * to pick a default card type. The view handlers call hideGrids first and then show a single tab.
 */
using System.Windows.Controls.Ribbon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
namespace AccountingProject
{
    public partial class MainWindow : RibbonWindow
    {
        private void ToolsOutlook_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The action is logged before the try block, so it is recorded even if the dialog
            // fails to open.
            CommonFunctions.recordUserAction("Tools", "clicked", "", "clicked import outlook cards button");
            try {
                // The dialog is modal and its result is not read; any exception thrown while
                // building or showing it is reported as an import error.
                new WinOutlook1() {WindowStartupLocation=System.Windows.WindowStartupLocation.CenterOwner}.ShowDialog();
            } catch (Exception exp) {
                Message.Show("Error while trying to import data", exp.Message);
            }
        }
        private void loadPayMethods()
        {
            // A new collection view wraps the App-wide pay-method collection and is bound before
            // the collection is refilled, so the grid shows rows as they are added.
            Xceed.Wpf.DataGrid.DataGridCollectionView PayMethodsView = new Xceed.Wpf.DataGrid.DataGridCollectionView(((App)(System.Windows.Application.Current)).paymethodslistObserv);
            datagridPayMethod.ItemsSource = PayMethodsView;
            try {
                ((App)(System.Windows.Application.Current)).paymethodslistObserv.Clear();
                // Because the clear runs first, an exception from the load or the adds leaves the
                // shared collection empty or partly filled, and the error is shown rather than
                // rethrown.
                List<PayMethod> pylist = DbAccess.LoadPayMethods();
                foreach (PayMethod py in pylist) {
                    ((App)(System.Windows.Application.Current)).paymethodslistObserv.Add(py);
                }
            } catch (Exception exc) {
                Message.Show("Error while loading pay methods\n",exc.Message);
            }
        }
        public void loadItems()
        {
            // Same pattern as loadPayMethods: bind a fresh view over the shared item collection,
            // then clear and refill it from the database.
            Xceed.Wpf.DataGrid.DataGridCollectionView ObservItems = new Xceed.Wpf.DataGrid.DataGridCollectionView(((App)(System.Windows.Application.Current)).itemlistObserv);
            datagridItems.ItemsSource = ObservItems;
            try {
                ((App)(System.Windows.Application.Current)).itemlistObserv.Clear();
                // Any exception here, including one from DbAccess.LoadItems, leaves itemlistObserv
                // cleared or partly filled, and the error is only shown in a message.
                List<ItemClass> itlist = DbAccess.LoadItems();
                foreach (ItemClass cr in itlist) {
                    ((App)(System.Windows.Application.Current)).itemlistObserv.Add(cr);
                }
            } catch (Exception exc) {
                Message.Show("Error while loading items\n",exc.Message);
            }
        }
        private void buttonAddItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Items", "add", "", "added new item");
            try {
                // Adding an item turns off the persisted showTaskList4 flag and saves the settings
                // before the item is built.
                Main.Default.showTaskList4 = false;
                Main.Default.Save();
                ItemClass c = new ItemClass() {
                    id = globalvars.getNewItemId(),
                    buyprice = 0.0m,
                    sellprice = 0.0m,
                    type = "Item"
                };
                // The default name is built from the new id. For example, id 42 gives "New
                // Item42".
                c.name = "New Item" + c.id;
                // Tax code choice: "GST" if that string is in the App's TaxCodes list, otherwise
                // the first entry. If the list is empty, taxcode is left unset.
                if (((App)(System.Windows.Application.Current)).TaxCodes.IndexOf("GST") != -1) {
                    c.taxcode = "GST";
                } else if (((App)(System.Windows.Application.Current)).TaxCodes.Count > 0) {
                    c.taxcode = ((App)(System.Windows.Application.Current)).TaxCodes[0];
                }
                // This scan covers only the loaded itemlistObserv collection. A name clash stops
                // the add before anything is written.
                for (int i = 0; i < ((App)(System.Windows.Application.Current)).itemlistObserv.Count; i++) {
                    if (((App)(System.Windows.Application.Current)).itemlistObserv.ElementAt(i).name == c.name) {
                        Message.ShowInfo("Item: " + c.name + " already exists, can't create");
                        return;
                    }
                }
                // globalvars.createNewItem receives the finished item. This handler does not add
                // it to itemlistObserv itself.
                globalvars.createNewItem(c);
            } catch (Exception exc) {
                Message.Show("Error while adding item",exc.Message);
            }
        }
        private void buttonCheckUpdateClick(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "check", "", "check for update");
            try {
                // WinCheckUpdate is built with false and its updateAvailable flag is read right
                // after construction. The dialog opens only when that flag is true; otherwise
                // nothing is shown.
                WinCheckUpdate wcu = new WinCheckUpdate(false);
                if (wcu.updateAvailable) {
                    wcu.ShowDialog();
                }
            } catch (Exception exc) {
                Message.Show("Error in check for update", exc.Message);
            }
        }
        private void buttotestCgi_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tools", "validate", "", "validate license");
            try {
                // Only the WinValidateLicense dialog is opened here. Its result is ignored, and
                // any exception is reported as a license validation error.
                WinValidateLicense winvalidatelicense = new WinValidateLicense();
                winvalidatelicense.ShowDialog();
            } catch (Exception exc) {
                Message.Show("Error in validate license",exc.Message);
            }
        }
        /// <summary>
        /// Writes a card and its locations to the database, then appends the card to the shared
        /// card list and the name map. buttonAddCard_Click depends on the append putting the card
        /// last.
        /// </summary>
        public void createnewCardItem(Cards crd)
        {
            // The card type is filled in only when it is null or empty, using the card view the
            // user last chose. For example, with the Supplier view active the card becomes
            // "Supplier", and with the All view it falls back to "Customer".
            if (crd.cardType == null || crd.cardType.Length == 0) {
                if (cardGridActive == CardType.Customer) {
                    crd.cardType = "Customer";
                } else if (cardGridActive == CardType.Employee) {
                    crd.cardType = "Employee";
                } else if (cardGridActive == CardType.Personal) {
                    crd.cardType = "Personal";
                } else if (cardGridActive == CardType.Supplier) {
                    crd.cardType = "Supplier";
                } else {
                    crd.cardType = "Customer";
                }
            }
            // For both the card row and its location rows, the delete call runs before the
            // matching create. If any of the four calls throws, the lines after it do not run, so
            // the list and map stay unchanged.
            DbAccess.DeleteCard(crd);
            DbAccess.CreateCard(crd);
            DbAccess.DeleteCardLocations(crd);
            DbAccess.CreateCardLocation(crd);
            ((App)(System.Windows.Application.Current)).cardListObserv.Add(crd);
            // A card with a null name is still added to the list but gets no entry in
            // globalvars.cards. The map stores the id as a string.
            if (crd.name != null) {
                globalvars.cards[crd.name] = crd.id.ToString();
            }
        }
        private void buttonAddCard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Cards", "add", "", "add a new card");
            try {
                // Adding a card turns off the persisted showTaskList3 flag and saves the settings
                // before the card is built.
                Main.Default.showTaskList3 = false;
                Main.Default.Save();
                // Every text field starts as an empty string rather than null. This matters
                // because datagridCardsEditEnded skips the database update when a field's value is
                // null.
                Cards temp = new Cards() {
                    id = globalvars.getNewCardId(),
                    altcontact = "",
                    altphone = "",
                    contact = "",
                    email = "",
                    fax = "",
                    Notes = "",
                    phone = "",
                    website = ""
                };
                // The default name uses the new id, so id 7 gives "New Card7". If
                // globalvars.doesCardExist reports a clash, nothing is written.
                temp.name = "New Card" + temp.id;
                if (globalvars.doesCardExist(temp)) {
                    Message.ShowInfo("Card name already in use: " + temp.name);
                    return;
                }
                createnewCardItem(temp);
                // createnewCardItem appends to cardListObserv, so Last is the card just created.
                // The grid then makes it current and scrolls it into view.
                datagridCards.CurrentItem = ((App)(System.Windows.Application.Current)).cardListObserv.Last<Cards>();
                datagridCards.BringItemIntoView(((App)(System.Windows.Application.Current)).cardListObserv.Last<Cards>());
            } catch (Exception exc) {
                Message.Show("Error while trying to add card",exc.Message);
            }
        }
        public void generalLedger_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Books", "add", "", "add a new GL record");
            try {
                WinLedger JournalWin = new WinLedger();
                // InitWin is called before ShowDialog. GL records are collected only when the
                // dialog returns true; false or null counts as cancel.
                JournalWin.InitWin();
                bool? dlgres = JournalWin.ShowDialog();
                if (dlgres ?? false) {
                    // The new records are appended to ledgerRecords, and then the ledger tab is
                    // shown and selected. The other tabs are not hidden here.
                    foreach (GLrecord rec in JournalWin.getGLrecords()) {
                        ledgerRecords.Add(rec);
                    }
                    tabLedger.Visibility = System.Windows.Visibility.Visible;
                    tabLedger.IsSelected = true;
                }
            } catch (Exception exc) {
                Message.Show("Error creating a new GL record",exc.Message);
            }
        }
        private void buttonAddTaxCode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Tax", "add", "", "added new tax code");
            try {
                // A new tax code starts at rate "0" with type "GST". Its code is found by probing
                // the database in the loop below.
                TaxCode tax = new TaxCode() {
                    rate = "0",
                    desc = "tax code description",
                    type = "GST"
                };
                // Probing starts at 1 and stops at the first code DbAccess reports as free. For
                // example, if "001" and "002" exist, the loop tests "001", "002" and then "003",
                // and keeps "003".
                int taxcode = 1;
                bool dorepeat = true;
                while (dorepeat) {
                    // PadLeft pads to at least three characters but never truncates. So 7 becomes
                    // "007" and 1000 stays "1000".
                    tax.code = (taxcode.ToString()).PadLeft(3, '0');
                    dorepeat = DbAccess.DoesTaxCodeExists(tax.code);
                    taxcode+=1;
                }
                // The in-memory TaxCodesList is updated only after the database insert returns.
                DbAccess.CreateTaxCode(tax);
                ((App)(System.Windows.Application.Current)).TaxCodesList.Add(tax);
            } catch (Exception exc) {
                Message.Show("Error while inserting new tax code",exc.Message);
            }
        }
        private void buttonDeleteTaxCode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try {
                if (datagridTaxCodes.SelectedItem == null) {
                    return;
                }
                // Any edit still open in the tax grid is cancelled before the selected row is read
                // and deleted.
                datagridTaxCodes.CancelEdit();
                TaxCode Tcode = (TaxCode)(datagridTaxCodes.SelectedItem);
                CommonFunctions.recordUserAction("Tax", "delete", "", "delete tax code:" + Tcode.code);
                // A code reported as in use by globalvars.isTaxCodeInUse is refused before the
                // confirmation prompt. Only an answer of Yes goes on to the delete.
                if (globalvars.isTaxCodeInUse(Tcode.code)) {
                    Message.ShowInfo("Tax Code is in use and can't be deleted");
                    return;
                }
                string msg = "Delete Tax Code " + Tcode.code + "?";
                string capt = "Delete";
                if (Message.ShowInfo(msg, capt, System.Windows.MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes) {
                    return;
                }
                // The row is removed from the database first, then from TaxCodesList. If the
                // database call throws, the list is left unchanged.
                DbAccess.DeleteTaxCode(Tcode);
                ((App)(System.Windows.Application.Current)).TaxCodesList.Remove(Tcode);
            } catch (Exception exc) {
                Message.Show("Error while trying to delete tax code",exc.Message);
            }
        }
        /// <summary>
        /// Runs as a card cell edit ends. A cell with a validation error has its edit cancelled,
        /// and nothing else is checked.
        /// </summary>
        private void datagridCardsEditEnding(object sender, Xceed.Wpf.DataGrid.CancelRoutedEventArgs e)
        {
            if (((Xceed.Wpf.DataGrid.DataCell)(e.OriginalSource)).HasValidationError) {
                ((Xceed.Wpf.DataGrid.Cell)(e.OriginalSource)).CancelEdit();
                return;
            }
            if (datagridCards.SelectedItem == null) {
                return;
            }
            // Rows of any other type are ignored, so the cast below only ever sees Cards.
            if (datagridCards.SelectedItem.GetType() != typeof(Cards)) {
                return;
            }
            // Only cardType edits are guarded. The edited row's type is compared with the type of
            // the card that globalvars.getCardbyName returns for the same name.
            if (((Xceed.Wpf.DataGrid.DataCell)(e.OriginalSource)).FieldName == "cardType") {
                Cards temp = (Cards)(datagridCards.SelectedItem);
                Cards temp2 = globalvars.getCardbyName(temp.name);
                if (temp2 == null) {
                    return;
                }
                // If the type differs and the card id is in use, a popup is shown at the cell and
                // the edit is cancelled. If no card is found by name, the edit is allowed.
                if (temp.cardType != temp2.cardType) {
                    if (globalvars.isCardInUse(temp.id)) {
                        Message.Popup("Card is in use cannot change card type", (Xceed.Wpf.DataGrid.DataCell)(e.OriginalSource));
                        ((Xceed.Wpf.DataGrid.DataCell)(e.OriginalSource)).CancelEdit();
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// After a cell edit, writes just the edited column back to the database, using the card's
        /// id as the key.
        /// </summary>
        private void datagridCardsEditEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            try {
                if (datagridCards.CurrentItem == null) {
                    return;
                }
                // The column name comes from the grid that raised the event, while the row comes
                // from datagridCards.CurrentItem.
                string columnname = ((Xceed.Wpf.DataGrid.DataGridControl)(sender)).CurrentColumn.FieldName;
                Cards temp = (Cards)(datagridCards.CurrentItem);
                if (temp == null) {
                    return;
                }
                string dbfield = "";
                string value = "";
                // Maps a grid field name to its database column. For example, editing "phone"
                // leads to UpdateCard("ca_phone", temp.phone, temp.id). Columns not listed here
                // return without any write.
                switch (columnname) {
                    case "name":
                        dbfield = "ca_name";
                        value = temp.name;
                        // A name edit also adds or overwrites the map entry for the new name,
                        // pointing to this card's id.
                        globalvars.cards[temp.name] = temp.id.ToString();
                        break;
                    case "cardType":
                        dbfield = "ca_type";
                        value = temp.cardType;
                        break;
                    case "phone":
                        dbfield = "ca_phone";
                        value = temp.phone;
                        break;
                    case "altphone":
                        dbfield = "ca_altphone";
                        value = temp.altphone;
                        break;
                    case "fax":
                        dbfield = "ca_fax";
                        value = temp.fax;
                        break;
                    case "email":
                        dbfield = "ca_email";
                        value = temp.email;
                        break;
                    case "website":
                        dbfield = "ca_website";
                        value = temp.website;
                        break;
                    case "contact":
                        dbfield = "ca_contact";
                        value = temp.contact;
                        break;
                    case "altcontact":
                        dbfield = "ca_altcontact";
                        value = temp.altcontact;
                        break;
                    case "Notes":
                        dbfield = "ca_notes";
                        value = temp.Notes;
                        break;
                    default:
                        return;
                }
                // A null field value is not written, so clearing a field to null leaves the stored
                // value as it was.
                if (value == null || dbfield == "") {
                    return;
                }
                DbAccess.UpdateCard(dbfield, value, temp.id);
            } catch (Exception exc) {
                Message.Show("Error while editing card in grid completed",exc.Message);
            }
        }
        /// <summary>
        /// Edits the current card's locations in a modal WinLocations dialog. On OK the card's list
        /// and its stored location rows are both replaced.
        /// </summary>
        private void dataGridCards_AddressClick(object sender, System.Windows.RoutedEventArgs e)
        {
            try {
                if (datagridCards.CurrentItem == null) {
                    return;
                }
                Cards rowCard = (Cards)(datagridCards.CurrentItem);
                WinLocations locwin = new WinLocations();
                locwin.InitWin(rowCard.id);
                // The dialog's list is cleared after InitWin and then filled from the card's own
                // locations, so it starts with exactly the card's current entries.
                locwin.records.Clear();
                foreach (Location loc in rowCard.locations) {
                    locwin.records.Add(loc);
                }
                bool? dlgres = locwin.ShowDialog();
                if (dlgres ?? false) {
                    // Locations are copied back only on OK. Cancel leaves rowCard.locations
                    // untouched.
                    rowCard.locations.Clear();
                    foreach (Location loc in locwin.records) {
                        rowCard.locations.Add(loc);
                    }
                    try {
                        // The stored locations are deleted and then recreated from the updated
                        // list. A Firebird error here gets its own message, while other errors
                        // reach the outer handler.
                        DbAccess.DeleteCardLocations(rowCard);
                        DbAccess.CreateCardLocation(rowCard);
                        datagridCards.CurrentItem = (rowCard);
                        // EndEdit is queued on the dispatcher rather than called directly, so it
                        // runs after the current handler returns.
                        base.Dispatcher.BeginInvoke((Action)datagridCards.EndEdit);
                    } catch (FirebirdSql.Data.FirebirdClient.FbException exp) {
                        Message.Show("Error while updataing related locations\n", exp.Message);
                    }
                }
            } catch (Exception exc) {
                Message.Show("Error updating card location",exc.Message);
            }
        }
        private void buttonDelCard_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try {
                if (datagridCards.CurrentItem == null) {
                    return;
                }
                Cards temp = (Cards)(datagridCards.CurrentItem);
                // The action is logged with the card name before the in-use check, so refused
                // deletes are also recorded.
                CommonFunctions.recordUserAction("Cards", "delete", temp.name, "delete card :" + temp.name);
                if (globalvars.isCardInUse(temp.id)) {
                    Message.ShowInfo("Card is in use and can't be deleted");
                    return;
                }
                string msg = "Delete Card " + temp.name + "?";
                string capt = "Delete";
                if (Message.ShowInfo(msg, capt, System.Windows.MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes) {
                    return;
                }
                // Removes the card row, its locations, and any employee and supplier rows keyed by
                // its id. The in-memory removals come last and run only if all four calls return.
                DbAccess.DeleteCard(temp);
                DbAccess.DeleteCardLocations(temp);
                DbAccess.DeleteEmployee(temp.id);
                DbAccess.DeleteSupplier(temp.id);
                ((App)(System.Windows.Application.Current)).cardListObserv.Remove(temp);
                globalvars.cards.Remove(temp.name);
            } catch (Exception exc) {
                Message.Show("Error while deleting card",exc.Message);
            }
        }
        private void buttonDelItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try {
                if (datagridItems.SelectedItem == null) {
                    return;
                }
                // The item is taken from the selected row, while the card handlers use
                // CurrentItem.
                ItemClass temp = (ItemClass)(datagridItems.SelectedItem);
                CommonFunctions.recordUserAction("Items", "delete", "", "delete item code:" + temp.name);
                if (globalvars.isItemInUse(temp.id)) {
                    Message.ShowInfo("Item is in use and can't be deleted");
                    return;
                }
                string msg = "Delete Item " + temp.name + "?";
                string capt = "Delete";
                if (Message.ShowInfo(msg, capt, System.Windows.MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes) {
                    return;
                }
                DbAccess.DeleteItem(temp);
                // After the database delete, only the first list entry with a matching id is
                // removed.
                for (int i = 0; i < ((App)(System.Windows.Application.Current)).itemlistObserv.Count; i++) {
                    if (((App)(System.Windows.Application.Current)).itemlistObserv[i].id == temp.id) {
                        ((App)(System.Windows.Application.Current)).itemlistObserv.RemoveAt(i);
                        break;
                    }
                }
            } catch (Exception exc) {
                Message.Show("Error while deleting item",exc.Message);
            }
        }
        /// <summary>
        /// Returns true when acc equals any of the twelve default-account setting values. Every
        /// setting is checked; there is no early exit.
        /// </summary>
        private bool isAccountDefaultAccount(string acc)
        {
            bool isDefault = false;
            if (Util.setting["DefaultCheque"] == acc) {
                isDefault = true;
            }
            if (Util.setting["DefaultPayMethod"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbGSTCollected"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbGSTPaid"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbPayable"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbPAYGPayable"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbReceivable"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbSalary"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbSuperFund"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbSuperPayable"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbEFTBatch"] == acc) {
                isDefault = true;
            }
            if (Util.setting["cbCostOfSales"] == acc) {
                isDefault = true;
            }
            return isDefault;
        }
        private void buttonEditAccount_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try {
                if (accountsTree.SelectedItem == null) {
                    return;
                }
                Main.Default.showTaskList2 = false;
                Main.Default.Save();
                // The selected tree node's Tag holds an Account. Its id is used to fetch the
                // ledger's copy of the account.
                int oldselectedindex = ((Account)((System.Windows.Controls.TreeViewItem)(accountsTree.SelectedItem)).Tag).id;
                var acc = GLedger.getAccountById(oldselectedindex);
                CommonFunctions.recordUserAction("Accounts", "edit", "", "edit account:" + acc.name);
                // A parent of -1 marks the top-level account, which cannot be edited. A parent of
                // 0 still opens the dialog but disables the name, amount and type fields.
                if (acc.parent == -1) {
                    Message.ShowInfo("You can't update the top level account");
                    return;
                }
                WinAccount newaccountwin = new WinAccount();
                newaccountwin.textBoxAccName.Text = acc.name;
                newaccountwin.originalName = acc.name;
                // The balance is shown rounded to two places using Math.Round's default
                // round-half-to-even rule. For example, 2.345 is shown as "2.34".
                newaccountwin.textBoxAmount.Text = Math.Round(acc.balance, 2).ToString();
                newaccountwin.textBoxAccGroup.Text = acc.group;
                newaccountwin.textBoxAccGroup.IsReadOnly = true;
                newaccountwin.textBoxAmount.IsReadOnly = false;
                // "Cheque" and "Detail" preselect a radio button. "Container" instead hides the
                // balance and type labels.
                if (acc.type == "Cheque") {
                    newaccountwin.radioButton2.IsChecked = true;
                } else if (acc.type == "Detail") {
                    newaccountwin.radioButton1.IsChecked = true;
                } else if (acc.type == "Container") {
                    newaccountwin.lblBalanace.Visibility = System.Windows.Visibility.Collapsed;
                    newaccountwin.lblType.Visibility = System.Windows.Visibility.Collapsed;
                }
                // This sets the dialog's BAS field text and also keeps the current value in
                // oldseveranceField, for the change check further down.
                string oldseveranceField = newaccountwin.cbBASField.Text = acc.BASfield;
                if (acc.parent == 0) {
                    newaccountwin.textBoxAccName.IsEnabled = false;
                    newaccountwin.textBoxAmount.IsEnabled = false;
                    newaccountwin.radioButton1.IsEnabled = false;
                    newaccountwin.radioButton2.IsEnabled = false;
                }
                System.Nullable<bool> newaccdlgres = newaccountwin.ShowDialog();
                if (newaccdlgres ?? false) {
                    // Writes the dialog's values onto acc. Containers keep their type and balance,
                    // and Convert.ToDecimal throws on non-numeric text, which the outer catch
                    // reports.
                    acc.name = newaccountwin.textBoxAccName.Text;
                    if (acc.type != "Container") {
                        if (newaccountwin.radioButton1.IsChecked ?? false) {
                            acc.type = "Detail";
                        } else if (newaccountwin.radioButton2.IsChecked ?? false) {
                            acc.type = "Cheque";
                        }
                        acc.balance = Convert.ToDecimal(newaccountwin.textBoxAmount.Text);
                    }
                    if (newaccountwin.cbBASField.SelectedItem != null) {
                        acc._BASfield = newaccountwin.cbBASField.SelectedItem.ToString();
                    }
                    // A non-container account whose original name is used as a default setting
                    // cannot be renamed. The handler returns before any database update.
                    if (acc.type != "Container" && acc.name != newaccountwin.originalName && isAccountDefaultAccount(newaccountwin.originalName)) {
                        Message.ShowInfo("Account is used as a default account under Tools->Settings->Accounts\nMust replace this account with another account before updating it");
                        return;
                    }
                    // When a container's BAS field has changed, the user is asked to copy it to
                    // all descendant accounts. Answering No returns without updating the account.
                    if (acc.type == "Container") {
                        if (acc.BASfield != oldseveranceField) {
                            if (Message.ShowInfo("Setting BAS field to all child accounts?", "Update BAS field source", System.Windows.MessageBoxButton.YesNo) != System.Windows.MessageBoxResult.Yes) {
                                return;
                            }
                            GLedger.setBASfieldInDescendentaAccounts((System.Windows.Controls.TreeViewItem)(accountsTree.SelectedItem), acc.BASfield);
                        }
                    }
                    // After the database update, the tree node's header and Tag are refreshed.
                    DbAccess.UpdateAccount(acc);
                    ((System.Windows.Controls.TreeViewItem)(accountsTree.SelectedItem)).Header = acc.name;
                    ((System.Windows.Controls.TreeViewItem)(accountsTree.SelectedItem)).Tag = acc;
                    ((App)(System.Windows.Application.Current)).accountListObserv.IndexOf(acc);
                    // The shared account list entry with the same id is replaced, and the name map
                    // gains an entry for the current name.
                    for (int i = 0; i < ((App)(System.Windows.Application.Current)).accountListObserv.Count; i++) {
                        if (((App)(System.Windows.Application.Current)).accountListObserv[i].id == acc.id) {
                            ((App)(System.Windows.Application.Current)).accountListObserv[i] = acc;
                            globalvars.accounts[acc.name] = acc.id.ToString();
                            break;
                        }
                    }
                }
            } catch (Exception exc) {
                Message.Show("Error while editing account",exc.Message);
            }
        }
        public void enterSale_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "clicked", "", "create a new invoice record");
            try {
                // The sale-items cache is loaded before the invoice dialog opens. On OK the record
                // is added and the persisted showTaskList5 flag is cleared.
                WinInvoice invwin = new WinInvoice("INVOICE");
                loadSaleItemsCache();
                bool? ret = invwin.ShowDialog();
                if (ret ?? false) {
                    invoiceRecords.Add(invwin.InvoiceRecord);
                    Main.Default.showTaskList5 = false;
                    Main.Default.Save();
                }
            } catch (Exception exc) {
                Message.Show("Error while creating new invoice",exc.Message);
            }
        }
        private void enterQuote_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "clicked", "", "create a new quote record");
            try {
                // Quotes use the same WinInvoice dialog with "QUOTE". They are added to
                // invoiceRecords, but the task-list flag is left unchanged.
                WinInvoice quotewin = new WinInvoice("QUOTE");
                loadSaleItemsCache();
                bool? ret = quotewin.ShowDialog();
                if (ret ?? false) {
                    invoiceRecords.Add(quotewin.InvoiceRecord);
                }
            } catch (Exception exc) {
                Message.Show("Error in creating a quote",exc.Message);
            }
        }
        private void payPurchase_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "view", "", "create a new payment record for purchase");
            try {
                // The selected purchase is passed to the payment window, or null if no purchase is
                // selected.
                SaleRecord loadSrecord = null;
                if (dataGridPurchases.SelectedItem != null) {
                    loadSrecord = (SaleRecord)(dataGridPurchases.SelectedItem);
                }
                WinPayment winpay = new WinPayment(PayType.PaySupplier);
                winpay.InitWin(SaleRecordType.Purchase, loadSrecord);
                System.Nullable<bool> ret = winpay.ShowDialog();
                if (ret ?? false) {
                    // After a successful payment, the handler switches to the closed-purchases
                    // view. It passes null arguments, which is fine because that handler never
                    // reads sender or e.
                    managePurchasesClosed_Click(null, null);
                }
            } catch (Exception exc) {
                Message.Show("Error while adding a pay supplier record",exc.Message);
            }
        }
        private void enterPurchase_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "clicked", "", "create a new purchase record");
            try {
                // Purchases load the purchase-items cache, not the sale one, and are added to
                // purchaseRecords on OK.
                WinInvoice purchasewin = new WinInvoice("PURCHASE");
                loadPurchaseItemsCache();
                bool? ret = purchasewin.ShowDialog();
                if (ret ?? false) {
                    purchaseRecords.Add(purchasewin.InvoiceRecord);
                }
            } catch (Exception exc) {
                Message.Show("Error in purchase form",exc.Message);
            }
        }
        /// <summary>
        /// Hides all sixteen tabs listed below. Every view handler calls this before making its own
        /// tab visible.
        /// </summary>
        public void hideGrids()
        {
            tabPayMethods.Visibility = System.Windows.Visibility.Hidden;
            tabRegister.Visibility = System.Windows.Visibility.Hidden;
            tabTerms.Visibility = System.Windows.Visibility.Hidden;
            tabAccounts.Visibility = System.Windows.Visibility.Hidden;
            tabCards.Visibility = System.Windows.Visibility.Hidden;
            tabCodes.Visibility = System.Windows.Visibility.Hidden;
            tabInvoices.Visibility = System.Windows.Visibility.Hidden;
            tabItems.Visibility = System.Windows.Visibility.Hidden;
            tabLedger.Visibility = System.Windows.Visibility.Hidden;
            tabPayroll.Visibility = System.Windows.Visibility.Hidden;
            tabPurchases.Visibility = System.Windows.Visibility.Hidden;
            tabLeaveRecord.Visibility = System.Windows.Visibility.Hidden;
            tabManageJobs.Visibility = System.Windows.Visibility.Hidden;
            tabLeaveType.Visibility = System.Windows.Visibility.Hidden;
            tabTopView.Visibility = System.Windows.Visibility.Hidden;
            tabCompany.Visibility = System.Windows.Visibility.Hidden;
        }
        public void manageInvoicesOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "view", "", "view open invoice records");
            try {
                hideGrids();
                // Each invoice view handler sets invoiceGridActive to its type, shows and selects
                // the invoice tab, and loads invoices of that type.
                invoiceGridActive = InvoiceType.Open;
                tabInvoices.Visibility = System.Windows.Visibility.Visible;
                tabInvoices.IsSelected = true;
                loadInvoice(InvoiceType.Open);
            } catch (Exception exc) {
                Message.Show("Error while showing open invoices",exc.Message);
            }
        }
        public void manageInvoicesClosed_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "view", "", "view closed invoice records");
            try {
                hideGrids();
                invoiceGridActive = InvoiceType.Closed;
                tabInvoices.Visibility = System.Windows.Visibility.Visible;
                tabInvoices.IsSelected = true;
                loadInvoice(InvoiceType.Closed);
            } catch (Exception exc) {
                Message.Show("Error while showing closed invoices",exc.Message);
            }
        }
        private void managePurchasesAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "view", "", "view all purchase records");
            try {
                hideGrids();
                // Each purchase view handler sets purchaseGridActive, shows and selects the
                // purchases tab, and loads purchases of its type.
                purchaseGridActive = PurchaseType.All;
                tabPurchases.Visibility = System.Windows.Visibility.Visible;
                tabPurchases.IsSelected = true;
                loadPurchases(PurchaseType.All);
            } catch (Exception exc) {
                Message.Show("Error while showing all purchases",exc.Message);
            }
        }
        private void managePurchasesClosed_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "view", "", "view closed purchase records");
            try {
                hideGrids();
                purchaseGridActive = PurchaseType.Closed;
                tabPurchases.Visibility = System.Windows.Visibility.Visible;
                tabPurchases.IsSelected = true;
                loadPurchases(PurchaseType.Closed);
            } catch (Exception exc) {
                Message.Show("Error while showing closed purchases",exc.Message);
            }
        }
        private void managePurchasesOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Purchase", "view", "", "view open purchase records");
            try {
                hideGrids();
                purchaseGridActive = PurchaseType.Open;
                tabPurchases.Visibility = System.Windows.Visibility.Visible;
                tabPurchases.IsSelected = true;
                loadPurchases(PurchaseType.Open);
            } catch (Exception exc) {
                Message.Show("Error while showing open purchases", exc.Message);
            }
        }
        public void manageInvoicesAll_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "view", "", "view all invoice records");
            try {
                hideGrids();
                invoiceGridActive = InvoiceType.All;
                tabInvoices.Visibility = System.Windows.Visibility.Visible;
                tabInvoices.IsSelected = true;
                loadInvoice(InvoiceType.All);
            } catch (Exception exc) {
                Message.Show("Error while showing credit invoices",exc.Message);
            }
        }
        public void manageInvoicesCredits_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "view", "", "view credit invoices records");
            try {
                hideGrids();
                invoiceGridActive = InvoiceType.Credit;
                tabInvoices.Visibility = System.Windows.Visibility.Visible;
                tabInvoices.IsSelected = true;
                loadInvoice(InvoiceType.Credit);
            } catch (Exception exc) {
                Message.Show("Error while showing credit invoices",exc.Message);
            }
        }
        private void manageInvoicesQuotes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonFunctions.recordUserAction("Sales", "view", "", "view quote records");
            try {
                hideGrids();
                invoiceGridActive = InvoiceType.Quote;
                tabInvoices.Visibility = System.Windows.Visibility.Visible;
                tabInvoices.IsSelected = true;
                loadInvoice(InvoiceType.Quote);
            } catch (Exception exc) {
                Message.Show("Error while showing quotes",exc.Message);
            }
        }
        private void manageCards_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try {
                // The ribbon button's label picks the card type. Any label not listed below leaves
                // cardGridActive at All, and that value is later read by createnewCardItem.
                string capt = ((RibbonButton)sender).Label;
                cardGridActive = CardType.All;
                CommonFunctions.recordUserAction("Cards", "view", "", "view cards of type: " + capt);
                // An edit still open in the card grid is ended before the cards are reloaded.
                if (datagridCards.IsBeingEdited) {
                    datagridCards.EndEdit();
                }
                lblCardType.Content = capt;
                switch (capt) {
                    case "Customers":
                        cardGridActive = CardType.Customer;
                        break;
                    case "Suppliers":
                        cardGridActive = CardType.Supplier;
                        break;
                    case "Employees":
                        cardGridActive = CardType.Employee;
                        break;
                    case "Personal":
                        cardGridActive = CardType.Personal;
                        break;
                }
                // Unlike the other view handlers, this one loads the cards before showing and
                // selecting the tab.
                hideGrids();
                loadCards(cardGridActive);
                tabCards.Visibility = System.Windows.Visibility.Visible;
                tabCards.IsSelected = true;
            } catch (Exception exc) {
                Message.Show("Error while showing cards",exc.Message);
            }
        }
        private void manageTax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only switches tabs. The tax code grid is not reloaded here.
            CommonFunctions.recordUserAction("Tax", "view", "", "view tax codes");
            try {
                hideGrids();
                tabCodes.Visibility = System.Windows.Visibility.Visible;
                tabCodes.IsSelected = true;
            } catch (Exception exc) {
                Message.Show("Error while showing tax",exc.Message);
            }
        }
        private void managePayMethod_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only switches to the pay methods tab. Reloading is left to loadPayMethods.
            CommonFunctions.recordUserAction("Tax", "view", "", "view pay methods");
            try {
                hideGrids();
                tabPayMethods.Visibility = System.Windows.Visibility.Visible;
                tabPayMethods.IsSelected = true;
            } catch (Exception exc) {
                Message.Show("Error while showing pay methods",exc.Message);
            }
        }
    }
}
