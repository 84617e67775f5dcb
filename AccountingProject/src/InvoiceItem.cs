using System;

namespace AccountingProject
{
    /// <summary>
    /// An unpaid invoice of a customer, listed on the customer statement.
    /// </summary>
    public class InvoiceItem
    {
        public string Id { get; set; }
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; set; }
        public string Comment { get; set; }
        public decimal Due { get; set; }
        public decimal Balance { get; set; }
    }
}
