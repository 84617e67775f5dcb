/*
 * Builds a Party from one party element of a Highrise list response, pulling names, ids, up to two
 * addresses, the first email and web address, phone numbers by location, the background and the
 * update time. Billing.ListParties calls getUserFromXml once per element. The import window shows
 * the results in its grid, copies their fields into Nominal cards and matches deals to them by id.
 * Some elements are tested for presence first and others are read directly, so a party lacking a
 * directly read element throws, which ListParties catches and reports.
 */
using System;
using System.Xml;

namespace Highrise
{
    public class Party
    {
        /// <summary>
        /// id and companyId are parsed as integers. The window copies both into a card's alternate
        /// contact text and looks deals up by id.
        /// </summary>
        public int id { get; set; }
        public int companyId { get; set; }
        /// <summary>
        /// The s-prefixed address fields hold the first child of contact-data/addresses and the
        /// b-prefixed ones hold the second, in document order.
        /// </summary>
        public string scity { get; set; }
        public string slocation { get; set; }
        public string scode { get; set; }
        public string scountry { get; set; }
        public string sstate { get; set; }
        public string sstreet1 { get; set; }
        public string bcity { get; set; }
        public string blocation { get; set; }
        public string bcode { get; set; }
        public string bcountry { get; set; }
        public string bstate { get; set; }
        public string bstreet1 { get; set; }
        public string email { get; set; }
        public string fax { get; set; }
        public string firstName { get; set; }
        public string Name { get; set; }
        public string workPhone { get; set; }
        public string lastName { get; set; }
        public string mobilePhone { get; set; }
        public string homePhone { get; set; }
        public string notes { get; set; }
        public string website { get; set; }
        public DateTime updatedat;


        public static Party getUserFromXml(XmlNode node)
        {
            XmlDocument highriseRecords = new XmlDocument();
            XmlNamespaceManager nsManager = new XmlNamespaceManager(highriseRecords.NameTable);

            Party aClient = new Party();
            // Only the first two address children are read. A third or later address is ignored,
            // and with none all address fields stay null.
            if (node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes.Count > 0)
            {
                // Each address child must contain city, location, zip, country, state and street
                // elements, since their text is read without a null check.
                aClient.scity = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[0].SelectSingleNode("city", nsManager).InnerText;
                aClient.slocation = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[0].SelectSingleNode("location", nsManager).InnerText;
                aClient.scode = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[0].SelectSingleNode("zip", nsManager).InnerText;
                aClient.scountry = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[0].SelectSingleNode("country", nsManager).InnerText;
                aClient.sstate = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[0].SelectSingleNode("state", nsManager).InnerText;
                aClient.sstreet1 = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[0].SelectSingleNode("street", nsManager).InnerText;
            }
            if (node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes.Count > 1)
            {
                aClient.blocation = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[1].SelectSingleNode("location", nsManager).InnerText;
                aClient.bcity = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[1].SelectSingleNode("city", nsManager).InnerText;
                aClient.bcode = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[1].SelectSingleNode("zip", nsManager).InnerText;
                aClient.bcountry = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[1].SelectSingleNode("country", nsManager).InnerText;
                aClient.bstate = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[1].SelectSingleNode("state", nsManager).InnerText;
                aClient.bstreet1 = node.SelectSingleNode("contact-data/addresses", nsManager).ChildNodes[1].SelectSingleNode("street", nsManager).InnerText;
            }
            // Convert.ToInt32 parses the element text, so an element that is present must hold an
            // integer such as 42. An absent element leaves the value at 0.
            if (node.SelectSingleNode("company-id", nsManager) != null)
                aClient.companyId = Convert.ToInt32(node.SelectSingleNode("company-id", nsManager).InnerText);
            if (node.SelectSingleNode("id", nsManager) != null)
                aClient.id = Convert.ToInt32(node.SelectSingleNode("id", nsManager).InnerText);
            if (node.SelectSingleNode("first-name", nsManager) != null)
                aClient.firstName = node.SelectSingleNode("first-name", nsManager).InnerText;
            if (node.SelectSingleNode("last-name", nsManager) != null)
                aClient.lastName = node.SelectSingleNode("last-name", nsManager).InnerText;
            if (node.SelectSingleNode("name", nsManager) != null)
                aClient.Name = node.SelectSingleNode("name", nsManager).InnerText;
            // Each step of the path is checked in turn, so a party without email addresses keeps
            // email as null. Only the first email-address element is used.
            if ((node.SelectSingleNode("contact-data/email-addresses", nsManager) != null) && (node.SelectSingleNode("contact-data/email-addresses", nsManager).SelectSingleNode("email-address", nsManager) != null) && (node.SelectSingleNode("contact-data/email-addresses", nsManager).SelectSingleNode("email-address", nsManager).SelectSingleNode("address", nsManager) != null))
                aClient.email = node.SelectSingleNode("contact-data/email-addresses", nsManager).SelectSingleNode("email-address", nsManager).SelectSingleNode("address", nsManager).InnerText;
            if ((node.SelectSingleNode("contact-data/web-addresses", nsManager) != null) && (node.SelectSingleNode("contact-data/web-addresses", nsManager).SelectSingleNode("web-address", nsManager) != null) && (node.SelectSingleNode("contact-data/web-addresses", nsManager).SelectSingleNode("web-address", nsManager).SelectSingleNode("url", nsManager) != null))
                aClient.website = node.SelectSingleNode("contact-data/web-addresses", nsManager).SelectSingleNode("web-address", nsManager).SelectSingleNode("url", nsManager).InnerText;
            // Phone numbers are sorted into fields by their location text. Work, Home, Fax and
            // Mobile each fill one field, and any other location is skipped. A later number with
            // the same location overwrites an earlier one.
            if (node.SelectNodes("contact-data/phone-numbers/phone-number", nsManager) != null)
            {
                foreach (XmlNode node1 in node.SelectNodes("contact-data/phone-numbers/phone-number", nsManager))
                {
                    switch (node1.SelectSingleNode("location", nsManager).InnerText)
                    {
                        case "Work":
                            aClient.workPhone = node1.SelectSingleNode("number", nsManager).InnerText;
                            break;
                        case "Home":
                            aClient.homePhone = node1.SelectSingleNode("number", nsManager).InnerText;
                            break;
                        case "Fax":
                            aClient.fax = node1.SelectSingleNode("number", nsManager).InnerText;
                            break;
                        case "Mobile":
                            aClient.mobilePhone = node1.SelectSingleNode("number", nsManager).InnerText;
                            break;
                    }
                }
            }
            // The background and updated-at elements are read without a presence check, and the
            // date is parsed by Convert.ToDateTime under the current culture.
            aClient.notes = node.SelectSingleNode("background", nsManager).InnerText;
            aClient.updatedat = Convert.ToDateTime(node.SelectSingleNode("updated-at", nsManager).InnerText);
            return aClient;
        }
    }
}
