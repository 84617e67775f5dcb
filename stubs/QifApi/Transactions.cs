// Stand-in for the QifApi library (not served by any registry). It holds the bank transaction
// type that Nominal stores in as_bankregister and matches against import keywords.
using System;

namespace QifApi.Transactions
{
    /// <summary>One line of a bank or cash account in a QIF file (!Type:Bank).</summary>
    [Serializable]
    public class BasicTransaction
    {
        /// <summary>D: the date of the transaction.</summary>
        public DateTime Date { get; set; }
        /// <summary>T: the amount; negative for money paid out.</summary>
        public decimal Amount { get; set; }
        /// <summary>C: blank, "*" or "c" (cleared) or "X"/"R" (reconciled).</summary>
        public string ClearedStatus { get; set; }
        /// <summary>N: the cheque or reference number.</summary>
        public string Number { get; set; }
        /// <summary>P: the payee.</summary>
        public string Payee { get; set; }
        /// <summary>M: the memo.</summary>
        public string Memo { get; set; }
        /// <summary>L: the category.</summary>
        public string Category { get; set; }
    }
}
