/*
 * Builds the body of a FreshBooks invoice.list request and turns each invoice element of the
 * answer into an Invoice with its lines. Billing.ListInvoices posts the built text and hands every
 * returned invoice node to getInvoiceFromXml. The reader takes its fields through Billing.Text and
 * Billing.Number, which give "" or 0 for a missing child, then adds one InvoiceItem per line
 * element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace BillingAPI
{
    /// <summary>A FreshBooks invoice with its lines.</summary>
    public class Invoice
    {
        public int InvoiceID { get; set; }
        public int ClientID { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public string Status { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string Notes { get; set; }
        public double Amount { get; set; }
        /// <summary>
        /// Created empty by the constructor so the reader can add lines at once and callers never
        /// find it null.
        /// </summary>
        public List<InvoiceItem> InvoceItems { get; set; }

        public Invoice() { InvoceItems = new List<InvoiceItem>(); }

        /// <summary>
        /// Builds an invoice.list request. Empty strings and DateTime.MinValue leave that filter
        /// out; the folder is always written.
        /// </summary>
        public static string GetInvoiceListXml(string client_id, string recurring_id, string status, string folder,
            DateTime date_from, DateTime date_to, DateTime updated_from, DateTime updated_to)
        {
            var request = new XElement("request", new XAttribute("method", "invoice.list"));
            // A null filter string throws on Length here, so callers pass "" to leave a filter
            // out.
            if (client_id.Length > 0) request.Add(new XElement("client_id", client_id));
            if (recurring_id.Length > 0) request.Add(new XElement("recurring_id", recurring_id));
            if (status.Length > 0) request.Add(new XElement("status", status));
            if (date_from > DateTime.MinValue) request.Add(new XElement("date_from", date_from.ToString("yyyy-MM-dd")));
            if (date_to > DateTime.MinValue) request.Add(new XElement("date_to", date_to.ToString("yyyy-MM-dd")));
            // The updated filters carry the time of day in 24-hour form, while the invoice date
            // filters carry only the day.
            if (updated_from > DateTime.MinValue) request.Add(new XElement("updated_from", updated_from.ToString("yyyy-MM-dd HH:mm:ss")));
            if (updated_to > DateTime.MinValue) request.Add(new XElement("updated_to", updated_to.ToString("yyyy-MM-dd HH:mm:ss")));
            request.Add(new XElement("folder", folder));
            // Element ToString leaves out the XML declaration, so it is prepended;
            // DisableFormatting keeps the request on one line.
            return new XDeclaration("1.0", "utf-8", null) + request.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Reads one invoice element and its lines/line children.</summary>
        public static Invoice getInvoiceFromXml(XmlNode node)
        {
            // A missing invoice_id or client_id yields "" and Convert.ToInt32 throws, and so does
            // Convert.ToDateTime for a missing date, which it parses with the current culture.
            Invoice inv = new Invoice()
            {
                InvoiceID = Convert.ToInt32(Billing.Text(node, "invoice_id")),
                ClientID = Convert.ToInt32(Billing.Text(node, "client_id")),
                Number = Billing.Text(node, "number"),
                Date = Convert.ToDateTime(Billing.Text(node, "date")),
                Status = Billing.Text(node, "status"),
                PurchaseOrderNumber = Billing.Text(node, "po_number"),
                Notes = Billing.Text(node, "notes"),
                Amount = Billing.Number(node, "amount")
            };
            // local-name() matches lines and line in any namespace, unlike the fb: prefix used by
            // Billing.Text; an invoice without lines keeps an empty list.
            foreach (XmlNode line in node.SelectNodes("*[local-name()='lines']/*[local-name()='line']"))
                inv.InvoceItems.Add(InvoiceItem.getInvoiceItemFromXml(line));
            return inv;
        }
    }
}
