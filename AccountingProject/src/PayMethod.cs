/*
 * Binds one payment method to editing views. id and desc notify only when their value really
 * changes, and the notification is queued on the current thread's dispatcher instead of being
 * raised inline. Validation through IDataErrorInfo covers desc only: it must not be empty, must
 * not exceed 64 characters, and must be unique in the application's loaded pay-method list.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace AccountingProject
{
    /// <summary>
    /// Payment method (cash, cheque, card...) offered on invoices, payments and register entries.
    /// </summary>
    public class PayMethod : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A single-argument delegate that wraps LocalPropertyChanged so Dispatcher.BeginInvoke can
        /// receive it as a Delegate.
        /// </summary>
        public delegate void VFunc<T>(T item);
        private void NotifyPropertyChanged(string property)
        {
            VFunc<String> vCallback = new VFunc<String>(LocalPropertyChanged);
            // Send is the highest dispatcher priority, but BeginInvoke still returns before any
            // handler runs; the event fires once the setting thread's dispatcher works through its
            // queue.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, vCallback, property);
        }

        private void LocalPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private int idVal;
        public int id
        {
            get { return idVal; }
            set
            {
                if (value != idVal)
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
            set
            {
                if (value != descVal)
                {
                    descVal = value;
                    NotifyPropertyChanged("desc");
                }
            }
        }

        /// <summary>
        /// The object-level error is always empty; all checking is done per column through the
        /// indexer.
        /// </summary>
        public string Error { get { return string.Empty; } }

        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                if (columnName == "desc")
                {
                    // The checks run in order. In the uniqueness loop the last match wins: desc
                    // "Cash" on id 3 fails if an entry with id 1 is also "Cash", but passes when
                    // the only "Cash" entry is id 3 itself.
                    if (String.IsNullOrEmpty(descVal))
                        result = "Pay method name must not be empty";
                    else if (descVal.Length > 64)
                        result = "Pay method description is too long";
                    else
                        for (int i = 0; i < ((App)System.Windows.Application.Current).paymethodslistObserv.Count; i++)
                            if (((App)System.Windows.Application.Current).paymethodslistObserv.ElementAt(i).desc == descVal && ((App)System.Windows.Application.Current).paymethodslistObserv.ElementAt(i).id != idVal)
                                result = "Pay method already exists: " + desc + " cannot update pay method";
                }
                return result;
            }
        }
    }
}
