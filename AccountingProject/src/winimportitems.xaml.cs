/*
 * Reads inventory items from a comma- or tab-separated file into ItemClass objects, shows them in
 * the grid, and on sync creates each one whose name is not already known. The public fileType
 * field ("QuickBooks", "Nominal" or "CFM") picks the delimiter, the expected header, the column
 * mapping in GetItemsFromFile, and the sample file. buttonLoad_Click stores the parsed list in
 * itemsImported. buttonSync_Click walks that list after refreshing the item map in globalvars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;

using System.ComponentModel;
using Xceed.Wpf.DataGrid;

using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using System.Diagnostics;
using System.Web;

using AccountingProject.Integrations;



namespace AccountingProject
{
    /// <summary>
    /// Interaction logic for WinImportItems.xaml
    /// </summary>
    public partial class WinImportItems : Window
    {
        public WinImportItems()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only "CFM" splits lines on tabs; every other value splits on commas.
        /// </summary>
        public string fileType = "QuickBooks";
        /// <summary>
        /// Set by each load; it is null after a rejected header, which buttonSync_Click checks for.
        /// </summary>
        List<ItemClass> itemsImported = new List<ItemClass>();

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Configure open file dialog box
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.DefaultExt = ".csv";
                // The dialog offers both extensions, but the delimiter is chosen by fileType, not
                // by the extension of the picked file.
                dlg.Filter = "Comma Seperated Values(.csv)|*.csv|Tab Delimited Values(.txt)|*.txt";

                // Show open file dialog box
                Nullable<bool> result = dlg.ShowDialog();

                // Process open file dialog box results
                if (result == false)
                {
                    return;
                }

                // Null means the header was rejected and the expected fields were already shown.
                // Otherwise the list may hold only the rows read before an error.
                itemsImported = GetItemsFromFile(dlg.FileName);
                if (itemsImported == null)
                {
                    return;
                }
                dataGridControl1.ItemsSource = itemsImported;
                string filename = dlg.FileName;
                Message.Popup("Loaded " + itemsImported.Count + " contacts from " + filename, button1);


            }
            catch (Exception ex)
            {
                Message.Show("Error while loading CSV", ex.Message);
            }
        }

        /// <summary>
        /// Splits each line, strips double quotes from every field, and validates the first line as
        /// a header for fileType. Each later line is mapped to a new ItemClass with a consecutive
        /// id. It returns null on a rejected header and an empty list when a "CFM" file fails
        /// validateImportFile. Any exception is shown here, and the items built so far are
        /// returned.
        /// </summary>
        List<ItemClass> GetItemsFromFile(string filename)
        {
            List<ItemClass> items = null;
            try
            {
                items = new List<ItemClass>();

                // Only "CFM" files go through validateImportFile.
                if (fileType == "CFM" && !CommonFunctions.validateImportFile(filename, '\t'))
                {
                    return items;
                }

                using (TextReader reader = File.OpenText(filename))
                {
                    int i = 0;
                    string line;

                    // Taken once and increased per created item. QuickBooks rows skipped for their
                    // type leave before id++ and use no id; for example, a start of 10 with rows
                    // Service, Other, Item gives ids 10 and 11.
                    int id = globalvars.getNewItemId();

                    while ((line = reader.ReadLine()) != null)
                    {
                        String[] data;
                        if (fileType == "CFM")
                            data = line.Split('\t');
                        else
                            data = line.Split(',');

                        // Removes every double quote from each field after splitting; for example,
                        // "Widget" in quotes becomes Widget.
                        for (int x = 0; x < data.Count(); x++)
                        {
                            data[x] = data[x].Replace("\"", "");
                        }

                        if (i == 0)
                        {
                            if (fileType == "QuickBooks")
                            {
                                // Needs at least 16 fields. Column 0 is not checked because the
                                // format starts with an empty column; columns 1 to 6 must carry
                                // the listed names.
                                if (data.Count() < 16 || data[1] != "Active Status" || data[2] != "Type" || data[3] != "Item" ||
                                    data[4] != "Description" || data[5] != "Tax Code" || data[6] != "Account")
                                {
                                    Message.ShowInfo("\nActive Status\nType\nItem\nDescription\nTax Code\nAccount\nCOGS Account\nAsset Account\nAccumulated Depreciation\nPurchase Description\nQuantity On Hand\nCost\nPreferred Supplier\nTax Agency\nPrice\nReorder Point\nMPN"
                                                , "Incorrect number of fields in file, expecting following fields: (starting with empty column)\n");
                                    return null;
                                }
                                i++;
                                // The header row is skipped rather than turned into an item.
                                continue;
                            }
                            else if (fileType == "Nominal")
                            {
                                // Compared against the raw line, quotes included, so the quote
                                // stripping above does not affect this check.
                                if (line != "\"Item Id\",\"Name\",\"Code\",\"Type\",\"Selling/Billing?\",\"Sell/Bill Price\",\"Buying/Paying?\",\"Buy/Pay Price\",\"Tracking?\",\"Stock\",\"Default Tax Code\"")
                                {
                                    Message.ShowInfo("Incorrect number of fields in file, expecting following fields:\n", "Item Id\nName\nCode\nType\nSelling/Billing?\nSell/Bill Price\nBuying/Paying?\nBuy/Pay Price\nTracking?\nStock\nDefault Tax Code\n");
                                    return null;
                                }
                                i++;
                                continue;
                            }
                            else if (fileType == "CFM")
                            {
                                // The whole tab-separated header must match exactly, including
                                // case.
                                if (line != "InventoryKey\tSellCode\tSellDescription\tSellTaxSetting\tSellPrice1\tSellPrice2\tSellPrice3\tSellPrice4\tSellPrice5\tBuyCode\tBuyDescription\tBuyPrice\tBuyTaxSetting\tSupplierCode\tOnHand\tReorderLevel\tOnOrder\tReorderAmount\tInitialQuantity\tTempCount\tTrackInventory\tAverageBuyPrice\tTotalValue\tLastModifiedDate\tOpeningValueDate")
                                {
                                    Message.ShowInfo("Incorrect number of fields in file, expecting following fields (TAB seperated):\n"
                                    , "InventoryKey\nSellCode\nSellDescription\nSellTaxSetting\nSellPrice1\nSellPrice2\nSellPrice3\nSellPrice4\nSellPrice5\nBuyCode\nBuyDescription\nBuyPrice\nBuyTaxSetting\nSupplierCode\nOnHand\nReorderLevel\nOnOrder\nReorderAmount\nInitialQuantity\nTempCount\nTrackInventory\nAverageBuyPrice\nTotalValue\nLastModifiedDate\nOpeningValueDate");
                                    return null;
                                }

                                i++;
                                continue;
                            }
                        }

                        ItemClass newitem = new ItemClass();
                        if (fileType == "QuickBooks")
                        {

                            // Type matching ignores case. "service" maps to Service; "item",
                            // "inventory part" and "non-inventory part" map to Item; any other
                            // type skips the row without adding an item.
                            if(data[2].ToLower()== "service")
                            {
                                newitem.type = "Service";
                            }
                            else if (data[2].ToLower() == "item")
                            {
                                newitem.type = "Item";
                            }
                            else if (data[2].ToLower() == "inventory part")
                            {
                                newitem.type = "Item";
                            }
                            else if (data[2].ToLower() == "non-inventory part")
                            {
                                newitem.type = "Item";
                            }
                            else
                            {
                                continue;
                            }

                            newitem.id = id++;
                            // The Item column becomes the name and Description becomes the code.
                            newitem.name = data[3];
                            newitem.code = data[4];
                            newitem.taxcode = data[5];


                            // Cost (index 12) sets the buy price, Price (index 15) the sell price,
                            // and Quantity On Hand (index 11) the stock. An empty value or exactly
                            // "0" leaves the flag unset, but "0.00" passes the test and sets the
                            // flag with a zero price.
                            if (data[12] != "" && data[12] != "0")
                            {
                                newitem.buyprice = Convert.ToDecimal(data[12]);
                                newitem.buying = true;
                            }
                            if (data[15] != "" && data[15] != "0")
                            {
                                newitem.sellprice = Convert.ToDecimal(data[15]);
                                newitem.selling = true;
                            }

                            if (data[11] != "" && data[11] != "0")
                            {
                                // A fractional quantity such as "2.5" makes Convert.ToInt32 throw,
                                // which ends reading and returns the items parsed so far.
                                newitem.stock = Convert.ToInt32(data[11]);
                                newitem.tracking = true;
                            }

                        }
                        else if (fileType == "Nominal")
                        {
                            // Columns map one to one after Item Id, which is ignored in favour of
                            // a fresh id. Convert.ToBoolean accepts only "True" or "False" in any
                            // case and throws on anything else.
                            newitem.id = id++;
                            newitem.name = data[1];
                            newitem.code = data[2];
                            newitem.type = data[3];
                            newitem.selling = Convert.ToBoolean(data[4]);
                            newitem.sellprice = Convert.ToDecimal(data[5]);
                            newitem.buying = Convert.ToBoolean(data[6]);
                            newitem.buyprice = Convert.ToDecimal(data[7]);
                            newitem.tracking = Convert.ToBoolean(data[8]);
                            newitem.stock = Convert.ToInt32(data[9]);
                            newitem.taxcode = data[10];
                        }
                        else if (fileType == "CFM")
                        {
                            newitem.id = id++;
                            newitem.type = "Item";
                            // The sell side is read when SellPrice1 (index 4) is non-empty. When
                            // BuyPrice (index 11) is also present, the buy side then overwrites
                            // name, code and tax code with BuyDescription, BuyCode and
                            // BuyTaxSetting.
                            if (data[4] != "")
                            {
                                newitem.name = data[2];
                                newitem.code = data[1];
                                newitem.selling = true;
                                newitem.sellprice = Convert.ToDecimal(data[4]);
                                newitem.taxcode = data[3];
                            }

                            if (data[11] != "")
                            {
                                newitem.name = data[10];
                                newitem.code = data[9];
                                newitem.buying = true;
                                newitem.buyprice = Convert.ToDecimal(data[11]);
                                newitem.taxcode = data[12];
                            }

                            // TrackInventory matches "TRUE" in any case, and the stock is taken
                            // from InitialQuantity (index 18), not OnHand.
                            if (data[20].ToUpper() == "TRUE")
                            {
                                newitem.tracking = true;
                                newitem.stock = Convert.ToInt32(data[18]);
                            }
                        }

                        items.Add(newitem);
                        i++;
                    }
                }


            }
            catch (Exception ex)
            {
                // The error is reported here rather than rethrown, so the caller still receives
                // the list built up to the failing line.
                Message.Show("Error while getting  items from file", ex.Message);
            }
            return items;
        }

        /// <summary>
        /// After confirmation, it refreshes the item map and creates every loaded item whose name
        /// is not already a key in globalvars.items. Each existing name is reported and skipped,
        /// and the count of created items is shown at the end.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (itemsImported == null)
                {
                    Message.Popup("Item list is empty", buttonSync);
                    return;
                }
                string message = "Are you sure you want to import all items into Nominal Items?";
                string caption = "File Items";
                var buttons = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");
                if (Message.ShowInfo(message, caption, buttons) != MessageBoxResult.Yes)
                    return;

                int counter = 0;
                // Reloading the map first makes the existence check reflect the items stored at
                // the time of sync.
                globalvars.loadItemsMap();
                foreach (ItemClass item in itemsImported)
                {
                    if (globalvars.items.ContainsKey(item.name))
                    {
                        Message.Show("Item exists: " + item.name + " skipping", "");
                    }
                    else
                    {
                        // create new item
                        globalvars.createNewItem(item);
                        counter++;
                    }
                }
                Message.Popup("Created " + counter + " Nominal Items from QuickBooks file", buttonSync);
            }
            catch (Exception ex)
            {
                Message.Show("Error while importing QuickBooks", ex.Message);
            }
        }
    
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the sample file matching fileType; any other value opens nothing.
        /// </summary>
        private void btnSample_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (fileType == "QuickBooks")
                {
                    CommonFunctions.openSample("qb-itemlist.CSV");
                }
                else if (fileType == "Nominal")
                {
                    CommonFunctions.openSample("NominalItems.csv");
                }
                else if (fileType == "CFM")
                {
                    CommonFunctions.openSample("CFM_items.txt");
                }
            }
            catch (Exception ex)
            {
                Message.Show("Error while Sample File", ex.Message);
            }
        }
    }
}
