namespace AccountingProject
{
    /// <summary>
    /// A line of a payslip: hours of work or leave (note names the service or leave type), the
    /// hourly rate and the line total. Accrual and balance lines use note and hours only.
    /// </summary>
    public class PaySlipLineItem
    {
        public string note { get; set; }
        public decimal hours { get; set; }
        public decimal rate { get; set; }
        public decimal total { get; set; }
    }
}
