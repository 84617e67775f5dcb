/*
 * Models one address attached to a card by cardId, with name, address, city, state, postcode and
 * country, for WPF binding with IDataErrorInfo validation. Properties come in two layers. The *Val
 * properties hold the private fields and each raises up to three notices, and the plain-named
 * properties forward to them and raise one more. Notices are queued on the current thread's
 * dispatcher rather than raised inline. A new Location defaults to state NSW and country
 * Australia, with the other text fields empty.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;

namespace AccountingProject
{
        public class Location : INotifyPropertyChanged, IDataErrorInfo
        {
            /// <summary>
            /// Queues LocalPropertyChanged at Send priority on the calling thread's dispatcher;
            /// handlers run when that dispatcher processes its queue.
            /// </summary>
            void NotifyPropertyChanged(String property)
            {
                VFunc<string> del = new VFunc<string>(this.LocalPropertyChanged);
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Send, del, property);
            }
            public event PropertyChangedEventHandler PropertyChanged;
            public delegate void VFunc<T>(T item);
            private void LocalPropertyChanged(String info)
            {
                // If something has registered for notifications, notify it
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
            private int _cardId;
            private String _name;
            private String _address;
            private String _city;
            private String _state;
            private String _postcode;
            private String _country;
            public int cardIdVal
            {
                get { return _cardId; }
                // Raises both cardId and cardIdVal but not Item; the indexer has no case for
                // cardId.
                set { if (value != _cardId) { _cardId = value; this.NotifyPropertyChanged("cardId"); this.NotifyPropertyChanged("cardIdVal"); } }
            } 
            public String nameVal
            {
                get { return _name; }
                // string.Equals handles null on either side. A change raises the plain name, then
                // Item (the indexer's reflected name), then nameVal. Setting name through the
                // outer property therefore yields name, Item, nameVal and then name again.
                set { if (string.Equals(_name, value) == false) { _name = value; this.NotifyPropertyChanged("name"); this.NotifyPropertyChanged("Item"); this.NotifyPropertyChanged("nameVal"); } }
            }
            public String addressVal
            {
                get { return _address; }
                set { if (string.Equals(_address, value) == false) { _address = value; this.NotifyPropertyChanged("address"); this.NotifyPropertyChanged("Item"); this.NotifyPropertyChanged("addressVal"); } }
            }
            public String cityVal
            {
                get { return _city; }
                set { if (string.Equals(_city, value) == false) { _city = value; this.NotifyPropertyChanged("city"); this.NotifyPropertyChanged("Item"); this.NotifyPropertyChanged("cityVal"); } }
            }
            public String stateVal
            {
                get { return _state; }
                set { if (string.Equals(_state, value) == false) { _state = value; this.NotifyPropertyChanged("state"); this.NotifyPropertyChanged("Item"); this.NotifyPropertyChanged("stateVal"); } }
            }
            public String postcodeVal
            {
                get { return _postcode; }
                set { if (string.Equals(_postcode, value) == false) { _postcode = value; this.NotifyPropertyChanged("postcode"); this.NotifyPropertyChanged("Item"); this.NotifyPropertyChanged("postcodeVal"); } }
            }
            public String countryVal
            {
                get { return _country; }
                set { if (string.Equals(_country, value) == false) { _country = value; this.NotifyPropertyChanged("country"); this.NotifyPropertyChanged("Item"); this.NotifyPropertyChanged("countryVal"); } }
            }

            /// <summary>
            /// Assigns through the outer setters, so construction itself queues notices. They are
            /// raised later, so a handler attached right after construction can still receive them.
            /// With these defaults a new Location fails validation on name, address, city and
            /// postcode until they are filled.
            /// </summary>
            public Location()
            {
                name = "";
                address = "";
                city = "";
                state = "NSW";
                postcode = "";
                country = "Australia";
            }

            /// <summary>
            /// No object-level error is reported; all messages come from the indexer.
            /// </summary>
            public string Error
            {
                get { return string.Empty; }
            }

            public string this[string columnName]
            {
                get
                {
                    String result = string.Empty;
                    // Each case checks blank first, then length over 250, which overwrites the
                    // blank message. Name is the only field that lets null through: a null name
                    // passes, while a null address, city, state, postcode or country fails as not
                    // set. The cardId and *Val names have no case and are always valid.
                    switch (columnName)
                    {
                        // Trim makes a name of only spaces count as unset.
                        case "name": if (name != null && name.Trim() == String.Empty) result = "Location name must be set (shipping, home, etc)"; if (name != null && name.Length > 250) result = "name value is too long"; break;
                        case "address": if (address == null || address.Trim() == String.Empty) result = "Location address must be set"; if (address != null && address.Length > 250) result = "address value is too long"; break;
                        case "city": if (city == null || city.Trim() == String.Empty) result = "Location city must be set"; if (city != null && city.Length > 250) result = "city value is too long"; break;
                        case "state": if (state == null || state.Trim() == String.Empty) result = "Location state must be set"; if (state != null && state.Length > 250) result = "state value is too long"; break;
                        case "country": if (country == null || country.Trim() == String.Empty) result = "Location country must be set"; if (country != null && country.Length > 250) result = "country value is too long"; break;
                        case "postcode": if (postcode == null || postcode.Trim() == String.Empty) result = "Location postcode must be set"; if (postcode != null && postcode.Length > 250) result = "postcode value is too long"; break;
                    }
                    return result;
                }
            }
            /// <summary>
            /// The plain-named properties forward to the *Val layer, which already raises the
            /// change. Each setter here raises the plain name once more.
            /// </summary>
            public int cardId
            {
                get { return cardIdVal; }
                set { if (value != cardIdVal) { cardIdVal = value; this.NotifyPropertyChanged("cardId"); } }
            }
            public String name
            {
                get { return nameVal; }
                set { if (value != nameVal) { nameVal = value; this.NotifyPropertyChanged("name"); } }
            }
            public String address
            {
                get { return addressVal; }
                set { if (value != addressVal) { addressVal = value; this.NotifyPropertyChanged("address"); } }
            }
            public String city
            {
                get { return cityVal; }
                set { if (value != cityVal) { cityVal = value; this.NotifyPropertyChanged("city"); } }
            }
            public String state
            {
                get { return stateVal; }
                set { if (value != stateVal) { stateVal = value; this.NotifyPropertyChanged("state"); } }
            }
            public String postcode
            {
                get { return postcodeVal; }
                set { if (value != postcodeVal) { postcodeVal = value; this.NotifyPropertyChanged("postcode"); } }
            }
            public String country
            {
                get { return countryVal; }
                set { if (value != countryVal) { countryVal = value; this.NotifyPropertyChanged("country"); } }
            }
    }
}
