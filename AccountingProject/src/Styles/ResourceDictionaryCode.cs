/*
 * Event handlers behind a resource dictionary's templates. They cover date picker keys and clicks,
 * opening template files, quick-add dialogs for items, accounts and tax codes, choosing
 * autocomplete sources, and adding or removing grid rows. Several handlers climb the visual tree
 * from the sender to the enclosing DataRow and DataGridControl; a grid whose Tag is a boxed
 * boolean true counts as a purchase grid, and any other Tag counts as a sale grid. The quick-add
 * handlers show a modal dialog and save the new entry through globalvars or DbAccess. They then
 * refill the first AutoCompleteBox sibling in the button's parent Grid and set its text to the new
 * entry. btnQuickAddItemSell depends on btnQuickAddItem returning true only when its dialog was
 * accepted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;
using AccountingProject;
using System.Windows.Media;
using System.ComponentModel;
using System.Web;
using System.Windows.Data;
using System.Diagnostics;

namespace AccountingProject.Styles
{
    public partial class ResourceDictionaryCode : ResourceDictionary
    {
        public ResourceDictionaryCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The main-keyboard plus and minus keys (OemPlus and OemMinus, not the keypad keys) step
        /// the selected date by one day through AddDays, so plus on the last day of a month rolls
        /// over to the first of the next month. Setting Handled keeps the key from being processed
        /// further as ordinary input.
        /// </summary>
        public void datePickerKeyDown(object sender, KeyEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            DatePicker datepicker = (DatePicker)sender;
            DateTime? date = datepicker.SelectedDate;
            // With no selected date there is nothing to step from, so the key is left unhandled
            // and goes on as normal input.
            if (!date.HasValue)
            {
                return;
            }
            if (e.Key == Key.OemPlus)
            {
                datepicker.SelectedDate = datepicker.SelectedDate.Value.AddDays(1);
                e.Handled = true;
            }
            else if (e.Key == Key.OemMinus)
            {
                datepicker.SelectedDate = datepicker.SelectedDate.Value.AddDays(-1);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives the date text box keyboard focus on the first click. The box is read from
        /// DatePicker's non-public "_textBox" field through reflection; if that field is not found,
        /// the handler does nothing.
        /// </summary>
        public void datePickerMouseDown(object sender, MouseEventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            DatePicker datePicker = (DatePicker)sender;

            // While the calendar popup is open, the click is left to the popup.
            if (datePicker.IsDropDownOpen)
                return;

            FieldInfo textboxfield = typeof(DatePicker).GetField("_textBox", BindingFlags.NonPublic | BindingFlags.Instance);
            if (textboxfield != null)
            {
                TextBox dateTextBox = (TextBox)textboxfield.GetValue(datePicker);
                // Only clicks over the text box itself are taken; clicks elsewhere on the picker,
                // such as its button, pass through.
                if (!dateTextBox.IsMouseOver)
                    return;
                if (!dateTextBox.IsKeyboardFocusWithin)
                {
                    dateTextBox.Focus();
                    // The event is marked handled only when focus was actually moved, so a click
                    // in an already focused box still reaches the text box.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// The exact type comparison also rejects any subclass of Button.
        /// </summary>
        public void btnEditTemplate(object sender, RoutedEventArgs e)
        {
            if (sender.GetType() != typeof(Button))
                return;

            Button button = (Button)sender;
            // The first ContentPresenter under the button's visual parent holds the template path,
            // which is relative to the TemplatesFolder setting; ElementAt(0) throws if there is
            // none.
            ContentPresenter presenter = globalvars.FindChildren<ContentPresenter>(VisualTreeHelper.GetParent(button)).ElementAt(0);
            string templatepath = (string)presenter.Content;
            try
            {
                Process myprocess = new Process();
                myprocess.StartInfo.FileName = Main.Default.TemplatesFolder + "\\" + templatepath;
                // Shell execution opens the file with whatever application the system associates
                // with it, instead of running it as a program.
                myprocess.StartInfo.UseShellExecute = true;
                myprocess.Start();
            }
            catch (Exception er)
            {
                // A failure to start is shown to the user rather than thrown out of the handler.
                Message.Show("Error while opening template file", er.Message);
            }
        }

        /// <summary>
        /// Flow: the row's "type" cell and the grid's purchase flag are read, the quick-add dialog
        /// runs, and on success the sibling autocomplete box gets the right list and the new item's
        /// name.
        /// </summary>
        public void btnQuickAddItemSell(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            String recordType = null;

            //Get datagridcontrol
            DependencyObject parent = VisualTreeHelper.GetParent(btn);
            if (parent == null) return;

            // The climb stops only at the exact type DataRow; if it reaches the top of the tree,
            // the handler returns with no effect.
            while (!(parent.GetType() == typeof(DataRow)))
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) return;
            }

            DataRow row = parent as DataRow;

            if (row != null && row.Cells["type"] != null)
            {
                // The row's "type" cell content, for example "Service", becomes recordType; it
                // stays null when the cell is empty.
                recordType = ((ContentControl)row.Cells["type"]).Content != null ? (String)((ContentControl)row.Cells["type"]).Content : null;
            }

            // The climb continues from the row up to the grid that owns it.
            while (!(parent.GetType() == typeof(DataGridControl)))
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) return;
            }
            DataGridControl grid = parent as DataGridControl;

            bool isPurchase = false;
            // Only a boxed bool true counts; a Tag such as the string "True" still means sale.
            if (grid.Tag != null && grid.Tag.GetType() == typeof(bool) && (bool)grid.Tag == true)
            {
                isPurchase = true;
            }
            ItemClass newItem = new ItemClass();
            if (isPurchase)
                newItem.buying = true;
            else
                newItem.selling = true;

            // The button's Tag is passed as btnQuickAddItem's recordType and the row's type as its
            // itemType. A row with a type therefore locks the dialog to that single choice.
            if (!btnQuickAddItem(newItem, (string)btn.Tag, recordType))
                return;

            Button newbtn = (Button)sender;
            // The button's logical parent is cast to Grid, and the first AutoCompleteBox among its
            // children is the one refilled.
            Grid containingGrid = (Grid)newbtn.Parent;
            for (int i = 0; i != containingGrid.Children.Count; i++)
            {
                if (containingGrid.Children[i].GetType() == typeof(AutoCompleteBox))
                {
                    AutoCompleteBox autobox = (AutoCompleteBox)containingGrid.Children[i];

                    if (sender.GetType() == typeof(Button) && ((Button)sender).Tag != null)
                    {
                        // Clearing ItemsSource first makes the box pick up the list again even
                        // when the same list instance is assigned.
                        autobox.ItemsSource = null;
                        // Either source naming "Service" selects ServiceList. For example, a
                        // button Tag of "Item" with a row type of "Service" still gets
                        // ServiceList.
                        if (((string)((Button)sender).Tag) == "Service" || recordType == "Service")
                            autobox.ItemsSource = ((App)App.Current).ServiceList;
                        else
                            autobox.ItemsSource = ((App)App.Current).ItemList;

                        autobox.Text = newItem.name;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// crd gets a new id before the dialog opens, and crd.selling sets the dialog's mode
        /// through its constructor.
        /// </summary>
        public bool btnQuickAddItem(ItemClass crd, string recordType, string itemType)
        {
            crd.id = globalvars.getNewItemId();
            WinQuickAddItem quickItem = new WinQuickAddItem(crd.selling);

            quickItem.itm = crd;

            // With no item type, both choices are offered, and "Service" is preselected only when
            // recordType is exactly "Service". Otherwise the combo holds the given type alone.
            if (String.IsNullOrEmpty(itemType))
            {
                quickItem.comboBoxType.Items.Add("Item");
                quickItem.comboBoxType.Items.Add("Service");
                if (recordType == "Service")
                    quickItem.comboBoxType.SelectedIndex = 1;
                else
                    quickItem.comboBoxType.SelectedIndex = 0;
            }
            else
            {
                quickItem.comboBoxType.Items.Add(itemType);
                quickItem.comboBoxType.SelectedIndex = 0;
            }

            // A cancelled dialog or a null result returns false, and nothing is created.
            if (!quickItem.ShowDialog().GetValueOrDefault())
                return false;

            // The dialog's itm is saved, which is the object the dialog ended with.
            globalvars.createNewItem(quickItem.itm);
            return true;
        }

        /// <summary>
        /// When the description box loads, it gets the cached purchase or sale list depending on
        /// the grid's Tag. If no grid ancestor is found, its ItemsSource is left unchanged.
        /// </summary>
        private void autoCompleteDescriptionLoaded(object sender, RoutedEventArgs e)
        {
            AutoCompleteBox autoCompleteBox = (AutoCompleteBox)sender;
            DependencyObject parent = VisualTreeHelper.GetParent(autoCompleteBox);
            if (parent == null) return;

            while (!(parent.GetType() == typeof(DataGridControl)))
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) return;
            }
            DataGridControl grid = parent as DataGridControl;

            bool isPurchase = false;
            if (grid.Tag != null && grid.Tag.GetType() == typeof(bool) && (bool)grid.Tag == true)
            {
                isPurchase = true;
            }

            if (isPurchase)
            {
                autoCompleteBox.ItemsSource = ((App)App.Current).cachePurchaseItemsList;
            }
            else
            {
                autoCompleteBox.ItemsSource = ((App)App.Current).cacheSaleItemsList;
            }
        }

        /// <summary>
        /// Picks one of four lists: the row's type cell chooses item or service, and the grid's Tag
        /// chooses purchase or sale.
        /// </summary>
        private void setProductsToServiceItem(object sender, RoutedEventArgs e)
        {
            AutoCompleteBox autoCompleteBox = (AutoCompleteBox)sender;
            DependencyObject parent = VisualTreeHelper.GetParent(autoCompleteBox);
            if (parent == null) return;

            while (!(parent.GetType() == typeof(DataRow)))
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) return;
            }
            DataRow row = parent as DataRow;
            // A missing type cell returns before the current ItemsSource is cleared.
            if (row.Cells["type"] == null) return;

            while (!(parent.GetType() == typeof(DataGridControl)))
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) return;
            }
            DataGridControl grid = parent as DataGridControl;

            bool isPurchase = false;
            if (grid.Tag != null && grid.Tag.GetType() == typeof(bool) && (bool)grid.Tag == true)
            {
                isPurchase = true;
            }

            // After this clear, a type other than exactly "Item" or "Service" leaves the box with
            // no suggestions.
            autoCompleteBox.ItemsSource = null;
            if (((String)((ContentControl)row.Cells["type"]).Content) == "Item")
            {
                if (isPurchase)
                    autoCompleteBox.ItemsSource = ((App)App.Current).ItemListPurchase;
                else
                    autoCompleteBox.ItemsSource = ((App)App.Current).ItemList;
            }
            else if (((String)((ContentControl)row.Cells["type"]).Content) == "Service")
            {
                if (isPurchase)
                    autoCompleteBox.ItemsSource = ((App)App.Current).ServiceListPurchase;
                else
                    autoCompleteBox.ItemsSource = ((App)App.Current).ServiceList;
            }
        }


        /// <summary>
        /// Opens the suggestion list whenever the event this is wired to fires.
        /// </summary>
        private void listAutoCompleteBox(object sender, RoutedEventArgs e)
        {
            ((AutoCompleteBox)sender).IsDropDownOpen = true;
        }
        private void closeAutoCompleteBox(object sender, RoutedEventArgs e)
        {
            // While an arrow key is held, the user is moving through the list, so it stays open.
            if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down))
                return;

            if (((AutoCompleteBox)sender).Text == null)
                return;

            // The list closes only when it is open, the box shows text, and the search text is
            // empty.
            if (((AutoCompleteBox)sender).IsDropDownOpen && ((AutoCompleteBox)sender).Text.Length > 0 && ((AutoCompleteBox)sender).SearchText.Length <= 0)
                ((AutoCompleteBox)sender).IsDropDownOpen = false;
        }

        /// <summary>
        /// The same handler adds and removes rows. A button without IsCancel appends a new blank
        /// record, and one with IsCancel removes the current record. The source is chosen from its
        /// runtime type name; for example, "BindingList`1[AccountingProject.SaleItem]" contains
        /// "SaleItem".
        /// </summary>
        private void click_gridAddRow(object sender, RoutedEventArgs e)
        {
            if (sender == null) return;
            if (sender.GetType() != typeof(Button)) return;

            DataGridControl datagrid = null;

            DependencyObject parent = VisualTreeHelper.GetParent((Button)sender);

            if (parent == null) return;
            while (!(parent.GetType() == typeof(DataGridControl)))
            {
                parent = VisualTreeHelper.GetParent(parent);
                if (parent == null) return;
            }

            datagrid = parent as DataGridControl;

            Button btn = (Button)sender;

            if (datagrid.ItemsSource.GetType().ToString().Contains("SaleItem"))
            {
                if (!btn.IsCancel)
                    ((BindingList<SaleItem>)datagrid.ItemsSource).Add(new SaleItem());
                else if (datagrid.CurrentItem != null)
                    ((BindingList<SaleItem>)datagrid.ItemsSource).Remove((SaleItem)datagrid.CurrentItem);
            }
            else if (datagrid.ItemsSource.GetType().ToString().Contains("RegisterItem"))
            {
                if (!btn.IsCancel)
                    ((ObservableCollection<RegisterItem>)datagrid.ItemsSource).Add(new RegisterItem());
                else if (datagrid.CurrentItem != null)
                    ((ObservableCollection<RegisterItem>)datagrid.ItemsSource).Remove((RegisterItem)datagrid.CurrentItem);
            }
            else if (datagrid.ItemsSource.GetType().ToString().Contains("GLrecord"))
            {
                if (!btn.IsCancel)
                    ((BindingList<GLrecord>)datagrid.ItemsSource).Add(new GLrecord());
                else if (datagrid.CurrentItem != null)
                    ((BindingList<GLrecord>)datagrid.ItemsSource).Remove((GLrecord)datagrid.CurrentItem);
            }
            else if (datagrid.Name == "datagridRecordsTS")
            {
                if (!btn.IsCancel)
                    ((BindingList<WeeklyTask>)((CollectionView)(DataGridCollectionView)datagrid.ItemsSource).SourceCollection).Add(new WeeklyTask());
                else if (datagrid.CurrentItem != null)
                    ((BindingList<WeeklyTask>)((CollectionView)(DataGridCollectionView)datagrid.ItemsSource).SourceCollection).Remove((WeeklyTask)datagrid.CurrentItem);
            }
            else if (datagrid.ItemsSource.GetType().ToString().Contains("Xceed.Wpf.DataGrid.DataGridCollectionView"))
            {
                if (!btn.IsCancel)
                    ((DataGridCollectionView)datagrid.ItemsSource).AddNew();
                else if (datagrid.SelectedIndex >= 0)
                {
                    // The selected index is saved and restored so the selection stays in the same
                    // slot. For example, removing row 3 of 6 leaves row 3 selected, which is the
                    // former row 4.
                    int index = datagrid.SelectedIndex;
                    ((DataGridCollectionView)datagrid.ItemsSource).RemoveAt(datagrid.SelectedIndex);
                    datagrid.SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// On acceptance, the accounts map is reloaded, the sibling box is refilled from
        /// App.Accounts, and its text is set to a StrTuple of the new account name and group.
        /// </summary>
        private void btnQuickAddAccount(object sender, RoutedEventArgs e)
        {
            WinQuickAddAccount winquickAddcode = new WinQuickAddAccount();
            winquickAddcode.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            bool? result = winquickAddcode.ShowDialog();

            if (result == true)
            {
                globalvars.loadAccountsMap();

                Button btn = (Button)sender;
                Grid parentGrid = (Grid)btn.Parent;
                for (int i = 0; i != parentGrid.Children.Count; i++)
                {
                    if (parentGrid.Children[i].GetType() == typeof(AutoCompleteBox))
                    {
                        AutoCompleteBox autobox = (AutoCompleteBox)parentGrid.Children[i];
                        autobox.ItemsSource = null;
                        autobox.ItemsSource = ((App)App.Current).Accounts;
                        StrTuple acc = new StrTuple(winquickAddcode.textboxAccount.Text, winquickAddcode.accountGroup);
                        autobox.Text = acc.ToString();
                        return;
                    }
                }
            }
        }

        private void btnQuickAddTaxCode(object sender, RoutedEventArgs e)
        {
            TaxCode taxcode = new TaxCode();

            WinQuickAddCode winQuickCode = new WinQuickAddCode();
            winQuickCode.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // Comparing with false means a null dialog result also continues.
            if (winQuickCode.ShowDialog() != false)
            {
                taxcode.rate = winQuickCode.textPrice;
                taxcode.code = winQuickCode.ResponseText;
                // Description and type are filled with "-" placeholders.
                taxcode.desc = "-";
                taxcode.type = "-";
                // The tax code's indexer is read for "rate" and "code", and the results are joined
                // with a newline. If anything remains after trimming, it is shown to the user and
                // nothing is saved.
                string message = taxcode["rate"] + "\n" + taxcode["code"];
                if (message.Trim() != "")
                    Message.ShowInfo(message.Trim());
                else
                {
                    DbAccess.CreateTaxCode(taxcode);
                    // The map is keyed by code, so an existing code's rate is overwritten. The
                    // rate is converted to a single for the map.
                    globalvars.taxCodesMap[taxcode.code] = Convert.ToSingle(taxcode.rate);
                    ((App)App.Current).TaxCodesList.Add(taxcode);

                    Button btn = (Button)sender;
                    Grid parentGrid = (Grid)btn.Parent;
                    for (int i = 0; i != parentGrid.Children.Count; i++)
                    {
                        if (parentGrid.Children[i].GetType() == typeof(AutoCompleteBox))
                        {
                            AutoCompleteBox autobox = (AutoCompleteBox)parentGrid.Children[i];
                            autobox.ItemsSource = null;
                            autobox.ItemsSource = ((App)App.Current).TaxCodes;
                            // The new code becomes the box's text, matching the entry just added
                            // to the refreshed list.
                            autobox.Text = taxcode.code;
                            return;
                        }
                    }
                }
            }
        }
    }
}
