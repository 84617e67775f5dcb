/*
 * Holds one line of a sale so it can be serialized, edited in a bound grid and checked column by
 * column. Each property setter stores a new value only when it differs, then queues a
 * PropertyChanged raise on the current thread's dispatcher, and LocalPropertyChanged later
 * delivers it to the handlers. Handlers are added and removed with a compare-exchange loop instead
 * of a lock. The string indexer builds a validation message for one column from the other fields
 * and globalvars.accounts, and reports nothing at all for a fully blank row.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Windows;

namespace AccountingProject
{
    [Serializable]
    public class SaleItem : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Handlers are skipped by serialization, so a deserialized item has a null pc and raises
        /// nothing until someone subscribes again.
        /// </summary>
        [System.NonSerialized]
        private PropertyChangedEventHandler pc;
        private string descVal;
        private StrTuple accountVal;
        private string typeVal;
        private string itemVal;
        private string codeVal;
        private decimal quantityVal;
        private decimal priceVal;
        private decimal amountVal;
        private string taxCodeVal;
        /// <summary>
        /// BeginInvoke returns at once, so handlers run only when this thread's dispatcher
        /// processes its queue, not inside the setter; Send is the highest queue priority.
        /// </summary>
        void NotifyPropertyChanged(string property)
        {
            VFunc<string> func = LocalPropertyChanged;
            //Invokes all the delagates in PropertyChanged with 1 parameter
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Send, func, property);
        }

        /// <summary>
        /// Gives BeginInvoke a typed single-argument delegate that LocalPropertyChanged matches, so
        /// the property name is passed through as the one argument.
        /// </summary>
        public delegate void VFunc<T>(T item);

        //Implements the propertychanged event in INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Takes a snapshot of pc, builds a combined list, and stores it only if pc still
            // equals the snapshot; if another thread changed pc in between, CompareExchange
            // returns that newer list and the loop combines onto it, so neither handler is lost.
            add
            {
                PropertyChangedEventHandler originalValue = this.pc;
                PropertyChangedEventHandler expected;

                do
                {
                    expected = originalValue;
                    PropertyChangedEventHandler newValue =
                        (PropertyChangedEventHandler)System.Delegate.Combine(expected,
                        value);
                    originalValue = System.Threading.Interlocked.CompareExchange
                        <PropertyChangedEventHandler>(ref this.pc, newValue, expected);
                }
                while (originalValue != expected);
            }

            // Same retry loop as add; Delegate.Remove leaves the list unchanged when the handler
            // was never added.
            remove
            {
                PropertyChangedEventHandler originalValue = this.pc;
                PropertyChangedEventHandler expected;

                do
                {
                    expected = originalValue;
                    PropertyChangedEventHandler newValue =
                        (PropertyChangedEventHandler)System.Delegate.Remove(expected,
                        value);
                    originalValue = System.Threading.Interlocked.CompareExchange
                        <PropertyChangedEventHandler>(ref this.pc, newValue, expected);
                }
                while (originalValue != expected);
            }
        }

        /// <summary>
        /// Runs on the dispatcher after the queued call and passes this item as the sender with the
        /// property name.
        /// </summary>
        void LocalPropertyChanged(string info)
        {
            if (pc != null)
            {
                //PropertyChanged is invoked as a delegate with the object and property changed
                pc(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// The setter accepts null, so the indexer still checks account for null even though it
        /// starts non-null here.
        /// </summary>
        public SaleItem()
        {
            //a couple of the elements needs to be declared some things are silently dependent on this
            account = new StrTuple();
        }

        /// <summary>
        /// Shallow copy: the clone shares the same StrTuple object, so changing its fields shows in
        /// both items, and it starts with the same handler list, though later adds or removes on
        /// either item no longer affect the other because delegates are immutable.
        /// </summary>
        public SaleItem Clone()
        {
            return (SaleItem)this.MemberwiseClone();
        }

        public override string ToString()
        {
            // Returns null for an item whose description was never set.
            return desc;
        }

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

        public StrTuple account
        {
            get { return accountVal; }
            set
            {
                if (value != accountVal)
                {
                    accountVal = value;
                    NotifyPropertyChanged("account");
                }
            }
        }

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

        public string item
        {
            get { return itemVal; }
            set
            {
                if (value != itemVal)
                {
                    itemVal = value;
                    NotifyPropertyChanged("item");
                }
            }
        }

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

        public decimal quantity
        {
            get { return quantityVal; }
            set
            {
                // Decimal equality ignores scale, so changing 2.0 to 2.00 counts as equal and
                // raises no notification.
                if (value != quantityVal)
                {
                    quantityVal = value;
                    NotifyPropertyChanged("quantity");
                }
            }
        }

        public decimal price
        {
            get { return priceVal; }
            set
            {
                if (value != priceVal)
                {
                    priceVal = value;
                    NotifyPropertyChanged("price");
                }
            }
        }

        public decimal amount
        {
            get { return amountVal; }
            set
            {
                if (value != amountVal)
                {
                    amountVal = value;
                    NotifyPropertyChanged("amount");
                }
            }
        }

        public string taxCode
        {
            get { return taxCodeVal; }
            set
            {
                if (value != taxCodeVal)
                {
                    taxCodeVal = value;
                    NotifyPropertyChanged("taxCode");
                }
            }
        }
        /// <summary>
        /// No whole-object error is reported; all messages come from the per-column indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns an empty string when the column is valid or the name matches none of the checks
        /// below; later checks in a column overwrite earlier messages.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                String result = string.Empty;
                // A row counts as blank from account, desc, amount, quantity and taxCode alone, so
                // a new empty grid row shows no errors; price, type and item are not tested, so a
                // row with only price 5 set is still treated as blank.
                if ((account == null || account.str1 == null) &&
                    (desc == null || desc == "") &&
                    (amount == 0 && quantity == 0) &&
                    (taxCode == null || taxCode == ""))
                {
                    return result;
                }

                if (columnName == "desc")
                {
                    if (String.IsNullOrEmpty(desc))
                    {
                        result = "Description must be set for all lines, please enter a description";
                    }
                    else if (desc.Length > 500)
                    {
                        result = "Description is too long";
                    }
                }
                if (columnName == "account")
                {
                    if (account == null || account.str1 == null || account.str1.Length == 0)
                    {
                        result = "Account must be selected for all records, please select account";
                    }
                    else if (account.str1.Length > 500)
                    {
                        result = "Account name is too long";
                    }
                    // Runs after the length checks and overwrites them: an empty or over-long name
                    // that is not a key in accounts reports "could not be found" instead.
                    if (account != null && account.str1 != null && !globalvars.accounts.ContainsKey(account.str1))
                    {
                        result = "Account could not be found in list of accounts, make sure account exists";
                    }
                }
                if (columnName == "type")
                {
                    if (type == null || type.Length == 0)
                    {
                        result = "Sale item type (either a service, an item or other) should be selected for all records";
                    }
                }
                if (columnName == "quantity")
                {
                    // The limits are the Int32 range, although the value is a decimal.
                    if (quantity > Int32.MaxValue)
                    {
                        result = "Quantity is too large";
                    }
                    else if (quantity < Int32.MinValue)
                    {
                        result = "Quantity is too small";
                    }
                    // The type comparison is case-sensitive, so "item" does not match; with type
                    // "Item" and quantity 0 this message replaces any range message.
                    if (type == "Service" || type == "Item")
                    {
                        if (quantity == 0)
                        {
                            result = "Must specify quantity when Service or Item sale type selected";
                        }
                    }
                }
                if (columnName == "price")
                {
                    if (price > Int32.MaxValue)
                    {
                        result = "Price is too large";
                    }
                    else if (price < Int32.MinValue)
                    {
                        result = "Price is too small";
                    }
                    // Same rule as quantity: for Service or Item a zero price replaces the range
                    // message.
                    if (type == "Service" || type == "Item")
                    {
                        if (price == 0)
                        {
                            result = "Must specify price when Service or Item sale type selected";
                        }
                    }
                }
                if (columnName == "item")
                {
                    // The item is required only for these two types; any other type, including
                    // null, accepts an empty item.
                    if (type == "Service" || type == "Item")
                    {
                        if (item == null || item.Length == 0)
                        {
                            result = "Must select item when Service or Item sale type selected";
                        }
                    }
                }
                if (columnName == "amount")
                {
                    if (amount > Int32.MaxValue)
                    {
                        result = "Amount is too large";
                    }
                    else if (amount < Int32.MinValue)
                    {
                        result = "Amount is too small";
                    }
                    // Only exactly zero triggers this; a negative amount inside the Int32 range
                    // returns no error.
                    if (amount == 0)
                    {
                        result = "Amount for each sale item should be greater than zero";
                    }
                }
                if (columnName == "taxCode")
                {
                    // A tax code is required whatever the type is.
                    if (taxCode == null || taxCode.Length == 0)
                    {
                        result = "Tax Code must be selected for Sale item";
                    }
                }
                return result;
            }

        }
    }
}
