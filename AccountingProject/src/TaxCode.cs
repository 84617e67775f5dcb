/*
 * Holds one tax code with its description, type and a rate kept as text, for WPF binding with
 * validation. Changed values queue PropertyChanged through the current thread's dispatcher at Send
 * priority. The indexer checks that the code is three characters long and not duplicated in the
 * application's TaxCodes. It also checks that description and type are present and that the rate
 * parses as a decimal from 0 to 100.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;

namespace AccountingProject
{
    public class TaxCode:INotifyPropertyChanged,IDataErrorInfo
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
        private string codeVal;
        public string code
        {
            get { return codeVal; }
            set
            {
                if (value != codeVal)
                {
                    codeVal = value;
                    NotifyPropertyChanged("code");
                }
            }
        }
        private string descVal;
        public string desc
        {
            get { return descVal; }
            set
            {
                if (value != descVal)
                {
                    descVal = value;
                    NotifyPropertyChanged("desc");
                }
            }
        }
        private string typeVal;
        public string type
        {
            get { return typeVal; }
            set
            {
                if (value != typeVal)
                {
                    typeVal = value;
                    NotifyPropertyChanged("type");
                }
            }
        }
        /// <summary>
        /// The rate is stored as a string, so any text can be bound; only the indexer checks
        /// whether it is numeric.
        /// </summary>
        private string rateVal;
        public string rate
        {
            get { return rateVal; }
            set
            {
                if (value != rateVal)
                {
                    rateVal = value;
                    NotifyPropertyChanged("rate");
                }
            }
        }
        public string Error { get { return string.Empty; } }

        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                if (columnName == "code")
                {
                    // Length counts characters, not letters: any three-character string passes
                    // this check, while null, "GS" or "GSTX" fail.
                    if(codeVal == null || codeVal.Length != 3)
                        result = "Tax code must be 3 letters long";
                    //count matching codes in the full list, so a duplicate is detected
                    //even when several rows are added in quick succession
                     int matches= ((App)System.Windows.Application.Current).TaxCodes.Select(str => str == code).Select(boolean => Convert.ToInt32(boolean)).Sum();
                     // Each entry equal to this code becomes 1 and every other entry 0, so the sum
                     // is the match count. With entries "GST", "GST", "EXE" and code "GST" it is
                     // 2. A single match is accepted, while two or more give the duplicate
                     // message, which overrides a length message.
                     if (matches > 1)
                         result = "Tax code already exists: " + code;
                }
                else if (columnName == "desc")
                {
                    if (string.IsNullOrEmpty(descVal))
                        result = "Tax code description must not be empty";
                    // A description of exactly 64 characters passes; 65 fails.
                    if (descVal != null && descVal.Length > 64)
                        result = "Tax code description is too long";
                }
                else if (columnName == "type")
                {
                    if (string.IsNullOrEmpty(typeVal))
                        result = "Tax code type must not be empty";
                }
                else if (columnName == "rate")
                {
                    decimal bufferDec = 0.0m;
                    // TryParse uses the current culture's number format. On failure it sets
                    // bufferDec to 0, which passes the range test, so "abc" keeps the not-a-number
                    // message. "150" and "-1" parse and get the range message, while 0 and 100
                    // pass.
                    if (!Decimal.TryParse(rateVal, out bufferDec))
                        result = "Tax rate must be a number between 0 and 100";
                    if (bufferDec > 100 || bufferDec < 0)
                        result = "Tax rate must be between 0 and 100";
                }
                return result;
            }
        }

    }
}
