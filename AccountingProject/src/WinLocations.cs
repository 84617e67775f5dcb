/*
 * Edits the Location rows of one card in a dialog grid. InitWin must be called after construction
 * and before the window is used: it stores the card id, creates the list and binds the grid to it,
 * so each row added with the plus button carries that id. OK commits any open cell edit and
 * refuses to close while the grid reports validation errors; otherwise it closes with DialogResult
 * true, and cancel closes with false. Callers read the edited rows from records.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Xceed.Wpf.DataGrid;

namespace AccountingProject
{
    /// <summary>
    /// Logique d'interaction pour WinLocations.xaml
    /// </summary>
    public partial class WinLocations : Window
    {
        public BindingList<Location> records;
        int cardId;

        public WinLocations()
        {
            InitializeComponent();
        }

        public void InitWin(int cardid)
        {
            cardId = cardid;
            this.records = new BindingList<Location>();
            // Columns are not generated from Location's properties, so only columns declared on
            // the grid appear.
            datagridRecords.AutoCreateColumns = false;
            datagridRecords.ItemsSource = records;
        }

        //
        // the buttons
        //

        private void buttonPlus_Click(object sender, RoutedEventArgs e)
        {
            Location address = new Location();
            address.cardId = cardId;
            records.Add(address);
        }

        private void buttonMinus_Click(object sender, RoutedEventArgs e)
        {
            if (datagridRecords.SelectedItem == null)
                return;
            records.RemoveAt(records.IndexOf((Location)datagridRecords.SelectedItem));
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // if the cell is in edit mode, validate what's being entered
            try
            {
                // Any exception from ending the edit is ignored; the validation check below
                // decides whether the dialog may close.
                datagridRecords.EndEdit();
            }
            catch (Exception)
            { }
            if (CommonFunctions.HasValidationErrors(datagridRecords))
            {
                Message.Popup("One or more address lines are invalid", datagridRecords);
                return;
            }

            this.DialogResult = true;
            this.Close();
        }

        private void datagridRecords_EditEnding(object sender, CancelRoutedEventArgs e)
        {
            // A cell that ends editing with a validation error has its edit cancelled rather than
            // kept.
            if (((DataCell)e.OriginalSource).HasValidationError)
            {
                ((DataCell)e.OriginalSource).CancelEdit();
            }
        }
    }
}
