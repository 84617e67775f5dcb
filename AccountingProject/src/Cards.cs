/*
 * Models a contact card for WPF data binding and validation: name, type, phone numbers, email,
 * website, contacts, notes and a list of Location addresses. Each setter stores a changed value
 * and queues a PropertyChanged notice on the current thread's dispatcher. The string indexer
 * implements the per-property IDataErrorInfo checks, and validateRecord runs that indexer over
 * every public property to give one pass/fail result. The name check reads the application's card
 * list, so validation needs App.Current to hold it. ToJSON writes the scalar fields under
 * CA_-prefixed keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using System.Reflection;
using System.Web;

using System.Windows.Controls;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AccountingProject
{
    public class Cards : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public delegate void VFunc<T>(T item);

        public String Error
        {
            // No record-level error is reported; all messages come from the indexer.
            get { return string.Empty; }
        }
        /// <summary>
        /// Returns (false, message) for the first property whose indexer check fails, otherwise
        /// (true, "valid"). Properties the indexer has no case for, such as id, imported,
        /// locations, Error and the indexer's own Item, yield an empty string and never fail. The
        /// order follows GetProperties, not necessarily declaration order.
        /// </summary>
        public KeyValuePair<bool, string> validateRecord()
        {
            // reflect all properties
            Type myType = this.GetType();
            PropertyInfo[] myFields = myType.GetProperties();

            foreach (PropertyInfo fi in myFields)
            {
                if (this[fi.Name] != string.Empty)
                    return new KeyValuePair<bool, string>(false, this[fi.Name]);
            }
            return new KeyValuePair<bool, string>(true, "valid");
        }
        public string this[string columnName]
        {
            get
            {
                String result = string.Empty;
                // Keys are the public property names, though Notes is checked through its backing
                // field. Any other name returns an empty string, meaning valid.
                switch (columnName)
                {
                    // Null values pass every length check. Phone, altphone and fax allow up to 15
                    // characters; the other text fields allow up to 250.
                    case "phone": if (phone != null && phone.Length > 15) result = "phone value is too long"; break;
                    case "altphone": if (altphone != null && altphone.Length > 15) result = "altphone value is too long"; break;
                    case "fax": if (fax != null && fax.Length > 15) result = "fax value is too long"; break;
                    case "website": if (website != null && website.Length > 250) result = "website value is too long"; break;
                    case "contact": if (contact != null && contact.Length > 250) result = "contact value is too long"; break;
                    case "altcontact": if (altcontact != null && altcontact.Length > 250) result = "altcontact value is too long"; break;
                    case "Notes": if (NotesVal != null && NotesVal.Length > 250) result = "Notes value is too long"; break;

                    case "cardType":
                        // A null card type passes; only an empty string or one over 250 characters
                        // fails.
                        if (typeVal != null && typeVal.Length == 0) result = "Card type must be set";
                        if (typeVal != null && typeVal.Length > 250) result = "Card type is too long"; break;

                    case "email":
                        if (emailVal != null && emailVal.Length > 0)
                            if (!emailVal.Contains("@") || !email.Contains("."))
                                result = "Email address is not valid";

                        if (emailVal != null && emailVal.Length > 250) result = "Email is too long"; break;
                    // Each check overwrites result, so an empty name ends with the white-space
                    // message, and a duplicate overrides every earlier message.
                    case "name":
                        if (String.IsNullOrEmpty(name)) result = "Card name cannot be empty";
                        if (String.IsNullOrWhiteSpace(name)) result = "Card name cannot be white space";
                        if (name != null && name.Length > 250) result = "Name is too long";
                        // check if name is already in use
                        for (int i = 0; i < ((App)Application.Current).cardListObserv.Count; i++)
                        {
                            Cards card = ((App)Application.Current).cardListObserv.ElementAt(i);
                            // A card matches itself by id, so re-validating a saved card does not
                            // flag its own name. The comparison is case-sensitive, so Acme and
                            // ACME count as different names.
                            if(name == card.name && id != card.id)
                                result = "Card name already in use: " + name;
                        }
                        break;
                }       
                return result;
            }
        }


        public bool importedVal = false;
        private String nameVal;
        private String typeVal;
        private String phoneVal;
        private String altphoneVal;
        private String faxVal;
        private String emailVal;
        private String websiteVal;
        private String contactVal;
        private String altcontactVal;
        private BindingList<Location> locationsVal;
        private String NotesVal;
        private int idVal;

        /// <summary>
        /// Queues LocalPropertyChanged at Send priority on the calling thread's dispatcher.
        /// Handlers attached after a setter runs, but before the dispatcher processes its queue,
        /// still receive that notice.
        /// </summary>
        void NotifyPropertyChanged(String property)
        {
            VFunc<string> del = new VFunc<string>(this.LocalPropertyChanged);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Send, del, property);
        }        
        private void LocalPropertyChanged(String info)
        {
            // If something has registered for notifications, notify it
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public Cards()
        {
            // A new card starts with an empty address list rather than null, so callers can add
            // locations at once.
            locations = new BindingList<Location>();
        }

        public int id
        {
            get { return idVal; }
            // Besides id, this raises a notice named Item, the name reflection gives the indexer,
            // since the duplicate-name check depends on id.
            set { if (value != idVal) { idVal = value; this.NotifyPropertyChanged("Item"); this.NotifyPropertyChanged("id"); } }
        }
        public bool imported
        {
            get { return importedVal; }
            set { if (value != importedVal) { importedVal = value; this.NotifyPropertyChanged("imported"); } }
        }
        public String name
        {
            get { return nameVal; }
            set { if (value != nameVal) { nameVal = value; this.NotifyPropertyChanged("name"); } }
        }
        public String cardType
        {
            get { return typeVal; }
            set { if (value != typeVal) { typeVal = value; this.NotifyPropertyChanged("cardType"); } }
        }
        public String phone
        {
            get { return phoneVal; }
            set { if (value != phoneVal) { phoneVal = value; this.NotifyPropertyChanged("phone"); } }
        }
        public String altphone
        {
            get { return altphoneVal; }
            set { if (value != altphoneVal) { altphoneVal = value; this.NotifyPropertyChanged("altphone"); } }
        }
        public String fax
        {
            get { return faxVal; }
            set { if (value != faxVal) { faxVal = value; this.NotifyPropertyChanged("fax"); } }
        }
        public String email
        {
            get { return emailVal; }
            set { if (value != emailVal) { emailVal = value; this.NotifyPropertyChanged("email"); } }
        }
        public String website
        {
            get { return websiteVal; }
            set { if (value != websiteVal) { websiteVal = value; this.NotifyPropertyChanged("website"); } }
        }
        public String contact
        {
            get { return contactVal; }
            set { if (value != contactVal) { contactVal = value; this.NotifyPropertyChanged("contact"); } }
        }
        public String altcontact
        {
            get { return altcontactVal; }
            set { if (value != altcontactVal) { altcontactVal = value; this.NotifyPropertyChanged("altcontact"); } }
        }
        public BindingList<Location> locations
        {
            get { return locationsVal; }
            // Compares list references, so assigning the same instance raises nothing; changes
            // inside the list are not reported here.
            set { if (value != locationsVal) { locationsVal = value; this.NotifyPropertyChanged("locations"); } }
        }
        public String Notes
        {
            get { return NotesVal; }
            set { if (value != NotesVal) { NotesVal = value; this.NotifyPropertyChanged("Notes"); } }
        }
        /// <summary>
        /// Writes id, name, type, phone numbers, email, website, contacts and notes; imported and
        /// locations are not included.
        /// </summary>
        public string ToJSON()
        {
            JObject returnJSON = new JObject
                {
                    { "CA_ID", id },
                    { "CA_NAME", name },
                    { "CA_TYPE", cardType },
                    { "CA_PHONE", phone },
                    { "CA_ALTPHONE", altphone },
                    { "CA_FAX", fax },
                    { "CA_EMAIL", email },
                    { "CA_WEBSITE", website },
                    { "CA_CONTACT", contact },
                    { "CA_ALTCONTACT", altcontact },
                    { "CA_NOTES", Notes }
                };
            return returnJSON.ToString();
        }
    }
}
