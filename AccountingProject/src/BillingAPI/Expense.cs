/*
 * Models one expense record and moves it to and from the service's XML. GetExpenseListXml builds
 * an "expense.list" request with optional client and date filters plus a folder. getExpenseFromXml
 * reads one namespaced expense element of a response into a new Expense. The two static methods
 * share no state.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace BillingAPI
{
    public class Expense
    {

        public string staff_id { get; set; }

        public string category_id { get; set; }

        public string project_id { get; set; }

        public string client_id { get; set; }

        /// <summary>
        /// Amount keeps the raw response text, while the tax amounts and percentages are parsed
        /// into doubles.
        /// </summary>
        public string amount { get; set; }

        public string vendor { get; set; }

        public DateTime date { get; set; }

        public string notes { get; set; }

        public string tax1_name { get; set; }

        public double tax1_percent { get; set; }

        public double tax1_amount { get; set; }

        public string tax2_name { get; set; }

        public double tax2_percent { get; set; }

        public double tax2_amount { get; set; }

        /// <summary>
        /// An empty client_id or a date equal to DateTime.MinValue (the default DateTime) leaves
        /// that filter element out, so with all three unset only the folder is sent.
        /// </summary>
        public static string GetExpenseListXml(string folder, string client_id, DateTime date_from, DateTime date_to)
        {
            System.IO.MemoryStream str = new System.IO.MemoryStream();
            XmlTextWriter txtwriter = new XmlTextWriter(str, Encoding.UTF8);
            txtwriter.WriteStartDocument();
            txtwriter.WriteStartElement("request");
            txtwriter.WriteStartAttribute("method");
            txtwriter.WriteValue("expense.list");
            txtwriter.WriteEndAttribute();

            // client_id must not be null, since its Length is read here.
            if (client_id.Length > 0)
            {
                txtwriter.WriteStartElement("client_id");
                txtwriter.WriteValue(client_id);
                txtwriter.WriteEndElement();
            }

            if (date_from > DateTime.MinValue)
            {
                txtwriter.WriteStartElement("date_from");
                // Written as four-digit year, two-digit month and two-digit day joined by hyphens;
                // the time of day is dropped.
                txtwriter.WriteValue(date_from.ToString("yyyy-MM-dd"));
                txtwriter.WriteEndElement();
            }

            if (date_to > DateTime.MinValue)
            {
                txtwriter.WriteStartElement("date_to");
                txtwriter.WriteValue(date_to.ToString("yyyy-MM-dd"));
                txtwriter.WriteEndElement();
            }

            txtwriter.WriteStartElement("folder");
            txtwriter.WriteValue(folder);
            txtwriter.WriteEndElement();
            // WriteEndDocument also closes the still-open "request" element, so it needs no
            // separate WriteEndElement.
            txtwriter.WriteEndDocument();

            txtwriter.Flush();
            return Encoding.UTF8.GetString(str.GetBuffer(), 0, (int)str.Length);
        }

        public static Expense getExpenseFromXml(XmlNode node)
        {
            // The empty XmlDocument only supplies a NameTable, and the manager binds the fb prefix
            // so each lookup below finds a namespaced child of node.
            XmlDocument xdoc = new XmlDocument();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
            nsmgr.AddNamespace("fb", "http://www.freshbooks.com/api/");
            Expense exp = new Expense();
            exp.amount = node.SelectSingleNode("fb:amount", nsmgr).InnerText;
            exp.category_id = node.SelectSingleNode("fb:category_id", nsmgr).InnerText;
            exp.client_id = node.SelectSingleNode("fb:client_id", nsmgr).InnerText;
            // Date is parsed with the current thread culture; tax values with the invariant culture.
            exp.date = Convert.ToDateTime(node.SelectSingleNode("fb:date", nsmgr).InnerText);
            exp.notes = node.SelectSingleNode("fb:notes", nsmgr).InnerText;
            exp.project_id = node.SelectSingleNode("fb:project_id", nsmgr).InnerText;
            exp.staff_id = node.SelectSingleNode("fb:staff_id", nsmgr).InnerText;
            exp.tax1_amount = Convert.ToDouble(node.SelectSingleNode("fb:tax1_amount", nsmgr).InnerText, CultureInfo.InvariantCulture);
            exp.tax1_name = node.SelectSingleNode("fb:tax1_name", nsmgr).InnerText;
            exp.tax1_percent = Convert.ToDouble(node.SelectSingleNode("fb:tax1_percent", nsmgr).InnerText, CultureInfo.InvariantCulture);
            exp.tax2_amount = Convert.ToDouble(node.SelectSingleNode("fb:tax2_amount", nsmgr).InnerText, CultureInfo.InvariantCulture);
            exp.tax2_name = node.SelectSingleNode("fb:tax2_name", nsmgr).InnerText;
            exp.tax2_percent = Convert.ToDouble(node.SelectSingleNode("fb:tax2_percent", nsmgr).InnerText, CultureInfo.InvariantCulture);
            exp.vendor = node.SelectSingleNode("fb:vendor", nsmgr).InnerText;
            return exp;

        }
    }
}
