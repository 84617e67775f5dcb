/*
 * Reads a comma-separated chart-of-accounts export into Account objects, shows them in a grid, and
 * on request creates them as nominal accounts. The Load button runs GetItemsFromFile and keeps the
 * result in accountsImported, which is also bound to the grid. The Sync button later walks that
 * same list and passes each entry to GLedger.createNewAccountInParent. So Load must run before
 * Sync: until then the list is empty, and a confirmed sync creates nothing.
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
	/// Interaction logic for winMYOBacImport.xaml
	/// </summary>
	public partial class WinImportMyobAccounts : Window
	{
        /// <summary>
        /// This is the only state shared between Load and Sync. Each successful load replaces it,
        /// and a rejected header sets it to null, which makes Sync return early.
        /// </summary>
        private List<Account> accountsImported = new List<Account>();

		public WinImportMyobAccounts()
		{
			this.InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
		}

		private void buttonLoad_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.DefaultExt = ".txt"; // Default file extension  
                dlg.Filter = "Comma Seperated Values(.csv)|*.txt";

                Nullable<bool> result = dlg.ShowDialog();
                if (result == false)
                {
                    return;
                }

                accountsImported = GetItemsFromFile(dlg.FileName);

                // Null means the header row was rejected. In that case the grid keeps whatever it
                // showed before.
                if (accountsImported == null)
                {
                    return;
                }

                dataGridControl1.ItemsSource = accountsImported;
                Message.Popup("Loaded " + accountsImported.Count + " contacts from " + dlg.FileName, button1 );

            }
            catch (Exception exc)
            {
                Message.Show("Error while loading MYOB contacts", exc.Message);
            }
		}


	  /// <summary>
	  /// Returns an empty list if validateImportFile fails, and null if the first row is not the
	  /// expected header. If an exception occurs partway, for example on a bad balance, the error
	  /// is shown and the rows added so far are still returned.
	  /// </summary>
	  private List<Account> GetItemsFromFile(string filename)
		{
            List<Account> items = null;

            try
            {
                items = new List<Account>();

                if (!CommonFunctions.validateImportFile(filename, ','))
                {
                    return items;
                }

                // This counter only separates the first (header) row from data rows. It is nonzero
                // after the header, so the header check never runs again.
                int line = 0;

                using (TextReader reader = File.OpenText(filename))
                {
                    string text;
                    while ((text = reader.ReadLine()) != null)
                    {
                        // Each quoted field is matched on its own and every comma in it is
                        // removed before splitting, e.g. "Smith, Jones" becomes Smith Jones,
                        // which keeps the column positions fixed.
                        Regex pattern = new Regex("\"[^\"]*\"");
                        text = pattern.Replace(text, m => m.Value.Replace("\"", "").Replace(",", ""));

                        // Splitting happens after quoted commas are stripped, so each column index
                        // refers to the same field on every row.
                        string[] splitline = text.Split(',');

                        if (line == 0)
                        {
                            // The first five columns must match these header names exactly, in
                            // this order. Any extra columns are allowed.
                            if (splitline.Count() < 5 || splitline[0] != "Account Number" || splitline[1] != "Account Name" || splitline[2] != "Header"|| splitline[3] != "Balance" || splitline[4] != "Account Type")
                            {
                                Message.ShowInfo("\nAccount Number,Account Name,Header,Balance,Account Type", "Incorrect number of fields in file, expecting following fields: \n");
                                return null;
                            }

                            line++;
                        }
                        else
                        {
                            // Rows with fewer than five fields are skipped, as are rows whose
                            // Header column is "H". Only rows that are kept advance the counter.
                            if (splitline.Count() >= 5 && splitline[2] != "H")
                            {
                                Account newitem = new Account();

                                newitem.name = splitline[1];

                                // The Account Type column chooses type, group and parent, for
                                // example "Expense" gives Detail, EXPENSE and parent 6000. Only
                                // the listed types are mapped. Any other type leaves these fields
                                // as a new Account has them.
                                if( splitline[4] == "Bank" || splitline[4] == "Asset" || splitline[4] == "Other Asset" || splitline[4] == "Accounts Receivable")
                                {
                                    newitem.type  = "Cheque";
                                    newitem.group = "ASSET";
                                    newitem.parent = 1000;
                                }
                                else if (splitline[4] == "Other Liability" || splitline[4] == "Accounts Payable")
                                {
                                    newitem.type  = "Detail";
                                    newitem.group = "LIABILITY";
                                    newitem.parent = 2000;
                                }
                                else if (splitline[4] == "Equity")
                                {
                                    newitem.type  = "Detail";
                                    newitem.group = "EQUITY";
                                    newitem.parent = 3000;
                                }
                                else if (splitline[4] == "Income" || splitline[4] == "Other Income")
                                {
                                    newitem.type  = "Detail";
                                    newitem.group = "INCOME";
                                    newitem.parent = 4000;
                                }
                                else if (splitline[4] == "Cost of Sales")
                                {
                                    newitem.type  = "Detail";
                                    newitem.group = "COS";
                                    newitem.parent = 5000;
                                }
                                else if( splitline[4] == "Expense" || splitline[4] == "Other Expense")
                                {
                                    newitem.type  = "Detail";
                                    newitem.group = "EXPENSE";
                                    newitem.parent = 6000;
                                }

                                // A probe Account carrying only the parent id is passed in, so the
                                // new id is requested under that parent group.
                                Account searchceParentAccount = new Account() { id = newitem.parent };
                                newitem.id = globalvars.getNewAccountId(searchceParentAccount);

                                if(checkBox1.IsChecked.Value)
                                {
                                    // The dollar sign is removed before conversion. A quoted
                                    // "$1,234.50" has already lost its comma to the regex, so it
                                    // becomes "$1234.50" and then 1234.50. Text that
                                    // Convert.ToDecimal rejects throws, which ends the read at the
                                    // catch below.
                                    newitem.balance = Convert.ToDecimal(splitline[3].Replace("$",""));
                                }
                                else
                                {
                                    // With the checkbox cleared, every imported account starts at
                                    // zero whatever the file says.
                                    newitem.balance = 0;
                                }

                                items.Add(newitem);
                                line++;
                            }
                        }
                    }
                }
            }
            catch (Exception  e)
            {
                Message.Show("Import MYOB Accounts", e.Message);
            }

            return items;
		}

		private void buttonSync_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                if (accountsImported == null)
                {
                    return;
                }
                // The parse yields MessageBoxButton.YesNo. Any answer other than Yes cancels the
                // whole sync.
                if (Message.ShowInfo("Are you sure you want to import/update all accounts into Nominal chart of accounts?", "Import Accounts", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")) != MessageBoxResult.Yes)
                {
                    return;
                }

                int newcount = 0;

                for (int i = 0; i < accountsImported.Count; i++)
                {
                    Account ratt = accountsImported[i];
                    // The parent is looked up through an id-only probe, the same way ids were
                    // allocated during loading.
                    Account searchceParentAccount = new Account() { id = ratt.parent };

                    // A false result is reported as a duplicate name and that account is skipped.
                    // The loop carries on with the rest, so one clash does not stop the import.
                    if (!GLedger.createNewAccountInParent(ratt, searchceParentAccount))
                    {
                        Message.Show("Account name already exists: " + ratt.name + " skipping", "");
                    }
                    else
                    {
                        newcount++;
                    }
                }

                // Only accounts actually created are counted, so skipped duplicates make this
                // lower than the number loaded.
                Message.Popup("Created " + newcount + " Nominal Accounts from MYOB file", buttonSync);

                // The main window's account tab is reloaded only when at least one account was
                // created. This relies on the application's main window being a MainWindow.
                if (newcount > 0)
                {
                    ((MainWindow)System.Windows.Application.Current.MainWindow).loadAccountTab();
                }

            }
            catch (Exception exception)
            {
                Message.Show("Error while synching MYOB cards", exception.Message);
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
                // Opens the bundled sample so the user can see the expected header and column
                // layout.
                CommonFunctions.openSample("ACCOUNTS.TXT");
            }
            catch (Exception exception)
            {
                Message.Show("Error while opening sample file", exception.Message);
            }
        }
	}
}
