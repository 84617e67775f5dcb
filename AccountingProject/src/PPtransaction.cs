using System;
using System.Collections.Generic;

namespace AccountingProject
{
    /// <summary>
    /// A PayPal transaction as listed by the transaction search, with the item lines and shipping
    /// amount read from its details. Amounts carry the sign PayPal gives (negative for money paid).
    /// </summary>
    public class PPtransaction
    {
        public string TransactionID { get; set; }
        public DateTime Timestamp { get; set; }
        public string Timezone { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public string Payer { get; set; }
        public string PayerDisplayName { get; set; }
        public string Subject { get; set; }
        public string Currency { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal FeeAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal ShippingAmount { get; set; }
        public List<PPitem> Items { get; set; }

        public PPtransaction()
        {
            Items = new List<PPitem>();
        }
    }
}
