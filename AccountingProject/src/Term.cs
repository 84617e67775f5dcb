/*
 * Holds a payment term, an id and a description, for WPF binding with validation. Setters queue
 * PropertyChanged on the current thread's dispatcher only when the value changes. The indexer
 * checks the description for presence, length and uniqueness in the application's termlistObserv.
 * It then reads the first run of digits in the description as a number of days.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Text.RegularExpressions;

namespace AccountingProject
{
    public class Term:INotifyPropertyChanged,IDataErrorInfo
    {
        /// <summary>
        /// Event implementation
        /// </summary>
        /// 
        public event PropertyChangedEventHandler PropertyChanged;
        //call on UI thread, and use dispatcher to ensure
        //that updating UI happens on the correct thread
        public delegate void VFunc<T>(T item);
        private void NotifyPropertyChanged(string property)
        {
            VFunc<String> vCallback = new VFunc<String>(LocalPropertyChanged);
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, vCallback, property);
        }

        //performed on UI thread to update the UI
        private void LocalPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// Implementing the INotifycPeropertyChanged
        /// </summary>
        /// 
        private int idVal;
        public int id
        {
            get { return idVal; }
            set {if (value != idVal)
            {
                    idVal = value;
                    NotifyPropertyChanged("id");
                }
            }
        }
        private String descVal;
        public String desc
        {
            get { return descVal; }
            set {if (value != descVal) { 
                descVal = value;
                    NotifyPropertyChanged("desc");

                }
            }
        }

        public string Error{ get {return string.Empty;}}

        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                if (columnName == "desc")
                {
                    // Returning early on null keeps the Length checks and the regex below from
                    // running on a null string.
                    if (descVal == null)
                        return "Term name must not be empty";
                    if (descVal.Length == 0)
                        result = "Term name must not be empty";
                    if (descVal.Length > 64)
                        result = "Term description is too long";
                    // Another term with the same text but a different id counts as a duplicate;
                    // the id test skips this term itself.
                    for (int i = 0; i < ((App)System.Windows.Application.Current).termlistObserv.Count; i++) 
                        if (((App)System.Windows.Application.Current).termlistObserv.ElementAt(i).desc == descVal && ((App)System.Windows.Application.Current).termlistObserv.ElementAt(i).id != idVal)
                            result = "Term name already exists: " + desc + " cannot update term";
                    // Only the first digit run is read. "Net 30" gives 30 and passes, "Net 40000"
                    // exceeds 36500 and fails, and text with no digits, such as "On receipt",
                    // skips the day checks entirely.
                    Match match = Regex.Match(descVal, @"\d+");
                    if (match.Success)
                    {
                        int bufferID;
                        // A digit run too long for int, such as "99999999999", fails to parse and
                        // leaves bufferID at 0. It then gets the missing-days message, not the
                        // too-large one.
                        if (!Int32.TryParse(match.Value, out bufferID))
                            result = "term needs to contain number of days";
                        if (bufferID > 36500)
                            result = "Term number of days should be less than 10 years";
                    }

                }
                return result;
            }
        }
    }
}
