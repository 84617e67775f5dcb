namespace AccountingProject
{
    /// <summary>
    /// An employee's payslip totals for the financial year so far (from 1 July), printed on the
    /// payslip beside the current slip.
    /// </summary>
    public class YTDPaySlip
    {
        public decimal YTDBase { get; set; }
        public decimal YTDSuper { get; set; }
        public decimal YTDBeforeAddition { get; set; }
        public decimal YTDBeforeDeduction { get; set; }
        public decimal YTDGross { get; set; }
        public decimal YTDTax { get; set; }
        public decimal YTDAfterAddition { get; set; }
        public decimal YTDAfterDeduction { get; set; }
        public decimal YTDNetPay { get; set; }
    }
}
