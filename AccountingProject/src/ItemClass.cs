/*
 * Holds one sellable or purchasable item or service for binding in a WPF view, raising change
 * notifications and reporting per-field validation errors. Each property setter stores a new value
 * only when it differs, then queues a PropertyChanged notification through the current thread's
 * dispatcher, so listeners hear of the change after the setter has returned. The string indexer is
 * what a binding with data-error validation queries with a property name. It checks ranges,
 * required text and lengths, and for the name it also scans the application's itemlistObserv for
 * another item with the same name.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;

namespace AccountingProject
{
    /// <summary>
    /// Serializable for the item's values; the event's backing field is excluded below, so handlers
    /// attached by views are not written out with the item.
    /// </summary>
    [Serializable]
    public class ItemClass : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Event implementation
        /// </summary>
        /// 
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        //call on UI thread, and use dispatcher to ensure
        //that updating UI happens on the correct thread

        private void NotifyPropertyChanged(string property)
        {
            // Wraps LocalPropertyChanged in the nested delegate so it can be passed with its
            // argument to BeginInvoke. The call returns at once, and the event fires later on the
            // dispatcher of whichever thread ran the setter, at Send, the highest priority.
            VFunc<String> vCallback = new VFunc<String>(LocalPropertyChanged);
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, vCallback, property);
        }
        public delegate void VFunc<T>(T item);

        //performed on UI thread to update the UI
        private void LocalPropertyChanged(String info)
        {
            // With no subscribers the event field is null, so raising is skipped.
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
                // Only a real change notifies, so setting the same id twice queues nothing.
                if (value != idVal)
                {
                    idVal = value;
                    NotifyPropertyChanged("id");
                }
            }
        }

        private String nameVal;
        public String name
        {
            get { return nameVal; }
            set
            {
                if (value != nameVal)
                {
                    nameVal = value;
                    NotifyPropertyChanged("name");
                }
            }
        }

        private String typeVal;
        public String type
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

        private decimal sellpriceVal;
        public decimal sellprice
        {
            get { return sellpriceVal; }
            set
            {
                if (value != sellpriceVal)
                {
                    sellpriceVal = value;
                    NotifyPropertyChanged("sellprice");
                }
            }
        }

        private decimal buypriceVal;
        public decimal buyprice
        {
            get { return buypriceVal; }
            set
            {
                if (value != buypriceVal)
                {
                    buypriceVal = value;
                    NotifyPropertyChanged("buyprice");
                }
            }
        }

        private int stockVal;
        public int stock
        {
            get { return stockVal; }
            set
            {
                if (value != stockVal)
                {
                    stockVal = value;
                    NotifyPropertyChanged("stock");
                }
            }
        }
        private bool sellingVal;
        public bool selling
        {
            get { return sellingVal; }
            set
            {
                if (value != sellingVal)
                {
                    sellingVal = value;
                    NotifyPropertyChanged("selling");
                }
            }
        }

        private bool buyingVal;
        public bool buying
        {
            get { return buyingVal; }
            set
            {
                if (value != buyingVal)
                {
                    buyingVal = value;
                    NotifyPropertyChanged("buying");
                }
            }
        }

        private bool trackingVal;
        public bool tracking
        {
            get { return trackingVal; }
            set
            {
                if (value != trackingVal)
                {
                    trackingVal = value;
                    NotifyPropertyChanged("tracking");
                }
            }
        }
        /// <summary>
        /// Whole-object error for IDataErrorInfo; it is always empty, so every message comes from
        /// the indexer below.
        /// </summary>
        public string Error { get { return string.Empty; } }

        //tax code
        private string taxcodeVal;
        public string taxcode
        {
            get { return taxcodeVal; }
            set
            {
                if (value != taxcodeVal)
                {
                    taxcodeVal = value;
                    NotifyPropertyChanged("taxcode");
                }
            }
        }

        // item code / SKU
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
        /// <summary>
        /// Called with a bound property name. Unknown names, and fields with no case here such as
        /// selling or buying, return the empty string, which means valid. Within a case a later
        /// check overwrites an earlier one, so only the last failing message is returned.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;;

                switch (columnName)
                {
                    case "buyprice":
                        if (buypriceVal < 0)
                            result = "Buying price cannot be a negative amount";
                        // Decimal allows values far beyond int range: a price of 3,000,000,000
                        // passes the negative check but gets this message because it exceeds
                        // 2,147,483,647.
                        if (buypriceVal > Int32.MaxValue)
                            result = "Buying price is too large";
                        break;
                    case "sellprice":
                        if (sellpriceVal < 0)
                            result = "Selling price cannot be a negative amount";
                        if (sellpriceVal > Int32.MaxValue)
                            result = "Selling price is too large";
                        break;
                    case "stock":
                        if (stock < 0)
                            result = "Stock cannot be set to a negative number";
                        break;
                    case "type":
                        if (typeVal == string.Empty || typeVal == null)
                            result = "Value must be either Service or Item";
                        break;
                    case "taxcode":
                        // Empty and null both fail here, but an empty code also fails the length
                        // check below. So "" reports the 3-letter message, null keeps the not-set
                        // message, and "GST" passes both.
                        if (taxcodeVal == string.Empty || taxcodeVal == null)
                            result = "Default Tax code must be set for Item/Service";
                        if (taxcodeVal != null && taxcodeVal.Length != 3)
                            result = "Default Tax code must be 3 letters long";
                        break;
                    case "name":
                        if (string.IsNullOrEmpty(nameVal))
                            result = "Item name must not be empty";
                        if (nameVal != null && nameVal.Length > 500)
                            result = "Item name is too long";
                        // The duplicate scan compares against every item in the application's
                        // itemlistObserv. An entry with the same id is treated as this item and
                        // skipped, so keeping an item's current name is allowed. A match overrides
                        // the empty and too-long messages above.
                        for (int i = 0; i < ((App)System.Windows.Application.Current).itemlistObserv.Count; i++)
                            if (((App)System.Windows.Application.Current).itemlistObserv.ElementAt(i).name == nameVal && ((App)System.Windows.Application.Current).itemlistObserv.ElementAt(i).id != idVal)
                                result = "Item name already exists: " + nameVal + " cannot update item";
                        break;
                    case "code":
                        // Code is optional: null or empty passes, and only lengths over 250 fail.
                        if (codeVal != null && codeVal.Length > 250)
                            result = "Item code is too long";
                        break;
                }

                return result;
            }

        }
    }
}
