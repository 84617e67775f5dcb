/*
 * A dialog that creates a new item from a name, type and price, treating the price as a selling or
 * buying price according to the flag given at construction. Button_Click parses the price, fills
 * the public itm, and picks a tax code from the application's list. It then checks four properties
 * through the item's string indexer. Only when all four return empty does it set DialogResult to
 * true, so a caller reads itm after ShowDialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinQuickAddItem.xaml
    /// </summary>
    public partial class WinQuickAddItem : Window
    {
        /// <summary>
        /// True makes the entered price the selling price and sets itm.selling; false makes it the
        /// buying price and sets itm.buying.
        /// </summary>
        bool _selling;
        public ItemClass itm = new ItemClass();
        public WinQuickAddItem(bool selling)
        {
            this.InitializeComponent();
            this._selling = selling;
        }
        public string textPrice
        {

            get { return this.textboxPrice.Text; }
            set { this.textboxPrice.Text = value; }
        }
        public string ResponseText
        {
            get { return this.ResponseTextBox.Text; }
            set { this.ResponseTextBox.Text = value; }
        }
        public string ListItemType
        {
            get { return (string)this.comboBoxType.SelectedValue; }
            set { this.comboBoxType.Text = value; }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            decimal newprice = new decimal();
            // A price that does not parse as a decimal stops here with a popup, before itm is
            // changed.
            if (!decimal.TryParse(this.textPrice, out newprice)) { Message.Popup("Invalid number entered as item price", textboxPrice); return; }

            itm.type = this.ListItemType;
            itm.name = this.ResponseText;
            
            // Uses "GST" when the application's tax code list contains it, otherwise the first
            // code; with an empty list taxcode keeps whatever ItemClass gives it.
            if (((App)Application.Current).TaxCodes.IndexOf("GST") != -1)
                itm.taxcode = "GST";
            else if(((App)Application.Current).TaxCodes.Count > 0)
                itm.taxcode=((App)Application.Current).TaxCodes[0];

            if (_selling)
            {
                itm.selling = true;
                itm.sellprice = newprice;
            }
            else
            {
                itm.buying = true;
                itm.buyprice = newprice;
            }
            
            // Each indexer lookup returns a message for that property or an empty string; the
            // joined text, if not empty, is shown and the dialog stays open.
            string c=itm["name"] + itm["type"] + itm["buyprice"] + itm["sellprice"];
            if (c != string.Empty)
            { Message.Popup(c, this.textboxPrice); return; }

            this.DialogResult = true;
            this.Close();
        }
    }
}
