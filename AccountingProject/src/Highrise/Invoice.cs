/*
 * Turns one deal element of a Highrise XML list into an Invoice object. Billing.ListInvoices
 * passes each "deal" node from ProcessListResponse to getClientFromXml, which looks up each known
 * child element by name under that node, converts its text and sets the matching property. A
 * conversion error stops the whole loop in ListInvoices, which shows the message and returns the
 * invoices read before the failing node.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace Highrise
{
    public class Invoice
    {
        /// <summary>
        /// accountId and authorId are private, so getClientFromXml can fill them but no code
        /// outside this class can read them.
        /// </summary>
        private int accountId { get; set; }
        private int authorId { get; set; }
        public string background { get; set; }
        public string name { get; set; }
        public int categoryId { get; set; }
        public string currency { get; set; }
        public string duration { get; set; }
        public int groupId { get; set; }
        public int id { get; set; }
        public int partyId { get; set; }
        /// <summary>
        /// price is a decimal, so an amount such as 12.50 keeps its exact decimal digits.
        /// </summary>
        public decimal price { get; set; }
        public string priceType { get; set; }
        public string status { get; set; }
        /// <summary>
        /// Filled from the updated-at element.
        /// </summary>
        public DateTime updateAt { get; set; }


        /// <summary>
        /// Elements that are absent leave their defaults: 0, null, or DateTime.MinValue.
        /// </summary>
        public static Invoice getClientFromXml(XmlNode node)
        {
            // The document is used only for its name table; node is queried directly and is never
            // loaded into it.
            XmlDocument xmlDoc = new XmlDocument();
            // The namespace manager is empty, so only unprefixed element names match.
            XmlNamespaceManager ns = new XmlNamespaceManager(xmlDoc.NameTable);

            Invoice clnt = new Invoice();

            // Each element is looked up twice, once to test that it is there and once to read it.
            // Convert.ToInt32 throws OverflowException for text past the Int32 range, such as
            // "3000000000".
            if (node.SelectSingleNode("account-id", ns) != null)
                clnt.accountId = Convert.ToInt32(node.SelectSingleNode("account-id", ns).InnerText);

            if (node.SelectSingleNode("author-id", ns) != null)
                clnt.authorId = Convert.ToInt32(node.SelectSingleNode("author-id", ns).InnerText);

            // The category text is stored in background.
            if (node.SelectSingleNode("category", ns) != null)
                clnt.background = node.SelectSingleNode("category", ns).InnerText;

            if (node.SelectSingleNode("name", ns) != null)
                clnt.name = node.SelectSingleNode("name", ns).InnerText;

            if (node.SelectSingleNode("category-id", ns) != null)
                clnt.categoryId = Convert.ToInt32(node.SelectSingleNode("category-id", ns).InnerText);

            if (node.SelectSingleNode("currency", ns) != null)
                clnt.currency = node.SelectSingleNode("currency", ns).InnerText;

            if (node.SelectSingleNode("duration", ns) != null)
                clnt.duration = node.SelectSingleNode("duration", ns).InnerText;

            // Only group-id tolerates empty text. Empty text in the other numeric or date elements
            // throws FormatException.
            if (node.SelectSingleNode("group-id", ns) != null && node.SelectSingleNode("group-id", ns).InnerText!="")
                clnt.groupId = Convert.ToInt32(node.SelectSingleNode("group-id", ns).InnerText);

            // The relative path "id" matches only a direct child element of node, so an id inside
            // a nested element is not picked up.
            if (node.SelectSingleNode("id", ns) != null)
                clnt.id = Convert.ToInt32(node.SelectSingleNode("id", ns).InnerText);

            if (node.SelectSingleNode("party-id", ns) != null)
                clnt.partyId = Convert.ToInt32(node.SelectSingleNode("party-id", ns).InnerText);

            // Price is parsed as an XML decimal, so a value like "12.50" keeps its fraction.
            if (node.SelectSingleNode("price", ns) != null)
                clnt.price = XmlConvert.ToDecimal(node.SelectSingleNode("price", ns).InnerText);

            if (node.SelectSingleNode("price-type", ns) != null)
                clnt.priceType = node.SelectSingleNode("price-type", ns).InnerText;

            // status keeps the raw element text and is not checked against any set of values.
            if (node.SelectSingleNode("status", ns) != null)
                clnt.status = node.SelectSingleNode("status", ns).InnerText;

            // Convert.ToDateTime parses using the current culture.
            if (node.SelectSingleNode("updated-at", ns) != null)
                clnt.updateAt = Convert.ToDateTime(node.SelectSingleNode("updated-at", ns).InnerText);

            return clnt;
        }


    }
}
