/*
 * Loads a comma-separated items export into a grid and, after confirmation, creates each item
 * whose name is not already in the global item map. The Load handler calls GetItemsFromFile, which
 * strips commas and quotes from quoted fields, checks the header, and turns the buy, sell and
 * inventory flag columns into flags and prices. The itemsImported field carries the parsed list
 * from load to sync; a null from a bad header makes sync report that no items are loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text.RegularExpressions;
using System.IO;



namespace AccountingProject
{
	/// <summary>
	/// Interaction logic for winMYOBitemImport.xaml
	/// </summary>
	public partial class WinImportMyobItems : Window
	{
		public WinImportMyobItems()
		{
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Starts as an empty list, so sync before any load asks for confirmation and creates
		/// nothing.
		/// </summary>
		List<ItemClass> itemsImported = new List<ItemClass>();
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
		}
		private void buttonLoad_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var dlg = new Microsoft.Win32.OpenFileDialog();
				dlg.DefaultExt = ".txt"; // Default file extension  
				dlg.Filter     = "Comma Seperated Values(.csv)|*.txt";

				var result = dlg.ShowDialog();
				
				if (result == false) 
				{
					return;
				}

				// A read failure arrives as ApplicationException and is caught below before this
				// assignment happens, so itemsImported and the grid keep their earlier contents.
				itemsImported = GetItemsFromFile(dlg.FileName);
				
				if (itemsImported == null) 
				{
					return;
				}

				this.dataGridControl1.ItemsSource = itemsImported;

                Message.Popup("Loaded " + itemsImported.Count + " contacts from " + dlg.FileName, button1);
			}
			catch (Exception exc)
			{
				Message.Show("Error while importing MYOB items", exc.Message);
			}
		}

		/// <summary>
		/// Reads an items export and assigns consecutive ids starting at getNewItemId. Any
		/// exception is rethrown as ApplicationException, which the Load handler reports.
		/// </summary>
		private List<ItemClass> GetItemsFromFile(string filename)
		{
            List<ItemClass> items = null;

            try
            {
                items = new List<ItemClass>();

                if (!CommonFunctions.validateImportFile(filename, ','))
                {
                    return items;
                }

                // Ids are consecutive for the rows kept, e.g. a start of 500 with three data rows
                // gives 500, 501 and 502.
                int line = 0, itemid = globalvars.getNewItemId();

                using (TextReader reader = File.OpenText(filename))
                {
                    string text;
                    while ((text = reader.ReadLine()) != null)
                    {
                        // The same quote handling as the accounts import, e.g. "Widget, large"
                        // becomes Widget large so the column count stays fixed.
                        Regex pattern = new Regex("\"[^\"]*\"");
                        text = pattern.Replace(text, m => m.Value.Replace("\"", "").Replace(",", ""));
                        string[] splitline = text.Split(',');
                        // Strips the quotes that the match missed, e.g. when only one quote
                        // is on the line.
                        for (int m = 0; m < splitline.Count(); m++ )
                        {
                            splitline[m] = splitline[m].Replace("\"", "");
                        }

                        if (line == 0)
                        {
                            // At least 32 columns are required because the price columns go up to
                            // index 31. Only the first six names are checked.
                            if (splitline.Count() < 32 || splitline[0] != "Item Number" || splitline[1] != "Item Name" || splitline[2] != "Buy"|| splitline[3] != "Sell" || splitline[4] != "Inventory" || splitline[5] != "Asset Acct" )
                            {
                                Message.ShowInfo("Item Number,Item Name,Buy,Sell,Inventory,Asset Acct,Income Acct,Expense/COS Acct,Item Picture,Description,Use Desc. On Sale,Custom List 1,Custom List 2,Custom List 3,Custom Field 1,Custom Field 2,Custom Field 3,Primary Supplier,Supplier Item Number,Tax Code When Bought,Buy Unit Measure,# Items/Buy Unit,Reorder Quantity,Minimum Level,Selling Price,Sell Unit Measure,Tax Code When Sold,Sell Price Inclusive,Sales Tax Calc. Method,# Items/Sell Unit,Inactive Item,Standard Cost", "Incorrect number of fields in file, expecting following fields: \n");
                                return null;
                            }

                            line++;
                        }
                        else
                        {
                            // Data rows with fewer than 32 columns are skipped without notice and
                            // take no id.
                            if (splitline.Count() < 32)
                            {
                                continue;
                            }

                            ItemClass newitem = new ItemClass();

                            newitem.type    = "Item";
                            newitem.id      = itemid++;
                            newitem.name    = splitline[1];
                            newitem.code    = splitline[0];
                            // Column 26 is "Tax Code When Sold"; the bought tax code is not used.
                            newitem.taxcode = splitline[26];

                            // The flags match only the exact strings B, S and I; any other value
                            // leaves that flag and its price unset here.
                            if( splitline[2] == "B")
                            {
                                // A blank or non-numeric cost makes Convert.ToDecimal throw, which
                                // ends the whole load rather than skipping the row.
                                newitem.buying = true;
                                // Buy price comes from column 31, "Standard Cost", not from a
                                // buying-price column.
                                newitem.buyprice = Convert.ToDecimal(splitline[31].Replace("$",""));
                            }

                            if(splitline[3] == "S")
                            {
                                newitem.selling = true;
                                // Sell price comes from column 24, "Selling Price".
                                newitem.sellprice = Convert.ToDecimal(splitline[24].Replace("$",""));
                            }

                            if( splitline[4] == "I")
                            {
                                newitem.tracking = true;
                                // No quantity column is read, so tracked items always start with
                                // no stock.
                                newitem.stock = 0;
                            }

                            items.Add(newitem);
                            line++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message text is carried over, and no partial list is returned.
                throw new ApplicationException(e.Message);
            }

            return items;
		}

		private void buttonSync_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                // Null here only follows a header failure on the last load.
                if (itemsImported == null)
                {
                    Message.Popup("No items loaded", buttonSync);
                    return;
                }

                if (Message.ShowInfo("Are you sure you want to import all items into Nominal Items?", "File Items", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")) != MessageBoxResult.Yes)
                {
                    return;
                }

                int newitemcount = 0;

                // Refreshes the item map so the duplicate check sees items created since the last
                // load. The check is by name, not by code.
                globalvars.loadItemsMap();

                foreach (ItemClass item in itemsImported)
                {
                    if (globalvars.items.ContainsKey(item.name))
                    {
                        Message.Show("Item exists: " + item.name + " skipping", "");
                        continue;
                    }

                    // The count rises only after createNewItem returns; an exception ends the loop
                    // with the earlier items already created and no total shown.
                    globalvars.createNewItem(item);
                    newitemcount++;
                }

                Message.Popup("Created " + newitemcount + " Nominal Items from MYOB file", buttonSync);
            }
            catch (Exception exception)
            {
                Message.Show("Error while synching MYOB items", exception.Message);
            }
		}

		private void buttonClose_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

        private void btnSample_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the sample items file matching the 32-column header check.
                CommonFunctions.openSample("ITEM.TXT");
            }
            catch (Exception exception)
            {
                Message.Show("Error while opening sample file", exception.Message);
            }
        }
	}
}
