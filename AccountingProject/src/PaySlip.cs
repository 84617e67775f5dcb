using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace AccountingProject
{
    /// <summary>
    /// One employee's pay for a pay cycle (as_payslips). Gross is base plus additions less
    /// deductions made before tax; net pay is gross less PAYG plus the additions and less the
    /// deductions made after tax. Super is worked out from the base.
    /// </summary>
    public class PaySlip : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        private int _cycleId, _cardId;
        private string _cardName;
        private decimal _Base, _Super, _BeforeAddition, _BeforeDeduction, _Gross, _Tax, _AfterAddition, _AfterDeduction, _NetPay;

        public int cycleId { get { return _cycleId; } set { _cycleId = value; NotifyPropertyChanged("cycleId"); } }
        public int cardId { get { return _cardId; } set { _cardId = value; NotifyPropertyChanged("cardId"); } }
        public string cardName { get { return _cardName; } set { _cardName = value; NotifyPropertyChanged("cardName"); } }
        public decimal Base { get { return _Base; } set { _Base = value; NotifyPropertyChanged("Base"); } }
        public decimal Super { get { return _Super; } set { _Super = value; NotifyPropertyChanged("Super"); } }
        public decimal BeforeAddition { get { return _BeforeAddition; } set { _BeforeAddition = value; NotifyPropertyChanged("BeforeAddition"); } }
        public decimal BeforeDeduction { get { return _BeforeDeduction; } set { _BeforeDeduction = value; NotifyPropertyChanged("BeforeDeduction"); } }
        public decimal Gross { get { return _Gross; } set { _Gross = value; NotifyPropertyChanged("Gross"); } }
        public decimal Tax { get { return _Tax; } set { _Tax = value; NotifyPropertyChanged("Tax"); } }
        public decimal AfterAddition { get { return _AfterAddition; } set { _AfterAddition = value; NotifyPropertyChanged("AfterAddition"); } }
        public decimal AfterDeduction { get { return _AfterDeduction; } set { _AfterDeduction = value; NotifyPropertyChanged("AfterDeduction"); } }
        public decimal NetPay { get { return _NetPay; } set { _NetPay = value; NotifyPropertyChanged("NetPay"); } }

        public List<PaySlipLineItem> LineItems { get; set; } = new List<PaySlipLineItem>();
        public List<PaySlipLineItem> LeaveAccrued { get; set; } = new List<PaySlipLineItem>();
        public List<PaySlipLineItem> LeaveBalances { get; set; } = new List<PaySlipLineItem>();

        /// <summary>A copy for editing; the line lists are copied so the original keeps its own.</summary>
        public object Clone()
        {
            PaySlip copy = (PaySlip)MemberwiseClone();
            copy.PropertyChanged = null;
            copy.LineItems = new List<PaySlipLineItem>(LineItems);
            copy.LeaveAccrued = new List<PaySlipLineItem>(LeaveAccrued);
            copy.LeaveBalances = new List<PaySlipLineItem>(LeaveBalances);
            return copy;
        }

        /// <summary>
        /// Sets the base and works out super, gross, PAYG withholding (from the tax tables in
        /// force today, for the cycle's frequency) and net pay. keepTax leaves the PAYG amount as
        /// it is.
        /// </summary>
        public void updateSlipByBase(decimal baseAmount, decimal superRate, CycleType cycle, ScaleType scale, bool keepTax, bool HELP, bool SFSS)
        {
            Base = Math.Round(baseAmount, 2);
            Super = Math.Round(Base * superRate / 100, 2);
            Gross = Base + BeforeAddition - BeforeDeduction;
            if (!keepTax)
            {
                TaxCalculator tx = new TaxCalculator(DateTime.Today);
                switch (cycle)
                {
                    case CycleType.Weekly: Tax = tx.calculateWeeklyWitholding(scale, Gross, HELP, SFSS); break;
                    case CycleType.Fortnightly: Tax = tx.calculateForthnightWitholding(scale, Gross, HELP, SFSS); break;
                    case CycleType.Monthly: Tax = tx.calculateMonthlyWitholding(scale, Gross, HELP, SFSS); break;
                }
                Tax = Math.Round(Tax, 2);
            }
            NetPay = Math.Round(Gross - Tax + AfterAddition - AfterDeduction, 2);
        }
    }
}
