namespace AccountingProject
{
    /// <summary>One item line of a PayPal transaction: Code is the item number.</summary>
    public class PPitem
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
        public decimal Amount { get; set; }

        public PPitem()
        {
            Code = "";
            Name = "";
            Quantity = 1;
        }
    }
}
