/*
 * Represents one general-ledger line for WPF binding: date, account, details, reference, debit,
 * credit, source, tags and color. Setters store a changed value and queue a PropertyChanged notice
 * on the current thread's dispatcher. The IDataErrorInfo indexer validates the account, the text
 * lengths and the debit/credit pair. It resolves the account name through
 * globalvars.convertAccountToId.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;

namespace AccountingProject
{
    public class GLrecord : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public delegate void VFunc<T>(T item);
        /// <summary>
        /// Defers the notice through the calling thread's dispatcher at Send priority, so it fires
        /// when that dispatcher next processes its queue, not within the setter.
        /// </summary>
        private void NotifyPropertyChanged(String property)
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
        private int idVal;
        private DateTime dateVal;
        private String accountVal;
        private String detailsVal;
        private String referenceVal;
        private decimal debitVal;
        private decimal creditVal;
        private String sourceVal;
        private String tagsVal;
        private int colorVal;

        
        public int id
        {
            get { return idVal; }
            set { if (value != idVal) { idVal = value; this.NotifyPropertyChanged("id"); } }
        }
        public DateTime date
        {
            get { return dateVal; }
            set { if (value != dateVal) { dateVal = value; this.NotifyPropertyChanged("date"); } }
        }
        public String account
        {
            get { return accountVal; }
            set { if (value != accountVal) { accountVal = value; this.NotifyPropertyChanged("account"); } }
        }
        public String details
        {
            get { return detailsVal; }
            set { if (value != detailsVal) { detailsVal = value; this.NotifyPropertyChanged("details"); } }
        }
        public String reference
        {
            get { return referenceVal; }
            set { if (value != referenceVal) { referenceVal = value; this.NotifyPropertyChanged("reference"); } }
        }
        public decimal debit
        {
            get { return debitVal; }
            set { if (value != debitVal) { debitVal = value; this.NotifyPropertyChanged("debit"); } }
        }
        public decimal credit
        {
            get { return creditVal; }
            set { if (value != creditVal) { creditVal = value; this.NotifyPropertyChanged("credit"); } }
        }
        public String source
        {
            get { return sourceVal; }
            set { if (value != sourceVal) { sourceVal = value; this.NotifyPropertyChanged("source"); } }
        }
        public String tags
        {
            get { return tagsVal; }
            set { if (value != tagsVal) { tagsVal = value; this.NotifyPropertyChanged("tags"); } }
        }
        public int color
        {
            get { return colorVal; }
            set { if (value != colorVal) { colorVal = value; this.NotifyPropertyChanged("color"); } }
        }
        /// <summary>
        /// No row-level error is reported; per-column messages come from the indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }
        public string this[string columnName]
        {
            get
            {
                // Starts valid. A row counts as blank, and every column passes, only when account
                // and details are both null or empty and debit and credit are both zero.
                string result = string.Empty;
                // skip checks for an empty (new) row
                if((account == null || account == "") && (details == null || details == ""))
                    if (credit == 0 && debit == 0) return result;
                // Checks run in order and each overwrites the last message. The lookup below runs
                // after the empty and length checks, so its message replaces theirs.
                if (columnName == "account")
                {
                    if (account == null || account.Length == 0)
                    {
                        result = "Account must be selected for all records, select account";
                    }
                    else if (account.Length > 500)
                    {
                        result = "Account name is too long";
                    }                                        

                    // A result of -1 from convertAccountToId is treated as not found. Any
                    // exception from the lookup is reported as an unlocated account, without the
                    // name.
                    try {
                        if (account != null & globalvars.convertAccountToId(account) == -1)
                            result = "Account couldn't be located in account list:" + account;
                    }
                    catch (Exception)
                    {                        
                       result = "Account couldn't be located in account list";                        
                    }
                }
                if (columnName == "details" && details != null && details.Length > 500)
                {
                    result = "Details field is too long";
                }
                if (columnName == "reference" && reference != null && reference.Length > 500)
                {
                    result = "Reference field is too long";
                }
                // Credit and debit share the pairing rule, so whichever cell is edited shows it.
                // Both zero fails and both positive fails: debit 100 with credit 0 passes, while
                // debit 50 with credit 25 fails.
                if (columnName == "credit")
                {
                    if (debit == 0 && credit == 0) result = "Each general ledger line must include either debit or credit";
                    if (debit > 0 && credit > 0) result = "Each general ledger line must include either debit or credit, but not both";

                    // This range check comes last, so an oversized amount replaces any pairing
                    // message for this column.
                    if (credit > int.MaxValue || debit < int.MinValue) result = "Please enter a valid (smaller) amount for all rows";
                }
                if (columnName == "debit")
                {
                    if (debit == 0 && credit == 0) result = "Each general ledger line must include either debit or credit";
                    if (debit > 0 && credit > 0) result = "Each general ledger line must include either debit or credit, but not both";

                    // Debit above 2147483647 or below -2147483648 is rejected, overriding the
                    // pairing message.
                    if (debit > int.MaxValue || debit < int.MinValue) result = "Please enter a valid (smaller) amount for all rows";
                }
                return result;
            }
        }
    }
}
