/*
 * Reads one line element of a FreshBooks invoice into an InvoiceItem. Billing.Text gives "" for a
 * missing text child, and Billing.Number gives 0 for a missing number.
 */
using System.Xml;

namespace BillingAPI
{
    /// <summary>One line of a FreshBooks invoice.</summary>
    public class InvoiceItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public double UnitCost { get; set; }
        public double Quantity { get; set; }
        public string Tax1Name { get; set; }
        public string Tax2Name { get; set; }

        public static InvoiceItem getInvoiceItemFromXml(XmlNode node)
        {
            // Billing.Number parses with the invariant culture, so "12.50" reads as 12.5 under any
            // machine locale.
            return new InvoiceItem()
            {
                Name = Billing.Text(node, "name"), Description = Billing.Text(node, "description"),
                UnitCost = Billing.Number(node, "unit_cost"), Quantity = Billing.Number(node, "quantity"),
                Tax1Name = Billing.Text(node, "tax1_name"), Tax2Name = Billing.Text(node, "tax2_name")
            };
        }
    }
}
