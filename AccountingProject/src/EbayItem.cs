namespace AccountingProject
{
    /// <summary>One item line of an eBay order: Code is the SKU, Amount the line's total price.</summary>
    public class EbayItem
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
        public decimal Amount { get; set; }
        public decimal ActualHandling { get; set; }
        public decimal ActualShipping { get; set; }

        public EbayItem()
        {
            Code = "";
            Name = "";
        }
    }
}
