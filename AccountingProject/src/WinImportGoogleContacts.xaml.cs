/*
 * Signs in to Google Contacts with the user name and password typed into the window, turns each
 * returned contact into a Cards record, and shows the list in the grid. The load button checks the
 * inputs and stores the result of GetContactsFromSite in the cards field. The sync button later
 * reads that same field, so it imports whatever the last load left there. Errors are caught in
 * each handler and reported through message boxes rather than passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Google.Contacts;
using Google.GData.Client;
using AccountingProject;
using Xceed.Wpf.DataGrid;

namespace AccountingProject
{
    public partial class WinImportGoogleContacts : Window
    {
        /// <summary>
        /// Holds the cards from the last load and is shared with buttonSync_Click, which imports
        /// this whole list rather than the grid selection. It starts empty, so a sync before any
        /// load creates nothing.
        /// </summary>
        List<Cards> cards = new List<Cards>();

        public WinImportGoogleContacts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks only that both fields are non-empty. On the first empty field it shows a popup
        /// anchored to that control and returns false, so an empty user name is reported before an
        /// empty password.
        /// </summary>
        private bool validateGoogle()
        {
            if (string.IsNullOrEmpty(textBoxUser.Text))
            {
                AccountingProject.Message.Popup("Username is empty", textBoxUser);
                return false;
            }

            if (string.IsNullOrEmpty(textBoxPassword.Password))
            {
                AccountingProject.Message.Popup("Password is empty", textBoxPassword);
                return false;
            }
            return true;
        }

        private void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!validateGoogle())
                    return;

                // The field is overwritten before the null check, so a null result would also
                // leave sync with nothing to import.
                cards = this.GetContactsFromSite();

                //if card == null the loading of contacts failed
                if (cards == null)
                    return;

                dataGridControl1.ItemsSource = cards;
                AccountingProject.Message.Popup("Loaded " + cards.Count + " contacts from Google", buttonLoad);

            }
            catch (Exception exc)
            {
                AccountingProject.Message.Show("Error while querying Google", exc.Message);
            }
        }

        /// <summary>
        /// Any exception is shown to the user and swallowed, and the list built so far is returned,
        /// so a failure partway through yields the cards converted before it. Ids are handed out
        /// one after another from globalvars.getNewCardId(): a first id of 50 and three contacts
        /// give 50, 51 and 52.
        /// </summary>
        private List<Cards> GetContactsFromSite()
        {
            List<Cards> cardsGetClients = null;
            try
            {
                cardsGetClients = new List<Cards>();

                int newid = globalvars.getNewCardId();
                int count = 0;
                // AutoPaging makes the request follow further result pages, so Entries covers the
                // whole contact list rather than only the first page.
                ContactsRequest cr = new ContactsRequest(new Google.GData.Client.RequestSettings("Nominal", textBoxUser.Text, textBoxPassword.Password) { AutoPaging = true });

                //reuse system proxy
                System.Net.WebRequest wr = System.Net.WebRequest.Create("http://www.google.com");
                //if system proxy exist
                if (wr.Proxy != null)
                {
                    // The probe request is never sent; it only exposes the system proxy, which is
                    // copied to the contacts request together with the logged-on user's network
                    // credentials.
                    cr.Proxy = wr.Proxy;
                    //sets default credentials for the proxy
                    cr.Proxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
                }

                Google.GData.Client.Feed<Google.Contacts.Contact> f = cr.GetContacts();

                // With no contacts, an info box is shown and an empty list is returned, so the
                // load handler still goes on to report "Loaded 0 contacts".
                if (f.Entries.Count() == 0)
                {
                    AccountingProject.Message.ShowInfo("Google contact list is empty");
                    return cardsGetClients;
                }

                foreach (Google.Contacts.Contact c in f.Entries)
                {
                    Cards card = new Cards();

                    card.id = newid++;

                    card.cardType = "Customer";

                    // Phone labels map onto three card fields, and a later number overwrites an
                    // earlier one on the same field. For example, a Work number followed by a Home
                    // number leaves the Home number in phone. Unrecognised labels also go to
                    // phone.
                    foreach (Google.GData.Extensions.PhoneNumber pn in c.Phonenumbers)
                    {
                        switch (pn.Label)
                        {
                            case "Mobile":
                                card.altcontact = pn.Value;
                                break;
                            case "Work":
                                card.phone = pn.Value;
                                break;
                            case "Home":
                                card.phone = pn.Value;
                                break;
                            case "Work Fax":
                                card.fax = pn.Value;
                                break;
                            case "Home Fax":
                                card.fax = pn.Value;
                                break;
                            default:
                                card.phone = pn.Value;
                                break;
                        }

                    }
                    // Name parts are copied only when non-empty, so a missing part leaves that
                    // card field at its default; the additional name goes into contact.
                    if (c.Name != null)
                    {
                        if (!string.IsNullOrEmpty(c.Name.FullName))
                            card.name = c.Name.FullName;

                        if (!string.IsNullOrEmpty(c.Name.AdditionalName))
                            card.contact = c.Name.AdditionalName;
                    }
                    if (c.PrimaryEmail != null)
                    {
                        card.email = c.PrimaryEmail.Address;
                    }
                    // Each postal address becomes one Location named after its label, and state
                    // and cardId are not filled in.
                    foreach (Google.GData.Extensions.StructuredPostalAddress addr in c.PostalAddresses)
                    {
                        Location l = new Location();
                        l.city = addr.City;
                        l.country = addr.Country;
                        l.postcode = addr.Postcode;
                        l.address = addr.Street;
                        l.name = addr.Label;
                        card.locations.Add(l);
                    }

                    cardsGetClients.Add(card);
                    count++;

                }
            }
            catch (Exception exc)
            {
                AccountingProject.Message.Show("Error while importing from Google", exc.Message);
            }
            return cardsGetClients;
        }

        /// <summary>
        /// After a yes/no confirmation, every card from the last load is passed to
        /// MainWindow.createnewCardItem one at a time. Unlike the SugarCRM import, this handler
        /// does no existing-name check.
        /// </summary>
        private void buttonSync_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "Are you sure you want to import selected contacts into Nominal Cards?";
                string caption = "Google Contacts";
                // Parsing the text "YesNo" yields MessageBoxButton.YesNo.
                MessageBoxButton button = (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), "YesNo");

                if (AccountingProject.Message.ShowInfo(message, caption, button) != MessageBoxResult.Yes)
                    return;

                int count = 0;

                if (cards == null)
                    return;

                foreach (Cards c in cards)
                {
                    // Assumes the application's main window is a MainWindow; any other type throws
                    // InvalidCastException, which is caught and shown below.
                    MainWindow pa = (MainWindow)Application.Current.MainWindow;
                    pa.createnewCardItem(c);
                    count++;
                }

                AccountingProject.Message.Popup("Created " + count + " Nominal cards from Google", buttonSync);

            }
            catch (Exception exc)
            {
                AccountingProject.Message.Show("Error while querying Google", exc.Message);
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



    }
}
