using System;
using System.ComponentModel;

namespace AccountingProject
{
    /// <summary>
    /// One customer's line on the statement run: the outstanding balance and its ageing buckets
    /// (up to 30, 60, 90 and over 90 days); selected marks it for printing or e-mailing.
    /// </summary>
    public class Statements : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter below calls this after storing the value, even when the value did not
        /// change. The string passed must match the property name exactly, or bound controls will
        /// not refresh.
        /// </summary>
        private void NotifyPropertyChanged(string property)
        {
            // The event is null until something subscribes to it, for example a grid binding to
            // the row.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        private bool _selected;
        private string _customer;
        private decimal _balance, _to30, _to60, _to90, _more90;
        private DateTime _statementDate;

        public bool selected { get { return _selected; } set { _selected = value; NotifyPropertyChanged("selected"); } }
        public string customer { get { return _customer; } set { _customer = value; NotifyPropertyChanged("customer"); } }
        public decimal balance { get { return _balance; } set { _balance = value; NotifyPropertyChanged("balance"); } }
        public DateTime statementDate { get { return _statementDate; } set { _statementDate = value; NotifyPropertyChanged("statementDate"); } }
        public decimal to30 { get { return _to30; } set { _to30 = value; NotifyPropertyChanged("to30"); } }
        public decimal to60 { get { return _to60; } set { _to60 = value; NotifyPropertyChanged("to60"); } }
        public decimal to90 { get { return _to90; } set { _to90 = value; NotifyPropertyChanged("to90"); } }
        public decimal more90 { get { return _more90; } set { _more90 = value; NotifyPropertyChanged("more90"); } }
    }
}
