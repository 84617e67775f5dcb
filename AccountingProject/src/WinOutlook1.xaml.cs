/*
 * Imports Outlook contacts as cards. On load, cbFolder gets "Default" plus the names of the direct
 * subfolders of the default Contacts folder. Load converts the chosen folder's items into Cards,
 * each with an optional Business location, and binds them to the grid. Picking a type in
 * comboBoxCardType marks the selected grid rows as imported with that type. Sync passes each
 * marked card to MainWindow.createnewCardItem. The cards list is the state shared by Load, the
 * type combo and Sync, so loading again discards earlier marks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using Microsoft.Office.Interop.Outlook;

namespace AccountingProject
{
  /// <summary>
  /// Interaction logic for WinOutlook1.xaml
  /// </summary>
  public partial class WinOutlook1 : Window
  {
    /// <summary>
    /// The grid is bound to this list, so the rows in dataGridControl1.SelectedItems are these same
    /// Cards objects, and marks set on them are what Sync reads.
    /// </summary>
    List<Cards> cards = new List<Cards>();
    public WinOutlook1()
    {
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      try
      {
        LoadContactFoldersCombo();
      }
      catch (System.Exception err)
      {
        // Failures are only reported, so the combo may stay empty and Load then has no folder to
        // read.
        Message.Show("Error getting list of folders from Outlook, possibly Outlook not installed", err.Message);
      }
    }

    private void LoadContactFoldersCombo()
    {
      Microsoft.Office.Interop.Outlook.Application app = new Microsoft.Office.Interop.Outlook.Application();
      Microsoft.Office.Interop.Outlook.MAPIFolder contactsFolder = app.Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
      // The Contains checks keep each name once. A subfolder literally named "Default" is
      // therefore not listed separately.
      if (!cbFolder.Items.Contains("Default"))
        cbFolder.Items.Add("Default");
      foreach (Microsoft.Office.Interop.Outlook.MAPIFolder folder in contactsFolder.Folders)
      {
        if (!cbFolder.Items.Contains(folder.Name))
          cbFolder.Items.Add(folder.Name);
      }
      if (cbFolder.Items.Count > 0)
        cbFolder.SelectedIndex = 0;
    }

    private void buttonLoad_Click(object sender, RoutedEventArgs e)
    {
      cards = GetContactsFromFolder((string)cbFolder.SelectedItem);
      dataGridControl1.ItemsSource = cards;
      Message.Popup("Loaded " + cards.Count + " contacts from " + cbFolder.SelectedItem + " outlook folder", buttonLoad);
    }

    private List<Cards> GetContactsFromFolder(string folderName)
    {
      List<Cards> output = null;
      try
      {
        Microsoft.Office.Interop.Outlook.MAPIFolder objSelectedFolder = null;
        output = new List<Cards>();
        Microsoft.Office.Interop.Outlook.Application app = new Microsoft.Office.Interop.Outlook.Application();

        // "Default" stands for the default Contacts folder itself rather than a subfolder.
        if (folderName == "Default")
        {
          objSelectedFolder = app.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
        }
        else
        {
          Microsoft.Office.Interop.Outlook.MAPIFolder contactsFolder = app.Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
          // Only direct subfolders are searched, and the first name match wins. If none matches,
          // objSelectedFolder stays null, and the loop below throws, which the outer catch
          // rethrows.
          foreach (Microsoft.Office.Interop.Outlook.MAPIFolder folder in contactsFolder.Folders)
          {
            if (folder.Name == folderName)
            {
              objSelectedFolder = folder;
              break;
            }
          }
        }

        // Once the user answers Yes, later conversion failures are skipped without a prompt. The
        // failing item is skipped either way.
        bool append_error = true;
        {
          // Ids are consecutive from getNewCardId and advance only for converted contacts. For
          // example, a start of 50 and three contacts gives 50, 51 and 52.
          int id = globalvars.getNewCardId();
          foreach (var item in objSelectedFolder.Items)
          {
            ContactItem contact = null;
            try
            {
              // Contacts folders can hold items other than contacts, and the cast throws for
              // those.
              contact = (ContactItem)item;
            }
            catch (System.Exception err)
            {
              if (append_error && (Message.ShowInfo("Error while trying to convert object to Outlook Contact\n" + err.Message + "\nHide similar error messages?", "Import error", MessageBoxButton.YesNo) == MessageBoxResult.Yes))
                append_error = false;
            }
            if (contact != null)
            {
              Cards c = new Cards();
              c.id = id++;
              c.name = contact.CompanyName;
              // Name falls back to the person's full name when there is no company name.
              if (c.name == null || c.name == "") c.name = contact.FullName;
              c.contact = contact.FullName == null ? string.Empty : contact.FullName;
              c.phone = contact.BusinessTelephoneNumber;
              c.altcontact = contact.ManagerName;
              c.altphone = contact.Business2TelephoneNumber;
              c.email = contact.Email1Address;
              c.fax = contact.BusinessFaxNumber;
              c.Notes = contact.JobTitle;
              c.website = contact.WebPage;
              // Every card starts as Customer; the type combo overwrites this for the rows it
              // marks.
              c.cardType = "Customer";
              Location location = new Location();
              location.address = contact.BusinessAddressStreet;
              location.city = contact.BusinessAddressCity;
              location.country = contact.BusinessAddressCountry;
              location.name = "Business";
              location.postcode = contact.BusinessAddressPostalCode;
              location.state = contact.BusinessAddressState;
              location.cardId = c.id;
              // The location is kept when any address field differs from the empty string.
              if (location.address != "" || location.city != "" || location.country != "" || location.postcode != "" || location.state != "")
                c.locations.Add(location);
              output.Add(c);
            }
          }
        }
      }
      catch (System.Exception ex)
      {
        // Any failure, including Outlook being unavailable, is rethrown carrying only the message,
        // so the original exception type and stack trace are lost.
        throw new System.ApplicationException(ex.Message);
      }
      return output;
    }

    private void buttonSync_Click(object sender, RoutedEventArgs e)
    {
      string sMessageBoxText = "Are you sure you want to import selected outlook contacts into Nominal Cards?";
      string captionTm = "Outlook Contacts";
      // Enum.Parse yields MessageBoxButton.YesNo.
      MessageBoxButton btnMessageBox = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");
      MessageBoxResult rsltMessageBox = Message.ShowInfo(sMessageBoxText, captionTm, btnMessageBox);
      if (rsltMessageBox != MessageBoxResult.Yes)
      {
        return;
      }
      int i = 0;
      // Only cards marked through the type combo are created, one createnewCardItem call each. i
      // counts them for the summary, and nothing is shown when none were marked.
      foreach (Cards c in cards)
        if (c.imported)
        {
          MainWindow win = (MainWindow)System.Windows.Application.Current.MainWindow;
          win.createnewCardItem((Cards)c);
          i++;
        }
      if (i > 0)
        Message.ShowInfo("Created " + i + " Nominal cards from Outlook contacts");
    }

    private void comboBoxCardType_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (comboBoxCardType.SelectedItem == null)
        return;
      // The change applies to the rows selected at that moment. Rows selected later need a
      // different choice in the combo, since picking the already selected type does not raise
      // SelectionChanged. Nothing here unmarks a row.
      foreach (Cards c in dataGridControl1.SelectedItems)
      {
        c.imported = true;
        c.cardType = (string)comboBoxCardType.SelectedItem;
      }
    }

    private void buttonClose_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

  }
}
