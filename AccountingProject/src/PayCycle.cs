/*
 * Holds one pay cycle row for data binding. Each setter stores its backing field and then raises
 * PropertyChanged with the property's name, so a bound grid refreshes. The event fires even when
 * the new value equals the old one.
 */
using System;
using System.ComponentModel;

namespace AccountingProject
{
    /// <summary>
    /// A pay run (as_paycycles): its period, its frequency and, once paid, its pay date. The
    /// totals are summed from the cycle's payslips for the grid.
    /// </summary>
    public class PayCycle : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event at once on the caller's thread, and does nothing when no handler is
        /// attached.
        /// </summary>
        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        private int _cycleId;
        private CycleType _type;
        /// <summary>
        /// Unassigned DateTime fields hold DateTime.MinValue, which is the zero-tick value that
        /// payDate uses for an unpaid cycle.
        /// </summary>
        private DateTime _fromDate, _toDate, _payDate;
        private decimal _totalPaid, _totalPayg, _totalSuper, _totalPreAddition, _totalPreDeduction, _totalPostAddition, _totalPostDeduction;

        /// <summary>
        /// The string passed to NotifyPropertyChanged must match the lower-case property name
        /// exactly, or bindings on that property will not refresh.
        /// </summary>
        public int cycleId { get { return _cycleId; } set { _cycleId = value; NotifyPropertyChanged("cycleId"); } }
        /// <summary>
        /// The same CycleType picks the weekly, fortnightly or monthly withholding table in
        /// PaySlip.updateSlipByBase.
        /// </summary>
        public CycleType type { get { return _type; } set { _type = value; NotifyPropertyChanged("type"); } }
        public DateTime fromDate { get { return _fromDate; } set { _fromDate = value; NotifyPropertyChanged("fromDate"); } }
        public DateTime toDate { get { return _toDate; } set { _toDate = value; NotifyPropertyChanged("toDate"); } }
        /// <summary>Zero ticks while the cycle is unpaid.</summary>
        public DateTime payDate { get { return _payDate; } set { _payDate = value; NotifyPropertyChanged("payDate"); } }
        /// <summary>
        /// These totals are only stored here; nothing in this class sums them, so whoever loads the
        /// cycle sets each one.
        /// </summary>
        public decimal totalPaid { get { return _totalPaid; } set { _totalPaid = value; NotifyPropertyChanged("totalPaid"); } }
        public decimal totalPayg { get { return _totalPayg; } set { _totalPayg = value; NotifyPropertyChanged("totalPayg"); } }
        public decimal totalSuper { get { return _totalSuper; } set { _totalSuper = value; NotifyPropertyChanged("totalSuper"); } }
        public decimal totalPreAddition { get { return _totalPreAddition; } set { _totalPreAddition = value; NotifyPropertyChanged("totalPreAddition"); } }
        public decimal totalPreDeduction { get { return _totalPreDeduction; } set { _totalPreDeduction = value; NotifyPropertyChanged("totalPreDeduction"); } }
        public decimal totalPostAddition { get { return _totalPostAddition; } set { _totalPostAddition = value; NotifyPropertyChanged("totalPostAddition"); } }
        public decimal totalPostDeduction { get { return _totalPostDeduction; } set { _totalPostDeduction = value; NotifyPropertyChanged("totalPostDeduction"); } }
    }
}
