/*
 * Loads a comma-separated cards export into a grid of Customer cards, lets the user tick rows and
 * give them a card type through the combo box, then hands the ticked cards to the main window to
 * be created. The Load handler calls GetContactsFromFile, which checks the header row, notes
 * whether a contact-name column shifts the second address, and builds each card with up to two
 * locations. The cards field is shared by load, combo-box selection and sync, and sync only acts
 * on cards the combo box marked as imported. The needed order is therefore load, select grid rows,
 * pick a type, then sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;



namespace AccountingProject
{
	/// <summary>
	/// Interaction logic for winMYOBcardImport.xaml
	/// </summary>
	public partial class WinImportMyobCards : Window
	{
		public WinImportMyobCards()
		{
			this.InitializeComponent();
		}
		
		/// <summary>
		/// Holds the rows from the last load and is also the grid's ItemsSource, so the combo-box
		/// handler edits the same objects that sync later reads. A header failure sets it to null,
		/// after which sync returns without creating anything.
		/// </summary>
		List<Cards> cards = new List<Cards>();
		
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
		}
		private void buttonLoad_Click(object sender, RoutedEventArgs e)
		{
			try
			{
			var dlg = new Microsoft.Win32.OpenFileDialog();
                        dlg.DefaultExt = ".txt"; // Default file extension  
                        dlg.Filter     = "Comma Seperated File(csv)|*.txt";

                        // ShowDialog returns a nullable bool, and only an explicit false from a
                        // cancelled dialog returns early.
                        var result = dlg.ShowDialog();
                        if (result == false)
                        {
                            return;
                        }


                    // An empty list, from a file that validateImportFile rejected, still replaces
                    // the grid and reports 0 loaded. A null from a bad header returns before the
                    // grid is touched, so the old rows stay on screen while cards is already null.
                    this.cards  = this.GetContactsFromFile(dlg.FileName);
                    if (this.cards == null)
                    {
                        return;
                    }
                    this.dataGridControl1.ItemsSource = cards;
					
					Message.Popup("Loaded " + cards.Count + " contacts from " + dlg.FileName,button1 ); 
			}
            catch(Exception exc)
            {
                Message.Show("Error while importing MYOB cards", exc.Message);
            }
		}

		/// <summary>
		/// Reads a cards export into Customer cards with consecutive ids from getNewCardId. Rows
		/// that fail validateRecord are dropped without a message.
		/// </summary>
		private List<Cards> GetContactsFromFile(string filename)
		{
            List<Cards> result = null;

            try
            {
                result = new List<Cards>();
                // The first id is taken once, before any row is read. Each data row that passes
                // the length check consumes one id even if validateRecord later drops it, so kept
                // ids can have gaps: with ids 100, 101 and 102, dropping the middle row leaves
                // cards 100 and 102.
                int newid = globalvars.getNewCardId();

                if (!CommonFunctions.validateImportFile(filename, ','))
                {
                    return result;
                }

                // Declared outside the read loop so the header row's finding applies to every
                // later row.
                int iscontactExists = 0;
                using (TextReader reader = File.OpenText(filename))
                {
                    string text;
                    // Only tells the header row apart from the data rows; it is not a file line
                    // number, because dropped rows do not advance it.
                    int line = 0;
                    while ((text = reader.ReadLine()) != null)
                    {
                        // There is no quote handling, so a comma inside a quoted field shifts
                        // every later column for that row.
                        string[] splitline = text.Split(',');
                        if (line == 0)
                        {
                            // The export pads the continuation headers with leading spaces, hence
                            // Trim on column 5 and column 18. Twenty columns are required; the
                            // second address reads up to index 26 or 27, and columns that a
                            // shorter row lacks are read as empty.
                            if (splitline.Count() < 20 || splitline[0] != "Co./Last Name" || splitline[1] != "First Name" || splitline[2] != "Card ID" || splitline[3] != "Card Status" || splitline[4] != "Addr 1 - Line 1" || splitline[5].Trim() != "- Line 2")
                            {
                                Message.ShowInfo("Co./Last Name,First Name,Card ID,Card Status,Addr 1 - Line 1,           - Line 2,           - Line 3,           - Line 4,           - City,           - State,           - Postcode,           - Country,           - Phone # 1,           - Phone # 2,           - Phone # 3,           - Fax #,           - Email,           - WWW", "Incorrect number of fields in file, expecting following fields:\n");
                                return null;
                            }

                            // If column 18 is a contact name, every second-address column moves
                            // right by one. iscontactExists, either 0 or 1, is added to those
                            // indexes, e.g. the city is at 23 without a contact column and at 24
                            // with one.
                            if (splitline[18].Trim() == "- Contact Name")
                            {
                                iscontactExists = 1;
                            }
                            line++;
                        }
                        else
                        {
                            // The minimum length reaches the website at index 17, or index 18 when
                            // the contact column is present.
                            if (splitline.Length < 18 + iscontactExists)
                            {
                                continue;
                            }
                            // A row of 19 columns grows to 47, so every index up to 27 exists and
                            // the second-address reads below get empty strings instead of
                            // throwing.
                            splitline = splitline.Concat(Enumerable.Repeat("", 28)).ToArray();
                            Cards RowObj = new Cards();
                            RowObj.id = newid++;
                            RowObj.name = splitline[0];
                            RowObj.contact = splitline[1];
                            // Every card starts as a Customer; the combo-box handler overwrites
                            // this only for rows it marks.
                            RowObj.cardType = "Customer";
                            if (iscontactExists == 1)
                            {
                                RowObj.altcontact = splitline[18];
                            }
                            // Column 14, the third phone number, is not read.
                            RowObj.phone = splitline[12];
                            RowObj.altphone = splitline[13];
                            RowObj.fax = splitline[15];
                            RowObj.email = splitline[16];
                            RowObj.website = splitline[17];

                            var location1 = new Location();
                            // The four lines are joined with single spaces, so blank lines leave
                            // spaces in the stored address, e.g. "1 Main St" with three empty
                            // lines becomes "1 Main St" followed by three spaces; the address is
                            // trimmed only for the emptiness test below.
                            location1.address = splitline[4] + " " + splitline[5] + " " + splitline[6] + " " + splitline[7];
                            location1.city = splitline[8];
                            location1.country = splitline[11];
                            location1.name = "Address 1";
                            location1.postcode = splitline[10];
                            location1.state = splitline[9];
                            // Links the location to the id just given to the card.
                            location1.cardId = RowObj.id;

                            var location2 = new Location();
                            location2.address = splitline[19 + iscontactExists] + " " + splitline[20 + iscontactExists] + " " + splitline[21 + iscontactExists] + " " + splitline[22 + iscontactExists];
                            location2.city = splitline[23 + iscontactExists];
                            location2.country = splitline[26 + iscontactExists];
                            location2.name = "Address 2";
                            location2.postcode = splitline[25 + iscontactExists];
                            location2.state = splitline[24 + iscontactExists];
                            location2.cardId = RowObj.id;

                            // An address made only of the three joining spaces trims to empty, so
                            // blank addresses are not added.
                            if (location1.address.Trim() != "")
                            {
                                RowObj.locations.Add(location1);
                            }

                            if (location2.address.Trim() != "")
                            {
                                RowObj.locations.Add(location2);
                            }

                            // Only Key of the validation result is checked; a rejected row is not
                            // counted and its id is not reused.
                            if (RowObj.validateRecord().Key)
                            {
                                result.Add(RowObj);
                                line++;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // After the message, the cards read before the failing row are returned and loaded
                // as a partial list.
                Message.Show("MYOB Import Cards", e.Message);
            }

            return result;
		}
		
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // The confirmation is asked before the null check below, so it also appears when
                // nothing is loaded.
                if (Message.ShowInfo("Are you sure you want to import selected MYOB contacts into Nominal Cards?", "File Contacts", (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo")) != MessageBoxResult.Yes)
                {
                    return;
                }

                int newcontact = 0;
                // Only cards ticked through the card-type combo box are created; loaded rows start
                // unticked.
                if (this.cards == null)
                {
                    return;
                }

                foreach (Cards contact in this.cards)
                {
                    if (contact.imported == false)
                    {
                        continue;
                    }
                    // The imported flag is not cleared here, so running sync again passes the same
                    // ticked cards to createnewCardItem again.
                    var current = (MainWindow)Application.Current.MainWindow;
                    current.createnewCardItem(contact);
                    newcontact += 1;
                }
                Message.Popup("Created " + newcontact + " Nominal cards from Tab Delimeted File",buttonSync);
            }
            catch(Exception exc)
            {
                Message.Show("Error while synching MYOB cards", exc.Message);
            }
        }
		
		/// <summary>
		/// Marks the currently selected grid rows for import and gives them the chosen card type.
		/// Rows selected later are unaffected until the selection changes again.
		/// </summary>
		private void comboBoxCardType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
            try
            {
                // SelectedItem is null when the combo box selection is cleared, and then no row is
                // changed.
                if (comboBoxCardType.SelectedItem == null)
                {
                    return;
                }
                foreach (object selectedItem in this.dataGridControl1.SelectedItems)
                {
                    // The cast relies on the grid's items coming from the cards list; any failure
                    // is caught and reported below.
                    Cards contact = (Cards)selectedItem;
                    contact.imported = true;
                    contact.cardType = (string)comboBoxCardType.SelectedItem;
                }
            }
            catch (Exception exc)
            {
                Message.Show("Error in selection, please consider contacting Nominal support at support@helpdesk.example",exc.Message);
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
                // Opens the sample cards file whose column layout the header check expects.
                CommonFunctions.openSample("CUST.TXT");
            }
            catch (Exception exception)
            {
                Message.Show("Error while opening sample file", exception.Message);
            }
        }
	}
}
