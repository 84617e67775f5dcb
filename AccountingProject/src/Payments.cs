using System;
using System.ComponentModel;

namespace AccountingProject
{
    /// <summary>
    /// An open invoice or purchase in the payment and credit windows: its total, what is still
    /// due, and the part of the payment the user applies to it.
    /// </summary>
    public class Payments : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        private string _date, _invoiceID;
        private decimal _saleAmount, _dueAmount, _appliedAmount;

        public string date { get { return _date; } set { _date = value; NotifyPropertyChanged("date"); } }
        public string invoiceID { get { return _invoiceID; } set { _invoiceID = value; NotifyPropertyChanged("invoiceID"); } }
        public decimal saleAmount { get { return _saleAmount; } set { _saleAmount = value; NotifyPropertyChanged("saleAmount"); } }
        public decimal dueAmount { get { return _dueAmount; } set { _dueAmount = value; NotifyPropertyChanged("dueAmount"); } }
        public decimal appliedAmount { get { return _appliedAmount; } set { _appliedAmount = value; NotifyPropertyChanged("appliedAmount"); } }
    }
}
